/*
 * Builds one UIItem row per texture in itemTexList, spaced _Gap apart. On each later enable it
 * re-initialises every row with the same key and texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelperItemList : MonoBehaviour
{
	public Texture[] itemTexList;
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
		for (int i = 0; i < itemTexList.Length; i++)
		{
			GameObject obj = NGUITools.AddChild(itemParent, itemPref);
			obj.transform.localPosition = new Vector3(0f, i * _Gap, 0f);
			_ItemList.Add(obj.GetComponent<UIItem>());
			_ItemList[i].Init("SELECTMAP_HELPER_ITEM" + i, false, itemTexList[i]);
		}
	}

	void OnEnable()
	{
		for (int i = 0; i < _ItemList.Count; i++)
		{
			// Rows are matched to itemTexList by index, so the array must not shrink after Start
			// has built the rows.
			_ItemList[i].Init("SELECTMAP_HELPER_ITEM" + i, false, itemTexList[i]);
		}
	}


}
