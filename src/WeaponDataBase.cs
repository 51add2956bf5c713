/*
 * Serializable struct bundling a weapon's enum keys, sprite, default damage and name, so Unity can
 * serialize its public fields.
 */
using UnityEngine;

[System.Serializable]
public struct WeaponDataBase
{
    public EWeapon                      weaponKey;
    public EObjectClass                 weaponClass;
    public ESkill                       weaponSkill;
    public Sprite                       weaponSprite;
    public int                          weaponDefaultDamage;
    public string                       weaponName;
}
