/*
 * Builds a name-to-clip lookup from soundGroups in Awake. GetSound returns null for unknown names.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

public class SoundLibrary : MonoBehaviour
{
    [SerializeField] private SoundGroup[] soundGroups;

    private Dictionary<string, AudioClip> _soundDictionary;

    private void Awake()
    {
        _soundDictionary = new Dictionary<string, AudioClip>();

        foreach (var group in soundGroups)
        {
            // Assignment through the indexer means a duplicate name keeps the last group's clip
            // instead of throwing.
            _soundDictionary[group.name] = group.audioClip;
        }
    }

    [CanBeNull]
    public AudioClip GetSound(string soundName)
    {
        return _soundDictionary.GetValueOrDefault(soundName);
    }
}
