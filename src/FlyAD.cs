/*
 * Grants a free reward after the "Fly" video ad. OnClick_OpenAD requests the video, and Update
 * polls both ad managers every frame for a "Fly" completion. On a match, RewardItems grants the
 * reward, the manager's flag or tag is cleared, and the object deactivates, which stops the
 * polling. In service mode one random item is granted; otherwise one of each of the three is
 * granted.
 */
using UnityEngine;

public class FlyAD : MonoBehaviour {

    public REWAROD_TYPE RewordType;

    private void Update()
    {

        if (GoogleAdmobManager.Instance.GetIsCompleteVideo("Fly"))
        {
            Debug.Log("Fly 리워드보상");
            RewardItems();
            // Clearing at once keeps the next frame from granting the reward a second time.
            GoogleAdmobManager.Instance.ClearCompleteVideo();
            gameObject.SetActive(false);
        }

        if (MeltetiaAdManager.Instance.RewardTag == "Fly")
        {
            RewardItems();
            MeltetiaAdManager.Instance.ClearTag();
            gameObject.SetActive(false);
        }
    }

    public void OnEnable()
    {

    }

    private void RewardItems()
    {
        ShopData shopData = GameManager.Instance.UserData.ShopData;

        if (GameManager.IsGameServiceMode)
        {
            // The integer overload of Random.Range excludes the maximum, so index is 0 to 2. It
            // also selects the message key, e.g. 1 gives "SELECTMAP_GET_FREE_ITEM1".
            int index = Random.Range(0, 3);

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

            PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_GET_FREE_ITEM" + index), CallbackOK);
        }
        else
        {
            shopData.IncreaseRazerCount(1);
            shopData.IncreaseUnFreezeCount(1);
            shopData.IncreaseBubbleCount(1);

            PopupMenuManager.Instance.ShowNoticePopup(LangManager.Instance.GetText_tag("SELECTMAP_GET_FREE_ITEM_PREMIUM"), CallbackOK);
        }

        // Saves after either branch, so the new item counts persist.
        GameDataManager.Instance.StartSavingGameData(false);
    }



    private void RewardStar()
    {
        if (GameplayController.Instance != null)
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

        MeltetiaAdManager.Instance.ShowVideo("Fly");
    }



    /// <summary>
    /// Closing the reward notice lifts the world input block.
    /// </summary>
    private void CallbackOK()
    {
        LevelSelectController.Instance.IsForbidWorldHitting = false;
    }
}
