/*
 * A persistent singleton that plays game audio by name, routing each SoundName to a fixed clip and
 * one of four AudioSources, and playing only when the stored MUSIC or SOUND preference is 1 (a
 * missing key counts as 1). Background music loops on audioSourceBG. Accident, level complete and
 * level fail share audioSourceSuccess. Checkpoint, click and turn use this GameObject's own
 * AudioSource, fetched in Start. The remaining methods stop, resume or adjust the background and
 * clock sources.
 */
using UnityEngine;

public class GTSoundManager : MonoBehaviour
{
	public enum SoundName
	{
		MMMUSIC,
		GPMusic,
		ACCIDENT,
		CHECKPOINT,
		CLOCKTICKING,
		LVLCOMPLETE,
		LVLFAIL,
		NORMALCLICK,
		TURN
	}
    /// <summary>
    /// First instance to run Awake; it survives scene loads, and duplicates created later are
    /// destroyed.
    /// </summary>
    public static GTSoundManager instance_;
	AudioSource _audioSource;

    public AudioClip MMMusic;
    public AudioClip GPMusic;
    public AudioClip accident;
    public AudioClip checkpoint;
    public AudioClip clockTicking;
    public AudioClip levelComplete;
    public AudioClip levelFail;
    public AudioClip normalClick;
    public AudioClip turn;

    public AudioSource audioSourceBG;
    public AudioSource audioSourceSuccess;
    public AudioSource audioSourceClockTicking;


    public void Awake()
    {
        if (instance_ == null)
        {
            DontDestroyOnLoad(gameObject);
            instance_ = this;
        }
        else if (instance_ != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void  Start ()
    {        
		// Until this runs, the CHECKPOINT, NORMALCLICK and TURN cases have no source, so PlayMusic
		// must not be called with them before Start.
		_audioSource = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void  Update ()
    {		
	}

	public void PlayMusic(SoundName name)
	{
		// Each case assigns its clip even when the preference is off, so resumeBGMusic later plays
		// whichever background clip was last assigned.
		switch (name) {
		case SoundName.MMMUSIC:
			audioSourceBG.clip = MMMusic;
            audioSourceBG.loop = true;
            if (PlayerPrefs.GetInt(Constants.MUSIC, 1) == 1)
            {
                audioSourceBG.Play();
            }
            break;
        case SoundName.GPMusic:
            audioSourceBG.clip = GPMusic;
            audioSourceBG.loop = true;
            if (PlayerPrefs.GetInt(Constants.MUSIC, 1) == 1)
            {
                audioSourceBG.Play();
            }
            break;
        case SoundName.ACCIDENT:
            // Sounds sharing one source replace each other: playing level fail right after
            // accident cuts the accident clip off.
            audioSourceSuccess.clip = accident;
            if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
                audioSourceSuccess.Play();
            }
            break;
        case SoundName.CHECKPOINT:
			_audioSource.clip = checkpoint;
            if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
				_audioSource.Play ();
			}
			break;
        case SoundName.LVLCOMPLETE:
            audioSourceSuccess.clip = levelComplete;
            if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
                audioSourceSuccess.Play();
            }
            break;
        case SoundName.LVLFAIL:
            audioSourceSuccess.clip = levelFail;
            if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
                audioSourceSuccess.Play();
            }
            break;
        case SoundName.NORMALCLICK:
            _audioSource.clip = normalClick;
            if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
                _audioSource.Play();
            }
            break;
        case SoundName.TURN:
            _audioSource.clip = turn;
            if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
                _audioSource.Play();
            }
            break;
        case SoundName.CLOCKTICKING:
			audioSourceClockTicking.clip = clockTicking;
            if (PlayerPrefs.GetInt(Constants.SOUND, 1) == 1)
            {
                audioSourceClockTicking.Play ();
			}
			break;
        }        
	}

    public void StopBGMusic()
    {
        // After Stop, resumeBGMusic's Play restarts the clip from its beginning, not from where it
        // stopped.
        audioSourceBG.Stop();
    }

    public void resumeBGMusic()
    {
        // As in PlayMusic, a missing MUSIC setting counts as on.
        if (PlayerPrefs.GetInt(Constants.MUSIC, 1) == 1)
        {
            audioSourceBG.Play();
        }
    }

    public void stopClockTicking()
    {
        audioSourceClockTicking.Stop();
    }

    public void setBGSoundVolume(float volume)
    {
        // Unity clamps AudioSource volume to 0–1, so 1.5 acts as 1.
        audioSourceBG.volume = volume;
    }



}
