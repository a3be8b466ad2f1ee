using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class AudioAndComponentTests
{
    /// <summary>
    /// Looks up an object by name and then its AudioSource; the ?. gives null when no active object
    /// has that name, so a test can assert that a sound is absent.
    /// </summary>
    static AudioSource Sound(string name) { return GameObject.Find(name)?.GetComponent<AudioSource>(); }

    /// <summary>
    /// A bare source on a new GameObject, standing for a sound the audio helpers did not create.
    /// </summary>
    static AudioSource Source(float volume)
    {
        AudioSource source = new GameObject("Source").AddComponent<AudioSource>();
        source.volume = volume;
        return source;
    }

    [Fact]
    public void ButtonSoundPlaysForItsLengthAndNotWithSoundOff()
    {
        World.Start();
        World.Map();
        Host.Click("OptionButton", "OnClick_OptionMenu");
        AudioSource sound = Sound("AudioPlayObject");
        Assert.Same(BaseManager.GetInstance().sfxUIButtonSound3, sound.clip);
        Assert.True(sound.isPlaying && !sound.loop);
        // The button sound is expected to last under half a second: it is still there at 0.4 s and
        // gone by 0.5 s.
        Host.Wait(0.4f);
        // Assert.True with != null is used rather than Assert.NotNull, because a destroyed object
        // only reads as null through Object's own operators.
        Assert.True(sound != null);
        Host.Wait(0.1f);
        Assert.True(sound == null);

        Host.Click("SoundButton", "OnClick_ActivitySound");
        // The 0.5 s wait outlasts any earlier button sound, so the lookup after the second click
        // sees only what that click itself played.
        Host.Wait(0.5f);
        Host.Click("SoundButton", "OnClick_ActivitySound");
        Assert.Null(Sound("AudioPlayObject"));
        World.NoErrors();
    }

    [Fact]
    public void MusicOffStopsTheMapMusicAndTheGameSceneStaysSilent()
    {
        World.Start();
        World.Map();
        Host.Click("OptionButton", "OnClick_OptionMenu");
        // Music is turned off before endless mode starts; after the scene change not a single
        // AudioSource of any kind is expected.
        Host.Click("BGMButton", "OnClick_ActivityBGM");
        Host.Click("OptionCloseButton", "OnClick_CloseShopButton");
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        Host.Click("StartEndlessButton", "StartEndlessMode");
        Host.Wait(0.1f);

        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Empty(Object.FindObjectsOfType(typeof(AudioSource)));
        World.NoErrors();
    }

    [Fact]
    public void GameMusicKeepsPlayingWhenTheStageRestarts()
    {
        World.Start();
        World.Map();
        Host.Click("RankingButton", "ShowRankingPopupMenu");
        Host.Click("StartEndlessButton", "StartEndlessMode");
        // One frame lets the game scene start its music before the test looks it up.
        Host.Frame();
        AudioSource music = Sound("Audio-GameMusic");
        Animation fade = music.GetComponent<Animation>();
        Assert.Same(BaseManager.GetInstance().fadeClip, fade.clip);
        // The music's fade animation is expected to run at half speed.
        Assert.Equal(0.5f, fade[fade.clip.name].speed);

        PopupMenuManager.Instance.ShowWinMenu();
        Host.Click("ReplayButton", "OnClick_RestartButton");
        Host.Click("QuestionYesButton", "OnClick_Yes");
        Host.Wait(1f);

        Assert.False(World.Shown("WinPopup"));
        // Same plus Single shows that the music object from before the restart is the only
        // AudioSource left, so the restart neither replaced it nor added another.
        Assert.Same(music, ((AudioSource[])Object.FindObjectsOfType(typeof(AudioSource))).Single());
        Assert.True(music.isPlaying);
        World.NoErrors();
    }

    [Fact]
    public void OnlyTheFirstBaseManagerIsKeptAndPlayWaitsWhileTheMapMusicPlays()
    {
        World.Start();
        BaseManager first = BaseManager.GetInstance();
        // A second BaseManager is added before the map loads. Its whole GameObject is expected to
        // be destroyed, leaving the first as the instance.
        GameObject second = new GameObject("SecondManagers");
        second.AddComponent<BaseManager>();
        second.AddComponent<SquirrelCounterController>();
        World.Map();
        Assert.True(second == null);
        Assert.Same(first, BaseManager.GetInstance());

        // After a second the map music is playing, and a request to play the title music then
        // starts nothing.
        Host.Wait(1f);
        first.Play((int)LoadLevelScene.InitTitle);
        Host.Frame();
        Assert.Null(Sound("Audio-TitleMusic"));
        World.NoErrors();
    }

    [Fact]
    public void FadeObjectIsKeptUnplayedThenPlayedOrDestroyedBySpeedWhileMusicIsOn()
    {
        World.Start();
        // Created with false, the object holds its clip unplayed, not looping and with no
        // Animation, and it also survives the map load.
        GameObject music = AudioHelper.CreateGetFadeAudioObject(new AudioClip("Music", 9f), false);
        World.Map();
        Assert.True(music != null);
        AudioSource source = music.GetComponent<AudioSource>();
        Assert.False(source.isPlaying || source.loop);
        Assert.Null(music.GetComponent<Animation>());

        BaseManager owner = BaseManager.GetInstance();
        // With music off, a fade at speed -1 leaves the object in place. With music on, speed 1
        // starts it playing and speed 0 destroys it. Each assert follows its StartCoroutine
        // directly, so it sees only what the routine does before its first yield.
        GameManager.IsBGMOn = false;
        owner.StartCoroutine(AudioHelper.FadeAudioObject(music, -1f, false));
        Assert.True(music != null);
        GameManager.IsBGMOn = true;
        owner.StartCoroutine(AudioHelper.FadeAudioObject(music, 1f, true));
        Assert.True(source.isPlaying);
        owner.StartCoroutine(AudioHelper.FadeAudioObject(music, 0f, true));
        Assert.True(music == null);
        World.NoErrors();
    }

    [Fact]
    public void AllAudioIsSilencedThenGivenBackInOrderWithOneForUnsavedSources()
    {
        World.Start();
        Host.Wait(0.1f);
        AudioSource music = Sound("Audio-TitleMusic");
        // A music volume with no saved value comes back from EnableAllAudio as 1, not as the 0.5
        // it had.
        music.volume = 0.5f;
        AudioHelper.EnableAllAudio();
        Assert.Equal(1f, music.volume);
        AudioSource first = Source(0.3f), second = Source(0.6f);

        // Disabling zeroes every source and keeps each volume. Enabling restores 0.3 and 0.6,
        // while the music and the source made after disabling, which had nothing saved, get 1.
        AudioHelper.DisableAllAudio();
        Assert.Equal(0f, music.volume + first.volume + second.volume);
        AudioSource added = Source(0.2f);
        AudioHelper.EnableAllAudio();
        Assert.Equal(new[] { 1f, 0.3f, 0.6f, 1f }, new[] { music, first, second, added }.Select(s => s.volume));

        // SetAudioEnable works through the listener's volume. Turning sound effects off leaves
        // that volume at 1 but stops CreatePlayAudioObject from making an object.
        AudioHelper.SetAudioEnable(false);
        Assert.Equal(0f, AudioListener.volume);
        AudioHelper.SetAudioEnable(true);
        AudioHelper.SetAudioSfxEnable(false);
        Assert.Equal(1f, AudioListener.volume);
        AudioHelper.CreatePlayAudioObject(music.clip);
        Assert.Null(Sound("AudioPlayObject"));
    }

    [Fact]
    public void RenderQueueIsSetOnlyInTheFrameItsSceneLoads()
    {
        World.Start();
        Material own = new Material(), rendered = new Material();
        LV0_RQChanger changer = null;
        // Registered as scene 4 with a builder that sets up an LV0_RQChanger; own is its _mat, and
        // rendered sits on its mesh renderer.
        Engine.RegisterScene("RenderQueueScene", 4, () =>
        {
            changer = new GameObject("Intro").AddComponent<LV0_RQChanger>();
            changer._mat = own;
            changer._renderQueue = 3100;
            changer._meshRender = changer.gameObject.AddComponent<MeshRenderer>();
            changer._meshRender.materials = new[] { rendered };
        });
        Application.LoadLevel("RenderQueueScene");
        // In the first frame after the load only the mesh renderer's material gets 3100, while own
        // stays at 2000; a frame later the changer's object is gone.
        Host.Frame();
        Assert.Equal(3100, rendered.renderQueue);
        Assert.Equal(2000, own.renderQueue);
        Host.Frame();
        Assert.True(changer == null);
    }

    [Fact]
    public void DisableAnimatorStopsEitherAnimationAndSuicideWaitsAMoment()
    {
        World.Start();
        GameObject boss = new GameObject("Boss"), fade = new GameObject("Fade");
        Animator animator = boss.AddComponent<Animator>();
        Animation animation = fade.AddComponent<Animation>();
        DisableAnimator disabler = boss.AddComponent<DisableAnimator>();
        fade.AddComponent<DisableAnimator>();
        // One frame runs the new components' start-up before their methods are called.
        Host.Frame();
        // One DisableAnimator sits beside an Animator and the other beside an Animation, and each
        // call is expected to disable whichever its object has.
        disabler.disableAnimator();
        fade.GetComponent<DisableAnimator>().disableAnimator();
        Assert.False(animator.enabled || animation.enabled);

        // Suicide does not destroy at once: the boss still exists after 0.1 s and is gone after
        // 0.2 s.
        disabler.Suicide();
        Host.Wait(0.1f);
        Assert.True(boss != null);
        Host.Wait(0.1f);
        Assert.True(boss == null);
    }

    [Fact]
    public void TextTakesTheAdapterColourAndAFallenStarStartsAgainLighterTheLarger()
    {
        World.Start();
        TextMesh text = new GameObject("Text").AddComponent<TextMesh>();
        Color red = new Color(1f, 0f, 0f), blue = new Color(0f, 0f, 1f);
        text.color = red;
        MeshAnimationAdapter adapter = text.gameObject.AddComponent<MeshAnimationAdapter>();
        GameObject star = new GameObject("Star");
        RectTransform rect = star.AddComponent<RectTransform>();
        Rigidbody2D body = star.AddComponent<Rigidbody2D>();
        star.AddComponent<StarParticle>();
        // On its first frame the adapter takes the text's current colour; after that, setting
        // adapter.color reaches the text on the next frame.
        Host.Frame();
        Assert.Equal(red, adapter.color);
        adapter.color = blue;
        // At y -800 the star is left where it is; at -801 it is moved back up to somewhere between
        // 200 and 299.
        rect.anchoredPosition = new Vector2(5f, -800f);
        Host.Frame();
        Assert.Equal(blue, text.color);
        Assert.Equal(-800f, rect.anchoredPosition.y);

        rect.anchoredPosition = new Vector2(5f, -801f);
        Host.Frame();
        Assert.InRange(rect.anchoredPosition.y, 200f, 299f);
        // The expected size falls as mass grows, so a mass of 0.2 gives (1 - 0.4) * 50 = 30; the
        // range allows up to 1 below that.
        float expected = (1f - body.mass * 2f) * 50f;
        Assert.InRange(rect.sizeDelta.x, expected - 1f, expected + 0.01f);
        // Also checks which PlayerPrefs type IUtilities hands out.
        Assert.Equal(typeof(Utilities.PlayerPrefs), IUtilities.GetPlayerPref());
    }
}
