public class Define
{
    public class EBGMType
    {
        /// <summary>
        /// The map's music, as the scene index that BaseManager.Play takes.
        /// </summary>
        public const int BGMType01 = (int)LoadLevelScene.InitSelectMap;
    }
}
