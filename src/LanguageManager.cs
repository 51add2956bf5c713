/*
 * Looks up display texts by key in a fixed table, falling back to the key itself, and loads one
 * font from Resources for callers that ask for it; the static instance is set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts by key, in the one language this build ships.
/// </summary>
public class LanguageManager : MonoBehaviour
{
    public static LanguageManager instance;

    private Font languageFont;

    /// <summary>
    /// Keys are "weapon_" plus an EWeapon name and "costume_" plus an ECostume name, the same names
    /// DataManager builds, so all 17 weapons and 20 costumes have a text, plus two messages about
    /// lacking gold or diamonds.
    /// </summary>
    private readonly Dictionary<string, string> table = new Dictionary<string, string>
    {
        { "notEnoughMoney", "金币不足" },
        { "notEnoughDiamond", "钻石不足" },
        { "weapon_SWORD_01", "木剑" },
        { "weapon_SWORD_02", "铁剑" },
        { "weapon_SWORD_03", "骑士剑" },
        { "weapon_SWORD_04", "龙剑" },
        { "weapon_SWORD_05", "圣剑" },
        { "weapon_AXE_01", "木斧" },
        { "weapon_AXE_02", "铁斧" },
        { "weapon_AXE_03", "战斧" },
        { "weapon_AXE_04", "雷神斧" },
        { "weapon_HAMMER_01", "木锤" },
        { "weapon_HAMMER_02", "铁锤" },
        { "weapon_HAMMER_03", "战锤" },
        { "weapon_HAMMER_04", "巨人锤" },
        { "weapon_SPEAR_01", "木枪" },
        { "weapon_SPEAR_02", "铁枪" },
        { "weapon_SPEAR_03", "骑士枪" },
        { "weapon_SPEAR_04", "龙枪" },
        { "costume_HEAD_01", "短发" },
        { "costume_HEAD_02", "卷发" },
        { "costume_HEAD_03", "金发" },
        { "costume_HEAD_04", "彩虹发" },
        { "costume_CLOTHES_01", "布衣" },
        { "costume_CLOTHES_02", "皮甲" },
        { "costume_CLOTHES_03", "铠甲" },
        { "costume_CLOTHES_04", "礼服" },
        { "costume_PANTS_01", "布裤" },
        { "costume_PANTS_02", "皮裤" },
        { "costume_PANTS_03", "铁护腿" },
        { "costume_PANTS_04", "礼裤" },
        { "costume_HAT_01", "草帽" },
        { "costume_HAT_02", "皮帽" },
        { "costume_HAT_03", "头盔" },
        { "costume_HAT_04", "王冠" },
        { "costume_SHIELD_01", "木盾" },
        { "costume_SHIELD_02", "铁盾" },
        { "costume_SHIELD_03", "骑士盾" },
        { "costume_SHIELD_04", "龙盾" }
    };

    void Awake()
    {
        instance = this;
        // Resources.Load returns null when no font exists at that path, and getLanguageFont then
        // returns null.
        languageFont = Resources.Load<Font>("Fonts/zh");
    }

    /// <summary>
    /// The text of the key, or the key itself where the table has none.
    /// </summary>
    public string translate(string key)
    {
        string text;
        // A key the table lacks is returned as it is, so it shows on screen raw; a null key makes
        // the dictionary throw ArgumentNullException.
        return table.TryGetValue(key, out text) ? text : key;
    }

    public Font getLanguageFont()
    {
        return languageFont;
    }
}
