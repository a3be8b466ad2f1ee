/// <summary>
/// How a popup answers the back key: NONE is hidden, NONE_HIDE handles it itself and stays open.
/// </summary>
public enum Pop_Attr
{
    NONE,
    NONE_HIDE,
}
