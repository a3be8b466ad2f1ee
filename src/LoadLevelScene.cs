/// <summary>
/// The scenes in build order. BaseManager invokes the name of the loaded scene's member, so each
/// name must match one of its Init methods.
/// </summary>
public enum LoadLevelScene
{
    InitTitle = 0,
    InitSelectMap = 1,
    InitInGame = 2,
}
