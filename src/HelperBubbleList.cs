/*
 * Builds a vertical column of UIItem rows under itemParent, one per bubble texture, and refreshes
 * them on each enable. Unity runs OnEnable before Start, so the first refresh finds the list still
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelperBubbleList : MonoBehaviour
{
	public Texture[] bubbleTexList;
	public Texture[] appendTexList;
	public GameObject itemParent;
	public GameObject itemPref;

	List<UIItem> _ItemList;
	public float _Gap = -85f;

	// Use this for initialization
	void Awake()
	{
		_ItemList = new List<UIItem>();
	}

	void Start()
	{
		int j = 0;
		for (int i = 0; i < bubbleTexList.Length; i++)
		{
			GameObject obj = NGUITools.AddChild(itemParent, itemPref);
			obj.transform.localPosition = new Vector3(0f, i * _Gap, 0f);
			_ItemList.Add(obj.GetComponent<UIItem>());

			// Rows 5 and 6 take a pair from appendTexList through j instead of bubbleTexList, so
			// appendTexList needs at least four entries. Row 5 gets entries 0 and 1 with the flag
			// true, and row 6 gets entries 2 and 3 with the flag false.
			if (i == 5 || i == 6)
			{
				_ItemList[i].Init("SELECTMAP_HELPER_BUBBLE" + i, i == 5, appendTexList[j], appendTexList[j + 1]);
				j += 2;
			}
			else
			{
				_ItemList[i].Init("SELECTMAP_HELPER_BUBBLE" + i, false, bubbleTexList[i]);
			}
		}
	}

	void OnEnable()
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			_ItemList[i].Refresh();
		}
	}
}
