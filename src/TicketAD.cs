/*
 * Grants three tickets when a rewarded video tagged "Ticket" finishes through either ad manager.
 * Update polls both managers every frame, and after each reward it clears that manager's
 * completion state so the same reward is not paid again.
 */
using UnityEngine;
using UnityEngine.UI;

public class TicketAD : MonoBehaviour
{
	public GameObject ResultTicket;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GoogleAdmobManager.Instance.GetIsCompleteVideo ("Ticket")) {
			RewardTicket ();
			GoogleAdmobManager.Instance.ClearCompleteVideo ();
		}
		if (MeltetiaAdManager.Instance.RewardTag == "Ticket") {
			RewardTicket ();
			MeltetiaAdManager.Instance.ClearTag ();
		}
	}

	private void RewardTicket()
	{
		// Deactivating this object stops later Update calls, so polling ends until the object is
		// re-enabled.
		gameObject.SetActive(false);
		ShopManager.Instance.IncreaseTicket (3);
		ResultTicket.SetActive (true);
		PopupMenuManager.Instance.ShowNoticePopup (KEY_ShopTicket.RewardMsg, null);
	}

	public void OnClick_OpenTicketAD()
	{
		if (BaseManager.GetInstance () != null) {
			AudioHelper.CreatePlayAudioObject (BaseManager.GetInstance ().sfxUIButtonSound3);
		}
		MeltetiaAdManager.Instance.ShowVideo ("Ticket");
	}
}
