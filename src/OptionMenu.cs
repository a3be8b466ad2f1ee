/*
 * Options popup that toggles background music and sound, switches the language and refreshes
 * localized labels. Awake builds the arrays that OnEnable and the toggles index into: slot 0 holds
 * the "on" look and slot 1 the "off" look. OnEnable and UpdateData read the GameManager flags and
 * fetch text through LangManager. Toggle and language handlers update the visuals, change state
 * and then persist through GameDataManager. The selected language button is drawn at full scale
 * and the others at 0.7.
 */
using UnityEngine;

public class OptionMenu : PopupMenu 
{
    #region Object
	[SerializeField]
	GameObject[] 	LangButtons;

	[SerializeField]
	GameObject		CloudButtonsParent;
	
	[SerializeField] 
	UISprite 		BGMTex			= null;
	
	[SerializeField] 
	UISprite 		SoundTex 		= null;

	[SerializeField]
	UILabel			BGMLabel 		= null;
	
	[SerializeField]
	UILabel 		SoundLabel 		= null;
	
	[SerializeField]
	UILabel 		SaveLabel		= null;
	
	[SerializeField]
	UILabel			LoadLabel 		= null;
	#endregion
	
	#region UILables
	public UILabel BackBottonLabel 	= null;
	public UILabel HelpLabel		= null;
	public UILabel LanguageLabel	= null;
	public UILabel TitleLabel		= null;
	public UILabel AchiveLabel		= null;
	public UILabel AchiveLabel_back	= null;
	public UILabel RankingLabel		= null;
	public UILabel RankingLabel_back= null;
	public UILabel ColldectionLabel	= null;
	public UILabel ColldectionLabel_back= null;
	public UILabel ArcadeLabel	= null;
	public UILabel ArcadeLabel_back	= null;
	public UILabel OptionLabel	= null;
	public UILabel OptionLabel_back	= null;
	public UILabel MenuLabel	= null;
	public UILabel MenuLabel_back	= null;
	#endregion
	
	// 맵선택에서 특정 버튼을 가릴 때 사용하는 객체들
	public GameObject[] HideObject;
	
	// 움직여서는 안되는 ui들을 배치한 위치
	public Transform TopTr;
	
	string[] _BackgroundNames;
	string[] 	_LangNames;
	Color[]		_FontColor;
	   
	void Awake()
	{
		// Index 0 is the orange effect color for "on" and index 1 the brown one for "off",
		// matching the sprite names below.
		_FontColor 			= new Color[2];
		_FontColor[0] 		= new Color(218/255f, 126/255f, 49/255f);
		_FontColor[1] 		= new Color(120/255f, 103/255f, 77/255f);
		
		_BackgroundNames 	= new string[2];
		_BackgroundNames[0] = "option_on";
		_BackgroundNames[1] = "option_off";		
		
		// Nine entries, the same count as the hard-coded langLimit loops over LangButtons.
		_LangNames			= new string[9];
		_LangNames[0]		= "language_text_KOR";
		_LangNames[1]		= "language_text_ENG";		
		_LangNames[2]		= "language_text_JPG";
		_LangNames[3]		= "language_text_RUS";
		_LangNames[4]		= "language_text_ASP";
		_LangNames[5]		= "language_text_CHI";
		_LangNames[6]		= "language_text_FRS";
		_LangNames[7]		= "language_text_PRT";
		_LangNames[8]		= "language_text_TAI";
	}
	void Start()
	{
		UpdateData();
	}
	/// <summary>
	/// Refreshes labels and on/off styling each time the popup opens, so changes made elsewhere
	/// while it was hidden are shown.
	/// </summary>
	protected override void OnEnable ()
	{
		base.OnEnable ();
		TitleLabel.text 			= LangManager.Instance.GetText_tag("MENU_OPTION");
		HelpLabel.text 				= LangManager.Instance.GetText_tag("HELP");
		BackBottonLabel.text 		= LangManager.Instance.GetText_tag("BACK");
		LanguageLabel.text 			= LangManager.Instance.GetText_tag("LANGUAGE");
		
		if (GameManager.IsBGMOn ==  true)
		{
			BGMLabel.text			= LangManager.Instance.GetText_tag("BGM_ON");	
			BGMLabel.effectColor 	= _FontColor[0];
			BGMTex.spriteName 		= _BackgroundNames[0];
		}
		else
		{
			BGMLabel.text			= LangManager.Instance.GetText_tag("BGM_OFF");	
			BGMLabel.effectColor 	= _FontColor[1];
			BGMTex.spriteName 		= _BackgroundNames[1];
		}
		
		if (GameManager.IsSoundOn == true)
		{
			SoundLabel.text			= LangManager.Instance.GetText_tag("SOUND_ON");
			SoundLabel.effectColor	= _FontColor[0];
			SoundTex.spriteName 	= _BackgroundNames[0];
		}
		else
		{
			SoundLabel.text			= LangManager.Instance.GetText_tag("SOUND_OFF");
			SoundLabel.effectColor	= _FontColor[1];
			SoundTex.spriteName 	= _BackgroundNames[1];
		}
		
		
		int langLimit	= 9;
		int curIdx		= (int)GlobalData.CurLanguage;
		
		// Language buttons are rescaled only while HideObject[1] is active. Both LangButtons and
		// HideObject must be long enough for indices 0–8 and 1.
		if (HideObject[1].activeSelf == true)
		{
			for (int i = 0; i < langLimit; ++i)
			{
				// The language enum value is used as the button index. For example, a value of 2
				// leaves the third button at scale 1 and shrinks the rest to 0.7.
				if (i == curIdx )
				{
					LangButtons[i].transform.localScale = new Vector3(1f, 1f, 1f);
				}
				else
				{
					LangButtons[i].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				}
			}
		}
		LangManager.Instance.UpdateLanguage();
	}
	
