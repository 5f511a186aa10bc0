/*
 * Plays background music and the coin, jump and button sounds according to the music and sound
 * flags stored in saveData. Each toggle method flips its stored flag, applies it to the cached
 * copy and saves locally. Start reads saveData.Instance.mData, so saveData must be ready before
 * this component starts.
 */
using UnityEngine;

public class audioManager : MonoBehaviour
{

    public static audioManager Instance = null;    // Static instance of audioManager which allows it to be accessed by any other script.

    public AudioSource backGroundMusicAudio;
    public AudioSource coinSoundAudio;
    public AudioSource jumpSoundAudio;
    public AudioSource buttonSoundAudio;

    /// <summary>
    /// Cached copies of the saved flags. The three play methods check soundEnabled only.
    /// </summary>
    private bool musicEnabled;
    private bool soundEnabled;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        musicEnabled = saveData.Instance.mData.music;
        soundEnabled = saveData.Instance.mData.sound;
        if (backGroundMusicAudio != null)
        {
            // With music off, the track is started and immediately paused rather than left
            // unplayed.
            if (!musicEnabled)
            {
                backGroundMusicAudio.Play();
                backGroundMusicAudio.Pause();
            }
            else
            {
                backGroundMusicAudio.Play();
            }
        }
        
    }

    public void UpdateSoundSetting()
    {
        // Flips the saved flag first, so the cached copy and the local save both take the new
        // value.
        saveData.Instance.mData.sound = !saveData.Instance.mData.sound;
        soundEnabled = saveData.Instance.mData.sound;
        saveData.Instance.saveLocal();
    }

    public void UpdateMusicSetting()
    {
        saveData.Instance.mData.music = !saveData.Instance.mData.music;
        musicEnabled = saveData.Instance.mData.music;
        if (!musicEnabled)
        {
            backGroundMusicAudio.Play();
            backGroundMusicAudio.Pause();
        } else
        {
            backGroundMusicAudio.Play();
        }
        saveData.Instance.saveLocal();
    }

    public void playCoinSound()
    {
        if (soundEnabled)
        {
            coinSoundAudio.Play();
        }
    }

    public void playJumpSound()
    {
        if (soundEnabled)
        {
            jumpSoundAudio.Play();
        }
    }

    public void playButtonSound()
    {
        if (soundEnabled)
        {
            buttonSoundAudio.Play();
        }
    }
}
