using UnityEngine;

/// <summary>
/// The sparkle of a tap (the Effect/Tinkle prefab): it plays a short while where it is put.
/// </summary>
public class TouchEffect : MonoBehaviour
{
    private const float _PlayTime = 0.5f;
    private float _RemainTime;

    public void Play(Vector3 position)
    {
        transform.position = position;
        _RemainTime = _PlayTime;
        gameObject.SetActive(true);
    }

    public bool IsPlaying()
    {
        return _RemainTime > 0f;
    }

    void Update()
    {
        _RemainTime -= Time.deltaTime;
        if (_RemainTime <= 0f)
            gameObject.SetActive(false);
    }
}
