// A small working replacement for the NGUI toolkit: labels, sprites, textures, buttons, tweens
// and NGUITools.AddChild. Nothing is drawn; the host's `screen` prints what the widgets hold.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    [SerializeField] string mText = "";
    public Color effectColor = Color.white;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public void MakePixelPerfect() { }
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public State state { get; private set; }
    public void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
    /// <summary>The button being tapped, while its handlers run.</summary>
    public static UIButton current;
}

/// <summary>Moves from its start to its end over duration seconds after delay, then turns itself off.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    float mFactor;
    float mElapsed;

    public void ResetToBeginning()
    {
        mFactor = mElapsed = 0f;
        Sample(0f);
    }

    public void PlayForward() { enabled = true; }

    void Update()
    {
        mElapsed += Time.deltaTime;
        if (mElapsed < delay) return;
        mFactor = duration > 0f ? System.Math.Min(1f, (mElapsed - delay) / duration) : 1f;
        Sample(mFactor);
        if (mFactor >= 1f) enabled = false;
    }

    protected static Vector3 Lerp(Vector3 from, Vector3 to, float factor) { return from + (to - from) * factor; }
    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float factor) { transform.localPosition = Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float factor) { transform.localScale = Lerp(from, to, factor); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    /// <summary>The Euler angles reached; the transform stand-in keeps no rotation.</summary>
    public Vector3 value;
    protected override void Sample(float factor) { value = Lerp(from, to, factor); }
}

public static class NGUITools
{
    /// <summary>An instance of the prefab as the parent's last child.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = prefab != null ? Object.Instantiate(prefab) : new GameObject();
        go.name = prefab != null ? prefab.name : "GameObject";
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
