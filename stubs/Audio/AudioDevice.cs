// Stand-in for the sound output: keeps the name of each clip played so that a host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AudioDevice
    {
        // One entry (the clip's name) per AudioSource.Play or PlayOneShot. Engine.Reset clears it.
        public static readonly List<string> Played = new List<string>();
    }
}
