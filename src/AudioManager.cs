using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the scene's sound entries by name on the effects source, and keeps the music source in
/// step with the game: title music over the menus, game music in play.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    [System.Serializable]
    public class Sound
    {
        public string name;
        public AudioClip clip;
        public float volume = 1.0f;
    }

    public Sound[] sounds;
    public AudioSource effectsSource;
    public AudioSource musicSource;
    public AudioClip titleMusic;
    public AudioClip gameMusic;

    private float musicVolume = 1.0f;
    private float endWaveMusicVolume = 0.4f;

    protected AudioManager() { } // guarantee this will be always a singleton only - can't use the constructor!

    private void Start()
    {
        PlayMusic(titleMusic);
    }

    public void Play(string name, float volume = 1.0f, float pitch = 1.0f)
    {
        foreach (Sound sound in sounds)
        {
            if (sound.name == name)
            {
                effectsSource.pitch = pitch;
                effectsSource.PlayOneShot(sound.clip, sound.volume * volume);
                return;
            }
        }

        Debug.LogError("No sound entry named " + name);
    }

    /// <summary>
    /// Starts the clip from the beginning at full volume, unless it is already playing.
    /// </summary>
    private void PlayMusic(AudioClip clip)
    {
        StopAllCoroutines();
        musicSource.volume = musicVolume;

        if (musicSource.clip != clip || !musicSource.isPlaying)
        {
            musicSource.clip = clip;
            musicSource.Play();
        }
    }

    public void OnGameStart()
    {
        PlayMusic(gameMusic);
    }

    public void OnGamePaused()
    {
        musicSource.Pause();
    }

    public void OnGameUnPaused()
    {
        musicSource.UnPause();
    }

    public void OnEndWaveStarted()
    {
        // The music steps back under the end-of-wave charge.
        musicSource.volume = endWaveMusicVolume;
    }

    public void OnEndWaveFinished()
    {
        musicSource.volume = musicVolume;
    }

    public void OnPlayerCrashed(float timeUntilGameOver)
    {
        StopAllCoroutines();
        StartCoroutine(FadeOutMusic(timeUntilGameOver));
    }

    public void OnGameOver()
    {
        PlayMusic(titleMusic);
    }

    public void OnReturnToTitlescreen()
    {
        PlayMusic(titleMusic);
    }

    private IEnumerator FadeOutMusic(float duration)
    {
        float startVolume = musicSource.volume;

        for (float timeElapsed = 0.0f; timeElapsed < duration; timeElapsed += Time.deltaTime)
        {
            musicSource.volume = Mathf.Lerp(startVolume, 0.0f, timeElapsed / duration);
            yield return null;
        }

        musicSource.Stop();
    }
}
