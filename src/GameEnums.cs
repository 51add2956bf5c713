/// <summary>
/// The 17 weapons; enum values 0 to 16 are the ones the store's draws read.
/// </summary>
public enum EWeapon
{
    SWORD_01,
    SWORD_02,
    SWORD_03,
    SWORD_04,
    SWORD_05,
    AXE_01,
    AXE_02,
    AXE_03,
    AXE_04,
    HAMMER_01,
    HAMMER_02,
    HAMMER_03,
    HAMMER_04,
    SPEAR_01,
    SPEAR_02,
    SPEAR_03,
    SPEAR_04
}

public enum EObjectClass
{
    C,
    B,
    A,
    S
}

public enum ESkill
{
    NONE,
    FIRE,
    ICE,
    THUNDER
}

/// <summary>
/// Values 1 to 10 are the pets; NONE is no pet.
/// </summary>
public enum EPet
{
    NONE,
    CAT,
    DOG,
    RABBIT,
    FOX,
    OWL,
    TURTLE,
    PANDA,
    PENGUIN,
    DRAGON,
    UNICORN
}

public enum EStorePack
{
    STARTER,
    KNIGHT,
    ROYAL,
    SUPERROYAL
}

public enum ERewardVideo
{
    FREE_DIAMOND,
    FREE_GOLDBOX,
    FREE_EXPENSIVEGOLDBOX
}

public enum ECostumeType
{
    Head,
    Clothes,
    Pants,
    HAT,
    SHIELD
}

public enum EGetCostumeType
{
    DIAMOND,
    GOLD,
    ADVERTISEMENT
}

/// <summary>
/// The key of every costume, of all five kinds.
/// </summary>
public enum ECostume
{
    HEAD_01,
    HEAD_02,
    HEAD_03,
    HEAD_04,
    CLOTHES_01,
    CLOTHES_02,
    CLOTHES_03,
    CLOTHES_04,
    PANTS_01,
    PANTS_02,
    PANTS_03,
    PANTS_04,
    HAT_01,
    HAT_02,
    HAT_03,
    HAT_04,
    SHIELD_01,
    SHIELD_02,
    SHIELD_03,
    SHIELD_04
}
