using UnityEngine;

/// <summary>
/// The map. While IsForbidWorldHitting is set, a menu is open over it and taps don't move it.
/// </summary>
public class LevelSelectController : Singleton<LevelSelectController>
{
    /// <summary>
    /// Set once a boss is beaten with stars.
    /// </summary>
    public static bool IsBossMode = false;
    /// <summary>
    /// The last stage visited on the map.
    /// </summary>
    public static int LastVisit = 1;
    /// <summary>
    /// The camera's bounds on the map.
    /// </summary>
    public static float minCam = 0f;
    public static float maxCam = 3000f;

    public bool IsForbidWorldHitting = false;
}
