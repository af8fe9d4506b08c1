/*
 * Serializable pairing of a robe type with a sprite library asset.
 */
using System;
using UnityEngine.U2D.Animation;

[Serializable]
public struct RobeSkinEntry
{
    public RobeTypes robeType;
    public SpriteLibraryAsset sprite;
}
