/// <summary>
/// Names two kinds of reward: an item or a star.
/// </summary>
public enum REWAROD_TYPE
{
    ITEM,
    STAR,
}
