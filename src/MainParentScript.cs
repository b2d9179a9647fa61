using UnityEngine;
using System.Collections;

/// <summary>
/// Game state, difficulty, music and sound. Its Awake finds the scene's main scripts and fills the
/// shared references in BaseObjectScript. Settings are saved with P31Prefs.
/// </summary>
public class MainParentScript : BaseObjectScript
{
	/// <summary>
	/// Game states: 0 menus, 1 running, 2 starting a battle, 6 paused, 7 resuming.
	/// </summary>
	public enum LOOP
	{
		RUNNING = 1
	}

	public int gameState = 0;
	public int difficulty = 0;

	// Sound table by id; a null entry plays nothing.
	public AudioClip[] sounds;
	public AudioSource soundSource;
	public AudioSource typingSource;
	public AudioSource musicSource;
	public AudioClip music_menu;
	public AudioClip music_battle;
	public AudioClip music_levelFinished;

	// The typing sound, played by TextScript_DR while it types.
	public const int SOUND_TYPING = 12;
	const int SOUND_BAD_ROBOT = 11;
	const int NUM_DIFFICULTIES = 3;

	bool musicEnabled = true;
	bool soundEnabled = true;
	float musicVolume = 1.0f;
	float soundVolume = 1.0f;
	float musicFadeTime = 0.0f;
	float musicFadeTimer = 0.0f;

	void Awake()
	{
		theMainScript = (MainScript_DR)this;
		theHudScript = (HUDScript_DR)Object.FindObjectOfType(typeof(HUDScript_DR));
		theBoardScript = (BoardScript_DR)Object.FindObjectOfType(typeof(BoardScript_DR));
		thePlayerScript = (PlayerScript_DR)Object.FindObjectOfType(typeof(PlayerScript_DR));
		theOpponentScript = (OpponentScript_DR)Object.FindObjectOfType(typeof(OpponentScript_DR));
		theCameraScript = (CameraScript_DR)Object.FindObjectOfType(typeof(CameraScript_DR));
		theObjectsControllerScript = (ObjectsController_DR)Object.FindObjectOfType(typeof(ObjectsController_DR));
		miscFuncs = (MiscFunctionsScript_DR)Object.FindObjectOfType(typeof(MiscFunctionsScript_DR));

		// A fresh save plays at full volume.
		musicEnabled = P31Prefs.getInt("musicOff") == 0;
		soundEnabled = P31Prefs.getInt("soundOff") == 0;
		musicVolume = 1.0f - 0.1f * P31Prefs.getInt("musicVolumeSteps");
		soundVolume = 1.0f - 0.1f * P31Prefs.getInt("soundVolumeSteps");
		difficulty = P31Prefs.getInt("difficulty");
	}

	protected override void Start()
	{
		base.Start();
	}

	public void GoToState(int state)
	{
		gameState = state;
		if (state == 2)
		{
			StartNewGame();
		}
	}

	protected virtual void StartNewGame()
	{
		PlayMusic(music_battle);
	}

	public bool IsMainGameActive()
	{
		return gameState == (int)LOOP.RUNNING;
	}

	public void MyUpdate()
	{
		// Fades the current track out over the time given to StartFadingOutCurrentMusic.
		if (musicFadeTimer > 0 && musicSource != null)
		{
			musicFadeTimer -= Time.deltaTime;
			musicSource.volume = musicVolume * Mathf.Clamp01(musicFadeTimer / musicFadeTime);
			if (musicFadeTimer <= 0)
			{
				musicSource.Stop();
			}
		}
	}

	#region Difficulty
	public void SetDifficulty(int newDifficulty)
	{
		// Steps past the last difficulty wrap back to the first.
		difficulty = newDifficulty % NUM_DIFFICULTIES;
		if (difficulty < 0) difficulty = 0;
		P31Prefs.setInt("difficulty", difficulty);
	}

	public string GetDifficultyStringName()
	{
		switch (difficulty)
		{
			case 1: return "HARD";
			case 2: return "INSANE";
			default: return "NORMAL";
		}
	}

	public float GetDifficultyModifier()
	{
		return 1.0f + 0.5f * difficulty;
	}
	#endregion

