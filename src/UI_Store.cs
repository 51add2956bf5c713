/*
 * Runs the in-game store screen. It shows or hides the sold-out state of one-time purchases,
 * spends coins or diamonds on random weapon draws, grants rewards after ad views and in-app
 * purchases, and plays the reveal sequence for drawn weapons. Every draw path writes into the
 * shared getWeaponList and adds each drawn weapon to the inventory right away. WeaponGetDirection
 * then opens the reveal overlay, and ShowNext removes one queued weapon per call until the queue
 * is empty. Ad and purchase flows pass a *Success method as a callback, and that method applies
 * the reward.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects its serialized references, the PlayerInfo, DataManager, InventoryManager and other
/// singletons, and a non-empty rank list for any draw table it uses.
/// </summary>
public class UI_Store : MonoBehaviour
{
    #region SERIALIZEFIELD

    /// <summary>
    /// Overlay for the weapon reveal. Awake, OnEnable and GachaOk hide it, and WeaponGetDirection
    /// shows it.
    /// </summary>
    [SerializeField] private GameObject gachaDirectionObj;
    /// <summary>
    /// Dimming layer on the reveal overlay. WeaponGetDirection fades its alpha from 0 to 0.7.
    /// </summary>
    [SerializeField] private Image blackImage;
    [SerializeField] private GachaSystem gachaSystem;
    [SerializeField] private GameObject gachaPetObj; // 슈퍼 로얄팩 펫 뽑기 오브젝트
    [SerializeField] private PetGacha gachaPet; // 슈퍼 로얄팩 펫 뽑기 스크립트
    [SerializeField] private GetItemDirection getItemDirectionManager;
    /// <summary>
    /// Starter-package objects that OnEnable hides when PlayerInfo reports the starter pack as
    /// bought.
    /// </summary>
    [SerializeField] private GameObject[] starterPacks; // 스타터 패키지 비활성화를 위해 담아온 오브젝트.

    [Header("Shop Btns")]
    [SerializeField] private GameObject noAdsBtn;
    [SerializeField] private GameObject noAdsSoldout;
    [SerializeField] private GameObject coinDoubleBtn;
    [SerializeField] private GameObject coinDoubleSoldout;
    [SerializeField] private GameObject packStarterBtn;
    [SerializeField] private GameObject packStarterSoldout;
    [SerializeField] private GameObject packKnightBtn;
    [SerializeField] private GameObject packKnightSoldout;
    [SerializeField] private GameObject packRoyalBtn;
    [SerializeField] private GameObject packRoyalSoldout;
    [SerializeField] private GameObject packSuperRoyalBtn;
    [SerializeField] private GameObject packSuperRoyalSoldout;

    [Header("Shop광고무료버튼")]
    [SerializeField] private Button freeDiaBtn;
    [SerializeField] private Button freeGoldBtn;
    [SerializeField] private Button freeExpenGoldBtn;
    [SerializeField] private GameObject freeDiaBtnObj;  // 보상형 광고 다이아 버튼
    [SerializeField] private GameObject freeDiaCoolObj; // 보상형 광고 다이아 쿨타임 버튼
    [SerializeField] private GameObject freeGoldBoxBtnObj;  // 보상형 광고 골드 버튼
    [SerializeField] private GameObject freeGoldBoxCoolObj; // 보상형 광고 골드 쿨타임 버튼
    [SerializeField] private GameObject freeExpenGoldBoxBtnObj;  // 보상형 광고 비싼 골드 버튼
    [SerializeField] private GameObject freeExpenGoldBoxCoolObj; // 보상형 광고 비싼 골드 쿨타임 버튼

    [Header("StorePopupStuff")]
    [SerializeField] private StorePopup storePopup;
    [SerializeField] private StoreInfo woodBox;
    [SerializeField] private StoreInfo wood10Box;
    [SerializeField] private StoreInfo sliverBox;
    [SerializeField] private StoreInfo sliver10Box;
    [SerializeField] private StoreInfo goldBox;
    [SerializeField] private StoreInfo gold10Box;
    [SerializeField] private StoreInfo goldSmall;
    [SerializeField] private StoreInfo goldMiddle;
    [SerializeField] private StoreInfo goldLarge;

    [Header("Packages")]
    [SerializeField] private StoreInfo package_starter;
    [SerializeField] private StoreInfo package_knight;
    [SerializeField] private StoreInfo package_royal;
    [SerializeField] private StoreInfo package_superroyal;

    #endregion

    #region VARIABLES

    /// <summary>
    /// Weapon pools grouped by the weaponClass in DataManager. Awake fills them once, and the
    /// GetRandomWeapon_* methods pick from them by uniform index.
    /// </summary>
    List<EWeapon> cRankList = new List<EWeapon>(); // 뽑기에서 C랭크 아이템 리스트
    List<EWeapon> bRankList = new List<EWeapon>(); // 뽑기에서 B랭크 아이템 리스트
    List<EWeapon> aRankList = new List<EWeapon>(); // 뽑기에서 A랭크 아이템 리스트
    List<EWeapon> sRankList = new List<EWeapon>(); // 뽑기에서 S랭크 아이템 리스트
    /// <summary>
    /// Queue of weapons waiting to be revealed. The draw methods fill it, and ShowNext removes
    /// entries from the front. The inventory has already received every entry in it.
    /// </summary>
    private List<EWeapon> getWeaponList = new List<EWeapon>();
    /// <summary>
    /// Diamond shop entries, read by index 0 to 4 in the BuyDiamond*Success methods, so the list
    /// needs at least five items set in the Inspector.
    /// </summary>
    public List<ShopItems> ShopItems = new List<ShopItems>();
    /// <summary>
    /// Package shop entries, read by index 0 to 3 for the starter, knight, royal and super royal
    /// packs.
    /// </summary>
    public List<ShopItems> ShopPackItems = new List<ShopItems>();
    /// <summary>
    /// Passed, together with duration, as the last two arguments of the AddCoin and AddDiamond
    /// calls that use the animated form (second argument true).
    /// </summary>
    private float delay = 1.6f;
    private float duration = 0.6f;
    #endregion

    private void Awake()
    {
        // Casts the enum values 0 to 16 to EWeapon and sorts each one into a rank pool by its
        // class. A weapon whose class is not C, B, A or S goes into no pool. The pools are only
        // appended to, so they are built once for each component instance.
        for (int i = 0; i < 17; i++)
        {
            switch (DataManager.Instance.GetWeaponData((EWeapon)i).weaponClass)
            {
                case EObjectClass.C:
                    cRankList.Add((EWeapon)i);
                    break;
                case EObjectClass.B:
                    bRankList.Add((EWeapon)i);
                    break;
                case EObjectClass.A:
                    aRankList.Add((EWeapon)i);
                    break;
                case EObjectClass.S:
                    sRankList.Add((EWeapon)i);
                    break;
            }
        }

        // Starts with the reveal overlay hidden, so it stays closed until a draw opens it.
        gachaDirectionObj.SetActive(false);
    }
    
    private void PaymentSound()
    {
        AudioManager.Instance.PlaySFX("ui_payment_cost");
    }

    public void NoAdsCheck()
    {
        // Shows exactly one object of each button/sold-out pair. DoubleCoinCheck and PackCheck use
        // the same pattern.
        if (PlayerInfo.Instance.myData.isRemoveADS)
        {
            noAdsBtn.SetActive(false);
            noAdsSoldout.SetActive(true);
        }
        else
        {
            noAdsBtn.SetActive(true);
            noAdsSoldout.SetActive(false);
        }
    }

    public void DoubleCoinCheck()
    {
        if (PlayerInfo.Instance.myData.isDoubleCoin)
        {
            coinDoubleBtn.SetActive(false);
            coinDoubleSoldout.SetActive(true);
        }
        else
        {
            coinDoubleBtn.SetActive(true);
            coinDoubleSoldout.SetActive(false);
        }
    }

    /// <summary>
    /// Repeats the sold-out toggle for each of the four packages, using PlayerInfo.IsBoughtPackge.
    /// </summary>
    public void PackCheck()
    {
        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.KNIGHT))
        {
            packKnightBtn.SetActive(false);
            packKnightSoldout.SetActive(true);
        }
        else
        {
            packKnightBtn.SetActive(true);
            packKnightSoldout.SetActive(false);
        }

        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.STARTER))
        {
            packStarterBtn.SetActive(false);
            packStarterSoldout.SetActive(true);
        }
        else
        {
            packStarterBtn.SetActive(true);
            packStarterSoldout.SetActive(false);
        }

        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.ROYAL))
        {
            packRoyalBtn.SetActive(false);
            packRoyalSoldout.SetActive(true);
        }
        else
        {
            packRoyalBtn.SetActive(true);
            packRoyalSoldout.SetActive(false);
        }

        if (PlayerInfo.Instance.IsBoughtPackge(EStorePack.SUPERROYAL))
        {
            packSuperRoyalBtn.SetActive(false);
            packSuperRoyalSoldout.SetActive(true);
        }
        else
        {
            packSuperRoyalBtn.SetActive(true);
            packSuperRoyalSoldout.SetActive(false);
        }
    }
    

    /// <summary>
    /// Restore, BuyNoADS and BuyCoinDouble only forward to IapManager. Any result reaches this
    /// screen through the *Check methods the next time it is enabled.
    /// </summary>
    public void Restore()
    {
        IapManager.Instance.RestoreCheck();
    }

    public void BuyNoADS()
    {
        IapManager.Instance.BuyNoADS();   
    }
    public void BuyCoinDouble()
    {
        IapManager.Instance.BuyCoinDouble();
    }

    /// <summary>
    /// Runs each time the store is shown. It refreshes the sold-out states, empties any weapons
    /// still queued from an earlier reveal, and closes the overlay.
    /// </summary>
    private void OnEnable()
    {
        NoAdsCheck();
        DoubleCoinCheck();
        PackCheck();
        getWeaponList.Clear();
        gachaDirectionObj.SetActive(false);
        // Any left cooldown string other than "00:00" counts as cooling down. The ad button is
        // then swapped for its cooldown object and its Button component is disabled. This method
        // only turns these off, so when a cooldown is over it leaves them in whatever state they
        // already have.
        if (PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_DIAMOND) != "00:00")
        {
            freeDiaBtnObj.SetActive(false);
            freeDiaCoolObj.SetActive(true);
            DiaAdButtonOff();
        }
        if (PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_GOLDBOX) != "00:00")
        {
            freeGoldBoxBtnObj.SetActive(false);
            freeGoldBoxCoolObj.SetActive(true);
            GoldBoxAdButtonOff();
        }
        if (PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_EXPENSIVEGOLDBOX) != "00:00")
        {
            freeExpenGoldBoxBtnObj.SetActive(false);
            freeExpenGoldBoxCoolObj.SetActive(true);
            ExpenGoldBoxAdButtonOff();
        }
        //스타터팩 구매여부에 따른 비활성화 제어.
        if (PlayerInfo.Instance.IsBuyStarterPack())
        {
            // Hides every starter-package object. Nothing here turns them back on.
            foreach (GameObject g in starterPacks)
            {
                g.SetActive(false);
            }
        }
    }

    public void WoodBoxTutorial()
    {

        TutoGacha();
    }

    /// <summary>
    /// Tutorial draw for 1000 coins. It always yields the single weapon SWORD_01 instead of a
    /// random one.
    /// </summary>
    public void TutoGacha()
    {
        AudioManager.PlayButtonClick();

        int needCost = 1000;
        // IsMoreHaveCoin shows the not-enough-money message itself, so a failed check just returns
        // with no coins spent.
        if (!IsMoreHaveCoin(needCost))
            return;

        PlayerInfo.Instance.AddCoin(-needCost);

        getWeaponList.Clear();

        getWeaponList.Add(EWeapon.SWORD_01);

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }

        // With the default delay of 0, the coroutine reaches no yield and runs to the end inside
        // StartCoroutine. The overlay is therefore already open when SetWoodBox is called.
        StartCoroutine(WeaponGetDirection());

        PaymentSound();
        gachaSystem.SetWoodBox();
    }

    //10회 뽑기
    #region Popup Gacha

    #region Camp
    public void WoodBox()
    {
        // Each popup opener activates the shared StorePopup and hands it a StoreInfo and one
        // purchase method, paired as follows: wood boxes with GoldGacha1000/10000, silver boxes
        // with the 5000/50000 coin draws, gold boxes with the diamond draws, and the gold entries
        // with BuyCoinSmall/Middle/Large.
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(woodBox, GoldGacha1000);
        storePopup.ParticleStarOn(); //파티클 온
    }
    public void Wood10Box()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(wood10Box, GoldGacha10000);
        storePopup.ParticleStarOn(); //파티클 온
    }
    #endregion
    #region Cave
    public void SilverBox()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(sliverBox, GoldGacha5000Expensive);
        storePopup.ParticleStarOn(); //파티클 온
    }
    public void Silver10Box()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(sliver10Box, GoldGacha50000Expensive);
        storePopup.ParticleStarOn(); //파티클 온
    }
    #endregion
    #region Castle
    public void GoldBox()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(goldBox, DiamondGachaOne);
        storePopup.ParticleStarOn(); //파티클 온
    }
    public void Gold10Box()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(gold10Box, DiamondGachaEleven);
        storePopup.ParticleStarOn(); // 파티클 온
    }
    #endregion
    #region PopupCoin
    public void GoldSmall()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(goldSmall, BuyCoinSmall);
        storePopup.ParticleStarOn(); //파티클 온
    }
    public void GoldMiddle()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(goldMiddle, BuyCoinMiddle);
        storePopup.ParticleStarOn(); //파티클 온
    }
    public void GoldLarge()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(goldLarge, BuyCoinLarge);
        storePopup.ParticleStarOn(); //파티클 온
    }
    #endregion

    #endregion

    //등급별 무기뽑기
    #region Camp 일반 or 에픽 (ENormal, EEpic)

    public void GoldGacha1000()
    {
        AudioManager.PlayButtonClick();

        int needCost = 1000;
        if (!IsMoreHaveCoin(needCost))
            return;

        PlayerInfo.Instance.AddCoin(-needCost);

        // 1000 coins buys 1 draw from the C-to-A table. GoldGacha10000 below spends 10000 coins
        // for 11 draws.
        GetWeaponNORMAL_EPIC(1);

        PaymentSound();
        gachaSystem.SetWoodBox();
    }

    public void GoldGacha10000()
    {
        AudioManager.PlayButtonClick();

        int needCost = 10000;
        if (!IsMoreHaveCoin(needCost))
            return;

        PlayerInfo.Instance.AddCoin(-needCost);

        GetWeaponNORMAL_EPIC(11);

        PaymentSound();
        gachaSystem.SetWoodBox();
    }

    /// <summary>
    /// Clears the queue, then draws count weapons from the C-to-A table. Every weapon goes to the
    /// inventory before the reveal starts, so the player keeps all of them even if the reveal is
    /// skipped. The ad gold box calls this with count 8 and no cost.
    /// </summary>
    private void GetWeaponNORMAL_EPIC(int count)
    {
        getWeaponList.Clear();
        for (int i = 0; i < count; i++)
        {
            getWeaponList.Add(GetRandomWeapon_C_A());
        }

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }
        StartCoroutine(WeaponGetDirection());
    }
    #endregion

    #region Cave 에픽 or 유니크 (EEpic, EUnique)
    public void GoldGacha5000Expensive()
    {
        AudioManager.PlayButtonClick();

        int needCost = 5000;
        if (!IsMoreHaveCoin(needCost))
            return;

        PlayerInfo.Instance.AddCoin(-needCost);

        // 5000 coins buys 1 draw from the B-to-S table, and 50000 coins buys 11.
        GetWeaponEPIC_UNIQUE(1);

        PaymentSound();
        gachaSystem.SetSilverBox();
    }

    public void GoldGacha50000Expensive()
    {
        int needCost = 50000;
        if (!IsMoreHaveCoin(needCost))
            return;

        PlayerInfo.Instance.AddCoin(-needCost);

        GetWeaponEPIC_UNIQUE(11);

        PaymentSound();
        gachaSystem.SetSilverBox();
    }


    /// <summary>
    /// Same flow as GetWeaponNORMAL_EPIC, but each draw uses GetRandomWeapon_B_S.
    /// </summary>
    private void GetWeaponEPIC_UNIQUE(int count)
    {
        getWeaponList.Clear();
        for (int i = 0; i < count; i++)
        {
            getWeaponList.Add(GetRandomWeapon_B_S());
        }

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }
        StartCoroutine(WeaponGetDirection());
    }
    #endregion

    #region Castle 레전더리 (ELegendary)
    public void DiamondGachaOne()
    {
        // Diamond draws: 100 diamonds for 1 weapon, 1000 diamonds for 11. Every draw comes from
        // the S pool.
        int needCost = 100;
        if (!IsMoreHaveDiamond(needCost))
            return;

        PlayerInfo.Instance.AddDiamond(-needCost);

        GetWeaponLEGENDARY(1);

        PaymentSound();
        gachaSystem.SetGoldBox();
    }

    public void DiamondGachaEleven()
    {
        int needCost = 1000;
        if (!IsMoreHaveDiamond(needCost))
            return;

        PlayerInfo.Instance.AddDiamond(-needCost);

        GetWeaponLEGENDARY(11);

        PaymentSound();
        gachaSystem.SetGoldBox();
    }

    /// <summary>
    /// Draws count weapons from the S pool only. It reports to SocialPlatformManager once per call,
    /// not once per weapon.
    /// </summary>
    private void GetWeaponLEGENDARY(int count)
    {
        getWeaponList.Clear();

        for (int i = 0; i < count; i++)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }
        StartCoroutine(WeaponGetDirection());
        SocialPlatformManager.Instance.GetLegendaryWeapon();
    }
    #endregion

    /// <summary>
    /// A nonzero startDelay waits in real time, so a Time.timeScale of 0 does not stall it. The
    /// package purchases pass 2 seconds and the pet sequence passes 0.5.
    /// </summary>
    IEnumerator WeaponGetDirection(float startDelay = 0f)
    {
        if(startDelay != 0f)
            yield return new WaitForSecondsRealtime(startDelay);

        gachaDirectionObj.SetActive(true);
        // Resetting the alpha to 0 before the tween makes every fade start fully transparent, even
        // if a previous fade ended at 0.7. The DOTween call then reaches alpha 0.7 in 0.2 seconds.
        blackImage.color = new Color(0f,0f,0f,0f);
        blackImage.DOColor(new Color(0f, 0f, 0f, 0.7f), 0.2f);
    }

    /// <summary>
    /// Each call reveals one queued weapon through gachaSystem. Once the queue is empty, the next
    /// call closes gachaSystem instead. For example, after an 11-draw it takes 11 calls to reveal
    /// the weapons and a 12th to close.
    /// </summary>
    public void ShowNext()
    {
        if (getWeaponList.Count > 0)
        {
            gachaSystem.ShowNextWeapon(getWeaponList[0]);
            // The front entry is removed after it has been shown, so weapons are revealed in the
            // order they were drawn.
            getWeaponList.RemoveAt(0);
            AudioManager.Instance.PlaySFX("ui_gacha_next_weapon");
        }
        else
        {
            gachaSystem.gameObject.SetActive(false);
            AudioManager.Instance.PlaySFX("ui_popup_close");

            // inventory tuto
            if (PlayerInfo.Instance.myData.isShowSecondTutorialsGoInventory)
            {
                // When the queue is empty and the inventory-tutorial flag is set, closing the
                // reveal hands over to the inventory tutorial.
                UIMainManager.Instance.TutorialGoInvenStart();
            }
        }
    }

    //B급 - A급 - S급 무기 확률 (B : 65%, A : 32%, S : 3%)
    private EWeapon GetRandomWeapon_B_S()
    {
        // Unity's float Random.Range returns a value from 0 to 100 inclusive. Up to 3 gives S
        // (about 3%), above 3 up to 35 gives A (about 32%), and the rest gives B (about 65%). For
        // example, 20.4 is above 3 and up to 35, so an A weapon is picked.
        float random = UnityEngine.Random.Range(0f, 100f);

        EWeapon weaponType;

        if (random <= 3f) //S급
        {
            // The integer Random.Range excludes its upper bound, so the index falls between 0 and
            // Count - 1. The pool must hold at least one weapon for this index to be valid.
            weaponType = sRankList[UnityEngine.Random.Range(0, sRankList.Count)];

            Debug.Log("s Rank 무기 spawn");
        }
        else if (random <= 35f) //A급
        {
            weaponType = aRankList[UnityEngine.Random.Range(0, aRankList.Count)];

            Debug.Log("A Rank 무기 spawn");
        }
        else //B급
        {
            weaponType = bRankList[UnityEngine.Random.Range(0, bRankList.Count)];

            Debug.Log("B Rank 무기 spawn");
        }

        return weaponType;
    }

    //N급 - R급 - E급 무기 확률
    private EWeapon GetRandomWeapon_C_A()
    {
        // Same threshold scheme with other cut points: up to 4.5 gives A (4.5%), above 4.5 up to
        // 30 gives B (25.5%), and above 30 gives C (70%). For example, 50 is above 30, so a C
        // weapon is picked.
        float random = UnityEngine.Random.Range(0f, 100f);

        EWeapon weaponType;

        if (random <= 4.5f) //E급
        {
            weaponType = aRankList[UnityEngine.Random.Range(0, aRankList.Count)];

            Debug.Log("A Rank 무기 spawn");
        }
        else if (random <= 30f) //R급
        {
            weaponType = bRankList[UnityEngine.Random.Range(0, bRankList.Count)];

            Debug.Log("B Rank 무기 spawn");
        }
        else //N급
        {
            weaponType = cRankList[UnityEngine.Random.Range(0, cRankList.Count)];

            Debug.Log("C Rank 무기 spawn");
        }

        return weaponType;
    }

    //고말판
    private EWeapon GetRandomWeapon_S()
    {
        float random = UnityEngine.Random.Range(0f, 100f);

        EWeapon weaponType;

        // Picks uniformly from the S pool. The roll in the line above does not take part in the
        // choice.
        weaponType = sRankList[UnityEngine.Random.Range(0, sRankList.Count)];

        Debug.Log("S Rank 무기 spawn");

        return weaponType;
    }

    public void ScrollBlock(bool block)
    {
        // Stores the flag on UIMainManager. This method only sets it.
        UIMainManager.Instance.touchBlockBool = block;
    }

    public void GachaOk()
    {
        // Closes the reveal overlay. It leaves getWeaponList alone, and OnEnable or the next draw
        // clears it.
        gachaDirectionObj.SetActive(false);
    }

    #region AdForFreeMarket
    public void DiaAdButtonOn()
    {
        // These toggles change only the Button component's enabled state. The button stays
        // visible, but it stops handling clicks while disabled.
        freeDiaBtn.enabled = true;
    }

    public void DiaAdButtonOff()
    {
        freeDiaBtn.enabled = false;
    }

    public void GoldBoxAdButtonOn()
    {
        freeGoldBtn.enabled = true;
    }
    public void GoldBoxAdButtonOff()
    {
        freeGoldBtn.enabled = false;
    }

    public void ExpenGoldBoxAdButtonOn()
    {
        freeExpenGoldBtn.enabled = true;
    }
    public void ExpenGoldBoxAdButtonOff()
    {
        freeExpenGoldBtn.enabled = false;
    }

    public void ShowADSDiamond()
    {
        // SDKManager receives the success method as a callback, and that method is where the
        // reward is given.
        SDKManager.Instance.OnADClick(ShowADSDiamondSuccess);
    }
    private void ShowADSDiamondSuccess()
    {
        freeDiaBtnObj.SetActive(false);
        freeDiaCoolObj.SetActive(true);
        // Ad reward of 10 diamonds, added with the animated form and followed by the diamond
        // effect.
        PlayerInfo.Instance.AddDiamond(10, true, delay, duration);
        getItemDirectionManager.GetDiamond();
        // Records the view for FREE_DIAMOND with 0 as the second argument. The gold box handlers
        // pass 10 and 30 to the same method for their entries.
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_DIAMOND, 0);
        DiaAdButtonOff();
    }

    public void ShowADSGoldBox()
    {
        SDKManager.Instance.OnADClick(ShowADSGoldBoxSuccess);
    }
    private void ShowADSGoldBoxSuccess()
    {
        freeGoldBoxBtnObj.SetActive(false);
        freeGoldBoxCoolObj.SetActive(true);
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_GOLDBOX, 10);
        // The ad gold box costs nothing and gives 8 draws from the C-to-A table. The expensive box
        // below gives 2 draws from the B-to-S table.
        GetWeaponNORMAL_EPIC(8);
        GoldBoxAdButtonOff();
        gachaSystem.SetWoodBox();
    }

    public void ShowADSExpensiveGoldBox()
    {
        SDKManager.Instance.OnADClick(ShowADSExpensiveGoldBoxSuccess);
    }
    private void ShowADSExpensiveGoldBoxSuccess()
    {
        freeExpenGoldBoxBtnObj.SetActive(false);
        freeExpenGoldBoxCoolObj.SetActive(true);
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_EXPENSIVEGOLDBOX, 30);
        GetWeaponEPIC_UNIQUE(2);
        ExpenGoldBoxAdButtonOff();
        gachaSystem.SetSilverBox();
    }
    #endregion

    #region BuyDiamond and Coin
    public void BuyCoinSmall()
    {
        int needDiamond = 10;
        if (!IsMoreHaveDiamond(needDiamond))
            return;

        // Conversion rates: 10 diamonds for 5000 coins, 100 for 55000, and 1000 for 600000. The
        // balance is checked before either change, so the order of the add and the deduct has no
        // effect on the check.
        PlayerInfo.Instance.AddCoin(5000, true, delay, duration);
        PlayerInfo.Instance.AddDiamond(-needDiamond);
        BuyCoin();
        PaymentSound();
    }
    public void BuyCoinMiddle()
    {
        int needDiamond = 100;
        if (!IsMoreHaveDiamond(needDiamond))
            return;

        PlayerInfo.Instance.AddCoin(55000, true, delay, duration);
        PlayerInfo.Instance.AddDiamond(-needDiamond);
        BuyCoin();
        PaymentSound();
    }

    public void BuyCoinLarge()
    {
        int needDiamond = 1000;
        if (!IsMoreHaveDiamond(needDiamond))
            return;

        PlayerInfo.Instance.AddCoin(600000, true, delay, duration);
        PlayerInfo.Instance.AddDiamond(-needDiamond);
        BuyCoin();
        PaymentSound();
    }

    //코인 부족한 상황 Check
    bool IsMoreHaveCoin(int needCoin)
    {
        // An exact balance passes. For example, 1000 coins passes the check for a cost of 1000. On
        // failure it shows the translated notEnoughMoney message.
        if (needCoin <= PlayerInfo.Instance.myData.coin)
            return true;

        UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughMoney"));

        return false;
    }

    bool IsMoreHaveDiamond(int needCoin)
    {
        // Checks the crystal field, which holds the diamond balance used by AddDiamond. On failure
        // it shows notEnoughDiamond.
        if (needCoin <= PlayerInfo.Instance.myData.crystal)
            return true;
        UIMainManager.Instance.CenterMessage(LanguageManager.instance.translate("notEnoughDiamond"));

        return false;
    }

    //새로 추가된 부분 (다이아 구매, 스타터팩 구매)
    public void BuyDiamondSmall()
    {
        // Runs IapManager's purchase as the callback of OnADClick, not directly.
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyDiamondSmall);
    }

    public void BuyDiamondSmallSuccess()
    {
        // curPrice is raised first and isReward is read afterwards. When isReward is true,
        // curPrice goes back to 0 and the diamonds are granted. Indices 0 to 4 grant 250, 550,
        // 1200, 2800 and 6000 diamonds. UpdateValues runs on both branches.
        ShopItems shop = ShopItems[0];
        shop.curPrice++;
        if (shop.isReward)
        {
            shop.curPrice = 0;

            PlayerInfo.Instance.AddDiamond(250, true, delay, duration);
            getItemDirectionManager.GetDiamond();
        }
        shop.UpdateValues();
    }

    public void BuyDiamondMiddle()
    {
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyDiamondMiddle);
    }

    public void BuyDiamondMiddleSuccess()
    {
        ShopItems shop = ShopItems[1];
        shop.curPrice++;
        if (shop.isReward)
        {
            shop.curPrice = 0;

            PlayerInfo.Instance.AddDiamond(550, true, delay, duration);
            getItemDirectionManager.GetDiamond();
        }
        shop.UpdateValues();

    }

    public void BuyDiamondLarge()
    {
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyDiamondLarge);
    }
    public void BuyDiamondLargeSuccess()
    {
        ShopItems shop = ShopItems[2];
        shop.curPrice++;
        if (shop.isReward)
        { 
            shop.curPrice = 0;

            PlayerInfo.Instance.AddDiamond(1200, true, delay, duration);
            getItemDirectionManager.GetDiamond();
        }
        shop.UpdateValues();
    }

    public void BuyDiamondLarge2()
    {
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyDiamondLarge2);
    }

    public void BuyDiamondLargeSuccess2()
    {
        ShopItems shop = ShopItems[3];
        shop.curPrice++;
        if (shop.isReward)
        {
            shop.curPrice = 0;

            PlayerInfo.Instance.AddDiamond(2800, true, delay, duration);
            getItemDirectionManager.GetDiamond();
        }
        shop.UpdateValues();
    }
    
    public void BuyDiamondLarge3()
    {
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyDiamondLarge3);
    }
    public void BuyDiamondLargeSuccess3()
    {
        ShopItems shop = ShopItems[4];
        shop.curPrice++;
        if (shop.isReward)
        {
            shop.curPrice = 0;

            PlayerInfo.Instance.AddDiamond(6000, true, delay, duration);
            getItemDirectionManager.GetDiamond();
        }
        shop.UpdateValues();
    }

    /// <summary>
    /// Opens the popup with the package entry from ShopPackItems[0]. The knight, royal and super
    /// royal openers below use indices 1, 2 and 3.
    /// </summary>
    public void BuyStarterPack()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(package_starter, CallPackStarter, ShopPackItems[0]);
        storePopup.ParticleStarOn();
        storePopup.ParticleBgPurpleOn();
    }
    private void CallPackStarter()
    {
        // Confirming the popup runs this method, which routes the IAP purchase through OnADClick
        // in the same way as the diamond packs.
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyStarterPack);
    }
    public void BuyStarterPackSuccess()
    {
        ShopItems shop = ShopPackItems[0];
        shop.curPrice++;
        // When isReward is false, only the counter is updated and nothing is granted.
        if (!shop.isReward)
        {
            shop.UpdateValues();
            return;
        }

        // Resets the counter, then gives 50000 coins, 50 diamonds and 3 S-rank weapons, and marks
        // STARTER as bought. The knight pack gives 75000, 150 and 6; the royal pack 100000, 250
        // and 8; the super royal pack 250000, 750 and 20 plus the pet sequence.
        shop.curPrice = 0;
        shop.UpdateValues();

        PlayerInfo.Instance.AddCoin(50000, true, delay, duration);
        PlayerInfo.Instance.AddDiamond(50, true, delay, duration);
        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();
        gachaSystem.SetGoldBox();
        // The queue is not cleared here, so the new draws are added after any weapons still
        // waiting in getWeaponList.
        for (int i = 0; i < 3; i++)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }
        // The 2-second delay holds the weapon reveal back while the coin and diamond effects play.
        StartCoroutine(WeaponGetDirection(2f));
        SocialPlatformManager.Instance.GetLegendaryWeapon();
        PlayerInfo.Instance.BuyPackge(EStorePack.STARTER);
    }

    public void BuyKnightPack()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(package_knight, CallPackKnight, ShopPackItems[1]);
        storePopup.ParticleStarOn();
        storePopup.ParticleBgPurpleOn();
    }
    private void CallPackKnight()
    {
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyKnightPack);
    }
    public void BuyKnightPackSuccess()
    {
        ShopItems shop = ShopPackItems[1];
        shop.curPrice++;
        if (!shop.isReward)
        {
            shop.UpdateValues();
            return;
        }

        shop.curPrice = 0;
        shop.UpdateValues();

        PlayerInfo.Instance.AddCoin(75000, true, delay, duration);
        PlayerInfo.Instance.AddDiamond(150, true, delay, duration);
        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();
        gachaSystem.SetGoldBox();
        for (int i = 0; i < 6; i++)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }
        StartCoroutine(WeaponGetDirection(2f));
        SocialPlatformManager.Instance.GetLegendaryWeapon();
        PlayerInfo.Instance.BuyPackge(EStorePack.KNIGHT);
    }

    public void BuyRoyalPack()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(package_royal, CallPackRoyal, ShopPackItems[2]);
        storePopup.ParticleStarOn();
        storePopup.ParticleBgPurpleOn();
    }
    private void CallPackRoyal()
    {
        SDKManager.Instance.OnADClick(IapManager.Instance.BuyRoyalPack);
    }
    public void BuyRoyalPackSuccess()
    {
        ShopItems shop = ShopPackItems[2];
        shop.curPrice++;
        if (!shop.isReward)
        {
            shop.UpdateValues();
            return;
        }

        shop.curPrice = 0;
        shop.UpdateValues();

        PlayerInfo.Instance.AddCoin(100000, true, delay, duration);
        PlayerInfo.Instance.AddDiamond(250, true, delay, duration);
        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();
        gachaSystem.SetGoldBox();
        for (int i = 0; i < 8; i++)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }
        StartCoroutine(WeaponGetDirection(2f));
        SocialPlatformManager.Instance.GetLegendaryWeapon();
        PlayerInfo.Instance.BuyPackge(EStorePack.ROYAL);
    }

    public void BuySuperRoyalPack()
    {
        storePopup.gameObject.SetActive(true);
        storePopup.SetPopup(package_superroyal, CallPackSuperRoyal, ShopPackItems[3]);
        storePopup.ParticleStarOn();
        storePopup.ParticleBgPurpleOn();
    }
    private void CallPackSuperRoyal()
    {
        SDKManager.Instance.OnADClick(IapManager.Instance.BuySuperRoyalPack);
    }
    public void BuySuperRoyalPackSuccess()
    {
        ShopItems shop = ShopPackItems[3];
        shop.curPrice++;
        if (!shop.isReward)
        {
            shop.UpdateValues();
            return;
        }

        shop.curPrice = 0;
        shop.UpdateValues();

        PlayerInfo.Instance.AddCoin(250000, true, delay, duration);
        PlayerInfo.Instance.AddDiamond(750, true, delay, duration);
        getItemDirectionManager.GetCoin();
        getItemDirectionManager.GetDiamond();

        gachaSystem.SetGoldBox();
        for (int i = 0; i < 20; i++)
        {
            getWeaponList.Add(GetRandomWeapon_S());
        }

        for (int i = 0; i < getWeaponList.Count; i++)
        {
            InventoryManager.Instance.AddNewWeapon(getWeaponList[i]);
        }

        // Starts the pet sequence in place of the weapon reveal. That sequence opens the weapon
        // reveal itself once the pet step is over.
        StartCoroutine(SuperRoyalPackPetGetDirection(2f));
        PlayerInfo.Instance.BuyPackge(EStorePack.SUPERROYAL);
        SocialPlatformManager.Instance.GetLegendaryWeapon();
    }

    IEnumerator SuperRoyalPackPetGetDirection(float time)
    {
        //모든 펫을 보유하지 않았을 경우엔 펫 뽑기 기회부여
        bool isPetFull = true;

        // Checks the EPet values 1 to 10. A single missing pet makes isPetFull false. The check
        // runs before the wait, so it uses the pets owned when the purchase completes.
        for (int i = 1; i < 11; i++)
        {
            if (!PlayerInfo.Instance.IsHavePet((EPet)i))
            {
                isPetFull = false;
            }
        }

        // Unlike WeaponGetDirection, this uses scaled-time WaitForSeconds, so a Time.timeScale of
        // 0 would hold it here.
        if (time != 0)
            yield return new WaitForSeconds(time);

        //미보유 펫 있음 : 펫 뽑기
        if (!isPetFull)
        {
            gachaPetObj.SetActive(true);
        }
        //모든 펫 보유 : 다이아 300개로 보상 대체
        else
        {
            // When every pet is owned, 300 diamonds replace the pet draw. Because the pet object
            // is inactive, the WaitUntil below passes at once and the weapon reveal follows after
            // 0.5 seconds. Otherwise the reveal waits until the pet gacha object is turned off.
            gachaPetObj.SetActive(false);

            PlayerInfo.Instance.AddDiamond(300, true, 0f, 0.2f);
        }
        
        //펫 뽑기 기회가 없어질 때까지 대기
        yield return new WaitUntil(()=> gachaPetObj.activeSelf == false);

        //펫 뽑기 종료시핸 무기 뽑기로 이어짐
        StartCoroutine(WeaponGetDirection(0.5f));
    }
    #endregion

    private void BuyDiamondSuccess()
    {
        getItemDirectionManager.GetDiamond();

    }
    /// <summary>
    /// Plays only the coin pickup effect. The BuyCoin* methods call it after they have already
    /// changed the balances.
    /// </summary>
    public void BuyCoin()
    {
        getItemDirectionManager.GetCoin();
    }
}
