/*
 * Refills tickets at one per 420 seconds, up to 9. UpdateTicket runs on Awake in the LevelSelect
 * scene and again on resume. It turns the time since TicketData.PrevTime into earned tickets and
 * the remaining countdown. After that, Update counts down once per second while a cycle runs. On
 * pause the time is stamped and the data saved. Every change is pushed to the Ticket view through
 * _Ticket.
 */
using System;
using UnityEngine;

public class TicketManager : MonoBehaviour
{
    #region member
    private const string _LevelSelectSceneName = "LevelSelect";
    private const int _MaxTicket = 9;
    private const int _CycleTime = 420;

    public Ticket _Ticket;
    private static TicketManager _Instance;

    private TicketData _TicketData;

    /// <summary>
    /// Collects frame time and resets to 0 at each whole second, so the fraction above 1 second is
    /// dropped.
    /// </summary>
    private float _CycleTimer;
    #endregion member

    #region property
    public static TicketManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<TicketManager>();
            }
            return _Instance;
        }
    }

    public TicketData TicketData
    {
        get { return _TicketData; }
    }
    #endregion property

    #region method
    void Awake()
    {
        // Ticket state is computed only when the loaded scene is named LevelSelect.
        if (Application.loadedLevelName.CompareTo(_LevelSelectSceneName) == 0)
            UpdateTicket();
    }

    void Update()
    {
        // Ticks only in LevelSelect, after UpdateTicket has loaded data, while a refill cycle is
        // running.
        if (Application.loadedLevelName.CompareTo(_LevelSelectSceneName) == 0 && _TicketData != null && _TicketData.IsCycle)
        {
            _CycleTimer += Time.deltaTime;
            if (_CycleTimer >= 1f)
            {
                _CycleTimer = 0f;
                _TicketData.UpdateTimer();
                _Ticket.UpdateTimer();
            }
        }
    }

    public void UpdateTicket()
    {
        _TicketData = GameManager.Instance.UserData.TicketData;

        int curTicketCount = _TicketData.HaveCurTicketCount;

        // Already full: the count is kept and the cycle is stopped.
        if (curTicketCount >= _MaxTicket)
        {
            _TicketData.Init(curTicketCount, 0, false);
        }
        else
        {
            TimeSpan diffTime = DateTime.Now - _TicketData.PrevTime;

            int cycleCount = (int)(diffTime.TotalSeconds / _CycleTime);
            int prevTimer = _TicketData.TimerBySecond;
            // With 3 tickets and 1000s elapsed: cycleCount = 2 (840s) and changeTimer = 160.
            int changeTimer = (int)(diffTime.TotalSeconds - (cycleCount * _CycleTime));

            // Enough time has passed to fill up: the count is set to the maximum and the cycle
            // stops.
            if (curTicketCount + cycleCount >= _MaxTicket)
            {
                _TicketData.Init(_MaxTicket, 0, false);
            }
            else
            {
                if (_TicketData.IsCycle)
                {
                    // Continuing the example, with prevTimer 100: 100 - 160 < 0, so one more
                    // ticket is earned, giving Init(6, 420 + 100 - 160 = 360, true). With
                    // prevTimer 200 the result is Init(5, 40, true).
                    if (prevTimer - changeTimer < 0)
                    {
                        int chageValue = curTicketCount + cycleCount + 1;

                        if (chageValue >= _MaxTicket)
                        {
                            _TicketData.Init(_MaxTicket, 0, false);
                        }
                        else
                        {
                            _TicketData.Init(chageValue, _CycleTime + prevTimer - changeTimer, true);
                        }
                    }
                    else
                    {
                        _TicketData.Init(curTicketCount + cycleCount, prevTimer - changeTimer, true);
                    }
                }
                else
                {
                    // No cycle was running, so a fresh 420s countdown starts, minus the leftover
                    // seconds.
                    _TicketData.Init(curTicketCount + cycleCount, _CycleTime - changeTimer, true);
                }
                // PrevTime is reset only on this path; the full-ticket paths leave it unchanged.
                _TicketData.PrevTime = DateTime.Now;
            }
        }

        // The view is refreshed after the data in every branch.
        _Ticket.Init(_TicketData);
        _Ticket.UpdateTimer();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            // Stamping the time before saving is what lets UpdateTicket measure offline time on
            // resume.
            _TicketData.PrevTime = DateTime.Now;
            _TicketData.OutputData();
        }
        else
        {
            // Resume reruns Awake, which recomputes only in LevelSelect.
            Awake();
        }
    }

    public void UpdateTicketCount()
    {
        _Ticket.UpdateTicketCount();
    }
    #endregion method

    #region ButtonEvnet
    public void OnClick_OpenShop()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        ShopManager.Instance.ShowShopMenu(0);
    }
    #endregion ButtonEvent
}
