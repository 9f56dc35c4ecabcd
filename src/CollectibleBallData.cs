/*
 * A serializable record for one collectible ball, holding its identifier, three integer settings,
 * the sprites shown for it and its model prefab.
 */
using System;
using UnityEngine;

/// <summary>
/// The overall data of a collectible ball.
/// </summary>
[Serializable]
public class CollectibleBallData
{
    // - Identification
    public string ID;
    public int Requirement;
    public int RarityWeight;
    public int WorldIndex;

    // - Visuals
    public Sprite CharacterThumbnail;
    public Sprite CollectibleThumbnail;
    public Sprite WorldThumbnailAvailable;
    public Sprite WorldThumbnailUnavailable;
    public GameObject ModelPrefab;
}
