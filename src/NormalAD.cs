/*
 * Shows a rewarded-ad button with a cooldown that persists in PlayerPrefs. OnEnable restores the
 * remaining seconds from the saved timestamp minus the time elapsed since then. Update counts the
 * cooldown down once per second, saves on every tick, and polls both ad managers. A "Stage"
 * completion grants a random item and a "Win" completion updates stars. Each reward restarts the
 * cooldown at full length. Init shows the Off object while a cooldown runs and the On object
 * otherwise.
 */
using UnityEngine;
using System;

public class NormalAD : MonoBehaviour {
	
	[SerializeField]
	private GameObject On;
	[SerializeField]
	private GameObject Off;
	[SerializeField]
	private REWAROD_TYPE RewordType;
	[SerializeField]
	private UILabel TimeLabel;
	[SerializeField]
	private int _LimitTimeSecond = 600;
	public int Index;
	public UILabel FreeItemLabel;
	
	private string _NormalTime = "NAME_G_CUR_NORMAL_AD_TIME";
	private string _NormalTimeSecond = "NAME_G_CUR_VIEW_NORMAL_AD_DATE";
	
	private DateTime _Time;
	private float _CurCycel;
	private float _LimitCycel = 1.0f;
	private int _CurTimeSecond;
	private bool _IsCycel;
	private void Awake()
	{
		// The Index suffix gives each button its own keys, e.g. Index 2 uses
		// "NAME_G_CUR_NORMAL_AD_TIME2". Awake runs once per object, so the suffix is added only
		// once.
		_NormalTime += Index; 
		_NormalTimeSecond += Index;
	}
	
	private void OnEnable()
	{	
		if(RewordType == REWAROD_TYPE.ITEM)
		{
			FreeItemLabel.text = LangManager.Instance.GetText_tag("FREE_ITEM");
		}
		else
		{
			FreeItemLabel.text = LangManager.Instance.GetText_tag("FREE_STAR");
		}
		
		if(PlayerPrefs.HasKey(_NormalTime))
		{
			// Parses the string that SaveDateTime wrote with DateTime.Now.ToString().
			_Time = DateTime.Parse(PlayerPrefs.GetString(_NormalTime));
			_CurTimeSecond = PlayerPrefs.GetInt(_NormalTimeSecond);
			
			TimeSpan timeSpan = (DateTime.Now - _Time);
			
			// With 300 seconds saved and 120 elapsed, 180 remain. With 400 elapsed the result is
			// -100, which ends the cooldown.
			_CurTimeSecond -= (int)timeSpan.TotalSeconds;
			
			if (_CurTimeSecond <= 0)
			{
				_CurTimeSecond = _LimitTimeSecond;
				_IsCycel = false;
			}
			else
			{
				_IsCycel = true;
				UpdateTimeLabel();
			}
			
			Init();
		}
		else 
		{
			Init();
		}
	}
	
	private void Init()
	{
		if (_IsCycel)
		{
			On.SetActive (false);
			Off.SetActive (true);
		}
		else 
		{
			On.SetActive(true);
			Off.SetActive(false);
		}
	}
	
	/// <summary>
	/// Saving here lets the next OnEnable subtract the time spent disabled.
	/// </summary>
	private void OnDisable()
	{
		if (_IsCycel) 
		{
			SaveDateTime();
		}
	}
	
	private void OnApplicationPause(bool pause) 
	{
		if (!_IsCycel)
		{
			return;
		}
		
		if (pause)
		{
			SaveDateTime ();
		}
		else 
		{
			// On resume, OnEnable recomputes the remaining time from the saved timestamp.
			OnEnable();
		}
	}
	

	#region update
	private void Update()
	{
		_CurCycel += Time.deltaTime;
		
		if (_IsCycel && _CurCycel >= _LimitCycel)
		{
			_CurTimeSecond--;
			_CurCycel = 0.0f;
			
			// The countdown ends only below zero, so a full 600-second cooldown takes 601 ticks.
			if (_CurTimeSecond < 0)
			{
				_IsCycel = false;
				Init();
			}
			else
			{
				UpdateTimeLabel();
			}
			
			// Saving each tick keeps the stored timestamp and seconds consistent if the app is
			// killed.
			SaveDateTime();
		}
		
		if (GoogleAdmobManager.Instance.GetIsCompleteVideo("Stage")) 
		{
			Debug.Log("Stage 리워드보상");
			
			RewardItems();
			
			GoogleAdmobManager.Instance.ClearCompleteVideo();

            // Restarting at full length and setting _IsCycel makes Init switch the button to Off.
            _CurTimeSecond = _LimitTimeSecond;

            _IsCycel = true;
			Init();
		}
		
		if (GoogleAdmobManager.Instance.GetIsCompleteVideo("Win")) 
		{
			Debug.Log("Win 리워드보상");
			
			RewardStar();

			GoogleAdmobManager.Instance.ClearCompleteVideo();
			
            _CurTimeSecond = _LimitTimeSecond;

            _IsCycel = true;
			Init();
		}

        if (MeltetiaAdManager.Instance.RewardTag == "Win")
        {
            RewardStar();
            MeltetiaAdManager.Instance.ClearTag();

            _CurTimeSecond = _LimitTimeSecond;

            _IsCycel = true;
            Init();
        }

        if (MeltetiaAdManager.Instance.RewardTag == "Stage")
        {
            RewardItems();
            MeltetiaAdManager.Instance.ClearTag();

            _CurTimeSecond = _LimitTimeSecond;

            _IsCycel = true;
            Init();
        }
    }
	
	private void UpdateTimeLabel()
	{
		// Prints minutes and seconds without zero padding, so 125 shows as "2 : 5".
		TimeLabel.text = (_CurTimeSecond / 60).ToString() + " : " + (_CurTimeSecond % 60).ToString();
	}
	
	private void SaveDateTime()
	{
		PlayerPrefs.SetString (_NormalTime, DateTime.Now.ToString());
		PlayerPrefs.SetInt(_NormalTimeSecond, _CurTimeSecond);
		PlayerPrefs.Save ();
	}
	
	#endregion
	
	private void RewardItems()
	{
		ShopData shopData = GameManager.Instance.UserData.ShopData;
		
		// Picks 0 to 2, which also selects the message key below.
		int index = UnityEngine.Random.Range(0, 3);

        switch(index)
        {
            case 0:
                shopData.IncreaseRazerCount(1);
                break;
            case 1:
                shopData.IncreaseUnFreezeCount(1);
                break;
            case 2:
                shopData.IncreaseBubbleCount(1);
                break;
        }

        GameDataManager.Instance.StartSavingGameData(false);
		
		PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_GET_FREE_ITEM" + index), null);
		
		// Refreshes the item counts when that popup exists.
		if(StageInfoPopupMenu.Instance != null)
		{
			StageInfoPopupMenu.Instance.UpdateItemCount();
		}
	}
	
	private void RewardStar()
	{
		if(GameplayController.Instance != null)
		{
			GameplayController.Instance.UpdateStar();
		}
	}
    
    
    public void OnClick_OpenAD()
    {
        if (BaseManager.GetInstance() != null)
        {
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        }

        MeltetiaAdManager.Instance.ShowVideo("Stage");
    }
	
	public void OnClick_OpenWinAD()
	{	
		if (BaseManager.GetInstance() != null)
		{
			AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		}
        
        MeltetiaAdManager.Instance.ShowVideo("Win");
	}
}
