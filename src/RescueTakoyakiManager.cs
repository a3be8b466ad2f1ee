/*
 * Drives the collection button. It localises its labels on enable and shows the new icon every
 * frame while GameManager.IsNewItem is set. It also opens the collection popup. Instance finds the
 * scene object on first use and caches it.
 */
using UnityEngine;

public class RescueTakoyakiManager : MonoBehaviour
{

	[SerializeField]
	GameObject RescuePopupMenu;
	[SerializeField]
	GameObject NewIcon;

	public UILabel CollectionLabel;
	public UILabel CollectionLabel_back;

	void OnEnable()
	{
		CollectionLabel.text = LangManager.Instance.GetText_tag("MENU_COLLECTION");
		CollectionLabel_back.text = LangManager.Instance.GetText_tag("MENU_COLLECTION");
	}

	public void OnClick_Open()
	{
		OpenCollection();
	}

	// Update is called once per frame
	void Update()
	{
		if (GameManager.IsNewItem)
		{
			NewIcon.SetActive(true);
		}
		else
		{
			NewIcon.SetActive(false);
		}
	}

	private static RescueTakoyakiManager _Instance;

	public static RescueTakoyakiManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = GameObject.FindObjectOfType<RescueTakoyakiManager>();
			}
			return _Instance;
		}
	}

	/// <summary>
	/// Does nothing while world input is blocked. Otherwise it plays the click sound, sets the
	/// block and hands the optional callback to the popup's Init before activating it. The popup's
	/// close handler later runs that callback and clears the block.
	/// </summary>
	public void OpenCollection(System.Action action = null)
	{
		if(LevelSelectController.Instance.IsForbidWorldHitting) return;
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		LevelSelectController.Instance.IsForbidWorldHitting = true;
		RescuePopupMenu.GetComponent<RescueTakoyakiPopupMenu>().Init(action);
		RescuePopupMenu.SetActive(true);
	}
}
