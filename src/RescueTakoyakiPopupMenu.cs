using UnityEngine;

public class RescueTakoyakiPopupMenu : PopupMenu
{
	[SerializeField]
	private CollectionItem[] Takoyakies;

	private System.Action _ActionOK;
	public UILabel TitleLabel;
	public UILabel BackLabel;

	public void Init(System.Action action)
	{
		_ActionOK = action;
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		TitleLabel.text = LangManager.Instance.GetText_tag("TAKOYAKI");
		BackLabel.text = LangManager.Instance.GetText_tag("BACK");
		// Opening the collection clears the new badge.
		GameManager.IsNewItem = false;

		int i = 0;
		for (int maxCount = GetTakoyakiLength(); i < maxCount; i++)
		{
			Takoyakies[i].Init(i, true);
		}
		// Slots after the unlocked count are shown locked up to twelve, so Takoyakies must hold
		// twelve entries.
		for (; i < 12; i++)
		{
			Debug.Log(i);
			Takoyakies[i].Init(i, false);
		}
	}

	private int GetTakoyakiLength()
	{
		int curStage = GameDataManager.Instance.GetUserData().CurStage;
		// 마지막 타코의 경우 -1값이 지급되면 다 받은 것으로 판정하여 맨 마지막 타코의 지급 5는 스킵된다.
		// 마지막 타코의 경우 스토리 종료 여부에 따라 판단하여 5를 받지 않았을 경우 (curStage-1)/10.
		if (curStage == 120)
		{
			// At stage 120 the twelfth slot (120 / 10 = 12) opens only once the story end state is
			// set.
			if (GameDataManager.Instance.GetUserData().GetStoryEndState(-1))
				return curStage / 10;
			else
				return (curStage - 1) / 10;
		}
		else
		{
			// One character per ten stages cleared: stage 1 gives 0, stage 11 gives 1, stage 119
			// gives 11.
			return (curStage - 1) / 10;
		}
	}

	/// <summary>
	/// 닫기. CloseButton에 직접 연결.
	/// </summary>
	public void OnClick_Close()
	{
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);

		LevelSelectController.Instance.IsForbidWorldHitting = false;

		// The callback runs after map input has been unblocked.
		if(_ActionOK != null) _ActionOK();

		this.gameObject.SetActive(false);
	}
}
