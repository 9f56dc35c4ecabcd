/*
 * Runs once at start and sets the sibling TextAdapter's text to the manager's value for key, or to
 * the missing-text message when the key is absent. Without a manager the text is left unchanged,
 * and a later language switch does not update it.
 */
using Assets.Scripts.UI;
using UnityEngine;
using UnityEngine.UI;

// Text component with language based on dictionary from LocalizationManager
namespace Assets.Core.HyperEngine.Scripts.Engine.Localization
{
    [RequireComponent(typeof(TextAdapter))]
    public class LocalizedText : MonoBehaviour
    {
        public string key;
        
        void Start()
        {
            if (LocalizationManager.instance == null)
            {
                return;
            }

            TextAdapter tmpTxtComponent = GetComponent<TextAdapter>();
            tmpTxtComponent.text = LocalizationManager.instance.GetLocalizedValue(key);
        }
    }
}
