/*
 * A serializable holder for ranking timer state: the last check time, the remaining seconds and a
 * cycle flag. OutputData writes the seconds and the flag to PlayerPrefs and to GameDataManager's
 * JSON data under the same keys. PrevTime is not written by it.
 */
using UnityEngine;
using System;

[Serializable]
public class RankingData
{
	private DateTime _PrevTime;
	private int _TimerBySecond;
	private int _IsRankingCycle;

	public void Init(int timer = 0, int isRankingCycle = 0)
	{
		_TimerBySecond = timer;
		_IsRankingCycle = isRankingCycle;
	}

	public void OutputData()
	{
		PlayerPrefs.SetInt(KeyName.NAME_R_CUR_RANKING_REMAIN_TIME.ToString(), _TimerBySecond);
		PlayerPrefs.SetInt(KeyName.NAME_R_CUR_RANKING_CYCLE.ToString(), _IsRankingCycle);
		GameDataManager.Instance.SetJsonData(KeyName.NAME_R_CUR_RANKING_REMAIN_TIME.ToString(), _TimerBySecond);
		GameDataManager.Instance.SetJsonData(KeyName.NAME_R_CUR_RANKING_CYCLE.ToString(), _IsRankingCycle);
	}

	public DateTime PrevTime
	{
		get { return _PrevTime; }
		set { _PrevTime = value; }
	}

	public int TimerBySecond
	{
		get { return _TimerBySecond; }
		set { _TimerBySecond = value; }
	}

	public int IsRankingCycle
	{
		get { return _IsRankingCycle; }
		set { _IsRankingCycle = value; }
	}
}
