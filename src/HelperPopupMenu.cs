/*
 * A help popup with tabs that relabels its buttons from the language table on every enable. On
 * Init it keeps only the itemList page whose index equals _TapIndex active. Instance finds the
 * scene object on first access and caches it.
 */
using UnityEngine;

public class HelperPopupMenu : ToogleTapPopupMenu
{
	[SerializeField]
	UILabel title;
	public UILabel BackLabel;
	public UILabel ItemLabel;
	public UILabel BubbleLabel;

	public static HelperPopupMenu Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = GameObject.FindObjectOfType<HelperPopupMenu>();
			}
			return _Instance;
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		BackLabel.text = LangManager.Instance.GetText_tag("BACK");
		ItemLabel.text = LangManager.Instance.GetText_tag("ITEM");
		BubbleLabel.text = LangManager.Instance.GetText_tag("BUBBLE");
	}

	public override void Init(int index)
	{
		base.Init(index);
		title.text = LangManager.Instance.GetText_tag("COMMON_HELPMENU_TITLE");

		// At most one page stays active. If no index equals _TapIndex, every page ends up hidden.
		for (int i = 0; i < itemList.Length; i++)
		{
			if (i == _TapIndex)
			{
				itemList[i].SetActive(true);
			}
			else
			{
				itemList[i].SetActive(false);
			}
		}
	}

	private static HelperPopupMenu _Instance;

	public void OnClick_TapToggle(bool toggleValue, string indexStr)
	{
		// indexStr must hold a plain integer such as "1", or int.Parse throws a FormatException.
		SetToggle(toggleValue, int.Parse(indexStr));
	}

	public void OnClick_CloseButton()
	{
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		this.gameObject.SetActive(false);
	}
}