	/// <summary>
	/// Refreshes the stage info popup's item count, if one exists, before hiding itself.
	/// </summary>
	public void OnClick_CloseShopButton()
	{
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		
		if (StageInfoPopupMenu.Instance != null)
		{
			StageInfoPopupMenu.Instance.UpdateItemCount();
		}
		this.gameObject.SetActive(false);
	}
	
	
	public void OnClick_ActivityBGM()
	{
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);

		ChangeBGM();
	}
	
	public void OnClick_ActivitySound()
	{
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		ChangeSound();
	}
	
	/// <summary>
	/// Picks the branch from the current flag and restyles the label before stopping or starting
	/// music. Unlike ChangeSound, it does not write GameManager.IsBGMOn itself.
	/// </summary>
	private void ChangeBGM()
	{
		if (GameManager.IsBGMOn == true)
		{
			BGMLabel.text	= LangManager.Instance.GetText_tag("BGM_OFF");
			BGMLabel.effectColor = _FontColor[1];
			BGMTex.spriteName = _BackgroundNames[1];
			
			BaseManager.GetInstance().Close();
		}
		else
		{
			BGMLabel.text = LangManager.Instance.GetText_tag("BGM_ON");	
			BGMLabel.effectColor = _FontColor[0];
			BGMTex.spriteName = _BackgroundNames[0];

			BaseManager.GetInstance().Play(Define.EBGMType.BGMType01);
		}
		
		GameDataManager.Instance.SaveBgm();
	}
	
	/// <summary>
	/// Flips IsSoundOn and restyles the label to match, then saves the new value.
	/// </summary>
	private void ChangeSound()
	{
		if (GameManager.IsSoundOn == true)
		{
			SoundLabel.text			= LangManager.Instance.GetText_tag("SOUND_OFF");
			SoundLabel.effectColor 	= _FontColor[1];
			SoundTex.spriteName 	= _BackgroundNames[1];
			GameManager.IsSoundOn 	= false;
		}
		else
		{
			SoundLabel.text			= LangManager.Instance.GetText_tag("SOUND_ON");
			SoundLabel.effectColor 	= _FontColor[0];
			SoundTex.spriteName 	= _BackgroundNames[0];
			GameManager.IsSoundOn 	= true;
		}
		
		GameDataManager.Instance.SaveSound();
	}
	
	public void OnClick_HelperButton()
	{
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);	
		
		PopupMenuManager.Instance.ActiveHelperMenu (true, 0);		
	}
	
	public void OnClick_ChangeLanguageButton(string indexStr)
	{
		// The index comes as a string from the button setup; int.Parse throws a FormatException on
		// non-numeric text.
		int 						index	= int.Parse(indexStr);
		GlobalData.Language			Lang	= (GlobalData.Language)(index);
		
		int langLimit 			= 9;
		
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);	
		// The language is set and LangManager updated before UpdateData runs, so the labels below
		// are fetched in the new language.
		GlobalData.CurLanguage 	= Lang;
		LangManager.Instance.UpdateLanguage();
		
		for(int i = 0; i < langLimit; ++i)
		{
			if (i == index)
			{
				LangButtons[i].transform.localScale = new Vector3(1f, 1f, 1f);
			}
			else
			{
				LangButtons[i].transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}		
		
		GameDataManager.Instance.SaveLanguage();
		UpdateData();
	}
	
	/// <summary>
	/// Sets text only; the on/off colors and sprites are left to OnEnable and the toggles.
	/// </summary>
	private void UpdateData()
	{
		SaveLabel.text 				= LangManager.Instance.GetText_tag("INGAME_OPT_SAVE");
		LoadLabel.text 				= LangManager.Instance.GetText_tag("INGAME_OPT_LOAD");
		TitleLabel.text 			= LangManager.Instance.GetText_tag("MENU_OPTION");
		HelpLabel.text 				= LangManager.Instance.GetText_tag("HELP");
		BackBottonLabel.text 		= LangManager.Instance.GetText_tag("BACK");
		LanguageLabel.text 			= LangManager.Instance.GetText_tag("LANGUAGE");
		if (GameManager.IsBGMOn ==  true)
		{
			BGMLabel.text			= LangManager.Instance.GetText_tag("BGM_ON");	
		}
		else
		{
			BGMLabel.text			= LangManager.Instance.GetText_tag("BGM_OFF");	
		}
		
		if (GameManager.IsSoundOn == true)
		{
			SoundLabel.text			= LangManager.Instance.GetText_tag("SOUND_ON");
		}
		else
		{
			SoundLabel.text			= LangManager.Instance.GetText_tag("SOUND_OFF");
		}	
		
		AchiveLabel.text			= LangManager.Instance.GetText_tag("MENU_ACHIVEMENT");
		AchiveLabel_back.text		= LangManager.Instance.GetText_tag("MENU_ACHIVEMENT");
		RankingLabel.text			= LangManager.Instance.GetText_tag("MENU_RANKIG");
		RankingLabel_back.text		= LangManager.Instance.GetText_tag("MENU_RANKIG");
		ColldectionLabel.text		= LangManager.Instance.GetText_tag("MENU_COLLECTION");
		ColldectionLabel_back.text	= LangManager.Instance.GetText_tag("MENU_COLLECTION");
		ArcadeLabel.text		= LangManager.Instance.GetText_tag("MENU_ARCADE");
		ArcadeLabel_back.text	= LangManager.Instance.GetText_tag("MENU_ARCADE");
		OptionLabel.text	 	= LangManager.Instance.GetText_tag("MENU_OPTION");
		OptionLabel_back.text	= LangManager.Instance.GetText_tag("MENU_OPTION");
		MenuLabel.text	 		= LangManager.Instance.GetText_tag("MAPSELECT_MENU");
		MenuLabel_back.text	 	= LangManager.Instance.GetText_tag("MAPSELECT_MENU");
	}
	
	public void OnClick_CloudSaveButton()
	{	    
        // Does nothing unless CheckUsingGPGS reports true.
        if (Singleton<GPGSManager>.Instance.CheckUsingGPGS())
            GameDataManager.Instance.SaveCloudData();
	}
	
	public void OnClick_CloudLoadButton()
	{
        if (Singleton<GPGSManager>.Instance.CheckUsingGPGS())
            GameDataManager.Instance.LoadCloudData(true);
	}
	
	public void OnClick_CloseButton()
	{
        // Re-enabling world hitting lets LevelSelectUIManager.Update resume camera dragging.
        LevelSelectController.Instance.IsForbidWorldHitting = false;
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		this.gameObject.SetActive (false);
	}
}
