/*
 * Announces a newly earned tako with its icon and name, and blocks world input on the level select
 * screen while open. Init stores a callback that OnClick_Close runs before it lifts the block and
 * hides the popup.
 */
using UnityEngine;

public class NewTakoMenu : Singleton<NewTakoMenu>
{
	public UISprite Icon;
	public UILabel TitleLabel;
	public UILabel NameLabel;
	public GameObject Effect;

	System.Action _Action;

	public static NewTakoMenu Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = GameObject.FindObjectOfType<NewTakoMenu>();
			}
			return _Instance;
		}
	}

	public void Init(System.Action action)
	{
		Icon.spriteName = GameDataManager.Instance.GetIconImageName(true);
		TitleLabel.text = LangManager.Instance.GetText_tag("SELECTMAP_NEWTAKO_COMMENT");
		// The stage's tako index is lowered by one before the name lookup, so index 3 reads name
		// 2.
		NameLabel.text = GameManager.Instance.GetTakoName(GameDataManager.Instance.GetTakoIndexByCurStage() - 1);
		_Action = action;
		LevelSelectController.Instance.IsForbidWorldHitting = true;
	}

	private static NewTakoMenu _Instance;

	/// <summary>
	/// 확인버튼 클릭.
	/// </summary>
	public void OnClick_Close()
	{
		if(_Action != null) _Action();

		LevelSelectController.Instance.IsForbidWorldHitting = false;
		this.gameObject.SetActive(false);
	}
}
