/*
 * A central audio player reached through a static reference that Awake sets. Callers need an
 * instance that has already woken before they call SharedController. It has three sources: music,
 * looping effects and one-shot effects. The toggles mute these sources and save the choice in
 * PlayerPrefs as 1 or 0. IsSoundOn and IsMusicOn read those keys with a default of 1, so both
 * start on.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour
{
	private const string PREFS_IS_SOUND_ON = "IS_SOUND_ON";
	private const string PREFS_IS_MUSIC_ON = "IS_MUSIC_ON";

	public AudioClip[] ParticleSounds;
	public AudioClip[] FeedbackSounds;
	public AudioClip[] ApplauseSounds;
	public AudioClip SmokeEffectSound;
	public AudioClip GameBGSound;
	public AudioClip ScrubbingSound;
	public AudioClip PimpleRemoveSound;
	public AudioClip TowelRubSound;
	public AudioClip AppearSound;
	public AudioClip AppearDialogueSound;
	public AudioClip DisappearDialogueSound;
	public AudioClip RubRubSound;
	public AudioClip SprinkleSound;
	public AudioClip ShimmerSound;
	public AudioClip DrippingDropSound;
	public AudioClip FireworkSound;
	public AudioClip ButtonSound;
	public AudioClip CameraShutterSound;
	public AudioClip WhooshSound;

	public AudioSource musicAudioSource;
	public AudioSource soundAudioSourceLoop;
	public AudioSource soundAudioSource;

	private static SoundController sharedController;

	void Awake()
	{
		sharedController = this;
	}

	public void StopMusic()
	{
		musicAudioSource.Stop();
	}

	public static SoundController SharedController()
	{
		return sharedController;
	}

	public void PlayButtonSound()
	{
		PlayFX(ButtonSound);
	}

	public void PlayFX(AudioClip clip)
	{
		if (soundAudioSource == null)
		{
			return;
		}

		soundAudioSource.PlayOneShot(clip);
	}

	public void PlayApplauseEffect()
	{
		// Integer Random.Range excludes its maximum, so the index always stays in range. Each clip
		// array must not be empty.
		this.PlayFX(ApplauseSounds[Random.Range(0, ApplauseSounds.Length)]);
	}


	public void PlayFXLoop(AudioClip clip, float delay = 0)
	{
		if (!soundAudioSourceLoop)
		{
			return;
		}
		// A running loop is never replaced, so it must be stopped before a different loop can
		// start.
		if (soundAudioSourceLoop.isPlaying)
		{
			print("Audio Source looper is already playing.");
			return;
		}

		soundAudioSourceLoop.clip = clip;

		if (delay <= 0)
		{
			soundAudioSourceLoop.Play();
		}
		else
		{
			soundAudioSourceLoop.PlayDelayed(delay);
		}
	}

	public void PlayParticleEffect()
	{
		this.PlayFX(ParticleSounds[Random.Range(0, ParticleSounds.Length)]);
	}

	public void PlayFeedBackFX(float volumeScale = 1.0f)
	{
		if (soundAudioSource == null)
		{
			return;
		}
		soundAudioSource.PlayOneShot(FeedbackSounds[Random.Range(0, FeedbackSounds.Length)], volumeScale);
	}


    public void PlayBackgroundMusic(AudioClip clip)
    {
        if (!musicAudioSource)
            return;

        // Requesting the clip that is already playing leaves it playing, so the track does not
        // restart.
        if (musicAudioSource.clip == clip && musicAudioSource.isPlaying)
            return;

        musicAudioSource.Stop();

        musicAudioSource.clip = clip;
        musicAudioSource.Play();
    }

	private void toggleMusic(bool isEnabled)
	{
		musicAudioSource.mute = !isEnabled;
        PlayerPrefs.SetInt(PREFS_IS_MUSIC_ON, isEnabled ? 1 : 0);
	}

	private void toggleSound(bool isEnabled)
	{
        soundAudioSource.mute = !isEnabled;
        // The sound setting covers both effect sources, the looping one and the one-shot one.
        soundAudioSourceLoop.mute = !isEnabled;
        PlayerPrefs.SetInt(PREFS_IS_SOUND_ON, isEnabled ? 1 : 0);
	}

	public void OnClickedMusicButton(bool isOn)
	{
        toggleMusic(isOn);
	}

	public void OnClickedSoundButton(bool isOn)
	{
        toggleSound(isOn);
    }

    public static bool IsSoundOn()
    {
        if (PlayerPrefs.GetInt(PREFS_IS_SOUND_ON, 1) == 1)
            return true;

        return false;
    }

    public static bool IsMusicOn()
    {
        if (PlayerPrefs.GetInt(PREFS_IS_MUSIC_ON, 1) == 1)
            return true;

        return false;
    }

	/// <summary>
	/// Fades a1 out and a2 in over duration seconds, both scaled by a1's starting volume. For
	/// example, with a duration of 2 and a 0.5s frame, t becomes 0.25, so a1 gets 0.75 and a2 gets
	/// 0.25 of that volume. a1 is left playing at volume 0.
	/// </summary>
	private IEnumerator CrossFade(AudioSource a1, AudioSource a2, float duration)
	{
		float v0 = a1.volume;

        a2.Play();

        float t = 0.0f;
        while (t < 1.0f)
        {
            t = Mathf.Clamp01(t + Time.deltaTime / duration);
            a1.volume = (1.0f - t) * v0;
            a2.volume = t * v0;
            yield return null;
        }
	}
}
