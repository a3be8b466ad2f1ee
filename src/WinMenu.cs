/*
 * Shows the level-complete popup. On enable it reads score, max combo and star count from
 * GameplayController and branches on game mode. In Normal mode it credits gold equal to twice the
 * max combo. When the game is not premium, it shows AD for fewer than two stars. It then starts
 * two coroutines: Timer stops the rolling random score and combo digits after 1.5 seconds, and
 * StartAnimationStar reveals stars one by one after 1.8 seconds. Update reads the two flags these
 * coroutines set. Other modes show the final values and stars at once.
 */
using UnityEngine;
using System.Collections;

public class WinMenu : GameScenePopupMenu
{
    [SerializeField]
    private GameObject GetGold;
    
    [SerializeField]
    private UILabel GetGoldLabel;
    
    [SerializeField]
    private GameObject[] StarDisplay;
    [SerializeField]
    private GameObject AD;
    [SerializeField]
    private UILabel TxtLevel;
    [SerializeField]
    private UILabel TxtScore;
    [SerializeField]
    private UILabel TextCombo;
    public UILabel ReplayLabel;
    public UILabel GomapLabel;
    public UILabel TitleLabel;
    public UILabel LevelLabel;
    public UILabel ScoreLabel;
    public UILabel MaxComboLabel;
    /// <summary>
    /// While false, Update writes random digits every frame; Timer or the non-Normal branch of Init
    /// sets it true.
    /// </summary>
    private bool b_RandNumTimer;
    /// <summary>
    /// Set only after the last earned star is revealed, so the gold reward appears after the star
    /// animation.
    /// </summary>
    private bool b_StarAnimEnd;

    void Start()
    {
        ReplayLabel.text = LangManager.Instance.GetText_tag("REPLAY");
        GomapLabel.text = LangManager.Instance.GetText_tag("GOMAP");
        TitleLabel.text = LangManager.Instance.GetText_tag("SUCCESS");
        LevelLabel.text = LangManager.Instance.GetText_tag("LEVEL");
        ScoreLabel.text = LangManager.Instance.GetText_tag("SCORE");
        MaxComboLabel.text = LangManager.Instance.GetText_tag("MAX_COMBO");
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        Init(GameplayController.Instance.CurrentScore, GameplayController.Instance.ComboMax, GameplayController.Instance.StarTargets, GameplayController.Instance.star);
    }

    void Update()
    {
        if (!b_RandNumTimer)
        {
            TxtScore.text = Random.Range(111111, 999999).ToString();
            TextCombo.text = Random.Range(11, 99).ToString();
        }
        else
        {
            TxtScore.text = GameplayController.Instance.CurrentScore.ToString();
            TextCombo.text = GameplayController.Instance.ComboMax.ToString();
        }

        // Example: a max combo of 15 shows 30, matching the gold credited in Init; a zero combo
        // shows nothing.
        if (b_StarAnimEnd && GameplayController.Instance.ComboMax != 0)
        {
            GetGold.SetActive(true);
            GetGoldLabel.text = (GameplayController.Instance.ComboMax * 2).ToString();
        }
    }
    public void Init(uint CurrentScore, int Combo, int[] StarTargets, int star)
    {
        if (GlobalData.gameMode == GlobalData.GameMode.Normal)
        {
            TxtLevel.text = GlobalData.GetCurrentLevel().ToString();
            // Gold is credited on every Init call, and OnEnable makes one on each activation.
            GameManager.Instance.UserData.GoldData.IncreaseHaveGoldCount(Combo * 2);
            if (GameManager.IsGamePremium)
            {
            }
            else
            {
                // One star shows AD; two or three hide it.
                AD.SetActive(star < 2); 
            }
                      
            StartCoroutine(Timer());
            StartCoroutine(StartAnimationStar(star));

            
        }
        else
        {
            TxtLevel.text = GlobalData.GetCurrentLevel().ToString();
            TxtScore.text = CurrentScore.ToString();
            b_RandNumTimer = true;
            // Star indexes StarDisplay directly, so it must not exceed the array length.
            for (int x = 0; x < star; ++x)
            {
                StarDisplay[x].SetActive(true);
            }

            if (GameManager.IsGameServiceMode)
                MeltetiaAdManager.Instance.ShowInter("Inter");

        }
    }

    IEnumerator StartAnimationStar(int star)
    {
        yield return new WaitForSeconds(1.8f);
        // Each star plays a sound when BaseManager exists, then waits 0.2 seconds, so three stars
        // finish about 2.4 seconds in.
        for (int x = 0; x < star; ++x)
        {
            if (BaseManager.GetInstance() != null)
            {
                AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxResult2);
            }

            StarDisplay[x].SetActive(true);

            yield return new WaitForSeconds(0.2f);
        }

        b_StarAnimEnd = true;
    }

    public void RestartAnimationStar(int star)
    {
        for (int x = 0; x < star; ++x)
        {
            // Rewinding the tween and hiding the star lets the restarted coroutine scale it in
            // from the beginning again.
            TweenScale ts = StarDisplay[x].GetComponent<TweenScale>();
            ts.enabled = true;
            ts.ResetToBeginning();
            StarDisplay[x].SetActive(false);
        }

        StartCoroutine(StartAnimationStar(star));
    }

    public void OnClick_RestartButton()
    {


        if (BaseManager.GetInstance() != null)
        {
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        }
        PopupMenuManager.Instance.ShowQuestionPopup(LangManager.Instance.GetText_tag("INGAME_QUESTION_RESTART"), ResultRestart, null);

    }

    /// <summary>
    /// For this popup, the no-hide processing advances to the next level.
    /// </summary>
    public override void ProcessingNoneHideECS()
    {
        GameSceneController.Instance.NextLevel();

    }



    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1.5f);
        b_RandNumTimer = true;
    }
}
