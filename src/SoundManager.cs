/*
 * Keeps the sound on/off setting in PlayerPrefs under "AudioOn" (1 on, 0 off), plays indexed sound
 * effects through this object's AudioSource, and plays background music on an AudioSource it
 * creates at runtime. Start reads the saved setting, sets the button sprite and the ambiance mute,
 * and starts music only when sound is on. Each track schedules the next with Invoke when it ends.
 * AudioOnOff flips the saved setting and mutes or starts music, while MuteOnPause and
 * UnMuteUnPause only change mute flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Only the first track depends on this: Order starts at index 0 and Random at a random index,
    /// while every later track is picked at random by NewRandomTrack.
    /// </summary>
    public enum PlayMode {Order ,Random};
    
    public Sprite AudioOnSprite;
    public Sprite AudioOffSprite;
    public Button AudioButton;
    public AudioSource AmbianceAudio;
    /// <summary>
    /// Assigned in Awake, so the SoundManager that awoke last is the one reached through it.
    /// </summary>
    public static SoundManager instance;
    private AudioSource audioSource;
    
    [Header("Menu Background Music")]
    public PlayMode playMode;
    [Range(0, 1)]
    public float musicVolume;
    public AudioSource bgmAudio;
    
    /// <summary>
    /// Index of the track now playing, which NewRandomTrack avoids picking again.
    /// </summary>
    int lastIndex;

    [HideInInspector] public bool InGameMusicIsOn;
    int StoredAudioValue;
    
    [Header("Additional Sounds")]
    public List<AdditionalGameSounds> additionalGameSounds = new List<AdditionalGameSounds>();
    public bool SFXisOn = false;

    public List<AudioClip> backgroundMusic = new List<AudioClip>();

    [System.Serializable]
    public class AdditionalGameSounds
    {
        public string soundName;
        public AudioClip sound;
    }
    
    void Start()
    {
        InitAudio();
        
        if (SFXisOn == true)
        {
            StartMusic();
        }
    }
    
    void Awake()
    {
        instance = this;
        audioSource = gameObject.GetComponent<AudioSource>();
    }
    
    void InitAudio()
    {
        if (PlayerPrefs.HasKey("AudioOn"))
        {
            StoredAudioValue = PlayerPrefs.GetInt("AudioOn");
            if (StoredAudioValue == 0)
            {
                SFXisOn = false;
                AudioButton.image.sprite = AudioOffSprite;
            }
            else
            {
                SFXisOn = true;
                AudioButton.image.sprite = AudioOnSprite;
            }
        }
        else
        {
            PlayerPrefs.SetInt("AudioOn", 1);
            SFXisOn = true;
        }

        if (AmbianceAudio)
        {
            if (SFXisOn == true)
            {
                AmbianceAudio.mute = false;
            }
            else
            {
                AmbianceAudio.mute = true;
            }
        }
    }

    /// <summary>
    /// Pitch and volume are written to the shared AudioSource, so they stay set until the next
    /// call; sound2D chooses spatialBlend 0 (fully 2D) or 1 (fully 3D).
    /// </summary>
    public void PlaySound(int SoundID, string name, float Pitch, float Volume, bool sound2D)
    {
        if (sound2D == true)
        {
            audioSource.spatialBlend = 0.0f;
        }
        else
        {
            audioSource.spatialBlend = 1.0f;
        }

        audioSource.pitch = Pitch;
        audioSource.volume = Volume;

        audioSource.PlayOneShot(additionalGameSounds[SoundID].sound);
    }
    
    
    /// <summary>
    /// Creates a new "Background Music" object on each call and points bgmAudio at it; with a
    /// single clip the source loops, otherwise the Invoke in PlayMusicTrack moves on to another
    /// track.
    /// </summary>
    public void StartMusic()
    {
        if (backgroundMusic.Count > 0)
        {
            GameObject go = new GameObject("Background Music");
            go.AddComponent<AudioSource>();
            bgmAudio = go.GetComponent<AudioSource>();
            bgmAudio.loop = (backgroundMusic.Count == 1);
            bgmAudio.spatialBlend = 0.0f;
            bgmAudio.volume = musicVolume;
            
            int rand = (playMode == PlayMode.Random) ? Random.Range(0, backgroundMusic.Count) : 0;
            PlayMusicTrack(rand);
        }
    }

    private void PlayMusicTrack(int index)
    {
        bgmAudio.clip = backgroundMusic[index];
        bgmAudio.Play();
        lastIndex = index;
        // Schedules the next pick after the clip's length in seconds, so tracks follow one another
        // without polling.
        Invoke("audioFinished", bgmAudio.clip.length);
    }

    void audioFinished()
    {
        Debug.Log("Audio Finished");
        NewRandomTrack();
    }

    /// <summary>
    /// With more than one track, re-rolls until the index differs from lastIndex: with three tracks
    /// and lastIndex 1, only 0 or 2 is accepted. With one track the loop is skipped and index 0
    /// replays.
    /// </summary>
    private void NewRandomTrack()
    {
        int randInt = 0;
        while (backgroundMusic.Count > 1)
        {
            randInt = Random.Range(0, backgroundMusic.Count);
            
            if (randInt != lastIndex)
                break;
        }
        PlayMusicTrack(randInt);
    }

    public void Button01SFX()
    {
        if (SFXisOn == true)
        {
            PlaySound(0, "Button01", 1.2f, 0.35f, true);
        }
    }

    public void OpenDoorSFX()
    {
        if (SFXisOn == true)
        {
            PlaySound(1, "OpenDoor", 1.1f, 0.25f, true);
        }
    }

    public void CollectCubeSFX()
    {
        if (SFXisOn == true)
        {
            PlaySound(2, "CollectCube", 1.0f, 1.0f, true);
        }
    }

    public void PlayerDeathSFX()
    {
        if (SFXisOn == true)
        {
            PlaySound(3, "PlayerDeath", 0.8f, 0.65f, true);
        }
    }
    
    public void LevelUpSFX()
    {
        if (SFXisOn == true)
        {
            PlaySound(4, "LevelUp", 1.0f, 0.7f, true);
        }
    }
    
    /// <summary>
    /// Must be run through StartCoroutine; lowers music volume by 0.35 per second, so a volume of
    /// 0.7 fades in about two seconds, then sets it to exactly zero and stops the source.
    /// </summary>
    public IEnumerator FadeSound()
    {
        if (bgmAudio)
        {
            while (bgmAudio.volume > 0.01f)
            {
                bgmAudio.volume -= Time.deltaTime * 0.35f;
                yield return null;
            }
            bgmAudio.volume = 0.0f;
            bgmAudio.Stop();
        }
    }

    /// <summary>
    /// Decides from the saved value rather than SFXisOn; turning on starts music if none was
    /// created yet, turning off only mutes, and a stored value other than 0 or 1 changes nothing.
    /// </summary>
    public void AudioOnOff()
    {
        StoredAudioValue = PlayerPrefs.GetInt("AudioOn");
        
        if (StoredAudioValue == 0)
        {
            PlayerPrefs.SetInt("AudioOn", 1);
            SFXisOn = true;
            AudioButton.image.sprite = AudioOnSprite;
            
            if (bgmAudio)
            {
                bgmAudio.mute = false;
            }
            else
            {
                StartMusic();
            }

            if (AmbianceAudio)
            {
                AmbianceAudio.mute = false;
            }
        }
        else if(StoredAudioValue == 1)
        {
            PlayerPrefs.SetInt("AudioOn", 0);
            SFXisOn = false;
            AudioButton.image.sprite = AudioOffSprite;

            if (bgmAudio)
            {
                bgmAudio.mute = true;
            }
            
            if (AmbianceAudio)
            {
                AmbianceAudio.mute = true;
            }
        }
    }

    /// <summary>
    /// Changes only the mute flags, leaving SFXisOn and the saved setting as they are.
    /// </summary>
    public void MuteOnPause()
    {
        if (bgmAudio)
        {
            bgmAudio.mute = true;
        }

        if (AmbianceAudio)
        {
            AmbianceAudio.mute = true;
        }
    }
    
    /// <summary>
    /// Unmutes both sources without checking SFXisOn.
    /// </summary>
    public void UnMuteUnPause()
    {
        if (bgmAudio)
        {
            bgmAudio.mute = false;
        }
        if (AmbianceAudio)
        {
            AmbianceAudio.mute = false;
        }
    }
}
