using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// using singleton class 
/// use music audio source to Play && stop music.
/// use effect audio source to play && stop effect.
/// </summary>
public class Audio : MonoBehaviour {


	[SerializeField]
	private AudioSource musicAudioSource;

	/// <summary>
	/// 0.85f => audioSource volume for music
	/// 1f => audioSource volume for effect
	/// </summary>
	public const float MUSIC_VOLUME = 0.85f;

	public const float EFFECT_VOLUME = 1f;

	[SerializeField]
	private AudioSource effectAudioSource;

	[Tooltip("Assign audio clips, use clip index to play clip")]
	[SerializeField]
	private AudioClip[] audioClips;


	public static Audio instance;

	/// <summary>
	/// Music for the game to playing background.
	/// </summary>
	public AudioSource MusicAudioSource{
		get{
			return musicAudioSource;
		}
		set{
			musicAudioSource = value;
		}
	}

	/// <summary>
	/// Gets or sets the effect audio source. Effect for player actions.
	/// </summary>
	/// <value>The effect audio source.</value>
	public AudioSource EffectAudioSource{
		get{
			return effectAudioSource;
		}
		set{
			effectAudioSource = value;
		}
	}
	private void Awake()
	{

		// The first instance becomes the shared one. Any later copy, such as one in a reloaded
		// scene, destroys its whole GameObject so only one set of audio sources plays.
		if (instance == null)
		{
			instance = this;
            // Only the first instance gets here, so analytics preferences are cleared and the
            // session start is logged once per run.
            AnalyticsData.ClearPreferences();
            AnalyticsEvents.OnSessionStart();
			DontDestroyOnLoad(this);
		}

		else if (this != instance)
		{
			Destroy(this.gameObject);
		}
	}
    void OnApplicationQuit()
    {
        Debug.Log("Here");
        // The session end is reported only on quit, with the current screen, ad impact and total
        // time spent.
        AnalyticsEvents.OnSessionEnd(AnalyticsData.CurrentScreen.ToString(),
            AnalyticsData.GetAdImpact(), AnalyticsData.GetTotalTimeSpent());
    }
    /// <summary>
    /// Plays the music.
    /// </summary>
    public void PlayMusic()
	{
		// A Music setting of 0 means music is on. The isPlaying check stops a repeated call from
		// restarting the track.
		if(PreferenceManager.Music == 0 && ! musicAudioSource.isPlaying)
		{
			musicAudioSource.Play();

		}
	}

	/// <summary>
	/// Sets the music volume.
	/// </summary>
	/// <param name="volume">Volume.</param>
	public void SetMusicVolume(float volume)
	{
		musicAudioSource.volume = volume;
	}
		
	/// <summary>
	/// Stops the music.
	/// </summary>
	public void StopMusic()
	{
		musicAudioSource.Stop ();
	}

	/// <summary>
	/// Pauses the music.
	/// </summary>
	public void PauseMusic()
	{
		musicAudioSource.Pause ();
	}

	/// <summary>
	/// Uns the pause music.
	/// </summary>
	public void UnPauseMusic()
	{
		// Unpause follows the same setting, so music the player turned off stays silent.
		if(PreferenceManager.Music == 0)
		{
			musicAudioSource.UnPause ();

		}
	}

	/// <summary>
	/// Plays the effect.
	/// </summary>
	/// <param name="effectIndex">Effect name from audioClips Array</param>
	public void PlayEffect(int effectIndex)
	{
		if(PreferenceManager.Sound == 0)
		{
			// effectIndex must be a valid index into audioClips or this throws. PlayOneShot lets
			// effects overlap.
			effectAudioSource.PlayOneShot (audioClips [effectIndex]);
		}
	}

	/// <summary>
	/// Stops the effect.
	/// </summary>
	public void StopEffect()
	{
		effectAudioSource.Stop ();
	}

}
