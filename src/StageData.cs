/*
 * Keeps one int per stage for 120 stages, loaded from and saved to GameDataManager under numbered
 * keys, plus the current stage number. Init, or CheckNullData, must run before ClearStage or the
 * getters, which index the array.
 */
using System;
using UnityEngine;

[Serializable]
public class StageData
{
    #region member
    /// <summary>
    /// Array size; valid stage numbers run from 0 to 119.
    /// </summary>
    private const int _MaxStage = 120;

    private int[] _StageInfomation;
    /// <summary>
    /// Starts at 1 and is neither loaded nor saved here.
    /// </summary>
    private int _CurStage = 1;
    #endregion member

    #region property
    public int CurStage
    {
        get { return _CurStage; }
        set { _CurStage = value; }
    }
    #endregion property

    #region method
    public void Init()
    {
        _StageInfomation = new int[_MaxStage];
        for (int i = 0; i < _StageInfomation.Length; i++)
        {
            // Index 7 reads "NAME_S_STAGE_DATA_7"; a missing key gives 0.
            _StageInfomation[i] = GameDataManager.Instance.GetJsonData("NAME_S_STAGE_DATA_" + i, 0);
        }
    }

    public void OutputData()
    {
        for (int i = 0; i < _StageInfomation.Length; i++)
        {
            GameDataManager.Instance.SetJsonData("NAME_S_STAGE_DATA_" + i, _StageInfomation[i]);
        }
    }

    public void CheckNullData()
    {
        // Builds the array only when absent and leaves existing values alone.
        if (_StageInfomation == null)
        {
            Init();
        }
    }

    public void ClearStage(int stageNum, int starCount)
    {
        // Keeps the best result: a stored 2 stays 2 after a 1-star clear and becomes 3 after a
        // 3-star clear.
        if (starCount > _StageInfomation[stageNum])
            _StageInfomation[stageNum] = starCount;
    }

    /// <summary>
    /// 현재 스테이지의 별이 몇개인지 반환
    /// </summary>
    public int GetStarCount(int stageNum)
    {
        return _StageInfomation[stageNum];
    }

    /// <summary>
    /// 현재 스테이지에 골드가 몇개 남았는지 반환
    /// </summary>
    public int GetGoldCount(int stageNum)
    {
        return _StageInfomation[stageNum];
    }
    #endregion method
}
