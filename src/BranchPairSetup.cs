using UnityEngine;

/// <summary>
/// The map's stage buttons, one a stage, and its bosses.
/// </summary>
public class BranchPairSetup : Singleton<BranchPairSetup>
{
    public GameObject[] ButtonList;
    public GameObject[] Bosses;

    public void ActiveBoss(bool isActive, int index)
    {
        Bosses[index].SetActive(isActive);
    }

    /// <summary>
    /// Opens the stage after a beaten boss.
    /// </summary>
    public void OnNextStages(int nextLevel)
    {
        ButtonList[nextLevel - 1].GetComponent<SelectLevel>().Open();
    }
}
