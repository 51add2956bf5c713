/*
 * Keeps the player's weapon list as JSON under one PlayerPrefs key: it is read once in Awake, and
 * the whole list is rewritten and saved each time a weapon is added.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The list is wrapped in a class because JsonUtility serializes an object, not a bare list, at the
/// top level.
/// </summary>
[System.Serializable]
public class InventoryData
{
    public List<EWeapon> weapons = new List<EWeapon>();
}

/// <summary>
/// The player's weapons, saved to PlayerPrefs.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    public static InventoryManager Instance;

    private const string saveKey = "Inventory";

    public InventoryData myInventory;

    void Awake()
    {
        Instance = this;
        string json = PlayerPrefs.GetString(saveKey, "");
        // An empty string means nothing has been saved yet, so the game starts with no weapons.
        myInventory = json == "" ? new InventoryData() : JsonUtility.FromJson<InventoryData>(json);
    }

    public void AddNewWeapon(EWeapon weapon)
    {
        // The same weapon can be added more than once; duplicates are kept and saved.
        myInventory.weapons.Add(weapon);
        PlayerPrefs.SetString(saveKey, JsonUtility.ToJson(myInventory));
        PlayerPrefs.Save();
    }
}
