/*
 * Runs a 600-second cooldown on a free reward button. While the countdown runs, the button is
 * disabled and a minutes:seconds label shows; otherwise the button is enabled and swings. The
 * remaining seconds and the current wall-clock time are saved to PlayerPrefs on every tick, on
 * pause and on disable. Awake subtracts the time passed since that save, so the countdown keeps
 * going while the game is closed. Update polls two ad managers for a finished "Nomal" video,
 * grants one random item and restarts the cooldown.
 */
using UnityEngine;
using System;

public class ShopAD : MonoBehaviour
{
	[SerializeField]
	private UIButton BtnObj;
	[SerializeField]
	private TweenRotation BtnRot;
	[SerializeField]
	private UILabel TimeLabel;
	private DateTime _Time;
	private float _CurCycel;
	private float _LimitCycel = 1.0f;
	private bool _IsCycel;
	private int _CurTimeSecond = 600;
	private int _LimitTimeSecond = 600;

	private void Awake()
	{
		if (PlayerPrefs.HasKey("NAME_G_CUR_AD_TIME"))
		{
			// The saved string comes from DateTime.Now.ToString() in SaveDateTime. Example: 300
			// seconds saved and 120 seconds passed leaves 180, so the countdown resumes. At 0 or
			// below it resets to the full 600 and the button unlocks.
			_Time = DateTime.Parse(PlayerPrefs.GetString("NAME_G_CUR_AD_TIME"));
			_CurTimeSecond = PlayerPrefs.GetInt("NAME_G_CUR_VIEW_AD_DATE");
			TimeSpan t = DateTime.Now - _Time;
			_CurTimeSecond -= (int)t.TotalSeconds;
			if(_CurTimeSecond <=0)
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
		// Init only maps _IsCycel onto the UI, so callers set _IsCycel first.
		BtnObj.enabled = !_IsCycel;
		BtnRot.enabled = !_IsCycel;
		if(_IsCycel)
		{
			TimeLabel.gameObject.SetActive(true);
			BtnObj.SetState(UIButtonColor.State.Disabled, true);
		}
		else
		{
			TimeLabel.gameObject.SetActive(false);
			BtnObj.SetState(UIButtonColor.State.Normal, true);
		}
	}

	private void OnDisable()
	{
		if(_IsCycel)
		{
			SaveDateTime();
		}
	}

	private void OnApplicationPause(bool pause)
	{
		if(!_IsCycel)
			return;

		if(pause)
		{
			SaveDateTime();
		}
		else
		{
			// On resume, Awake recomputes the remaining time from the values saved at pause.
			Awake();
		}
	}

	private void Update()
	{
		_CurCycel += Time.deltaTime;
		// One tick per accumulated second. The label still shows 0 : 0 for a tick, and the button
		// unlocks only when the value drops below 0.
		if(_IsCycel && _CurCycel >= _LimitCycel)
		{
			--_CurTimeSecond;
			_CurCycel = 0;
			if (_CurTimeSecond < 0)
			{
				_IsCycel = false;
				Init();
			}
			else
			{
				UpdateTimeLabel();
			}
			SaveDateTime();
		}

		// Each manager's completion state is cleared after granting, so one finished video pays
		// once.
		if (GoogleAdmobManager.Instance.GetIsCompleteVideo ("Nomal")) {
			Debug.Log ("Nomal 리워드보상");
			RewardItems ();
			_CurTimeSecond = _LimitTimeSecond;
			_IsCycel = true;
			Init ();
			GoogleAdmobManager.Instance.ClearCompleteVideo ();
		}

		if (MeltetiaAdManager.Instance.RewardTag == "Nomal") {
			RewardItems ();
			MeltetiaAdManager.Instance.ClearTag ();
			_CurTimeSecond = _LimitTimeSecond;
			_IsCycel = true;
			Init ();
		}

	}

	private void UpdateTimeLabel()
	{
		// Seconds are not zero-padded, so 185 shows as 3 : 5.
		TimeLabel.text = (_CurTimeSecond / 60) + " : " + (_CurTimeSecond % 60);
	}

	private void SaveDateTime()
	{
		PlayerPrefs.SetString("NAME_G_CUR_AD_TIME", DateTime.Now.ToString());
		PlayerPrefs.SetInt("NAME_G_CUR_VIEW_AD_DATE", _CurTimeSecond);
		PlayerPrefs.Save();
	}

    public void ShowRewardedAd()
    {
			// Nothing is granted here. The reward arrives when Update sees the "Nomal" tag.
			MeltetiaAdManager.Instance.ShowVideo("Nomal");
    }

    private void RewardItems()
    {
        ShopData shopData = GameManager.Instance.UserData.ShopData;

        // The integer Range excludes 3, so rnd is 0, 1 or 2. The same value picks the notice text,
        // e.g. SELECTMAP_GET_FREE_ITEM2 for case 2.
        int rnd = UnityEngine.Random.Range(0, 3);
        switch (rnd)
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
        PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_GET_FREE_ITEM" + rnd), null);
    }

	public void End_TweenRotation()
	{
		TweenRotation rot = BtnObj.GetComponent<TweenRotation>();
		rot.ResetToBeginning();
		// Negating the target angle at each tween end makes the button swing back and forth. The
		// one-second delay applies only before swings toward a positive angle.
		rot.to.z = -rot.to.z;

		rot.delay = rot.to.z > 0 ? 1 : 0;
		rot.PlayForward();
	}

    public void TestInter()
    {
        MeltetiaAdManager.Instance.ShowInter("Inter");
    }

}
