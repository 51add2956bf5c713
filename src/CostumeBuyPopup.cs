/*
 * Purchase popup for one costume slot in the dressing room. SetSlot copies the chosen item's icon,
 * translated name, price and payment type, then shows the matching currency marker. Buy uses those
 * cached values to spend diamonds or gold, or to start an ad. For ad items, ShowADSuccess is the
 * callback that counts each watched ad and completes the purchase once the slot's data allows it.
 * While enabled, the popup blocks the main scroll and turns on character movement in the dressing
 * room. Disabling it reverses both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using DG.Tweening;

public class CostumeBuyPopup : MonoBehaviour
{
    /// <summary>
    /// Slot the popup is describing. SetSlot must assign it before Buy or ShowADSuccess run, since
    /// both read its type and data.
    /// </summary>
    CostumeSlot selectSlot;
   


    [SerializeField]
    private Image costumeIconImage = null;
    [SerializeField]
    private Image mySlotBgImage = null;
    [SerializeField]
    private Image mySlotInsideBgImage = null;

    [SerializeField]
    private GameObject diamondObj = null;
    [SerializeField]
    private GameObject coinObj = null;
    [SerializeField]
    private GameObject adsObj = null;

    [SerializeField]
    private Text nameText = null;
    [SerializeField]
    private Text priceText = null;
    [SerializeField]
    private Animator charAnim = null;
    [SerializeField]
    private Transform panelTrans = null;

    /// <summary>
    /// Cached by SetSlot from the selected item's data. Buy reads these copies rather than the slot
    /// data, so the popup must be re-set whenever the slot changes.
    /// </summary>
    EGetCostumeType getType;
    int price;

    /// <summary>
    /// Kept from SetColor. Its colours are applied only at the moment SetColor is called.
    /// </summary>
    SlotColor myColor;
    /// <summary>
    /// The panel starts at 95% scale and tweens to full size over 0.2 seconds with an elastic ease,
    /// so each opening pops in. The scroll block and character movement set here are undone in
    /// OnDisable, so the two must stay paired.
    /// </summary>
    void OnEnable()
    {
        panelTrans.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        panelTrans.DOScale(1f, 0.2f).SetEase(Ease.OutElastic);

        UIMainManager.Instance.OnlyScrollBlockOn();
        UI_DressingRoom.Instance.CharacterMoveOn();
    }


    /// <summary>
    /// Mirrors OnEnable, so that closing the popup releases the main scroll block and stops the
    /// dressing-room character movement.
    /// </summary>
    void OnDisable()
    {
        UIMainManager.Instance.OnlyScrollBlockOff();
        UI_DressingRoom.Instance.CharacterMoveOff();
    }

    /// <summary>
    /// The outline takes the slot's outline colour, and both the inner background and the name text
    /// take its owned-state inside colour.
    /// </summary>
    public void SetColor(SlotColor slotColor)
    {
        myColor = slotColor;
        mySlotBgImage.color = myColor.outlineColor;
        mySlotInsideBgImage.color = myColor.insideHaveColor;
        nameText.color = myColor.insideHaveColor;
    }

    /// <summary>
    /// Works in two passes: the first switch fills the shared display fields from the data that
    /// matches the slot type. The second switch picks the currency marker from the payment type
    /// just read, so the order matters.
    /// </summary>
    public void SetSlot(CostumeSlot slot)
    {
        selectSlot = slot;

        // One case per costume type, each reading the same five fields from its own data object. A
        // type outside these five leaves price and getType holding the values from the previous
        // call.
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                priceText.text= selectSlot.myHeadData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myHeadData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myHeadData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myHeadData.price;
                getType = selectSlot.myHeadData.type;
                break;
            case ECostumeType.Clothes:

                priceText.text = selectSlot.myClothesData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myClothesData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myClothesData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myClothesData.price;
                getType = selectSlot.myClothesData.type;
                break;
            case ECostumeType.Pants:
                priceText.text = selectSlot.myPantsData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myPantsData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myPantsData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myPantsData.price;
                getType = selectSlot.myPantsData.type;
                break;
            case ECostumeType.HAT:
                priceText.text = selectSlot.myHatData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myHatData.icon;
                nameText.text = LanguageManager.instance.translate(selectSlot.myHatData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myHatData.price;
                getType = selectSlot.myHatData.type;
                break;
            case ECostumeType.SHIELD:

                priceText.text = selectSlot.myShieldData.price.ToString("N0");
                costumeIconImage.sprite = selectSlot.myShieldData.icon;
                nameText.text = LanguageManager.instance.translate( selectSlot.myShieldData.name);
                nameText.font = LanguageManager.instance.getLanguageFont();
                price = selectSlot.myShieldData.price;
                getType = selectSlot.myShieldData.type;
                break;
        }

        // All three markers are hidden first, so reopening the popup for an item with a different
        // payment type never leaves the old marker showing.
        adsObj.SetActive(false);
        coinObj.SetActive(false);
        diamondObj.SetActive(false);

        switch(getType)
        {
            case EGetCostumeType.DIAMOND:
                {
                    diamondObj.SetActive(true);
                }
                break;
            case EGetCostumeType.GOLD:
                {
                    coinObj.SetActive(true);
                }
                break;

            case EGetCostumeType.ADVERTISEMENT:
                {
                    adsObj.SetActive(true);

                    // For ad items, price holds the number of ads required. The price text is
                    // replaced with the remaining count, price minus ads already watched for that
                    // key. For example, price 5 with 2 watched shows "3" plus the suffix. This
                    // path uses plain ToString, so no group separators are added.
                    switch (selectSlot.mySlotType)
                    {
                        case ECostumeType.Head:
                            priceText.text = (selectSlot.myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myHeadData.key)).ToString();

                            break;
                        case ECostumeType.Clothes:
                            priceText.text = (selectSlot.myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myClothesData.key)).ToString();
                            break;
                        case ECostumeType.Pants:
                            priceText.text = (selectSlot.myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myPantsData.key)).ToString();
                            break;
                        case ECostumeType.HAT:
                            priceText.text = (selectSlot.myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myHatData.key)).ToString();
                            break;
                        case ECostumeType.SHIELD:
                            priceText.text = (selectSlot.myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount(selectSlot.myShieldData.key)).ToString();
                            break;
                    }

                    priceText.text += " 剩余";
                }
                break;
        }
    }


    /// <summary>
    /// Dispatches on the getType cached by SetSlot. Diamond and gold purchases finish here, while
    /// ad purchases are handed off to ShowADSuccess.
    /// </summary>
    public void Buy()
    {

        string myKey = "";

        string strKey = "_";
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:

                strKey += selectSlot.myHeadData.key.ToString();
                break;
            case ECostumeType.Clothes:
                strKey += selectSlot.myClothesData.key.ToString();
                break;
            case ECostumeType.Pants:

                strKey += selectSlot.myPantsData.key.ToString();
                break;
            case ECostumeType.HAT:

                strKey += selectSlot.myHatData.key.ToString();
                break;
            case ECostumeType.SHIELD:

                strKey += selectSlot.myShieldData.key.ToString();
                break;
        }

        switch (getType)
        {
            case EGetCostumeType.DIAMOND:
                {
                    // The comparison uses <=, so an exact balance is enough: price 100 with 100
                    // crystal buys the item and leaves 0. BuyThis records the costume and runs the
                    // slot's SelectThis before the cost is deducted. After that the popup closes
                    // and the payment sound plays.
                    if (price <= PlayerInfo.Instance.myData.crystal)
                    {
                        selectSlot.BuyThis();

                        PlayerInfo.Instance.AddDiamond(-price, true, 0f, 0.2f);

                        UI_DressingRoom.Instance.CloseBuyPopup();

                        AudioManager.Instance.PlaySFX("ui_payment_cost");
                    }
                    else
                    {
                        // With too few diamonds, nothing is bought or deducted. A translated
                        // message and a click sound play, and the popup stays open.
                        UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughDiamond"));
                        AudioManager.PlayButtonClick();
                        
                        Debug.Log("노 다이아");
                    }
                }
                break;
            case EGetCostumeType.GOLD:
                {
                    // Same flow as the diamond branch, checked against and deducted from coins. An
                    // exact balance still succeeds.
                    if (price <= PlayerInfo.Instance.myData.coin)
                    {
                        selectSlot.BuyThis();

                        PlayerInfo.Instance.AddCoin(-price, true, 0f, 0.2f);
                        UI_DressingRoom.Instance.CloseBuyPopup();
                        AudioManager.Instance.PlaySFX("ui_payment_cost");
                    }
                    else
                    {

                        UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughMoney"));
                        AudioManager.PlayButtonClick();

                        Debug.Log("노 돈");
                    }
                }
                break;

            case EGetCostumeType.ADVERTISEMENT:
                {
                    // Nothing is granted here. ShowADSuccess is passed to the SDK manager as the
                    // callback, and the purchase only happens inside that callback.
                    SDKManager.Instance.OnADClick(ShowADSuccess);
                }
                break;
        }
    }

    /// <summary>
    /// Ad callback. For the slot's type, it reports one watched ad through ShowCostumeAD. When that
    /// returns true, it buys the costume. It then redraws the remaining count with group separators
    /// and the suffix, so the popup shows progress if it stays open.
    /// </summary>
    public void ShowADSuccess()
    {
        bool successBuy = false;
        string myKey = "";
        string strKey = "_";
        switch (selectSlot.mySlotType)
        {
            case ECostumeType.Head:
                CostumeHeadData headData = selectSlot.myHeadData;

                // The boolean returned by ShowCostumeAD decides whether this watched ad completes
                // the purchase. The remaining count below is re-read afterwards, so it already
                // includes this ad.
                if (PlayerInfo.Instance.ShowCostumeAD(headData.key))
                {
                    PlayerInfo.Instance.BuyCostume(headData.key);
                    successBuy = true;
                }

                int nowCount = PlayerInfo.Instance.GetShowCostumeADCount(headData.key);
                int maxCount = headData.price;

                priceText.text = (headData.price - nowCount).ToString("N0");
                priceText.text += " 剩余";

                strKey += headData.key.ToString();
                break;
            case ECostumeType.Clothes:
                CostumeClothesData clothesData = selectSlot.myClothesData;

                if (PlayerInfo.Instance.ShowCostumeAD(clothesData.key))
                {
                    PlayerInfo.Instance.BuyCostume(clothesData.key);
                    successBuy = true;
                }

                int nowCount2 = PlayerInfo.Instance.GetShowCostumeADCount(clothesData.key);
                int maxCount2 = clothesData.price;

                priceText.text = (clothesData.price - nowCount2).ToString("N0");
                priceText.text += " 剩余";

                strKey += clothesData.key.ToString();
                break;
            case ECostumeType.Pants:
                CostumePantsData pantsData = selectSlot.myPantsData;

                if (PlayerInfo.Instance.ShowCostumeAD(pantsData.key))
                {
                    PlayerInfo.Instance.BuyCostume(pantsData.key);
                    successBuy = true;
                }

                int nowCount3 = PlayerInfo.Instance.GetShowCostumeADCount(pantsData.key);
                int maxCount3 = pantsData.price;

                priceText.text = (pantsData.price - nowCount3).ToString("N0");
                priceText.text += " 剩余";
                strKey += pantsData.key.ToString();
                break;
            case ECostumeType.HAT:
                CostumeHatData hatData = selectSlot.myHatData;

                if (PlayerInfo.Instance.ShowCostumeAD(hatData.key))
                {
                    PlayerInfo.Instance.BuyCostume(hatData.key);
                    successBuy = true;
                }

                int nowCount4 = PlayerInfo.Instance.GetShowCostumeADCount(hatData.key);
                int maxCount4 = hatData.price;

                priceText.text = (hatData.price - nowCount4).ToString("N0");
                priceText.text += " 剩余";
                strKey += hatData.key.ToString();
                break;
            case ECostumeType.SHIELD:
                CostumeShieldData shieldData = selectSlot.myShieldData;

                if (PlayerInfo.Instance.ShowCostumeAD(shieldData.key))
                {
                    PlayerInfo.Instance.BuyCostume(shieldData.key);
                    successBuy = true;
                }

                int nowCount5 = PlayerInfo.Instance.GetShowCostumeADCount(shieldData.key);
                int maxCount5 = shieldData.price;

                priceText.text = (shieldData.price - nowCount5).ToString("N0");
                priceText.text += " 剩余";
                strKey += shieldData.key.ToString();
                break;
        }

        // Only a completed purchase closes the popup and calls the slot's SelectThis, which then
        // equips the item through its owned path. Otherwise the popup stays open showing the
        // updated count.
        if (successBuy)
        {
            UI_DressingRoom.Instance.CloseBuyPopup();
            selectSlot.SelectThis();
        }
    }
}
