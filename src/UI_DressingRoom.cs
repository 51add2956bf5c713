using UnityEngine;

/// <summary>
/// The dressing room: the character, the costume slots, the row of worn items and the buy popup.
/// </summary>
public class UI_DressingRoom : MonoBehaviour
{
    public static UI_DressingRoom Instance;

    public CharacterCostume characterCostume;
    public CostumeSlotManager slotManager;

    [SerializeField] private CostumeBuyPopup buyPopup;
    [SerializeField] private CostumeSlot[] selectedSlots; // one per ECostumeType, in its order
    [SerializeField] private Vector3 characterMovePosition; // where the character stands beside the buy popup

    private Vector3 characterHomePosition;

    void Awake()
    {
        Instance = this;
        characterHomePosition = characterCostume.transform.position;
    }

    void OnEnable()
    {
        characterCostume.RefreshCostume();
        SelectedSlotRefresh();
    }

    public void OpenBuyPopup(CostumeSlot slot)
    {
        buyPopup.gameObject.SetActive(true);
        buyPopup.SetSlot(slot);
        buyPopup.SetColor(slotManager.slotColor);
    }

    public void CloseBuyPopup()
    {
        buyPopup.gameObject.SetActive(false);
    }

    public void CharacterMoveOn()
    {
        characterCostume.transform.position = characterMovePosition;
    }

    public void CharacterMoveOff()
    {
        characterCostume.transform.position = characterHomePosition;
    }

    /// <summary>
    /// Each slot of the worn row shows the item worn of its kind.
    /// </summary>
    public void SelectedSlotRefresh()
    {
        PlayerData data = PlayerInfo.Instance.myData;
        selectedSlots[0].SetCostumeData((CostumeHeadData)DataManager.Instance.GetCostumeData(data.myCostumeHead));
        selectedSlots[1].SetCostumeData((CostumeClothesData)DataManager.Instance.GetCostumeData(data.myCostumeClothes));
        selectedSlots[2].SetCostumeData((CostumePantsData)DataManager.Instance.GetCostumeData(data.myCostumePants));
        selectedSlots[3].SetCostumeData((CostumeHatData)DataManager.Instance.GetCostumeData(data.myCostumeHat));
        selectedSlots[4].SetCostumeData((CostumeShieldData)DataManager.Instance.GetCostumeData(data.myCostumeShield));
        foreach (CostumeSlot slot in selectedSlots)
        {
            slot.SetColor(slotManager.slotColor);
            slot.Check();
        }
    }
}
