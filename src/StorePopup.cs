/*
 * Fills the popup's texts and icon from a StoreInfo and keeps the buy action for the Buy button.
 * One SetPopup overload also shows a progress line taken from a ShopItems item; the other hides
 * it. The two particle effects are turned on by separate calls and switched off whenever the popup
 * is disabled, so each showing starts without them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one offer of the store; its buy button runs the offer.
/// </summary>
public class StorePopup : MonoBehaviour
{
    [SerializeField] private Text titleText;
    [SerializeField] private Text descriptionText;
    [SerializeField] private Text priceText;
    [SerializeField] private Image iconImage;
    [SerializeField] private GameObject progressObj;
    [SerializeField] private Text progressText;
    [SerializeField] private GameObject particleStar;
    [SerializeField] private GameObject particleBgPurple;

    private Action onBuy;

    void OnDisable()
    {
        particleStar.SetActive(false);
        particleBgPurple.SetActive(false);
    }

    public void SetPopup(StoreInfo info, Action onBuy)
    {
        ShowInfo(info, onBuy);
        progressObj.SetActive(false);
    }

    /// <summary>
    /// Also shows the item's progress.
    /// </summary>
    public void SetPopup(StoreInfo info, Action onBuy, ShopItems item)
    {
        ShowInfo(info, onBuy);
        progressObj.SetActive(true);
        progressText.text = item.ui_progress;
    }

    void ShowInfo(StoreInfo info, Action onBuy)
    {
        this.onBuy = onBuy;
        titleText.text = info.title;
        descriptionText.text = info.description;
        priceText.text = info.price;
        iconImage.sprite = info.icon;
    }

    public void Buy()
    {
        // The popup is hidden before the action runs, so an action that reopens this popup with a
        // new offer is not undone afterwards.
        gameObject.SetActive(false);
        onBuy();
    }

    public void ParticleStarOn()
    {
        particleStar.SetActive(true);
    }

    public void ParticleBgPurpleOn()
    {
        particleBgPurple.SetActive(true);
    }
}
