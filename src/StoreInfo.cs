using UnityEngine;

/// <summary>
/// What the store popup shows of an offer.
/// </summary>
[System.Serializable]
public class StoreInfo
{
    public string title;
    public string description;
    public string price;
    public Sprite icon;
}
