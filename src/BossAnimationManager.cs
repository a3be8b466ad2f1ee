/*
 * Runs the boss-defeat sequence on the level map, which costs stars. StartBeforeAnimation stores
 * the star cost and asks for confirmation. On confirm, StartAnimation deducts the stars, blocks
 * world input and starts the boss and car animations. EndCarAnimation then plays the boss's die
 * state using the index that StartBossAnimation chose, so the boss animation must start first.
 * EndBossAnimation lifts the input block and either opens the next stages or, from the last stage,
 * clears stage 120 and loads the Ending scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossAnimationManager : MonoBehaviour
{

    public GameObject AnimationObj;
    public GameObject BossAnimationObj;
    public GameObject CarAnimationObj;
    public GameObject HitEffect;
    public UISprite CarImage;

    /// <summary>
    /// Cached by Instance. FindObjectOfType runs only while this is null, which includes after the
    /// cached object is destroyed.
    /// </summary>
    private static BossAnimationManager _Instance;
    /// <summary>
    /// Set in StartBossAnimation and read by EndCarAnimation to build the die state name.
    /// </summary>
    private int _Index;
    /// <summary>
    /// Star cost kept between the confirmation popup and StartAnimation, which deducts it.
    /// </summary>
    private int mStarCnt = 0;


    public static BossAnimationManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = GameObject.FindObjectOfType<BossAnimationManager>();
            }

            return _Instance;
        }
    }

    /// <summary>
    /// Every enable resets the scene so the boss is shown and the car is hidden.
    /// </summary>
    void OnEnable()
    {
        InitAnimation();
    }

    void InitAnimation()
    {
        BossAnimationObj.SetActive(true);
        CarAnimationObj.SetActive(false);
    }

    public void StartBeforeAnimation(int starCnt)
    {

        mStarCnt = starCnt;
        string str = LangManager.Instance.GetText_tag("SELECTMAP_ERADICATE_BOSS");
        // Replaces "@" in the localized text with the cost, so a cost of 3 shows as 3.
        str = str.Replace("@", mStarCnt.ToString());

        PopupMenuManager.Instance.ShowQuestionPopup(
       str
        , StartAnimation
        , null);
    }

    void StartAnimation()
    {
        StarData _starData = GameManager.Instance.UserData.StarData;

        // Boss mode starts only when DecreaseHaveStarCount returns true; otherwise the
        // insufficient-stars notice is shown.
        if (_starData.DecreaseHaveStarCount(mStarCnt))
        {
            LevelSelectController.IsBossMode = true;
            // Stays set until EndBossAnimation clears it.
            LevelSelectController.Instance.IsForbidWorldHitting = true;

            AnimationObj.SetActive(true);
            StartBossAnimation();
            StartCarAnimation();
        }
        else
        {
            PopupMenuManager.Instance.ShowNoticePopup(
                LangManager.Instance.GetText_tag("SELECTMAP_UNDERITEM_ITEM4")
                , null
                );
        }
    }

    /// <summary>
    /// Shows the same notice as the failed branch of StartAnimation.
    /// </summary>
    void QuestionPurchaseStar()
    {
        PopupMenuManager.Instance.ShowNoticePopup(
            LangManager.Instance.GetText_tag("SELECTMAP_UNDERITEM_ITEM4")
            , null);
    }

    void StartCarAnimation()
    {
        CarAnimationObj.SetActive(true);
        CarImage.MakePixelPerfect();
    }

    public void EndCarAnimation(GameObject carObj)
    {
        Animator animator = BossAnimationObj.GetComponent<Animator>();

        carObj.GetComponent<TweenRotation>().enabled = true;

        // Index 2 gives the state "BossStage2Die".
        animator.Play("BossStage" + _Index + "Die");

        BossAnimationObj.GetComponent<TweenPosition>().enabled = true;
        BossAnimationObj.GetComponent<TweenScale>().enabled = true;
        BossAnimationObj.GetComponent<TweenRotation>().enabled = true;
        HitEffect.SetActive(true);
    }

    void StartBossAnimation()
    {
        _Index = GameDataManager.Instance.GetBossIndexByCurStage();
        Animator animator = BossAnimationObj.GetComponent<Animator>();

        // 20 곱하기 스테이지는 예외처리로 해당 스테이지 시작전 1회 미리 변경해줌

        if (GameManager.Instance.NextStage % 20 == 0)
        {
            BranchPairSetup.Instance.ActiveBoss(false, _Index);

        }

        animator.Play("BossStage" + _Index + "Normal");
    }

    public void EndBossAnimation()
    {
        LevelSelectController.Instance.IsForbidWorldHitting = false;

        // With LastVisit 119, nextLevel is 120, which is not below 120, so the last stage is
        // cleared and the ending loads.
        int nextLevel = LevelSelectController.LastVisit + 1;

        if (nextLevel < 120)
        {
            BranchPairSetup.Instance.OnNextStages(nextLevel);
        }
        else
        {
            ClearLastStage(120);

            SceneManager.LoadScene("Ending");
        }

        AnimationObj.SetActive(false);
    }

    public void ClearLastStage(int nextLevel)
    {
        // ButtonList is zero-based, so stage 120 is element 119.
        SelectLevel nextLevelObj = BranchPairSetup.Instance.ButtonList[nextLevel - 1].GetComponent<SelectLevel>();
        nextLevelObj.ClearLastStage();
    }

    public void EndHitAnimation(GameObject obj)
    {
        obj.SetActive(false);
    }
}
