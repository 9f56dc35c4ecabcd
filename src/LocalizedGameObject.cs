/*
 * Runs once at start. It shows its targets only when the manager's current language equals
 * Language and hides them otherwise. With no manager present, it leaves them as they are.
 */
using UnityEngine;
public class LocalizedGameObject : MonoBehaviour
{

    public GameObject[] targets;
    public string Language = "EN";

    private void Start()
    {
        if (LocalizationManager.instance == null) return;
        if (LocalizationManager.instance.CurrentLanguage != Language)
        {
            foreach (GameObject target in targets)
            {
                target.SetActive(false);
            }
        } else
        {
            foreach (GameObject target in targets)
            {
                target.SetActive(true);
            }
        }
    }
}
