using UnityEngine;

/// <summary>
/// Reports the game's achievements to the social platform.
/// </summary>
public class SocialPlatformManager : MonoBehaviour
{
    public static SocialPlatformManager Instance;

    private const string legendaryWeaponAchievement = "achievement_legendary_weapon";

    void Awake()
    {
        Instance = this;
    }

    public void GetLegendaryWeapon()
    {
        Social.ReportProgress(legendaryWeaponAchievement, 100.0, success => Debug.Log("Legendary weapon achievement reported: " + success));
    }
}
