/*
 * Keeps one persistent instance that loads the English or Chinese text asset, chosen from the
 * device language, into a dictionary from key to text. Other components read instance, poll
 * GetIsReady and call GetLocalizedValue. Calling LoadLocalizedText again switches the language by
 * rebuilding the dictionary, but only components that look up texts afterwards see the change.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{

    public static LocalizationManager instance;

    private Dictionary<string, string> localizedText;
    private bool isReady = false;
    private string missingTextString = "Localized text not found";
    public TextAsset EN, CN;
    public string CurrentLanguage = "EN";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }

        DontDestroyOnLoad(this.gameObject);

        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            LoadLocalizedText("CN");
        }
        else
        {
            LoadLocalizedText("EN");
        }
    }

    public void LoadLocalizedText(string fileName)
    {
        CurrentLanguage = fileName;
        TextAsset Locals;
        // Only "CN" selects the Chinese asset. Any other name loads EN, while CurrentLanguage
        // keeps the name that was passed in.
        if (CurrentLanguage == "CN")
        {
            Locals = CN;
        }
        else
        {
            Locals = EN;
        }

        localizedText = new Dictionary<string, string>();
        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(Locals.text);

        for (int i = 0; i < loadedData.items.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so each key may appear only once per file.
            localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
        }

        Debug.Log("Data loaded, dictionary contains: " + localizedText.Count + " entries");

        isReady = true;
    }
    
    public string GetLocalizedValue(string key)
    {
        // An unknown key returns the fixed missing-text message, never null.
        string result = missingTextString;
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }

    public bool GetIsReady()
    {
        return isReady;
    }
}
