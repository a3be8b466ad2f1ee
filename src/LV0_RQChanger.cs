/// <summary>
/// At the very beginning, help you to change the render Q!
/// Destroys itself as soon as the game is running.
/// </summary>
using UnityEngine;

[ExecuteInEditMode]
public class LV0_RQChanger : MonoBehaviour {
	public Material _mat;
	public int _renderQueue;
	public MeshRenderer _meshRender;
	/// <summary>
	/// With ExecuteInEditMode this also runs in the editor, where the render queue is applied every
	/// frame.
	/// </summary>
	void Update() {
		if(_meshRender != null) {
			// When a renderer is set, its first material replaces whatever _mat holds.
			_mat = _meshRender.materials[0];
		}
		
		if (_mat != null) {
			if(Time.timeSinceLevelLoad > 0f ) {	// 如果已進入遊戲，即啟動時
				Destroy(this);
			} else {
				_mat.renderQueue = _renderQueue;
			}
			
		}
	}
}
