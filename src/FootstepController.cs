/*
 * Plays looping footstep audio for the surface under the character. Each frame it picks the
 * detected surface, or defaultSurface when none is detected. It then chooses the run or regular
 * clip and starts, switches or stops the AudioSource according to the flags set from outside
 * through SetWalking and SetRunning.
 */
using UnityEngine;

/// <summary>
/// Класс, описывающий звуковые триггеры при ходьбе и беге
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class FootstepController : MonoBehaviour
{
    [SerializeField] private SurfaceType defaultSurface;
    [SerializeField] private SurfaceDetector detector;
    private AudioSource source;

    private bool isWalking;
    private bool isRunning;
    private SurfaceType currentSurface;

    /// <summary>
    /// инициализация
    /// </summary>
    private void Awake()
    {
        source = GetComponent<AudioSource>();
        // With looping on, one Play keeps the steps sounding until Stop is called.
        source.loop = true;
    }

    /// <summary>
    /// Воспроизведение звука во время хождения/бега
    /// </summary>
    private void Update()
    {
        currentSurface = detector.CurrentSurface ? detector.CurrentSurface : defaultSurface;

        var runClip = currentSurface.footstepsRunSound;
        var regularClip = currentSurface.footstepsRegularSound;

        // Running on a surface with no run clip falls back to the regular clip.
        AudioClip clipToUse = isRunning ? (runClip != null ? runClip : regularClip) : regularClip;

        // Example: running on a surface that has only a regular clip plays that clip at pitch 1.5;
        // walking always uses pitch 1.
        source.pitch = isRunning && runClip == null ? 1.5f : 1f;

        if (clipToUse == null)
        {
            if (source.isPlaying) source.Stop();
            return;
        }
        
        if (isWalking)
        {
            // The clip is restarted only when the source is silent or the chosen clip changed, so
            // ongoing playback is not restarted every frame.
            if (!source.isPlaying)
            {
                source.clip = clipToUse;
                source.Play();
            }
            else if (source.clip != clipToUse)
            {
                source.clip = clipToUse;
                source.Play();
            }
        }
        else
        {
            if (source.isPlaying)
                source.Stop();
        }
    }

    public void SetWalking(bool walking) => isWalking = walking;
    public void SetRunning(bool running) => isRunning = running;
}
