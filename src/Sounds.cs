/*
 * Static sound manager. The first call to Play or BGM builds a persistent "Sounds" object with an
 * audio listener, five effect sources used in rotation and two looping music sources used
 * alternately. Mute settings live in PlayerPrefs as MuteSFX and MuteBGM, with 0 meaning on. Muted
 * effects are faded out and then skipped. Muted music is only set to volume 0, so the track keeps
 * running and can be restored in place.
 */
using UnityEngine;
using System.Collections;

public class Sounds : MonoBehaviour
{
    private static Sounds instance;
    private static AudioListener listener;
    private static GameObject soundsGO;
    private static AudioSource currBGMSource;
    /// <summary>
    /// Round-robin pool: five one-shots can overlap before the oldest slot is reused.
    /// </summary>
    private static AudioSource[] sources = new AudioSource[5];
    private static AudioSource[] bgmSources = new AudioSource[2];
    private static int lastPlayedSource = 0;
    private static int lastBgmSource = 0;

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public static void Play(AudioClip clipToPlay)
    {
		// Checked before CheckInstance, so a muted effect never creates the sound object.
		if (!ShouldPlaySFX())
		{
			return;
		}
		
        CheckInstance();
        AudioSource source = GetNextAudioSource();
        source.PlayOneShot(clipToPlay);
    }

   public static void BGM(AudioClip bgmToPlay)
    {
        CheckInstance();

        if (currBGMSource &&currBGMSource.isPlaying)
        {
            Stop(currBGMSource);
        }

        AudioSource source = GetNextBGMSource();
        source.clip = bgmToPlay;
        source.Play();
        // Pitch acts on currBGMSource, which GetNextBGMSource has just set to this source.
        Pitch(1f);

        // The track still starts when music is muted, at volume 0, so ToggleBGM can just raise it.
        if (ShouldPlayBGM())
        {
            source.volume = 1f;
        }
        else
        {
            source.volume = 0f;
        }
    }

    public static AudioSource GetNextAudioSource()
    {
        // Advances before reading, so the first call returns sources[1] and the cycle runs 1, 2,
        // 3, 4, 0.
        lastPlayedSource = (lastPlayedSource + 1) % sources.Length;
        return sources[lastPlayedSource];
    }

    public static AudioSource GetNextBGMSource()
    {
        // Reads then advances, so calls alternate 0, 1, 0, and currBGMSource follows the returned
        // source.
        AudioSource source = bgmSources[lastBgmSource];
        lastBgmSource = (lastBgmSource + 1) % bgmSources.Length;

        currBGMSource = source;

        return source;
    }

    public static AudioSource AddAudioSource(GameObject obj)
    {
        AudioSource a = obj.AddComponent<AudioSource>(); 
        // Doppler and pan level 0 make the sources play as flat 2D sound regardless of position.
        a.dopplerLevel = 0f;
        a.panLevel = 0f;
        a.rolloffMode = AudioRolloffMode.Linear;
        a.playOnAwake = false;
        return a;
    }
    
    public static bool CheckInstance()
    {
        if (instance)
        {
            return true;
        }

        soundsGO = new GameObject("Sounds");
        instance = soundsGO.AddComponent<Sounds>();
        listener = soundsGO.AddComponent<AudioListener>();
        listener.velocityUpdateMode = AudioVelocityUpdateMode.Auto;

        sources[0] = AddAudioSource(soundsGO);
        sources[1] = AddAudioSource(soundsGO);
        sources[2] = AddAudioSource(soundsGO);
        sources[3] = AddAudioSource(soundsGO);
        sources[4] = AddAudioSource(soundsGO);

        bgmSources[0] = AddAudioSource(soundsGO);
        bgmSources[1] = AddAudioSource(soundsGO);

        bgmSources[0].loop = true;
        bgmSources[1].loop = true;

        return true;
    }

    public static void FadeOut(AudioSource source)
    {
        // ignoretimescale keeps the half-second fade running while the game is paused at timeScale
        // 0; on completion the source is passed to Stop.
        Hashtable args = iTween.Hash("audiosource", source, "volume", 0, "time", 0.5f, "oncomplete", "Stop", "oncompleteparams", source, "ignoretimescale", true);
        iTween.AudioTo(soundsGO, args);
    }

    public static void FadeOutButNotStop(AudioSource source)
    {
        Hashtable args = iTween.Hash("audiosource", source, "volume", 0, "time", 0.5f, "ignoretimescale", true);
        iTween.AudioTo(soundsGO, args);
    }

    public static void Stop(AudioSource source)
    {
        source.Stop();
    }

    public static void Pause(AudioSource source)
    {
        source.Pause();
    }

    public static void Pitch(float pitch)
    {
        currBGMSource.pitch = pitch;
    }

    public static bool ShouldPlaySFX()
    {
        return PlayerPrefs.GetInt("MuteSFX", 0) == 0;
    }

    public static bool ToggleSFX()
    {
		if (ShouldPlaySFX())
		{
			PlayerPrefs.SetInt("MuteSFX", 1);
			StopAllSFX();
		}
		else
		{
			PlayerPrefs.SetInt("MuteSFX",0);
			// Muting faded the playing effects to volume 0, so unmuting restores it.
			foreach (AudioSource a in sources)
			{
				if (a)
				{
					a.volume = 1f;
				}
			}
		}
        
		return ShouldPlaySFX();
    }

    public static bool ShouldPlayBGM()
    {
        return PlayerPrefs.GetInt("MuteBGM", 0) == 0;
    }

    public static bool ToggleBGM()
    {
		if (ShouldPlayBGM())
		{
			PlayerPrefs.SetInt("MuteBGM", 1);
			StopAllBGM();
		}
		else
		{
			PlayerPrefs.SetInt("MuteBGM",0);
			PlayAllBGM();
		}
		
		return ShouldPlayBGM();
    }

    /// <summary>
    /// Loops without null checks, so the sources must already exist from CheckInstance.
    /// </summary>
    public static void PauseSFX()
    {
        foreach (AudioSource a in sources)
        {
            a.Pause();
        }
    }

    public static void ResumeSFX()
    {
        foreach (AudioSource a in sources)
        {
            a.Play();
        }
    }

    public static void StopAllSFX()
    {
        foreach (AudioSource a in sources)
        {
            if (a && a.isPlaying)
            {
                FadeOut(a);
            }
        }
    }

    /// <summary>
    /// Only fades the volume; the music keeps playing silently so PlayAllBGM can restore it.
    /// </summary>
    public static void StopAllBGM()
    {
        if (currBGMSource && currBGMSource.isPlaying)
        {
            FadeOutButNotStop(currBGMSource);
        }
    }

    public static void PlayAllBGM()
    {
        if (currBGMSource)
        {
            currBGMSource.volume = 1f;
        }
    }
}
