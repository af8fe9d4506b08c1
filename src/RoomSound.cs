/*
 * Plays this object's AudioSource while the player is inside its trigger. Entering cancels any
 * running fade, starts playback if needed, sets full volume and can stop the background music.
 * Leaving starts a fade that lowers volume to zero over fadeOutTime and stops the source; when
 * stopMainAmbient is set, the fade then restarts the "Ambient" background track.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// скрипт для звука локации: коридор/башня і т.п даёт мрщности для игрока
/// играет звук с затуханием при удалении игрока
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class RoomSound : MonoBehaviour
{
    [SerializeField] private float fadeOutTime = 1.5f;
    [SerializeField] private bool stopMainAmbient;
    private AudioSource _audioSource;
    private Coroutine _fadeCoroutine;

    public void Stop()
    {
        _audioSource.Stop();
    }
    
    private void Start()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (stopMainAmbient)
            {
                SoundService.StopBGM();
            }
            // Re-entering during a fade cancels it, so the sound continues at full volume instead
            // of stopping.
            if (_fadeCoroutine != null)
                StopCoroutine(_fadeCoroutine);

            if (!_audioSource.isPlaying)
                _audioSource.Play();
            _audioSource.volume = 1f;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            _fadeCoroutine = StartCoroutine(FadeOut());
        }
    }

    private IEnumerator FadeOut()
    {
        // The fade starts from the current volume, not from 1.
        var startVolume = _audioSource.volume;

        // Example: with fadeOutTime 1.5 and a start volume of 1, the volume is 0.5 after 0.75 s.
        for (var t = 0f; t < fadeOutTime; t += Time.deltaTime)
        {
            _audioSource.volume = Mathf.Lerp(startVolume, 0f, t / fadeOutTime);
            yield return null;
        }

        // The loop exits before t reaches fadeOutTime, so silence is set explicitly here.
        _audioSource.volume = 0f;
        _audioSource.Stop();
        if (stopMainAmbient)
        {
            SoundService.StartBGM("Ambient");
        }
    }
}
