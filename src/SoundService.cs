/*
 * Static facade over one persistent audio object. The first instance adds three AudioSources: one
 * for one-shots, one for a looping effect and one for looping background music. Later copies
 * destroy themselves. Named sounds come from a SoundLibrary on the same object, and unknown names
 * are skipped silently. Every static call depends on Awake having run, because the sources are
 * static fields assigned there.
 */
using UnityEngine;

public class SoundService : MonoBehaviour
{
    [Range(0f, 2f)][SerializeField] private float oneShotVolume = 1f;
    [Range(0f, 2f)][SerializeField] private float loopVolume = 1f;
    [Range(0f, 2f)][SerializeField] private float bgmVolume = 0.3f;

    private static SoundService _instance;
    private static AudioSource _oneShotSource;
    private static AudioSource _loopSource;
    private static AudioSource _bgmSource;
    private static SoundLibrary _soundLibrary;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);

            _soundLibrary = GetComponent<SoundLibrary>();

            _oneShotSource = gameObject.AddComponent<AudioSource>();

            _loopSource = gameObject.AddComponent<AudioSource>();
            _loopSource.loop = true;

            _bgmSource = gameObject.AddComponent<AudioSource>();
            _bgmSource.loop = true;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // Volumes are applied in Start, after Awake has created the sources. Background music then
        // begins with the Ambient clip.
        _oneShotSource.volume = oneShotVolume;
        _loopSource.volume = loopVolume;
        _bgmSource.volume = bgmVolume;
        StartBGM("Ambient");
    }

    public static void StartBGM(string soundName)
    {
        AudioClip clip = _soundLibrary.GetSound(soundName);
        // Unity treats a null clip as false, so an unknown name leaves the current track playing.
        if (clip)
        {

            _bgmSource.clip = clip;
            _bgmSource.Play();
        }
    }

    public static void StopBGM()
    {
        _bgmSource.Stop();
    }

    public static void StartLoop(AudioClip clip)
    {
        _loopSource.clip = clip;
        _loopSource.Play();
    }

    public static void StartLoop(string soundName)
    {
        AudioClip clip = _soundLibrary.GetSound(soundName);
        if (clip)
        {

            _loopSource.clip = clip;
            _loopSource.Play();
        }
    }

    public static void StopLoop()
    {
        if (_loopSource)
        {
            _loopSource.Stop();
        }
    }

    public static void SetLoopSpeed(float speed)
    {
        _loopSource.pitch = speed;
    }

    public static void Play(string soundName)
    {
        AudioClip clip = _soundLibrary.GetSound(soundName);

        if (clip)
        {
            // PlayOneShot lets overlapping effects share one source without cutting each other
            // off.
            _oneShotSource.PlayOneShot(clip);
        }
    }

    public static void Play(AudioClip clip)
    {
        _oneShotSource.PlayOneShot(clip);
    }
}
