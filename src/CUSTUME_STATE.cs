/// <summary>
/// A costume's state. Members 1000 to 1004 are not states: their names are the save keys of the
/// five costume slots.
/// </summary>
public enum CUSTUME_STATE
{
    NAME_C_CUSTUME_SEE = 0,
    NAME_C_CUSTUME_PURCHASE,
    NAME_C_CUSTUME_WEAR,

    NAME_C_CUSTUME_0 = 1000,
    NAME_C_CUSTUME_1,
    NAME_C_CUSTUME_2,
    NAME_C_CUSTUME_3,
    NAME_C_CUSTUME_4,
}
