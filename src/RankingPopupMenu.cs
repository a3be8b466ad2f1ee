using UnityEngine;
using System;

/// <summary>
/// 랭킹 팝업.
/// </summary>
public class RankingPopupMenu : MonoBehaviour
{
	// 티켓들.
	public GameObject[] Tickets;
	// 코멘트 레이블.
	public UILabel CommentLabel;
	// 차감 티켓 수 레이블.
	public UILabel DecreaseTicketLabel;
	// 다음 랭킹 시간 레이블.
	public UILabel NextRankingPlayTimeLabel;

	private int _DecreaseTicketAmount = 1;
	private RankingData _RankingData;
	private float _Cycle;
	private int _Hour;
	private int _Minute;
	private int _Second;
	public UILabel ArcadeLabel;
	public UILabel ArcadeLabel_back;

	// Use this for initialization
	void Start()
	{
		ArcadeLabel.text = LangManager.Instance.GetText_tag("MENU_ARCADE");
		ArcadeLabel_back.text = LangManager.Instance.GetText_tag("MENU_ARCADE");
	}

	void OnEnable()
	{
		_RankingData = GameManager.Instance.UserData.RankingData;
		InitData();
		InitUI();
	}

	/// <summary>
	/// 랭킹 주기의 시간 차이 구하기.
	/// </summary>
	private void InitData()
	{
		CommentLabel.text = "제한 시간 내에 많은 점수를 획득하기 위한 스테이지입니다. 고득점을 획득하여 랭킹순위에 도전하세요.";

		// 랭킹 주기가 1일때.
		if (_RankingData.IsRankingCycle == 1)
		{
			// 차이를 구함.
			TimeSpan diff = DateTime.Now - _RankingData.PrevTime;
			// 설정한 시간 보다 이후일 경우.
			if (diff.TotalSeconds > _RankingData.TimerBySecond)
			{
				// The stored window has passed. The cost drops back to one ticket, a fresh
				// 86400-second (24-hour) window is stored, and the timer shows zero.
				_DecreaseTicketAmount = 1;
				_RankingData.IsRankingCycle = 0;
				_RankingData.TimerBySecond = 24 * 3600;
				ConvertSecondToRankingTimer(0);
			}
			else
			{
				// Still inside the window, so play costs two tickets. The remainder shrinks by the
				// elapsed time: 86400 - 3600 leaves 82800, shown as 23 : 0 : 0.
				_DecreaseTicketAmount = 2;
				_RankingData.IsRankingCycle = 1;
				_RankingData.TimerBySecond = (int)(_RankingData.TimerBySecond - diff.TotalSeconds);
				ConvertSecondToRankingTimer(_RankingData.TimerBySecond);
			}
		}
		else
		{
			// 24시간 적용.
			_DecreaseTicketAmount = 1;
			_RankingData.IsRankingCycle = 0;
			_RankingData.TimerBySecond = 24 * 3600;
			ConvertSecondToRankingTimer(0);
		}
	}

	private void InitUI()
	{
		// Tickets needs at least _DecreaseTicketAmount entries. Tickets already active are never
		// switched off here.
		for (int i = 0; i < _DecreaseTicketAmount; i++)
		{
			Tickets[i].SetActive(true);
		}

		DecreaseTicketLabel.text = "티켓 소비 개수 : " + _DecreaseTicketAmount + "개";
		// Numbers are not zero-padded, so five minutes shows as 5.
		NextRankingPlayTimeLabel.text = "남은 시간 : " + _Hour + " : " + _Minute + " : " + _Second;
	}

	/// <summary>
	/// 엔들리스 모드 시작. 씬로 이동.
	/// </summary>
	public void StartEndlessMode()
	{
		// 티켓수 확인.
		// Saving and loading the scene only happen once a ticket has been deducted.
		if (GameManager.Instance.DecreaseHaveTicketCount())
		{
			GameDataManager.Instance.StartSavingGameData(false);
			GlobalData.gameMode = GlobalData.GameMode.ENDLESS_MODE;
			Application.LoadLevel("GameScene");
		}
		else
		{
			PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_UNDERITEM_ITEM3"), null);
		}
	}

	/// <summary>
	/// 닫기. CloseButton에 직접 연결.
	/// </summary>
	public void CloseButton()
	{
		LevelSelectController.Instance.IsForbidWorldHitting = false;
		if (_RankingData != null && _RankingData.IsRankingCycle == 1)
		{
			// Stamps the close time, so the next elapsed-time check measures from this moment.
			_RankingData.PrevTime = DateTime.Now;
		}
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// 초를 시분초로 변환.
	/// </summary>
	/// <param name="second">초.</param>
	private void ConvertSecondToRankingTimer(int second)
	{
		if (second == 0)
		{
			_Hour = _Minute = _Second = second;
		}
		else
		{
			// For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds.
			_Hour = second / 3600;
			second = second % 3600;
			_Minute = second / 60;
			second = second % 60;
			_Second = second;
		}
	}
}
