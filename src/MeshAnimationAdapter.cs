/*
 * Copies the sibling TextMesh's color into the public color field at start. After that, each
 * frame, also in edit mode, writes the field back to the text whenever the two differ.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshAnimationAdapter : MonoBehaviour {

	TextMesh textMesh;
	
	// Cached fields
	public Color color = Color.white;
	
	void Start () {
		textMesh = GetComponent<TextMesh>();
		if(textMesh!=null)
		{
			color = textMesh.color;
		}
	}
	
	void Update () {
		DoUpdate();
	}//Update
	
	void DoUpdate()
	{
		if(textMesh!=null && textMesh.color != color){
			if(textMesh.color!=color)
			{
				textMesh.color= color;
			}
		}

	}
}
