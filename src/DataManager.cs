/*
 * Builds the weapon table and the five costume tables in Awake from the static arrays below and
 * sets itself as Instance; the two lookups then read only those tables.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's tables: the 17 weapons and the costumes of the five kinds.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static DataManager Instance;

    public List<WeaponDataBase> weaponDatas = new List<WeaponDataBase>();
    public List<CostumeHeadData> costumeHeadDatas;
    public List<CostumeClothesData> costumeClothesDatas;
    public List<CostumePantsData> costumePantsDatas;
    public List<CostumeHatData> costumeHatDatas;
    public List<CostumeShieldData> costumeShieldDatas;

    // Weapon classes in EWeapon order; every class has at least one weapon.
    static readonly EObjectClass[] weaponClasses =
    {
        EObjectClass.C, EObjectClass.B, EObjectClass.A, EObjectClass.S, EObjectClass.S,
        EObjectClass.C, EObjectClass.B, EObjectClass.A, EObjectClass.S,
        EObjectClass.C, EObjectClass.B, EObjectClass.A, EObjectClass.S,
        EObjectClass.C, EObjectClass.B, EObjectClass.A, EObjectClass.S
    };

    // Each kind has four costumes: the first is the player's from the start.
    static readonly EGetCostumeType[] costumeTypes = { EGetCostumeType.GOLD, EGetCostumeType.GOLD, EGetCostumeType.DIAMOND, EGetCostumeType.ADVERTISEMENT };
    /// <summary>
    /// Parallel to costumeTypes: the first costume costs 0 gold, the second 3000 gold, the third 50
    /// diamonds and the fourth 3 watched ads.
    /// </summary>
    static readonly int[] costumePrices = { 0, 3000, 50, 3 };

    void Awake()
    {
        Instance = this;

        // Weapon i gets key (EWeapon)i, so each weapon's index in weaponDatas equals its enum
        // value, which GetWeaponData relies on.
        for (int i = 0; i < weaponClasses.Length; i++)
        {
            EWeapon key = (EWeapon)i;
            // Damage is 10 + 15 times the class's enum value, so C gives 10, B 25, A 40 and S 55;
            // only S weapons get FIRE.
            weaponDatas.Add(new WeaponDataBase
            {
                weaponKey = key,
                weaponClass = weaponClasses[i],
                weaponSkill = weaponClasses[i] == EObjectClass.S ? ESkill.FIRE : ESkill.NONE,
                weaponSprite = Resources.Load<Sprite>("Weapons/" + key),
                weaponDefaultDamage = 10 + 15 * (int)weaponClasses[i],
                weaponName = "weapon_" + key
            });
        }

        costumeHeadDatas = MakeCostumes<CostumeHeadData>(ECostume.HEAD_01);
        costumeClothesDatas = MakeCostumes<CostumeClothesData>(ECostume.CLOTHES_01);
        costumePantsDatas = MakeCostumes<CostumePantsData>(ECostume.PANTS_01);
        costumeHatDatas = MakeCostumes<CostumeHatData>(ECostume.HAT_01);
        costumeShieldDatas = MakeCostumes<CostumeShieldData>(ECostume.SHIELD_01);
    }

    static List<T> MakeCostumes<T>(ECostume first) where T : CostumeData, new()
    {
        List<T> datas = new List<T>();
        for (int i = 0; i < costumeTypes.Length; i++)
        {
            // Steps through the enum from the kind's first key, so HAT_01 + 2 is HAT_03; this
            // needs the four keys of each kind to be consecutive.
            ECostume key = first + i;
            datas.Add(new T { key = key, name = "costume_" + key, icon = Resources.Load<Sprite>("Costumes/" + key), price = costumePrices[i], type = costumeTypes[i] });
        }
        return datas;
    }

    public WeaponDataBase GetWeaponData(EWeapon weapon)
    {
        // Indexes by enum value and throws ArgumentOutOfRangeException for a value past the
        // table's end.
        return weaponDatas[(int)weapon];
    }

    public CostumeData GetCostumeData(ECostume key)
    {
        // Searches the five tables in order; First throws InvalidOperationException when no
        // costume has that key.
        return costumeHeadDatas.Concat<CostumeData>(costumeClothesDatas).Concat(costumePantsDatas)
            .Concat(costumeHatDatas).Concat(costumeShieldDatas).First(data => data.key == key);
    }
}
