/*
 * Runs the exit confirmation popup. Each time it is enabled it fills its labels with localized
 * text, picks one of the random tip texts, and hides the ad panel for premium players. Confirming
 * saves game data, sets the exit flag on GameManager and hides the popup. Cancelling only hides
 * it, and each recommendation button opens the URL that matches its position among its siblings.
 */
using UnityEngine;
using System;

public class ExitPopupMenu : PopupMenu
{
    public GameObject AD;
    public UILabel CommentLabel;
    public UILabel TipLabel;
    public UILabel OkLabel;
    public UILabel NoLabel;
    public UILabel TitleLabel;

    /// <summary>
    /// Indexed by the sibling index of the pressed recommendation button, so button order under
    /// their parent must match this array; a button at sibling index 4 or more would index past its
    /// end.
    /// </summary>
    private String[] _Urls = new String[] {  "https://play.google.com/store/apps/details?id=com.example.gameone", 
                                             "https://play.google.com/store/apps/details?id=com.example.gametwo", 
                                             "https://play.google.com/store/apps/details?id=com.example.gamethree&referrer=utm_source%3Dexample",
                                             "https://play.google.com/store/apps/details?id=com.example.gamefour"
                                           };
    /// <summary>
    /// Exclusive upper bound for Random.Range, so the tip tag is HOME_EXIT_RANDOM0 or
    /// HOME_EXIT_RANDOM1.
    /// </summary>
    private int _RandomRange = 2;

    private void Start()
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        OkLabel.text = LangManager.Instance.GetText_tag("YES");
        NoLabel.text = LangManager.Instance.GetText_tag("NO");
        TitleLabel.text = LangManager.Instance.GetText_tag("NOTICE");
        CommentLabel.text = LangManager.Instance.GetText_tag("HOME_EXIT_QUESTION");
        TipLabel.text = LangManager.Instance.GetText_tag("HOME_EXIT_RANDOM" + UnityEngine.Random.Range(0, _RandomRange));
        
        if (GameManager.IsGamePremium)
        {
            AD.SetActive(false);
            // With the ad panel hidden, the popup is moved to its parent's origin.
            transform.localPosition = Vector3.zero;
        }
    }

    // 게임 종료 버튼 
    public void OnClick_OKButton()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);

        if (GameManager.IsGameServiceMode)
        {
            PopupMenuManager.Instance.ActiveArea(true);
            GameDataManager.Instance.StartSavingGameData(true);
        }
        else
        {
            GameDataManager.Instance.StartSavingGameData(true);
        }

        GameManager.IsExitGame = true;
        gameObject.SetActive(false);
    }

    // 취소 버튼
    public void OnClick_CancelButton() 
    {
        if(BaseManager.GetInstance() != null)
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);

        gameObject.SetActive(false);
    }

    // 추천 해주는 게임
    public void OnClick_RecommandGame() 
    {
        Transform t = UIButton.current.transform;
        if (BaseManager.GetInstance() != null)
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);

        Application.OpenURL(_Urls[t.GetSiblingIndex()]);
    }
}
