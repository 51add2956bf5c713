/*
 * One dressing-room slot for a single costume item of one of five types. A SetCostumeData overload
 * stores that type's data and sets mySlotType, and later methods switch on mySlotType to read the
 * right data. Check runs on each enable. It marks the slot as equipped when the player's equipped
 * key for that type matches, and styles it as owned or not owned. It then redraws icon, name,
 * price and currency marker. SelectThis either opens the buy popup or equips an owned item and
 * refreshes the dressing room. BuyThis records the purchase and then goes through SelectThis.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostumeSlot : MonoBehaviour
{
	
	Button myButton;
	
	/// <summary>
	/// The icon image is hidden entirely when the item data has no icon sprite.
	/// </summary>
	[SerializeField]
	public Image myImage = null;
	[SerializeField]
	public Image mySlotBgImage = null;

	[SerializeField]
	public Image myInsideImage = null;
	[SerializeField]
	public Text myNameText = null;
	[SerializeField]
	GameObject priceTextObj = null;
	[SerializeField]
	Text priceText = null;


	[SerializeField]
	GameObject coinObj = null;
	[SerializeField]
	GameObject diamondObj = null;
	[SerializeField]
	GameObject adsObj = null;

	[SerializeField]
	GameObject equippedTextObj = null;

	/// <summary>
	/// HaveAction and DontHaveAction read its inside colours. It must therefore be assigned, in the
	/// inspector or through SetColor, before the slot is enabled.
	/// </summary>
	[SerializeField]
	SlotColor myColor = null;

    /// <summary>
    /// Five data fields, one per costume type. Only the field matching mySlotType is read, and each
    /// SetCostumeData overload fills its own field and sets mySlotType.
    /// </summary>
    [HideInInspector]
	public CostumeHeadData myHeadData;
    [HideInInspector]
    public CostumeClothesData myClothesData;
    [HideInInspector]
    public CostumePantsData myPantsData;
    [HideInInspector]
    public CostumeHatData myHatData;
    [HideInInspector]
    public CostumeShieldData myShieldData;
    [HideInInspector]
    public ECostumeType mySlotType;


	void Awake()
	{
        myButton = GetComponent<Button>();
	}

    /// <summary>
    /// Sets only the outline and name colours. The inside image colour depends on ownership and is
    /// applied later by Check.
    /// </summary>
    public void SetColor(SlotColor slotColor)
    {
        myColor = slotColor;
        mySlotBgImage.color = myColor.outlineColor;
        myNameText.color = myColor.insideHaveColor;
    }

    /// <summary>
    /// Check runs on every enable, so purchases and equips made while the slot was hidden show up
    /// once it reappears.
    /// </summary>
    void OnEnable()
    {
        Check();

    }

    /// <summary>
    /// Compares the player's equipped key for this slot's type with the slot's key to toggle the
    /// equipped marker, and queries ownership for the same key. A type outside the five cases
    /// counts as not owned.
    /// </summary>
    public void Check()
    {
        bool isHave = false;
        switch (mySlotType)
        {
            case ECostumeType.Head:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHeadData.key);
                if (PlayerInfo.Instance.myData.myCostumeHead == myHeadData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.Clothes:
                isHave = PlayerInfo.Instance.IsHaveCostume(myClothesData.key);
                if (PlayerInfo.Instance.myData.myCostumeClothes == myClothesData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.Pants:
                isHave = PlayerInfo.Instance.IsHaveCostume(myPantsData.key);
                if (PlayerInfo.Instance.myData.myCostumePants == myPantsData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.HAT:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHatData.key);
                if (PlayerInfo.Instance.myData.myCostumeHat == myHatData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
            case ECostumeType.SHIELD:
                isHave = PlayerInfo.Instance.IsHaveCostume(myShieldData.key);
                if (PlayerInfo.Instance.myData.myCostumeShield == myShieldData.key)
                {
                    EquippedMe();
                }
                else
                {
                    UnEquippedMe();
                }
                break;
        }

        // Owned slots show the name with the owned inside colour, while unowned slots hide the
        // name and show the price.
        if (isHave)
        {
            HaveAction();
        }
        else
        {
            DontHaveAction();
        }

        // Runs after the ownership styling and redraws the icon, name, price and currency marker
        // from the stored data. This keeps an ad item's remaining count current.
        RefreshData();
    }

    /// <summary>
    /// Owned look: the inside colour is set to the owned colour, the price is hidden and the name
    /// is shown.
    /// </summary>
    void HaveAction()
    {
        myInsideImage.color = myColor.insideHaveColor;
        priceTextObj.SetActive(false);
        myNameText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unowned look: the inside colour is set to the not-owned colour, the name is hidden and the
    /// price is shown instead.
    /// </summary>
    void DontHaveAction()
    {
        myInsideImage.color = myColor.insideHaveNotColor;
        myNameText.gameObject.SetActive(false);
        priceTextObj.SetActive(true);
    }

    /// <summary>
    /// The equipped marker is optional. The null checks here and in UnEquippedMe let slots without
    /// one work.
    /// </summary>
    void EquippedMe()
    {
        if (equippedTextObj)
        {
            equippedTextObj.SetActive(true);
        }
    }

    void UnEquippedMe()
    {
        if (equippedTextObj)
        {
            equippedTextObj.SetActive(false);
        }
    }


    /// <summary>
    /// Feeds the stored data back into the overload for the current type. Because each overload
    /// sets mySlotType to that same type, the type never changes here.
    /// </summary>
    void RefreshData()
    {
        switch (mySlotType)
        {
            case ECostumeType.Head:
                SetCostumeData(myHeadData);

                break;
            case ECostumeType.Clothes:
                SetCostumeData(myClothesData);

                break;
            case ECostumeType.Pants:
                SetCostumeData(myPantsData);
                break;
            case ECostumeType.HAT:
                SetCostumeData(myHatData);
                break;
            case ECostumeType.SHIELD:
                SetCostumeData(myShieldData);
                break;
        }
    }

    /// <summary>
    /// Stores the data and shows the icon, or hides the image when there is none. It sets the
    /// translated name and language font, and the price with group separators. It then enables only
    /// the currency marker matching the payment type. The four overloads below follow the same
    /// steps for their own type.
    /// </summary>
    public void SetCostumeData(CostumeHeadData data)
    {
        myHeadData = data;

        if (myHeadData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myHeadData.icon;
        }
        else
        {
            myImage.gameObject.SetActive(false);
        }

        myNameText.text = LanguageManager.instance.translate(myHeadData.name);
        myNameText.font = LanguageManager.instance.getLanguageFont();

        priceText.text = myHeadData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);


        switch (myHeadData.type)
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
                    // The remaining ad count is price minus ads watched for this key. For example,
                    // price 3 with 3 watched hides the price text, while 1 watched shows "2" with
                    // the ad marker and the suffix.
                    if (myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHeadData.key) == 0)
                    {
                        priceText.gameObject.SetActive(false);
                    }
                    else
                    {
                        priceText.text =(myHeadData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHeadData.key)).ToString();
                        adsObj.SetActive(true);

                        priceText.text += " 剩余";
                    }
                }
                break;
        }

        // Set last, so Check, RefreshData, SelectThis and BuyThis all read this head data from now
        // on.
        mySlotType = ECostumeType.Head;
    }

    /// <summary>
    /// Same steps as the head overload, using the clothes data. It finishes by switching the slot
    /// type to Clothes.
    /// </summary>
    public void SetCostumeData(CostumeClothesData data)
    {
        myClothesData = data;

        if (myClothesData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myClothesData.icon;
        }
        else
        {
            myImage.gameObject.SetActive(false);
        }

        myNameText.text = LanguageManager.instance.translate(myClothesData.name);
        myNameText.font = LanguageManager.instance.getLanguageFont();

        priceText.text = myClothesData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myClothesData.type)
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
                    if (myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount(myClothesData.key) == 0)
                    {
                        priceText.gameObject.SetActive(false);
                    }
                    else
                    {
                        priceText.text = (myClothesData.price - PlayerInfo.Instance.GetShowCostumeADCount(myClothesData.key)).ToString();
                        adsObj.SetActive(true);

                        priceText.text += " 剩余";
                    }
                }
                break;
        }

        mySlotType = ECostumeType.Clothes;
    }

    /// <summary>
    /// Same steps as the head overload, using the pants data. It finishes by switching the slot
    /// type to Pants.
    /// </summary>
    public void SetCostumeData(CostumePantsData data)
    {
        myPantsData = data;


        if (myPantsData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myPantsData.icon;
        }
        else
        {
            myImage.gameObject.SetActive(false);
        }

        myNameText.text = LanguageManager.instance.translate(myPantsData.name);
        myNameText.font = LanguageManager.instance.getLanguageFont();

        priceText.text = myPantsData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myPantsData.type)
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
                    if (myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount(myPantsData.key) == 0)
                    {
                        priceText.gameObject.SetActive(false);
                    }
                    else
                    {
                        priceText.text = (myPantsData.price - PlayerInfo.Instance.GetShowCostumeADCount(myPantsData.key)).ToString();
                        adsObj.SetActive(true);
                        priceText.text += " 剩余";
                    }
                }
                break;
        }

        mySlotType = ECostumeType.Pants;
    }

    /// <summary>
    /// Same steps as the head overload, using the hat data. It finishes by switching the slot type
    /// to HAT.
    /// </summary>
    public void SetCostumeData(CostumeHatData data)
    {
        myHatData = data;


        if (myHatData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myHatData.icon;
        }
        else
        {
            myImage.gameObject.SetActive(false);
        }

        myNameText.text = LanguageManager.instance.translate(myHatData.name);
        myNameText.font = LanguageManager.instance.getLanguageFont();


        priceText.text = myHatData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myHatData.type)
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
                    if (myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHatData.key) == 0)
                    {
                        priceText.gameObject.SetActive(false);
                    }
                    else
                    {
                        priceText.text = (myHatData.price - PlayerInfo.Instance.GetShowCostumeADCount(myHatData.key)).ToString();
                        adsObj.SetActive(true);

                        priceText.text += " 剩余";
                    }
                }
                break;
        }

        mySlotType = ECostumeType.HAT;
    }

    /// <summary>
    /// Same steps as the head overload, using the shield data. It finishes by switching the slot
    /// type to SHIELD.
    /// </summary>
    public void SetCostumeData(CostumeShieldData data)
    {
        myShieldData = data;

        if (myShieldData.icon != null)
        {
            myImage.gameObject.SetActive(true);
            myImage.sprite = myShieldData.icon;
        }
        else
        {
            myImage.gameObject.SetActive(false);
        }

        myNameText.text = LanguageManager.instance.translate(myShieldData.name);
        myNameText.font = LanguageManager.instance.getLanguageFont();

        priceText.text = myShieldData.price.ToString("N0");

        diamondObj.SetActive(false);
        coinObj.SetActive(false);
        adsObj.SetActive(false);

        switch (myShieldData.type)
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
                    if (myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount(myShieldData.key) == 0)
                    {
                        priceText.gameObject.SetActive(false);
                    }
                    else
                    {
                        priceText.text = (myShieldData.price - PlayerInfo.Instance.GetShowCostumeADCount(myShieldData.key)).ToString();
                        adsObj.SetActive(true);

                        priceText.text += " 剩余";
                    }
                }
                break;
        }

        mySlotType = ECostumeType.SHIELD;
    }


    /// <summary>
    /// 버튼 선택했을때.
    /// </summary>
    public void SelectThis()
    {
        // An unowned item opens the dressing room's buy popup for this slot. An owned item is
        // equipped by writing its key into the player's equipped field for this type.
        if (!IsHave())
        {
            UI_DressingRoom.Instance.OpenBuyPopup(this);
            AudioManager.Instance.PlaySFX("ui_card_select");
        }
        else
        {
            
            AudioManager.Instance.PlaySFX("ui_equip");
            switch (mySlotType)
            {
                case ECostumeType.Head:

                    PlayerInfo.Instance.myData.myCostumeHead = myHeadData.key;
                    break;

                case ECostumeType.Clothes:
                    PlayerInfo.Instance.myData.myCostumeClothes = myClothesData.key;
                    break;
                case ECostumeType.Pants:
                    PlayerInfo.Instance.myData.myCostumePants = myPantsData.key;
                    break;
                case ECostumeType.HAT:
                    PlayerInfo.Instance.myData.myCostumeHat = myHatData.key;
                    break;
                case ECostumeType.SHIELD:
                    PlayerInfo.Instance.myData.myCostumeShield = myShieldData.key;
                    break;
            }

            // The character is redrawn, then the data is saved. Every slot of this type is
            // refreshed so the previously equipped slot loses its marker, and finally the
            // selected-slot display updates.
            UI_DressingRoom.Instance.characterCostume.RefreshCostume();
            PlayerInfo.Instance.SaveData();

            UI_DressingRoom.Instance.slotManager.Refresh( mySlotType);

            UI_DressingRoom.Instance.SelectedSlotRefresh();
        }
    }

    /// <summary>
    /// Records the purchase for the current type's key, then calls SelectThis. Once the key counts
    /// as owned, SelectThis takes the equip branch rather than reopening the popup.
    /// </summary>
    public void BuyThis()
    {
        switch (mySlotType)
        {
            case ECostumeType.Head:
                PlayerInfo.Instance.BuyCostume(myHeadData.key);
                break;

            case ECostumeType.Clothes:
                PlayerInfo.Instance.BuyCostume(myClothesData.key);
                break;
            case ECostumeType.Pants:
                PlayerInfo.Instance.BuyCostume(myPantsData.key);
                break;
            case ECostumeType.HAT:
                PlayerInfo.Instance.BuyCostume(myHatData.key);
                break;
            case ECostumeType.SHIELD:
                PlayerInfo.Instance.BuyCostume(myShieldData.key);
                break;
        }

        SelectThis();
    }

	public void UnSelect()
	{
	}

    /// <summary>
    /// Same per-type ownership lookup as in Check, without any display changes. A slot type outside
    /// the five cases returns false.
    /// </summary>
    bool IsHave()
    {
        bool isHave = false;
        switch (mySlotType)
        {
            case ECostumeType.Head:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHeadData.key);
                break;
            case ECostumeType.Clothes:
                isHave = PlayerInfo.Instance.IsHaveCostume(myClothesData.key);

                break;
            case ECostumeType.Pants:
                isHave = PlayerInfo.Instance.IsHaveCostume(myPantsData.key);
                break;
            case ECostumeType.HAT:
                isHave = PlayerInfo.Instance.IsHaveCostume(myHatData.key);
                break;
            case ECostumeType.SHIELD:
                isHave = PlayerInfo.Instance.IsHaveCostume(myShieldData.key);
                break;
        }

        return isHave;
    }
}
