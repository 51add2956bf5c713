// The game's scenes as Unity would load them: objects with their components, serialized fields
// set and references joined, then activated. The boot scene (index 0) holds the wipe and the two
// ad managers, which persist; the main scene (index 1) holds everything else. The start and the
// tests both load the game through Load.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using mixsdks;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    public const string DefaultChannel = "default";

    public static void Load(SDKType sdk, string channel, bool init, string prefsFile)
    {
        // Sets the invariant culture before anything loads, so numbers that the game's scripts
        // format or parse come out the same on any host locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        EngineHost.Reset(prefsFile);
        // The activity carrying the chosen channel is registered before the first scene loads, so
        // any script that reads currentActivity while the scenes load already finds it.
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").SetStatic("currentActivity", new SdkActivity(channel));

        // Scene 0 is built here: InitData carries the --init flag, and SDKManager gets the SDK
        // type plus three settings written through Set, which finds a field by name whatever its
        // access.
        EngineHost.LoadScene(0, () =>
        {
            Add<InitData>("InitData").isInit = init;
            SDKManager sdkManager = Add<SDKManager>("SDKManager");
            sdkManager.m_SDKType = sdk;
            Set(sdkManager, "UpdateToQuit", true);
            Set(sdkManager, "IsUpdateShowBanner", true);
            Set(sdkManager, "UpdateShowBannerTime", 30f);
            Add<ADManager>("ADManager");
        });
        // Scene 0 gets a frame of its own before scene 1 is built, and scene 1 gets one more
        // before Load returns.
        EngineHost.Frame();
        EngineHost.LoadScene(1, BuildMain);
        EngineHost.Frame();
    }

    /// <summary>The component of that type on the object of that name, inactive ones too.</summary>
    public static T Get<T>(string objectName) =>
        EngineHost.Objects.First(o => o.name == objectName).GetComponent<T>();

    /// <summary>
    /// The managers come first and the store panel after them; IapManager's store field is joined
    /// only once BuildStore has returned it, and FillEmpty runs last so it only fills references
    /// that no builder set.
    /// </summary>
    static void BuildMain()
    {
        Add<DataManager>("DataManager");
        Add<PlayerInfo>("PlayerInfo");
        Add<InventoryManager>("InventoryManager");
        Add<LanguageManager>("LanguageManager");
        Add<AudioManager>("AudioManager");
        Add<BGMManager>("BGMManager");
        Add<SocialPlatformManager>("SocialPlatformManager");
        Add<UIMainManager>("MainUI");
        IapManager iapManager = Add<IapManager>("IapManager");

        UI_Store store = BuildStore();
        Set(iapManager, "store", store);
        BuildDressingRoom();
        BuildStage();
        Add<CoinText>("CoinText");
        FillEmpty();
    }

    static UI_Store BuildStore()
    {
        UI_Store store = Add<UI_Store>("Store");
        Transform root = store.transform;
        GameObject direction = Child("GachaDirection", root);
        Set(store, "gachaDirectionObj", direction);
        Set(store, "blackImage", Add<Image>("BlackImage", direction.transform));
        Set(store, "gachaSystem", Add<GachaSystem>("GachaSystem", direction.transform));
        // The pet draw and the popup start inactive (active false), while the gacha direction and
        // its two children start active.
        PetGacha petGacha = Add<PetGacha>("PetGacha", root, false);
        Set(store, "gachaPetObj", petGacha.gameObject);
        Set(store, "gachaPet", petGacha);
        Set(store, "storePopup", Add<StorePopup>("StorePopup", root, false));

        // The three name arrays are parallel and also indexed by ERewardVideo: for i = 1 the
        // button object is "freeGoldBtn", the store fields are freeGoldBtn, freeGoldBoxBtnObj and
        // freeGoldBoxCoolObj, and rewardType is FREE_GOLDBOX, so this order must follow the
        // enum's.
        string[] free = { "freeDia", "freeGold", "freeExpenGold" };
        string[] freeObj = { "freeDiaBtnObj", "freeGoldBoxBtnObj", "freeExpenGoldBoxBtnObj" };
        string[] coolObj = { "freeDiaCoolObj", "freeGoldBoxCoolObj", "freeExpenGoldBoxCoolObj" };
        for (int i = 0; i < free.Length; i++)
        {
            Button button = Add<Button>(free[i] + "Btn", root);
            Set(store, free[i] + "Btn", button);
            Set(store, freeObj[i], button.gameObject);
            // Each cool-down object starts hidden and points back at its own button and at the
            // store.
            RewardCoolTime coolTime = Add<RewardCoolTime>(free[i] + "Cool", root, false);
            Set(coolTime, "rewardType", (ERewardVideo)i);
            Set(coolTime, "adButtonObj", button.gameObject);
            Set(coolTime, "store", store);
            Set(store, coolObj[i], coolTime.gameObject);
        }

        // offers, titles and prices are parallel, with 13 entries each; every offer name is both a
        // StoreInfo field of the store and the icon path under Resources "Store/", and the four
        // packages get an empty price.
        string[] offers = { "woodBox", "wood10Box", "sliverBox", "sliver10Box", "goldBox", "gold10Box", "goldSmall", "goldMiddle", "goldLarge",
            "package_starter", "package_knight", "package_royal", "package_superroyal" };
        string[] titles = { "木箱", "木箱 ×11", "银箱", "银箱 ×11", "金箱", "金箱 ×11", "金币 5,000", "金币 55,000", "金币 600,000",
            "新手礼包", "骑士礼包", "皇家礼包", "超级皇家礼包" };
        string[] prices = { "1,000", "10,000", "5,000", "50,000", "100", "1,000", "10", "100", "1,000", "", "", "", "" };
        for (int i = 0; i < offers.Length; i++)
            Set(store, offers[i], new StoreInfo { title = titles[i], description = titles[i], price = prices[i], icon = Resources.Load<Sprite>("Store/" + offers[i]) });

        string[] diamonds = { "DiamondSmall", "DiamondMiddle", "DiamondLarge", "DiamondLarge2", "DiamondLarge3" };
        // Each diamond item's maxPrice is its position plus one, so DiamondSmall gets 1 and
        // DiamondLarge3 gets 5.
        for (int i = 0; i < diamonds.Length; i++)
            store.ShopItems.Add(ShopItem(diamonds[i], root, i + 1));

        string[] packs = { "Starter", "Knight", "Royal", "SuperRoyal" };
        // Pack i gets maxPrice 2i+2, so Royal (i = 2) becomes "PackRoyal" with maxPrice 6, and its
        // "packRoyalBtn" and "packRoyalSoldout" children are set as the store's fields of those
        // names.
        for (int i = 0; i < packs.Length; i++)
        {
            ShopItems pack = ShopItem("Pack" + packs[i], root, 2 * i + 2);
            store.ShopPackItems.Add(pack);
            Set(store, "pack" + packs[i] + "Btn", Child("pack" + packs[i] + "Btn", pack.transform));
            Set(store, "pack" + packs[i] + "Soldout", Child("pack" + packs[i] + "Soldout", pack.transform));
        }
        // Takes the first entry of ShopPackItems, which the loop above filled in Starter, Knight,
        // Royal, SuperRoyal order.
        Set(store, "starterPacks", new[] { store.ShopPackItems[0].gameObject });
        return store;
    }

    // An offer's progress item, saved under its own name, with the "free ads Btn/Text" label.
    static ShopItems ShopItem(string name, Transform parent, int maxPrice)
    {
        ShopItems item = Add<ShopItems>(name, parent);
        item.des = name;
        item.maxPrice = maxPrice;
        // The label sits two levels down: item, then "free ads Btn", then "Text".
        Add<Text>("Text", Child("free ads Btn", item.transform).transform);
        return item;
    }

    static void BuildDressingRoom()
    {
        UI_DressingRoom room = Add<UI_DressingRoom>("DressingRoom");
        Transform root = room.transform;
        CharacterCostume character = Add<CharacterCostume>("Character", root);
        room.characterCostume = character;
        Set(room, "characterMovePosition", new Vector3(-2f, 0f, 0f));
        // Each part name is both the child object's name and the CharacterCostume field that Set
        // writes, so these strings must match its five fields; the CostumePart shares the object
        // with the renderer it draws through.
        foreach (string part in new[] { "headPart", "clothesPart", "pantsPart", "hatPart", "shieldPart" })
        {
            SpriteRenderer renderer = Add<SpriteRenderer>(part, character.transform);
            CostumePart costumePart = renderer.gameObject.AddComponent<CostumePart>();
            Set(costumePart, "mySpriteRenderer", renderer);
            Set(character, part, costumePart);
        }

        CostumeSlotManager slotManager = Add<CostumeSlotManager>("Slots", root);
        room.slotManager = slotManager;
        slotManager.slotColor = new SlotColor
        {
            outlineColor = new Color(0.4f, 0.3f, 0.2f, 1f),
            insideHaveColor = new Color(1f, 1f, 1f, 1f),
            insideHaveNotColor = new Color(0.5f, 0.5f, 0.5f, 1f)
        };
        // One slot per ECostume name, which makes 20 in enum order under the slot manager; these
        // are the slots that CostumeSlotManager hands out by index, four per kind.
        Set(slotManager, "slots", Enum.GetNames(typeof(ECostume)).Select(key => Slot(key, slotManager.transform)).ToList());
        // One worn slot per ECostumeType, named from the enum names, for example "WornHead" and
        // "WornHAT", placed directly under the dressing room.
        Set(room, "selectedSlots", Enum.GetNames(typeof(ECostumeType)).Select(type => Slot("Worn" + type, root)).ToArray());
        Set(room, "buyPopup", Add<CostumeBuyPopup>("CostumeBuyPopup", root, false));
    }

    static CostumeSlot Slot(string name, Transform parent)
    {
        CostumeSlot slot = Add<CostumeSlot>(name, parent);
        slot.gameObject.AddComponent<Button>();
        GameObject priceTextObj = Child("priceTextObj", slot.transform);
        Set(slot, "priceTextObj", priceTextObj);
        Set(slot, "priceText", Add<Text>("priceText", priceTextObj.transform));
        return slot;
    }

    static void BuildStage()
    {
        // Stage is a root object because its parent is null.
        Transform stage = Child("Stage", null).transform;
        Add<StageSkyInfo>("StageSky", stage);
        Add<StageSteamPunkInfo>("StageSteamPunk", stage);
        Add<StageDesertInfo>("StageDesert", stage);
        Type[] pieces = { typeof(AirShip1Effect), typeof(AirShip2Effect), typeof(AmmoniteEffect), typeof(Ammonite2Effect),
            typeof(CloudEffect), typeof(CobraEffect), typeof(Cobra2Effect) };
        for (int i = 0; i < pieces.Length; i++)
        {
            // The object name is the type name with every "Effect" removed, so AirShip1Effect
            // becomes "AirShip1".
            GameObject piece = Child(pieces[i].Name.Replace("Effect", ""), stage);
            // The pieces are spread 2 units apart along x at height 1, so the fourth (i = 3)
            // stands at (6, 1, 0).
            piece.transform.position = new Vector3(i * 2f, 1f, 0f);
            piece.AddComponent(pieces[i]);
        }
    }

    static GameObject Child(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        // With active false the object is created hidden, and its children are hidden in the
        // hierarchy with it.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component =>
        Child(name, parent, active).AddComponent<T>();

    /// <summary>
    /// A field name that no class in the chain declares ends with FieldOf reaching a null type and
    /// throwing; a value of the wrong type makes SetValue throw ArgumentException.
    /// </summary>
    static void Set(object target, string field, object value) =>
        FieldOf(target.GetType(), field).SetValue(target, value);

    /// <summary>
    /// Walks up through the base types because GetField with these flags does not return private
    /// fields that a base class declares.
    /// </summary>
    static FieldInfo FieldOf(Type type, string field) =>
        type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? FieldOf(type.BaseType, field);

    /// <summary>Each serialized reference of the game's scripts that the scene left empty gets a
    /// child object of that name with that component.</summary>
    static void FillEmpty()
    {
        // Count is read again on every pass, so any objects that appear in Objects while the loop
        // runs are visited as well.
        for (int i = 0; i < EngineHost.Objects.Count; i++)
        {
            GameObject go = EngineHost.Objects[i];
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // The same test Unity's serializer uses for a field: public, or marked with
                    // SerializeField.
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    bool reference = field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType);
                    // The cast to UnityEngine.Object uses Unity's boolean test, so a null or
                    // destroyed reference counts as empty and gets filled.
                    if (!serialized || !reference || (UnityEngine.Object)field.GetValue(script))
                        continue;
                    GameObject child = Child(field.Name, go.transform);
                    // A GameObject field gets the child itself and a Transform field gets the
                    // child's own transform, since a second Transform cannot be added; any other
                    // component type is added to the child.
                    field.SetValue(script, field.FieldType == typeof(GameObject) ? child
                        : field.FieldType == typeof(Transform) ? child.transform : child.AddComponent(field.FieldType));
                }
            }
        }
    }
}
