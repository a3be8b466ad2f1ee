/*
 * Localises both option labels once at Start. On click it blocks world input, plays the button
 * sound and shows the option menu.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour
{
	[SerializeField]
	GameObject OptionMenu;
	public UILabel OptionLabel;
	public UILabel OptionLabel_back;

	// Use this for initialization
	void Start()
	{
		OptionLabel.text = LangManager.Instance.GetText_tag("MENU_OPTION");
		OptionLabel_back.text = LangManager.Instance.GetText_tag("MENU_OPTION");
	}

	public void OnClick_OptionMenu()
	{
		LevelSelectController.Instance.IsForbidWorldHitting = true;
		AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
		OptionMenu.SetActive(true);
	}
}
