// Stand-in for Animator: keeps its parameters and plays no clips; a host may say what a trigger's clip does
// (its state name for its length, and events at given times), which GetCurrentAnimatorStateInfo reports.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        // Like the controller asset it stands for, the clips are shared by copies made with Instantiate.
        [SerializeField] private Dictionary<int, Clip> clips = new Dictionary<int, Clip>();

        private Clip current;
        private float time;
        private int nextEvent;

        public static int StringToHash(string name)
        {
            // FNV-1a: the same number for the same name in every run.
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            bools[id] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(StringToHash(name), out value) && value;
        }

        public void SetFloat(int id, float value)
        {
            floats[id] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            floats.TryGetValue(StringToHash(name), out value);
            return value;
        }

        // Starts the trigger's clip if the host gave one; otherwise nothing plays.
        public void SetTrigger(string name)
        {
            Clip clip;
            if (clips.TryGetValue(StringToHash(name), out clip))
            {
                current = clip;
                time = 0f;
                nextEvent = 0;
            }
        }

        // Host (stub-only): SetTrigger(trigger) makes `state` current for `length` seconds of scaled time;
        // each event's action runs once when the clip's time reaches it.
        public void AddClip(string trigger, string state, float length, params (float time, System.Action action)[] events)
        {
            List<(float time, System.Action action)> sorted = new List<(float time, System.Action action)>(events);
            sorted.Sort((a, b) => a.time.CompareTo(b.time));
            clips[StringToHash(trigger)] = new Clip(state, length, sorted);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (current == null)
            {
                return new AnimatorStateInfo(null, 0f);
            }
            float normalized = current.length > 0f ? time / current.length : 1f;
            return new AnimatorStateInfo(current.state, normalized);
        }

        private void Update()
        {
            if (current == null)
            {
                return;
            }
            Clip playing = current;
            time += Time.deltaTime;
            while (current == playing && nextEvent < playing.events.Count && playing.events[nextEvent].time <= time)
            {
                System.Action action = playing.events[nextEvent].action;
                nextEvent++;
                action?.Invoke();
            }
            if (current == playing && time >= playing.length)
            {
                current = null;
                time = 0f;
            }
        }

        private sealed class Clip
        {
            public readonly string state;
            public readonly float length;
            public readonly List<(float time, System.Action action)> events;

            public Clip(string state, float length, List<(float time, System.Action action)> events)
            {
                this.state = state;
                this.length = length;
                this.events = events;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName, float normalizedTime)
        {
            this.stateName = stateName;
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }

        public bool IsName(string name)
        {
            return stateName != null && stateName == name;
        }
    }
}
