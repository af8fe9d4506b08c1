/*
 * Serializable pair of a name and an AudioClip.
 */
using System;
using UnityEngine;

[Serializable]
public struct SoundGroup
{
    public string name;
    public AudioClip audioClip;
}
