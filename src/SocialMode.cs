/*
 * Localizes the achievement and ranking button labels, each set on both a front and a back label,
 * and forwards button clicks to GPGSManager after playing the button sound.
 */
using UnityEngine;

public class SocialMode : MonoBehaviour {

    public UILabel AchiveLabel;
    public UILabel AchiveLabel_back;
    public UILabel RankingLabel;
    public UILabel RankingLabel_back;
    
	// Use this for initialization
	void Start () 
    {
        AchiveLabel.text =  LangManager.Instance.GetText_tag("MENU_ACHIVEMENT");
        AchiveLabel_back.text = LangManager.Instance.GetText_tag("MENU_ACHIVEMENT");
        RankingLabel.text = LangManager.Instance.GetText_tag("MENU_RANKIG");
        RankingLabel_back.text = LangManager.Instance.GetText_tag("MENU_RANKIG");
	}

    public void OnClick_Achievement()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        
        // ShowAchievements checks sign-in again itself; when not signed in, nothing is shown.
        if (Singleton<GPGSManager>.Instance.CheckUsingGPGS())
        {
            Singleton<GPGSManager>.Instance.ShowAchievements();
        }
    }

    public void OnClick_LeaderBoardStageRanking()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        // The leaderboard buttons rely only on the check inside GPGSManager, so nothing opens when
        // not signed in.
        Singleton<GPGSManager>.Instance.ShowLeaderBoardStageRanking();
    }

    public void OnClick_LeaderBoardEndLessRanking()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        Singleton<GPGSManager>.Instance.ShowLeaderBoardEndLess();
    }

}
