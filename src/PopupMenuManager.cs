/*
 * Switches the scene's popups on and off. Each Show or Active method toggles one serialized popup
 * object, and where that popup has a setup component it activates the object first and then calls
 * Init with the caller's message, callbacks or index. A static OpenPopupList records open popups
 * in order, and AddPopup and RemovePopup keep LevelSelectController's IsForbidWorldHitting set
 * while at least one is listed. HidePopupMenu treats the last entry as the top popup. ResumeGame
 * ends a pause by re-enabling the item and UI buttons and clearing gamePaused.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupMenuManager : MonoBehaviour 
{
    [SerializeField]
    GameObject Area;                    
    [SerializeField]
    GameObject PackagePopup;
    [SerializeField]
    GameObject NoticePopup;
    [SerializeField]
    GameObject QuestionPopup;
    [SerializeField]
    GameObject ShopPopup;               
    [SerializeField]
    GameObject PausePopup;              
    [SerializeField]
    GameObject ExitPopupMenu;           
    [SerializeField]
    GameObject HelperPopupMenu;
    [SerializeField]
    GameObject NewTakoMenu;
    [SerializeField]
    GameObject CouponMenu;
    [SerializeField]
    GameObject WinPopup;
    [SerializeField]
    GameObject FailedPopup;

    static PopupMenuManager _Instance;

    /// <summary>
    /// Found by a scene search on first access and then cached; null when no PopupMenuManager is
    /// present.
    /// </summary>
    public static PopupMenuManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<PopupMenuManager>();
            }
            return _Instance;
        }
    }
    
    /// <summary>
    /// Blocks world taps exactly while the area is shown. The area object is optional and is
    /// skipped when unassigned.
    /// </summary>
    public void ActiveArea(bool isShow)
    {
        if (LevelSelectController.Instance != null)
            LevelSelectController.Instance.IsForbidWorldHitting = isShow;

        if(Area != null)
        {
            Area.SetActive(isShow);
        }
    }
    public void ActivePackagePopupMenu(bool isShow)
    {
    }
	/// <summary>
	/// Init runs only when showing, so the tab index is ignored when hiding. The popup is activated
	/// first, so Init runs on an active object.
	/// </summary>
	public void ActiveShopPopupMenu(bool isShow, int shopTabIndex = 0)
    {
        ShopPopup.SetActive(isShow);
        if (isShow)
        {
            ShopPopup.GetComponent<ShopPopupMenu>().Init(shopTabIndex);
        }
    }

    /// <summary>
    /// Activates the notice and then passes it the message and an optional callback, which may be
    /// null.
    /// </summary>
    public void ShowNoticePopup(string msg, System.Action action = null)
    {
        NoticePopup.SetActive(true);
        NoticePopup.GetComponent<NoticePopupMenu>().Init(msg, action);
    }


    public void ShowQuestionPopup(string msg, System.Action eventDelegateOK, System.Action eventDelegateCancel = null)
    {
        QuestionPopup.SetActive(true);
        QuestionPopup.GetComponent<QuestionPopupMenu>().Init(msg, eventDelegateOK, eventDelegateCancel);
    }

    public void OnClick_OpenCouponMenu()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        CouponMenu.SetActive(true);
    }

    public void ShowPausePopup()
    {
        PausePopup.SetActive(true);
    }
    public void ShowExitPopup()
    {
        ExitPopupMenu.SetActive(true);
    }
    public void ShowWinMenu()
    {
        WinPopup.SetActive(true);
    }
    public void RestartWinMenu(int star)
    {
        WinPopup.GetComponent<WinMenu>().RestartAnimationStar(star);
    }
    public void ActivePausePopup(bool isShow)
    {
        PausePopup.SetActive(isShow);
    }
    public void ActiveFailedMenu(bool isShow)
    {
        FailedPopup.SetActive(isShow);
    }
    /// <summary>
    /// Init is called on hide as well as on show, and the index defaults to 0.
    /// </summary>
    public void ActiveHelperMenu(bool isShow, int index = 0)
    {
        HelperPopupMenu.SetActive(isShow);

        HelperPopupMenu.GetComponent<HelperPopupMenu>().Init(index);
    }

    /// <summary>
    /// Requires a LevelSelectController in the scene, since its Instance is dereferenced directly.
    /// World taps are forbidden on both show and hide.
    /// </summary>
    public void ActiveNewTakoMenu(bool isActive, System.Action action = null)
    {
        LevelSelectController.Instance.IsForbidWorldHitting = true;
        NewTakoMenu.SetActive(isActive);
        NewTakoMenu.GetComponent<NewTakoMenu>().Init(action);
    }

    /// <summary>
    /// Static, so every manager shares it and it outlives scene changes. The last element counts as
    /// the topmost popup.
    /// </summary>
    public static List<GameObject> OpenPopupList = new List<GameObject>();

    public bool IsZeroInPopupList()
    {
        return OpenPopupList.Count == 0;
    }
    /// <summary>
    /// Duplicates are not checked. Because List.Remove drops only the first match, a popup added
    /// twice needs two RemovePopup calls before world taps are allowed again.
    /// </summary>
    public void AddPopup(GameObject popupMenu)
    {
        OpenPopupList.Add(popupMenu);

        if (LevelSelectController.Instance != null)
            LevelSelectController.Instance.IsForbidWorldHitting = true;
    }
    /// <summary>
    /// Removing an unlisted popup leaves the list unchanged, but the empty check still runs, so a
    /// call on an empty list re-allows world taps.
    /// </summary>
    public void RemovePopup(GameObject popupMenu)
    {
        if (IsExistPopup(popupMenu))
        {
            OpenPopupList.Remove(popupMenu);
        }


        if (OpenPopupList.Count == 0)
        {
            if (LevelSelectController.Instance != null)
                LevelSelectController.Instance.IsForbidWorldHitting = false;
        }
    }
    /// <summary>
    /// Acts only on the top popup. A NONE_HIDE popup handles the request through
    /// ProcessingNoneHideECS and stays open; any other is deactivated. The list entry is not
    /// removed here, and an empty list (index -1) does nothing.
    /// </summary>
    public void HidePopupMenu()
    {
        int i = OpenPopupList.Count - 1;

        if (i != -1)
        {
            var popup = OpenPopupList[i].GetComponent<PopupMenu>();
            Pop_Attr attr = popup.GetAttribute();

            if (attr == Pop_Attr.NONE_HIDE)
            {
                popup.ProcessingNoneHideECS();
                return;
            }

            OpenPopupList[i].SetActive(false);
        }
    }
    
    bool IsExistPopup(GameObject popupMenu)
    {
        if (OpenPopupList.IndexOf(popupMenu) != -1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ItemList and GameplayController are null-checked here, but InGameUIManager must exist.
    /// </summary>
    public void ResumeGame()
    {
        if (ItemList.Instance != null)
            ItemList.Instance.AllItemEnable(true);

        InGameUIManager.Instance.SetEnableButtons(true);

        if (GameplayController.Instance != null)
            GameplayController.Instance.gamePaused = false;
    }
}
