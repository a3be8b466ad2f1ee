/*
 * Keeps one persistent audio manager that switches background music on scene loads and holds sound
 * effect clips reachable through the static instance. A scene load or Play casts the level index
 * to LoadLevelScene and invokes the method whose name equals that value. That method fades the
 * other tracks and starts its own looped track. Close destroys the track objects through AllClose
 * and clears GameManager.IsBGMOn, which gates switching on later loads.
 */
using UnityEngine;

public class BaseManager : MonoBehaviour {

    public AudioClip menuMusic;
    /// <summary>
    /// Static, like the two track fields below, so the playing track outlives scene loads and is
    /// shared by every BaseManager.
    /// </summary>
    public static GameObject globalMenuMusic;

    public AudioClip gameMusic;
    public static GameObject globalGameMusic;
    public AudioClip titleMusic;
    public static GameObject globalTitleMusic;

    public AnimationClip fadeClip;

    public AudioClip sfxButton;
    public AudioClip sfxRainBow;
    public AudioClip sfxBomb;
    public AudioClip sfxLighting;
    public AudioClip sfxSwap;
    public AudioClip sfxTouched;
    public AudioClip sfxDrop;
    public AudioClip sfxReadyGo;
    public AudioClip sfxThrow;
    public AudioClip sfxVictory;
    public AudioClip sfxFailed;


    public AudioClip sfxUIButtonSound1;
    public AudioClip sfxUIButtonSound2;
    public AudioClip sfxUIButtonSound3;
    public AudioClip sfxBubbleShoot;
    public AudioClip sfxBubbleKill;

    public AudioClip sfxUsingRazer;
    public AudioClip sfxUsingIce;
    public AudioClip sfxUsingAppendBubble;


    public AudioClip sfxResult1;
    public AudioClip sfxResult2;

    public static BaseManager instance = null;

    /// <summary>
    /// Tracks follow scenes only while IsBGMOn is set; loading index 2, for example, invokes the
    /// method named by (LoadLevelScene)2.
    /// </summary>
    void OnLevelWasLoaded(int LoadLevel)
    {
        if (GameManager.IsBGMOn)
        {
            LoadLevelScene lv = (LoadLevelScene)LoadLevel;
            Invoke(lv.ToString(), 0f);
        }
    }

    void InitTitle()
    {
        if (globalMenuMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(globalMenuMusic, -1f, true));
        }
        if (globalGameMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(globalGameMusic, -1f, true));
        }
        globalTitleMusic = AudioHelper.CreateGetFadeAudioObject(titleMusic, true, fadeClip, "Audio-TitleMusic");
        StartCoroutine(AudioHelper.FadeAudioObject(globalTitleMusic, 0.5f, true));
    }
    void InitSelectMap()
    {
        if (globalTitleMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(globalTitleMusic, -1f, true));
        }
        if (globalGameMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(globalGameMusic, -1f, true));
        }
        globalMenuMusic = AudioHelper.CreateGetFadeAudioObject(menuMusic, true, fadeClip, "Audio-MenuMusic");
        StartCoroutine(AudioHelper.FadeAudioObject(globalMenuMusic, 0.5f, true));
    }
    void InitInGame()
    {
        if (globalTitleMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(globalTitleMusic, -1f, true));
        }
        if (globalMenuMusic != null)
        {
            StartCoroutine(AudioHelper.FadeAudioObject(globalMenuMusic, -1f, true));
        }
        // Game music is created only when none exists, so moving between in-game scenes keeps the
        // current track instead of restarting it.
        if (globalGameMusic == null)
        {
            globalGameMusic = AudioHelper.CreateGetFadeAudioObject(gameMusic, true, fadeClip, "Audio-GameMusic");
            StartCoroutine(AudioHelper.FadeAudioObject(globalGameMusic, 0.5f, true));
        }
    }

    void OnEnable()
    {
        // The first enabled manager becomes the instance and persists across loads; later ones
        // leave it unchanged.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
    }

    public static BaseManager GetInstance()
    {
        return instance;
    }


    public void Play(int loadLevel) {
        // Does nothing while a menu track object exists; otherwise starts the level's music and
        // sets the flag so later loads keep switching.
        if (globalMenuMusic != null) {
            return;
        }
        LoadLevelScene lv = (LoadLevelScene)loadLevel;
        Invoke(lv.ToString(), 0f);
        GameManager.IsBGMOn = true;
    }

    public void Close()
    {
        AllClose();
        GameManager.IsBGMOn = false;
    }

    public void AllClose()
    {
        // Destroys whichever track objects exist; only the title field is also reset to null.
        if (globalTitleMusic != null)
        {
            Destroy(globalTitleMusic);
            globalTitleMusic = null;
        }

        if (globalMenuMusic != null)
        {
            Destroy(globalMenuMusic);
        }

        if (globalGameMusic != null)
        {
            Destroy(globalGameMusic);
        }
    }




}
