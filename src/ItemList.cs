/*
 * Drives the in-game item bar for three consumables. Start sets each button and label from the
 * shop counts. Each click handler spends one unit, reports the use to GameManager, refreshes that
 * slot and starts the gameplay effect. Index 0 of ItemButtons and ItemLabel belongs to the razer
 * count, 1 to the unfreeze count and 2 to the bubble count. Every handler first checks and then
 * sets GameplayController.IsUsingSpecialAbility, so no second ability starts until that flag is
 * false again. Without a GameManager the effects still start, but nothing is spent or counted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemList : MonoBehaviour
{
    /// <summary>
    /// Activated by UsingAppendBubble when the extra-bubble item is used.
    /// </summary>
    public GameObject AppendBubbleCountObject;
    public GameObject headerComment;
    /// <summary>
    /// Must hold at least three buttons, because Start and the click handlers address slots 0, 1
    /// and 2 directly; AllItemEnable walks the whole array.
    /// </summary>
    public UIButton[] ItemButtons;
    public UILabel[] ItemLabel;

    /// <summary>
    /// Points at the ShopData inside GameManager's user data. It stays null when Awake finds no
    /// GameManager, which sends every click handler down its free fallback path.
    /// </summary>
    ShopData _ItemData;
    public GameplayController _gameplayController;
    bool _IsUseingUnFrezzing = false;
    static ItemList _Instance;
    /// <summary>
    /// Looks up the scene's ItemList on first use and caches it. Unity's overloaded null check
    /// makes a destroyed instance trigger a fresh lookup, and the result is null when no ItemList
    /// is in the scene.
    /// </summary>
    public static ItemList Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<ItemList>();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Awake runs before Start, so _ItemData is already set when Start reads it.
    /// </summary>
    void Awake()
    {
        if (GameManager.Instance != null)
        {
            _ItemData = GameManager.Instance.UserData.ShopData;
            _gameplayController = FindObjectOfType<GameplayController>();
        }
    }

    void Start()
    {
        // A slot is usable whenever its count is nonzero. The collider is switched together with
        // the visual state, so a disabled button also stops taking clicks. For example,
        // HaveRazerCount 0 turns off slot 0's collider and shows it Disabled.
        if(_ItemData != null)
        {
            bool isAvail = _ItemData.HaveRazerCount != 0;
            ItemButtons[0].GetComponent<BoxCollider>().enabled = isAvail;
            if(isAvail)
                ItemButtons[0].SetState(UIButtonColor.State.Normal, true);
            else
                ItemButtons[0].SetState(UIButtonColor.State.Disabled, true);

            isAvail = _ItemData.HaveUnFreezeCount != 0;
            ItemButtons[1].GetComponent<BoxCollider>().enabled = isAvail;
            if (isAvail)
                ItemButtons[1].SetState(UIButtonColor.State.Normal, true);
            else
                ItemButtons[1].SetState(UIButtonColor.State.Disabled, true);

            isAvail = _ItemData.HaveBubbleCount != 0;
            ItemButtons[2].GetComponent<BoxCollider>().enabled = isAvail;
            if (isAvail)
                ItemButtons[2].SetState(UIButtonColor.State.Normal, true);
            else
                ItemButtons[2].SetState(UIButtonColor.State.Disabled, true);
        }

        // The labels read the counts straight from GameManager rather than through _ItemData; both
        // refer to the same ShopData assigned in Awake.
        if (GameManager.Instance != null)
        {
            ItemLabel[0].text = GameManager.Instance.UserData.ShopData.HaveRazerCount.ToString();
            ItemLabel[1].text = GameManager.Instance.UserData.ShopData.HaveUnFreezeCount.ToString();
            ItemLabel[2].text = GameManager.Instance.UserData.ShopData.HaveBubbleCount.ToString();
        }
    }
    /// <summary>
    /// DecreaseRazerCount returning false means no razer was left. In that case a notice is shown
    /// and the ability flag stays unset.
    /// </summary>
    public void OnClick_UseSpecialAbilityBtn()
    {
        if (GameplayController.Instance.IsUsingSpecialAbility == true)
            return;

        if (_ItemData != null)
        {
            if (_ItemData.DecreaseRazerCount(1))
            {
                AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
                GameplayController.Instance.IsUsingSpecialAbility = true;
                // The argument is an item code passed unchanged to GameManager.
                GameManager.Instance.UseItemList(24);

                // Once the last unit is spent, the slot locks itself the same way Start does for a
                // zero count.
                if (_ItemData.HaveRazerCount == 0)
                {
                    ItemButtons[0].GetComponent<BoxCollider>().enabled = false;
                    ItemButtons[0].SetState(UIButtonColor.State.Disabled, true);
                }

                GameplayController.Instance.PrepareRezer();
                InGameUIManager.Instance.ActiveReadyGoRazer(true);

                ItemLabel[0].text = GameManager.Instance.UserData.ShopData.HaveRazerCount.ToString();
            }
            else
            {
                AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxDrop);
                PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_UNDERITEM_ITEM0"));
            }
        }
        else
        {
            // Without shop data the razer is granted for free, with no sound, count change or
            // label update.
            GameplayController.Instance.PrepareRezer();
            InGameUIManager.Instance.ActiveReadyGoRazer(true);
            GameplayController.Instance.IsUsingSpecialAbility = true;
        }
    }
    /// <summary>
    /// Follows the razer handler's flow for slot 1, but plays no click sound on success and starts
    /// SetBombItem through the controller cached in Awake.
    /// </summary>
    public void OnClick_UnFreezeBtn()
    {
        if (GameplayController.Instance.IsUsingSpecialAbility == true)
            return;
        if (_ItemData != null)
        {
            if (_ItemData.DecreaseUnFreezeCount(1))
            {
                GameplayController.Instance.IsUsingSpecialAbility = true;
                GameManager.Instance.UseItemList(16);

                if (_ItemData.HaveUnFreezeCount == 0)
                {
                    ItemButtons[1].GetComponent<BoxCollider>().enabled = false;
                    ItemButtons[1].SetState(UIButtonColor.State.Disabled, true);
                }

                _gameplayController.SetBombItem();

                ItemLabel[1].text = GameManager.Instance.UserData.ShopData.HaveUnFreezeCount.ToString();
            }
            else
            {
                AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxDrop);
                PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_UNDERITEM_ITEM1"));
            }
        }
        else
        {
            // The fallback goes through GameplayController.Instance because _gameplayController is
            // only looked up when a GameManager exists.
            GameplayController.Instance.SetBombItem();
            GameplayController.Instance.IsUsingSpecialAbility = true;
        }
    }

    /// <summary>
    /// Returns true at the first frozen bubble on the board, and false for an empty list.
    /// </summary>
    bool CheckUnFreezing()
    {
        List<Bubble> bubbles = BubbleBoard.Instance.GetBubbleList();

        foreach (Bubble bubble in bubbles)
        {
            if (bubble.isFreezed)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Slot 2 handler. On success it hides InGameUIManager's RemainPopupMenu before starting the
    /// append coroutine.
    /// </summary>
    public void OnClick_AppendBubbleCount()
    {
        if (GameplayController.Instance.IsUsingSpecialAbility == true)
            return;

        if (_ItemData != null)
        {
            if (_ItemData.DecreaseBubbleCount(1))
            {
                AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
                GameplayController.Instance.IsUsingSpecialAbility = true;
                InGameUIManager.Instance.RemainPopupMenu.SetActive(false);

                // The use is reported to GameManager only when a GPGSManager singleton exists, but
                // the count is spent either way.
                if (Singleton<GPGSManager>.Instance != null)
                {
                    GameManager.Instance.UseItemList(8);
                }

                if (_ItemData.HaveBubbleCount == 0)
                {
                    ItemButtons[2].GetComponent<BoxCollider>().enabled = false;
                    ItemButtons[2].SetState(UIButtonColor.State.Disabled, true);
                }

                StartCoroutine(UsingAppendBubble());

                ItemLabel[2].text = GameManager.Instance.UserData.ShopData.HaveBubbleCount.ToString();
            }
            else
            {
                AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxDrop);
                PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_UNDERITEM_ITEM2"));
            }
        }
        else
        {
            GameplayController.Instance.IsUsingSpecialAbility = true;
            StartCoroutine(UsingAppendBubble());
        }
    }
    /// <summary>
    /// Plays the append sound when a BaseManager exists, shows AppendBubbleCountObject, waits 0.2
    /// seconds and ends; no step follows the wait.
    /// </summary>
    IEnumerator UsingAppendBubble()
    {
        if (BaseManager.GetInstance() != null)
            AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUsingAppendBubble);

        AppendBubbleCountObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// Toggles the UIButton components, not the colliders that Start and the handlers switch, so a
    /// slot locked for a zero count stays unclickable after AllItemEnable(true).
    /// </summary>
    public void AllItemEnable(bool isEnable)
    {
        for (int i = 0; i < ItemButtons.Length; i++)
        {
            ItemButtons[i].enabled = isEnable;
        }
    }
}
