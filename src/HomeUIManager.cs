/*
 * Drives the home screen. It scales its first child on very wide screens, shows localized status
 * text and the app version, and plays a touch effect at each left click or tap. Touch effects are
 * kept in a list and reused when idle. Its buttons start the Play Games coroutine on GPGSManager
 * or load the level select scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeUIManager : MonoBehaviour
{
    #region private instance
    private static HomeUIManager _Instance;
    #endregion

    #region inspector memeber
    [SerializeField]
    private UILabel DataCommentLabel;
    [SerializeField]
    private UILabel VersionLabel;
    #endregion

    public Camera m3DCamera;

    public GameObject mTouchEffectParent;
    private bool mIsTouchEffecting;
    private Vector3 TouchPosition;
    private List<TouchEffect> mTouchEffectList = new List<TouchEffect>();


    /// <summary>
    /// Finds the scene instance on first access and caches it; returns null if none exists.
    /// </summary>
    public static HomeUIManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<HomeUIManager>();
            }
            return _Instance;
        }
    }

    void Awake()
    {
        if (MultiResolution.SuperWideScreen)
            transform.GetChild(0).localScale = new Vector3(MultiResolution.ScreenBaseRate, 1f, 1f);
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            TouchPosition = Input.mousePosition;
            PlayTouchEffect();
        }
    }

    void PlayTouchEffect()
    {
        int i;
        // Looks for the first idle effect. If none is found, i ends equal to Count and a new
        // effect is loaded and appended, so index i exists below. For example, with three busy
        // effects i is 3 and a fourth is created.
        for (i = 0; i < mTouchEffectList.Count; i++)
        {
            if (mTouchEffectList[i].IsPlaying() == false)
                break;
        }
        if (i >= mTouchEffectList.Count)
        {
            GameObject tmpObject = NGUITools.AddChild(mTouchEffectParent, Resources.Load("Effect/Tinkle", typeof(GameObject)) as GameObject);
            mTouchEffectList.Add(tmpObject.GetComponent<TouchEffect>());
        }
        mTouchEffectList[i].Play(m3DCamera.ScreenToWorldPoint(TouchPosition));
    }

    void OnEnable()
    {
        DataCommentLabel.text = LangManager.Instance.GetText_tag("COMMOM_PROCESSING_DATA");
        VersionLabel.text = "ver." + Application.version;
    }

    public void OnClick_GoogleLogin()
    {
        GPGSManager gpgs = Singleton<GPGSManager>.Instance;
        gpgs.StartCoroutine(gpgs.LoadUserData());
    }

    public void OnClick_GameStart()
    {
        AudioHelper.CreatePlayAudioObject(BaseManager.GetInstance().sfxUIButtonSound3);
        Application.LoadLevel("LevelSelect");
    }
}
