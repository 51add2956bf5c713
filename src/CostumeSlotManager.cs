using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills the dressing room's slots from DataManager's costume tables, heads first, then clothes,
/// pants, hats and shields.
/// </summary>
public class CostumeSlotManager : MonoBehaviour
{
    public SlotColor slotColor;

    [SerializeField] private List<CostumeSlot> slots = new List<CostumeSlot>();

    void Awake()
    {
        int index = 0;
        foreach (CostumeHeadData data in DataManager.Instance.costumeHeadDatas)
            NextSlot(ref index).SetCostumeData(data);
        foreach (CostumeClothesData data in DataManager.Instance.costumeClothesDatas)
            NextSlot(ref index).SetCostumeData(data);
        foreach (CostumePantsData data in DataManager.Instance.costumePantsDatas)
            NextSlot(ref index).SetCostumeData(data);
        foreach (CostumeHatData data in DataManager.Instance.costumeHatDatas)
            NextSlot(ref index).SetCostumeData(data);
        foreach (CostumeShieldData data in DataManager.Instance.costumeShieldDatas)
            NextSlot(ref index).SetCostumeData(data);
    }

    CostumeSlot NextSlot(ref int index)
    {
        CostumeSlot slot = slots[index++];
        slot.SetColor(slotColor);
        return slot;
    }

    /// <summary>
    /// The slots of that kind check ownership and the worn mark again.
    /// </summary>
    public void Refresh(ECostumeType type)
    {
        foreach (CostumeSlot slot in slots)
        {
            if (slot.mySlotType == type)
            {
                slot.Check();
            }
        }
    }
}
