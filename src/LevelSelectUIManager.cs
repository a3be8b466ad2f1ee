/*
 * Runs the level-select screen's touch handling and panels. Each press plays a pooled touch
 * effect. Unless LevelSelectController.IsForbidWorldHitting is set, vertical drags move
 * MovingViewTr's local y within LevelSelectController.minCam..maxCam, and a quick release leaves a
 * fling that decays every frame. TouchBegan stores the start positions that TouchMoved and
 * TouchEnded read, so it must run first in each gesture. The remaining public methods show or hide
 * panels, open _CafeURL and log out.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectUIManager : MonoBehaviour
{
	public GameObject[] HideObjects;					// turtorial을 진행하기 전까지 숨겨지는 ui
	
    public Transform GoEndlessTr;
	[SerializeField]
	GameObject ReadyMenu;								// 맵을 열고 hoopee를 터치하면 활성화되는 ui
	
	[SerializeField]
	GameObject GoogleMode;								// 구글맵모드로 동작될 때 활성되는 ui
	
	[SerializeField]
	GameObject FlyAD;   								// 최초 접속 시에 활성화 되는 ad ui
	
	[SerializeField]
	Transform MovingViewTr;								// 움직이는 카메라(일명 브이래곤)의 트랜스폼
	
	[SerializeField]
	GameObject ShopImage;								// 상점이미지
	
	[SerializeField]
	UILabel DataCommentLabel;							// 데이터 연결메세지 문구

    #region TouchEffect
    public Camera m3DCamera;
	public GameObject mTouchEffectParent;

	private bool mIsTouchEffecting;
	private Vector3 TouchPosition;
	List<TouchEffect> mTouchEffectList = new List<TouchEffect>();
	#endregion

	// instance
	private static LevelSelectUIManager _Instance;
	/// <summary>
	/// Looks the component up with FindObjectOfType on first use and caches it, so it returns null
	/// while no instance exists in the scene.
	/// </summary>
	public static LevelSelectUIManager Instance
	{
		get
		{
			if (LevelSelectUIManager._Instance == null)
			{
				LevelSelectUIManager._Instance = GameObject.FindObjectOfType<LevelSelectUIManager>();
			}

			return LevelSelectUIManager._Instance;
		}
	}

	/// <summary>
	/// On super-wide screens, only the x scale of the first child is stretched by
	/// MultiResolution.ScreenBaseRate.
	/// </summary>
	void Awake()
	{
		if (MultiResolution.SuperWideScreen == true)
		{
			this.transform.GetChild(0).localScale = new Vector3(MultiResolution.ScreenBaseRate, 1, 1);
		}
	}

	void Start()
	{
		// Render queue 4000 draws the shop image after materials in lower queues.
		ShopImage.GetComponent<Renderer>().material.renderQueue = 4000;
		
		GoogleMode.SetActive(true);
		
		DataCommentLabel.text = LangManager.Instance.GetText_tag("COMMOM_PROCESSING_DATA");
	}

	// 터치 이펙트를 플레이시킨다.
    private void PlayTouchEffect()
    {
		// Reuses the first effect that has finished playing; i ends equal to Count when every
		// pooled effect is busy.
		int i = 0;
		for (; i < mTouchEffectList.Count; i++)
		{
			if (mTouchEffectList[i].IsPlaying() == false)
			{
				break;
			}
		}

		// 사용중이 이펙트가 전부 없으면 추가 생성한다.
		if (i >= mTouchEffectList.Count)
		{
			// The new effect is appended at index i, so the Play call below always has a valid
			// index. For example, with three busy effects, i is 3 and the new one becomes entry 3.
			GameObject TouchEffectObj = NGUITools.AddChild(mTouchEffectParent, Resources.Load("Effect/Tinkle", typeof(GameObject)) as GameObject);
			mTouchEffectList.Add(TouchEffectObj.GetComponent<TouchEffect>());
		}

		// i번째 이펙트를 플레이시킨다.
		mTouchEffectList[i].Play(m3DCamera.ScreenToWorldPoint(TouchPosition));
    }
	
	public void HideOperation()
	{
		for (int i = 0; i < HideObjects.Length; i++)
		{
			HideObjects [i].SetActive (false);
		}
		
	}
	
	void Update() 
	{
        // 터치시 이펙트 플레이 
		if (Input.GetMouseButtonDown(0) == true)
		{
			// The touch effect plays on every press, even while camera dragging is forbidden.
			TouchPosition = Input.mousePosition;
			PlayTouchEffect();
		}

        if (LevelSelectController.Instance.IsForbidWorldHitting == false)
        {	
			// 카메라 이동처리
			if (Input.GetMouseButtonDown(0) == true)
			{	
				Vector3 touchPos = Input.mousePosition;
			
				TouchBegan(touchPos);
				MouseLastPosition = touchPos;
			}
			else if (Input.GetMouseButton(0) == true)
			{	
				Vector3 touchPos = Input.mousePosition;
				
				// TouchMoved is only called when the pointer actually moved since the last frame.
				if (MouseLastPosition != touchPos)
				{	
					TouchMoved(touchPos);
					MouseLastPosition = touchPos;	
				}
			}
			else if (Input.GetMouseButtonUp(0) == true)
			{	
				Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				TouchEnded(touchPos);
			}
			UpdateCamMovement();
		}
	}
	
	Vector3 MouseLastPosition   = new Vector3();
	float CamStartPosY;								// 터치시 경로 <1/2>
	float MouseStartPosY;							// 터치시 경로 <2/2>
	/// <summary>
	/// Per-frame y step added after a fling; it shrinks by 10% each frame in UpdateCamMovement.
	/// </summary>
	float velocity;
	/// <summary>
	/// While true, UpdateCamMovement applies no fling. It is cleared only by a quick release in
	/// TouchEnded.
	/// </summary>
	bool isSwiping;
	DateTime _MovingTime;
	Vector3 _PrevMove = Vector3.zero;
	
	void TouchBegan(Vector3 touch)
	{
		MouseStartPosY = touch.y;
		
		CamStartPosY = MovingViewTr.localPosition.y;
		
		isSwiping = true;
	}
	
	void TouchMoved(Vector3 touch)
	{
		if (touch == _PrevMove)
		{
			return;
		}

		// 정밀도를 높임
		if (touch.y > _PrevMove.y - 5 && touch.y < _PrevMove.y + 5)
		{
			return;
		}
		_PrevMove = touch;

		// Drag maps to camera y at 1.5x. For example, a start camera y of 2, a start pointer y of
		// 100 and a pointer y of 140 give 2 + 40 × 1.5 = 62, before clamping.
		float value = CamStartPosY + ((touch.y - MouseStartPosY) * 1.5f);

		if (value > LevelSelectController.maxCam)
		{
			value = LevelSelectController.maxCam;
		}
		else if (value < LevelSelectController.minCam)
		{
			value = LevelSelectController.minCam;
		}

		_MovingTime = DateTime.Now;
		MovingViewTr.localPosition = new Vector3(MovingViewTr.localPosition.x, value, MovingViewTr.localPosition.z);
	}
	
	void TouchEnded(Vector3 touch)
	{	
		// A fling starts only if the last accepted move happened under 0.02 s before release.
		// Otherwise isSwiping stays true and the camera simply stops.
		var deltaTime = (DateTime.Now - _MovingTime).TotalSeconds;
		if (deltaTime < 0.02)
		{
			isSwiping = false;

			if (Mathf.Abs(MovingViewTr.localPosition.y - CamStartPosY) > 0.25f)
			{
				// Velocity is one tenth of the total drag. For example, moving from y 2 to y 4
				// gives 0.2, and drags within 0.25 give no fling.
				velocity = (MovingViewTr.localPosition.y - CamStartPosY) / 10;
			}
			else
			{
				velocity = 0;
			}
		}
	}
	
	void TouchCanceled(Vector3 touch)
	{
	}
	
	void UpdateCamMovement()
	{
		if (isSwiping == false)
		{
			// Adds 0.9 × velocity each frame. With a velocity of 0.2 the steps are 0.18, 0.162 and
			// so on, totalling about 1.8, clamped to minCam..maxCam.
			float decayRate = velocity * 0.9f;
			
			float value = MovingViewTr.localPosition.y + (decayRate);
			
			velocity = decayRate;
			
			if (value > LevelSelectController.maxCam)
			{
				value = LevelSelectController.maxCam;
			}
			else if (value < LevelSelectController.minCam)
			{
				value = LevelSelectController.minCam;
			}

			MovingViewTr.localPosition = new Vector3(MovingViewTr.localPosition.x, value, MovingViewTr.localPosition.z);
		}
	}
	
	// 앱스토어 카페 활성화
	private string				_CafeURL	= "http://cafe.example/gamecommunity";
	public void ActiveStageInfo(bool isShow)
	{
		ReadyMenu.SetActive(isShow);
	}
	
	public void OpenFlyingAD()
	{
		FlyAD.SetActive (true);
	}
	
	public void OnClick_NaverBtn()
	{
		Application.OpenURL(_CafeURL);
	}
	
	public void OnClick_LogOutTest()
	{
		Singleton<GPGSManager>.Instance.LogoutGPGS();
	}
}
