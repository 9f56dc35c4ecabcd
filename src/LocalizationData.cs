/*
 * The root object JsonUtility fills from a language file, holding its array of key and text
 * entries.
 */
using System;

// The scipt used to load and store the local text data

[Serializable]
public class LocalizationData
{
    public LocalizationItem[] items;
}
