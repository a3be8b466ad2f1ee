using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The bubbles on the stage.
/// </summary>
public class BubbleBoard : Singleton<BubbleBoard>
{
    private List<Bubble> _BubbleList = new List<Bubble>();

    public List<Bubble> GetBubbleList()
    {
        return _BubbleList;
    }
}
