using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Actions
{
    /// <summary>
    /// Fire-and-forget sound by name; always succeeds in a single tick.
    /// </summary>
    public class PlaySoundAction : IAction
    {
        private readonly string _audioSource;

        public PlaySoundAction(string audioSource)
        {
            _audioSource = audioSource;
        }
        
        public NodeStatus Tick()
        {
            SoundService.Play(_audioSource);
            return NodeStatus.Success;
        }
    }
}
