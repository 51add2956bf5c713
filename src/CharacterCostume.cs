/*
 * Dresses the character by looking up each of the player's five worn costume keys in DataManager's
 * tables and handing each costume's icon to the matching part.
 */
using UnityEngine;

/// <summary>
/// The dressing room's character: its five parts show the worn costumes.
/// </summary>
public class CharacterCostume : MonoBehaviour
{
    [SerializeField] private CostumePart headPart;
    [SerializeField] private CostumePart clothesPart;
    [SerializeField] private CostumePart pantsPart;
    [SerializeField] private CostumePart hatPart;
    [SerializeField] private CostumePart shieldPart;

    public void RefreshCostume()
    {
        // Needs both PlayerInfo.Instance and DataManager.Instance to be set; a worn key that no
        // table holds makes GetCostumeData throw.
        PlayerData data = PlayerInfo.Instance.myData;
        headPart.SetCostume(DataManager.Instance.GetCostumeData(data.myCostumeHead).icon);
        clothesPart.SetCostume(DataManager.Instance.GetCostumeData(data.myCostumeClothes).icon);
        pantsPart.SetCostume(DataManager.Instance.GetCostumeData(data.myCostumePants).icon);
        hatPart.SetCostume(DataManager.Instance.GetCostumeData(data.myCostumeHat).icon);
        shieldPart.SetCostume(DataManager.Instance.GetCostumeData(data.myCostumeShield).icon);
    }
}
