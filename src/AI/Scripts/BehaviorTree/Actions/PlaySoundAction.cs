/*
 * Passes a sound name to SoundService.Play on every tick and succeeds at once, so a sequence plays
 * the sound once each time it passes this step.
 */
using AI.Scripts.BehaviorTree.Common;

namespace AI.Scripts.BehaviorTree.Actions
{
    public class PlaySoundAction : IAction
    {
        private readonly string _soundName;

        public PlaySoundAction(string soundName)
        {
            _soundName = soundName;
        }
        
        public NodeStatus Tick()
        {
            SoundService.Play(_soundName);
            return NodeStatus.Success;
        }
    }
}
