using System;
using LitJson;
using UnityEngine;


/// <summary>
///  스타데이터 클래스
/// </summary>
[System.Serializable]
public class StarData
{
    /// <summary>
    ///  보유 스타 갯수
    /// </summary>
    private int _HaveStarCount;

    /// <summary>
    ///  최대 스타 갯수
    /// </summary>
    private int _MaxStarCount = 999;


    //  생성자
    public StarData()
    {

    }





    /*
    * @summary        : 초기화
    * @parameter      :
    *   -   starCount  :  보유 스타 갯수
    * @return         :
    */
    public void Init(int starCount = 0)
    {
        // Sets the count directly without checking the cap or refreshing the counter.
        _HaveStarCount = starCount;
    }




    /*
    * @summary        : 출력
    * @parameter      :
    * @return         :
    */
    public void OutputData()
    {
        // Only the held count is saved, not the cap.
        GameDataManager.Instance.SetJsonData(KeyName.NAME_S_CUR_STAR_COUNT.ToString(), _HaveStarCount);
    }



    /*
    * @summary        : 보유 스타 갯수 증가 함수
    * @parameter      :
    *   -   count      :  증가시킬 갯수
    * @return         :
    * @remark         : 최대값 제한을 넘어서지 않았다면, 증가시킬 갯수만큼 증가시킨다.
    */
    public void IncreaseHaveStarCount(int count)
    {
        // A gain that would pass the cap is dropped whole, not clamped: with 990 held, adding 20
        // leaves 990 while adding 9 gives 999. The counter is refreshed only when the count
        // changes.
        if (_HaveStarCount + count <= _MaxStarCount)
        {
            _HaveStarCount += count;
            //  인게임 스타가 존재 할 때에만 호출
            if(StarManager.Instance != null)
                StarManager.Instance.UpdateStarCount();

        }
    }





    /*
    * @summary        : 보유 스타 갯수 감소 함수
    * @parameter      :
    *   -   count      :  감소시킬 갯수
    * @return         : Bool
    *                   -   성공 : True
    *                   -   실패 : False
    * @remark         : 감소시킬 갯수만큼, 보유 스타갯수록에서 감소시킨다.
    *                   감소 하려고 했으나, 보유한 스타갯수가 부족하다면 False 반환
    */
    public bool DecreaseHaveStarCount(int count)
    {
        // Spending fails and changes nothing when too few remain: with 5 held, spending 5 leaves 0
        // and returns true, but spending 6 returns false.
        if (_HaveStarCount - count >= 0)
        {
            _HaveStarCount -= count;
            //  인게임 스타가 존재 할 때에만 호출
            if(StarManager.Instance != null)
                StarManager.Instance.UpdateStarCount();

            return true;

        }
        return false;
    }





    /*
    * @summary        : 보유 스타 갯수 반환 함수
    * @parameter      :
    * @return         :
    */
    public int HaveStarCount
    {
        get
        {
            return _HaveStarCount;
        }
    }


    /*
    * @summary        : 최대 스타 갯수 반환 함수
    * @parameter      :
    * @return         :
    */
    public int MaxStarCount
    {
        get
        {
            return _MaxStarCount;
        }
    }
}
