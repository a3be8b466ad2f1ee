using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bubbles on the stage.
/// </summary>
public class BubbleBoard : MonoBehaviour
{
    private List<Bubble> _BubbleList = new List<Bubble>();

    private static BubbleBoard _Instance;

    public static BubbleBoard Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<BubbleBoard>();
            }
            return _Instance;
        }
    }

    public List<Bubble> GetBubbleList()
    {
        return _BubbleList;
    }
}
