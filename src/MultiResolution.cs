using UnityEngine;

/// <summary>
/// The screen's aspect against the portrait design of 720 x 1280.
/// </summary>
public class MultiResolution
{
    const float _DesignRate = 720f / 1280f;

    /// <summary>
    /// A screen wider for its height than the design, such as a tablet's.
    /// </summary>
    public static bool SuperWideScreen
    {
        get { return ScreenBaseRate > 1f; }
    }

    /// <summary>
    /// How much wider the screen is than the design, for its height.
    /// </summary>
    public static float ScreenBaseRate
    {
        get { return ((float)Screen.width / Screen.height) / _DesignRate; }
    }
}