	#region Music
	public bool GetMusicEnabled() { return musicEnabled; }
	public float GetMusicVolume() { return musicVolume; }

	public void SetMusicEnabled(bool enabled)
	{
		musicEnabled = enabled;
		P31Prefs.setInt("musicOff", enabled ? 0 : 1);
		if (musicSource == null) return;
		if (enabled)
		{
			// Resumes the paused track, or starts it again if it had stopped.
			musicSource.volume = musicVolume;
			if (!musicSource.isPlaying)
			{
				musicSource.Play();
			}
		}
		else
		{
			musicSource.Pause();
		}
	}

	public void IncreaseMusicVolume() { SetMusicVolume(musicVolume + 0.1f); }
	public void DecreaseMusicVolume() { SetMusicVolume(musicVolume - 0.1f); }

	void SetMusicVolume(float volume)
	{
		musicVolume = SaveVolume(volume, "musicVolumeSteps");
		if (musicSource != null) musicSource.volume = musicVolume;
	}

	/// <summary>
	/// Volumes move in steps of 10% and are saved as the number of steps below full.
	/// </summary>
	float SaveVolume(float volume, string key)
	{
		int steps = Mathf.Clamp(Mathf.RoundToInt((1.0f - volume) * 10), 0, 10);
		P31Prefs.setInt(key, steps);
		return 1.0f - 0.1f * steps;
	}

	public void StartMenuMusic() { PlayMusic(music_menu); }
	public void PlayLevelFinishedMusic() { PlayMusic(music_levelFinished); }

	public void PauseAllMusic()
	{
		if (musicSource != null) musicSource.Pause();
	}

	public void StartFadingOutCurrentMusic(float time)
	{
		musicFadeTime = time;
		musicFadeTimer = time;
	}

	public void SetMusicPitch()
	{
		// The music follows the game speed.
		if (musicSource != null) musicSource.pitch = Time.timeScale;
	}

	void PlayMusic(AudioClip track)
	{
		if (musicSource == null) return;
		musicFadeTimer = 0;
		musicSource.clip = track;
		musicSource.loop = true;
		musicSource.volume = musicVolume;
		if (musicEnabled)
		{
			musicSource.Play();
		}
	}
	#endregion

	#region Sound
	public bool GetSoundEnabled() { return soundEnabled; }
	public float GetSoundVolume() { return soundVolume; }

	public void SetSoundEnabled(bool enabled)
	{
		soundEnabled = enabled;
		P31Prefs.setInt("soundOff", enabled ? 0 : 1);
	}

	public void IncreaseSoundVolume() { soundVolume = SaveVolume(soundVolume + 0.1f, "soundVolumeSteps"); }
	public void DecreaseSoundVolume() { soundVolume = SaveVolume(soundVolume - 0.1f, "soundVolumeSteps"); }

	public void PlayThisSound(int soundId, bool randomPitch)
	{
		PlayThisSound(soundId, randomPitch ? Random.Range(0.9f, 1.1f) : 1.0f);
	}

	public void PlayThisSound_NormalPitch(int soundId)
	{
		PlayThisSound(soundId, 1.0f);
	}

	public void PlayThisSound(int soundId, float pitch)
	{
		if (!soundEnabled || sounds == null || soundId < 0 || soundId >= sounds.Length || sounds[soundId] == null)
		{
			return;
		}
		// Typing has its own source, so StopAllTypingSounds can cut it off.
		AudioSource source = (soundId == SOUND_TYPING) ? typingSource : soundSource;
		if (source == null) return;
		source.pitch = pitch;
		source.PlayOneShot(sounds[soundId], soundVolume);
	}

	public void PlayBadRobotVoice(int damage, float pitch)
	{
		// Heavier hits lower the voice.
		PlayThisSound(SOUND_BAD_ROBOT, Mathf.Clamp(pitch + 0.5f - damage * 0.01f, 0.3f, 1.5f));
	}

	public void StopAllTypingSounds()
	{
		if (typingSource != null) typingSource.Stop();
	}

	public void SetTimeScale()
	{
		// The game runs at normal speed in every state; pausing stops the board, not time.
		Time.timeScale = 1.0f;
	}
	#endregion
}
