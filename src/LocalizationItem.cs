/*
 * Holds one lookup key and its translated text within a language file.
 */
using System;

// The script used to store the local text data

[Serializable]
public class LocalizationItem
{
    public string key;
    public string value;
}
