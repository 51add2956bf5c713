/*
 * Holds the player's owned state in one PlayerData record, loaded from PlayerPrefs as JSON in
 * Awake and rewritten whole by SaveData. Each method here that changes the record saves it at
 * once. AddCoin and AddDiamond then pass the old balance to UIMainManager for display. Instance is
 * set in Awake, so no caller may use it earlier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Everything the player owns, saved to PlayerPrefs as one record.
/// </summary>
[Serializable]
public class PlayerData
{
    public int coin;
    public int crystal;
    public ECostume myCostumeHead = ECostume.HEAD_01;
    public ECostume myCostumeClothes = ECostume.CLOTHES_01;
    public ECostume myCostumePants = ECostume.PANTS_01;
    public ECostume myCostumeHat = ECostume.HAT_01;
    public ECostume myCostumeShield = ECostume.SHIELD_01;
    public bool isRemoveADS;
    public bool isDoubleCoin;
    /// <summary>
    /// Cleared and saved the first time UIMainManager starts the inventory tutorial; a fresh record
    /// starts with it set.
    /// </summary>
    public bool isShowSecondTutorialsGoInventory = true;
    /// <summary>
    /// A fresh record already owns the five costumes that the worn fields above default to.
    /// </summary>
    public List<ECostume> haveCostumes = new List<ECostume> { ECostume.HEAD_01, ECostume.CLOTHES_01, ECostume.PANTS_01, ECostume.HAT_01, ECostume.SHIELD_01 };
    // One entry per watched costume ad.
    public List<ECostume> watchedCostumeADs = new List<ECostume>();
    public List<EStorePack> boughtPackges = new List<EStorePack>();
    public List<EPet> havePets = new List<EPet>();
    // When each reward video's cool time ends, in DateTime ticks, indexed by ERewardVideo.
    public long[] rewardVideoEndTicks = new long[3];
}

public class PlayerInfo : MonoBehaviour
{
    public static PlayerInfo Instance;

    private const string saveKey = "PlayerData";

    public PlayerData myData;

    void Awake()
    {
        Instance = this;
        string json = PlayerPrefs.GetString(saveKey, "");
        // With no saved record, GetString returns the given default, which selects a fresh
        // PlayerData; otherwise the whole record is parsed from its JSON.
        myData = json == "" ? new PlayerData() : JsonUtility.FromJson<PlayerData>(json);
    }

    public void SaveData()
    {
        PlayerPrefs.SetString(saveKey, JsonUtility.ToJson(myData));
        PlayerPrefs.Save();
    }

    public void AddCoin(int amount, bool isDirection = false, float delay = 0f, float duration = 0f)
    {
        // The old balance goes to the UI so it can count from it; e.g. 100 coins plus 50 counts
        // from 100 to 150 when isDirection is set.
        int before = myData.coin;
        myData.coin += amount;
        SaveData();
        UIMainManager.Instance.ShowCoin(before, isDirection, delay, duration);
    }

    public void AddDiamond(int amount, bool isDirection = false, float delay = 0f, float duration = 0f)
    {
        int before = myData.crystal;
        myData.crystal += amount;
        SaveData();
        UIMainManager.Instance.ShowDiamond(before, isDirection, delay, duration);
    }

    /// <summary>
    /// Adding only when absent keeps each list free of duplicates; the record is saved even when
    /// nothing was added.
    /// </summary>
    void AddOnce<T>(List<T> list, T item)
    {
        if (!list.Contains(item))
        {
            list.Add(item);
        }
        SaveData();
    }

    public bool IsHaveCostume(ECostume key)
    {
        return myData.haveCostumes.Contains(key);
    }

    public void BuyCostume(ECostume key)
    {
        AddOnce(myData.haveCostumes, key);
    }

    public int GetShowCostumeADCount(ECostume key)
    {
        return myData.watchedCostumeADs.FindAll(watched => watched == key).Count;
    }

    /// <summary>
    /// Counts one watched ad for the costume; true once the count reaches its price.
    /// </summary>
    public bool ShowCostumeAD(ECostume key)
    {
        myData.watchedCostumeADs.Add(key);
        SaveData();
        // The costume's price is compared as a number of ads: with price 3 the third call returns
        // true, and later calls stay true since nothing here removes entries.
        return GetShowCostumeADCount(key) >= DataManager.Instance.GetCostumeData(key).price;
    }

    public bool IsBoughtPackge(EStorePack pack)
    {
        return myData.boughtPackges.Contains(pack);
    }

    public void BuyPackge(EStorePack pack)
    {
        AddOnce(myData.boughtPackges, pack);
    }

    public bool IsBuyStarterPack()
    {
        return IsBoughtPackge(EStorePack.STARTER);
    }

    public bool IsHavePet(EPet pet)
    {
        return myData.havePets.Contains(pet);
    }

    public void GetPet(EPet pet)
    {
        AddOnce(myData.havePets, pet);
    }

    /// <summary>
    /// Starts the cool time of that reward video.
    /// </summary>
    public void ShowAdsDiamondRewardVideo(ERewardVideo type, int minutes)
    {
        // Storing the end moment as local ticks lets the cool time keep running while the game is
        // closed.
        myData.rewardVideoEndTicks[(int)type] = DateTime.Now.AddMinutes(minutes).Ticks;
        SaveData();
    }

    /// <summary>
    /// "mm:ss" left of the reward video's cool time, "00:00" when it is over.
    /// </summary>
    public string GetRewardVideoLeftCoolTime(ERewardVideo type)
    {
        // An entry never set holds 0 ticks, the earliest DateTime, so the difference is negative
        // and the cool time reads over.
        TimeSpan left = new DateTime(myData.rewardVideoEndTicks[(int)type]) - DateTime.Now;
        if (left <= TimeSpan.Zero)
        {
            return "00:00";
        }
        // Rounding up keeps 00:00 for a finished cool time only; e.g. 90.2 seconds left gives 91,
        // shown as 01:31.
        int seconds = (int)Math.Ceiling(left.TotalSeconds);
        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
