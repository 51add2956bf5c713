using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The draw's reveal: opens with the box of the draw, then shows the drawn weapons one by one.
/// </summary>
public class GachaSystem : MonoBehaviour
{
    [SerializeField] private Image boxImage;
    [SerializeField] private Image weaponImage;
    [SerializeField] private Text weaponNameText;

    public void SetWoodBox()
    {
        OpenBox("WoodBox");
    }

    public void SetSilverBox()
    {
        OpenBox("SilverBox");
    }

    public void SetGoldBox()
    {
        OpenBox("GoldBox");
    }

    void OpenBox(string box)
    {
        gameObject.SetActive(true);
        boxImage.sprite = Resources.Load<Sprite>("Gacha/" + box);
        weaponImage.gameObject.SetActive(false);
        weaponNameText.text = "";
    }

    public void ShowNextWeapon(EWeapon weapon)
    {
        WeaponDataBase data = DataManager.Instance.GetWeaponData(weapon);
        weaponImage.gameObject.SetActive(true);
        weaponImage.sprite = data.weaponSprite;
        weaponNameText.text = LanguageManager.instance.translate(data.weaponName);
    }
}
