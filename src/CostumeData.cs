using UnityEngine;

/// <summary>
/// One costume of the dressing room. For ADVERTISEMENT costumes the price is the number of ads to watch.
/// </summary>
[System.Serializable]
public class CostumeData
{
    public ECostume key;
    public string name;
    public Sprite icon;
    public int price;
    public EGetCostumeType type;
}

[System.Serializable]
public class CostumeHeadData : CostumeData { }

[System.Serializable]
public class CostumeClothesData : CostumeData { }

[System.Serializable]
public class CostumePantsData : CostumeData { }

[System.Serializable]
public class CostumeHatData : CostumeData { }

[System.Serializable]
public class CostumeShieldData : CostumeData { }
