/*
 * Unlocks ranking at stage 100. The lock button shows only in game service mode below that stage.
 * The button also opens the ranking popup while blocking world input.
 */
using UnityEngine;

public class RankingManager : MonoBehaviour
{
	public GameObject LockButton;

	// Use this for initialization
	void Start()
	{
		if (GameManager.IsGameServiceMode)
		{
			int curStage = GameManager.Instance.UserData.CurStage;
			if (curStage >= 100)
			{
				LockButton.SetActive(false);
			}
			else
			{
				LockButton.SetActive(true);
			}
		}
		else
		{
			LockButton.SetActive(false);
		}
	}

	public GameObject RankingPopupMenu;

	/// <summary>
	/// 무한 모드 패널 보이기.
	/// </summary>
	public void ShowRankingPopupMenu()
	{
		// Returns early while another popup holds the input block, so this popup does not open
		// over it.
		if(LevelSelectController.Instance.IsForbidWorldHitting) return;
		LevelSelectController.Instance.IsForbidWorldHitting = true;
		RankingPopupMenu.SetActive(true);
	}
}
