/*
 * Swaps the SpriteLibraryAsset on this object's SpriteLibrary whenever MainCharacterParameters
 * raises OnRobeChanged. It uses the first skinEntries record whose robeType matches the new robe.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D.Animation;

/// <summary>
/// Класс, меняющий тип robe(мантии) игрока. Назначается на обьект игрока.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class SkinChanger : MonoBehaviour
{
    [SerializeField] private List<RobeSkinEntry> skinEntries;
    private SpriteLibrary _spriteLibrary;

    private void Start()
    {
        _spriteLibrary = GetComponent<SpriteLibrary>();
        // MainCharacterParameters.Instance must already exist when Start runs; OnDestroy removes
        // the same handler.
        MainCharacterParameters.Instance.OnRobeChanged += ChangeSkin;
    }

    private void OnDestroy()
    {
        MainCharacterParameters.Instance.OnRobeChanged -= ChangeSkin;
    }

    private void ChangeSkin(RobeTypes robeType)
    {
        var entry = skinEntries.FirstOrDefault(i => i.robeType == robeType);
        var spriteAsset = entry.sprite;
        // An entry without a sprite logs an error and leaves the current library asset unchanged.
        if (spriteAsset)
        {
            _spriteLibrary.spriteLibraryAsset = spriteAsset;
        }
        else
        {
            Debug.LogError("Skin sprite not found");
        }
    }
}
