using UnityEngine;

/// <summary>
/// The map's stage buttons, one a stage, and its bosses.
/// </summary>
public class BranchPairSetup : MonoBehaviour
{
    public GameObject[] ButtonList;
    public GameObject[] Bosses;

    private static BranchPairSetup _Instance;

    public static BranchPairSetup Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<BranchPairSetup>();
            }
            return _Instance;
        }
    }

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
