/*
 * Waits frame by frame until the localization manager reports its texts loaded, then loads the
 * menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

// Script that is executed at startup
public class StartupManager : MonoBehaviour
{

    // Use this for initialization
    IEnumerator Start()
    {
        // wait until the localization manager is set up
        while (!LocalizationManager.instance.GetIsReady())
        {
            // LocalizationManager.instance must already exist when this loop starts, or the
            // condition throws.
            yield return null;
        }
        // Show up scene when we are done start up
        SceneManager.LoadScene("MenuScreen");
    }

}
