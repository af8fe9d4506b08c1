// Stand-in for the engine's coroutine handles and yield instructions; Engine.Step resumes the routines.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's WaitForSeconds, this class does not derive from YieldInstruction.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour _owner;
        internal readonly IEnumerator _routine;
        internal bool _done;
        internal int _yieldFrame;
        internal float _resumeAt;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }
    }
}
