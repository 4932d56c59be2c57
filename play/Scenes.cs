// The host's scenes: builds each scene's objects as the Unity scenes held them (ref: shared/ref/scene.md).
// Children the code reaches only by index and that start active are left to the stand-in (GetChild adds them);
// what must start inactive, carries a game component or is addressed by a player is made here, at its index.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder makes a scene's objects in creation order and then wires the game components'
/// fields the way an inspector would; Main calls Register before its first SceneManager.Switch, so
/// every builder is known by the time a scene is loaded.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Maps the four scene names to their builders. Only these four names have a builder here.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["MenuScene"] = BuildMenu;
        SceneManager.builders["IntroScene"] = BuildIntro;
        SceneManager.builders["LoadingScene"] = BuildLoading;
        SceneManager.builders["PlayScene"] = BuildPlay;
    }

    // An object under parent; a name starting with '-' starts inactive.
    static Transform Obj(string name, Transform parent = null)
    {
        // The leading '-' is only a flag and is stripped from the name, so "-Menu" gives an object
        // named Menu that starts inactive.
        var go = new GameObject(name.TrimStart('-'));
        // Children are attached in call order, so a child's index under its parent is the order in
        // which Obj was called for that parent. With no parent the object stays a scene root.
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(!name.StartsWith("-"));
        return go.transform;
    }

    // Children at indexes 0, 1, ... of parent.
    static Transform[] Kids(Transform parent, params string[] names)
    {
        // Returns the new children in the order of names, so callers index the result, e.g.
        // Kids(canvas, "Title", "-Menu") gives [Title, Menu] with Menu inactive.
        return Array.ConvertAll(names, n => Obj(n, parent));
    }

    // A component with the values Unity's serializer gives an inspector field left as it is: lists and
    // serializable classes exist, sprite arrays hold blank placeholders (one per language and more).
    static T Add<T>(Transform t) where T : Component
    {
        T c = t.gameObject.AddComponent<T>();
        // Walks from T up through its base types and stops at the first type from the engine's own
        // assembly, so only fields the game's classes declare are filled.
        for (Type type = typeof(T); type.Assembly != typeof(Component).Assembly; type = type.BaseType)
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields that are still null and that the serializer would show (public, or
                // marked SerializeField) are touched, so a value from an initializer or
                // constructor is kept.
                if (f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                Type ft = f.FieldType;
                // Sprite arrays get fresh blank sprites, generic lists get an empty instance, and
                // other classes marked Serializable (not arrays or strings) get an object whose
                // constructor is skipped.
                if (ft == typeof(Sprite[]))
                    f.SetValue(c, Placeholders(f.Name));
                else if (ft.IsGenericType && typeof(IList).IsAssignableFrom(ft))
                    f.SetValue(c, Activator.CreateInstance(ft));
                else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsArray && ft != typeof(string))
                    f.SetValue(c, RuntimeHelpers.GetUninitializedObject(ft));
            }
        return c;
    }

    /// <summary>
    /// Eleven sprites, each named after the field with its index appended: a field icons gets
    /// icons0 through icons10.
    /// </summary>
    static Sprite[] Placeholders(string name)
    {
        var sprites = new Sprite[11];
        for (int i = 0; i < sprites.Length; i++) sprites[i] = new Sprite { name = name + i };
        return sprites;
    }

    /// <summary>
    /// Reads the Text of count consecutive children starting at from; from 8 with count 4 reads
    /// children 8, 9, 10 and 11, in that order.
    /// </summary>
    static Text[] Texts(Transform parent, int from, int count)
    {
        var texts = new Text[count];
        for (int i = 0; i < count; i++) texts[i] = parent.GetChild(from + i).GetComponent<Text>();
        return texts;
    }

    /// <summary>
    /// Builds a root named name with children BGM (index 0) and SFX (index 1) and a SoundManager
    /// whose audio sources and clip arrays are set from them.
    /// </summary>
    static SoundManager Sound(string name)
    {
        Transform t = Obj(name);
        Kids(t, "BGM", "SFX");
        var sound = Add<SoundManager>(t);
        sound.bgAudio = t.GetChild(0).GetComponent<AudioSource>();
        sound.effectAudio = t.GetChild(1).GetComponent<AudioSource>();
        sound.bgmClip = Clips(typeof(BGSOUND));
        sound.effectClip = Clips(typeof(EFFECTSOUND));
        return sound;
    }

    // One placeholder clip per value after NONE, named after it (index = value - 1).
    static AudioClip[] Clips(Type sounds)
    {
        string[] names = Enum.GetNames(sounds);
        // The first enum name is skipped, so an enum with n names gives n - 1 clips; names NONE,
        // A, B give A at index 0 and B at index 1.
        var clips = new AudioClip[names.Length - 1];
        for (int i = 1; i < names.Length; i++) clips[i - 1] = new AudioClip { name = names[i], length = 3f };
        return clips;
    }

    /// <summary>
    /// The sound root also carries the FileManager. The Canvas's five children are fixed by index,
    /// and the controllers below reach them only through those indexes.
    /// </summary>
    static void BuildMenu()
    {
        SoundManager sound = Sound("Systems");
        var file = Add<FileManager>(sound.transform);
        Transform canvas = Obj("Canvas");
        // Only Title starts active. The exit alert is given to both TitleController and
        // MenuController, and FaildAlert is reachable only through TitleController.
        Transform[] ui = Kids(canvas, "Title", "-Menu", "-ExitAlert", "-ContinueAlert", "-FaildAlert");
        // Menu's children are made so that BtnContinue sits at index 4 and starts inactive.
        Kids(ui[1], "Bg", "Logo", "Frame", "BtnStart", "-BtnContinue");
        var title = Add<TitleController>(ui[0]);
        title.menuObject = ui[1].gameObject;
        title.soundManager = sound;
        title.fileManager = file;
        title.exitAlert = ui[2].gameObject;
        title.faildAlert = ui[4].gameObject;
        var menu = Add<MenuController>(ui[1]);
        menu.ExitAlert = ui[2].gameObject;
        menu.ContinueAlert = ui[3].gameObject;
        menu.soundManager = sound;
        Add<ExitGameController>(ui[2]);
        Add<ContinueAlert>(ui[3]);
    }

    static void BuildIntro()
    {
        // Here the sound root is named Sound, while the menu scene names it Systems.
        Add<IntroManager>(Obj("Intro")).soundManager = Sound("Sound");
        Add<Animator>(Obj("IntroAnim")).behaviours.Add(new GotoPlayScene());
    }

    static void BuildLoading()
    {
        Transform loading = Obj("Loading");
        // The manager is added before its bar exists. Its progressBar is set afterwards.
        var manager = Add<LoadingSceneManager>(loading);
        Image bar = Obj("Bar", loading).gameObject.AddComponent<Image>();
        bar.fillAmount = 0f;
        // progressBar is non-public, so it is set by reflection. If the field is absent, GetField
        // returns null and the SetValue call throws a NullReferenceException.
        typeof(LoadingSceneManager).GetField("progressBar", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, bar);
    }

    /// <summary>
    /// Builds the play scene in the order its components must wake: prefabs, early systems, the
    /// world map, the canvas tree with popups and alerts, then GameData and the later systems, and
    /// last the references between them.
    /// </summary>
    static void BuildPlay()
    {
        // Prefabs: under an inactive root, so they never wake; clones are made at the scene root.
        Transform prefabs = Obj("-Prefabs");
        Transform slot = Obj("Slot", prefabs);
        // The slot prefab starts with itemIndex -1, the same value given to the two install slots
        // further down.
        Add<Slot>(slot).itemIndex = -1;
        ((RectTransform)slot).rect = new Rect(0, 0, 174, 163);
        // Icon starts inactive and holds the Count child with the Text.
        Obj("Count", Obj("-Icon", slot)).gameObject.AddComponent<Text>();
        // The drop prefab is named Find. Its Rare child starts inactive.
        Transform dropPrefab = Obj("Find", prefabs);
        Kids(dropPrefab, "Cover", "Item", "-Rare");
        Add<DropItem>(dropPrefab);
        Transform trapPrefab = Obj("Trap", prefabs);
        Kids(trapPrefab, "Icon", "-Fired", "-Removed");
        Add<TrapItemController>(trapPrefab);
        // Material has no component of its own. It is the row prefab shared by every maker's
        // itemImage and by the upgrade alert's item.
        Transform upgradeRow = Obj("Material", prefabs);
        // The Recipe prefab is a Button with an inactive Selected child. The same transform
        // becomes every maker's transMakeButton.
        Transform makeButton = Obj("Recipe", prefabs);
        Kids(makeButton, "-Selected");
        makeButton.gameObject.AddComponent<Button>();

        // Creation order is wake order: GameTimer, Database, TutorialManager and InvenController before
        // GameData, GameData before XmlManager; GameTimer starts before MoveMapCtr.
        Transform systems = Obj("Systems");
        var timer = Add<GameTimer>(systems);
        timer.mentalInterval = 60;
        timer.hungerInterval = 30;
        Add<Database>(systems);
        var tutorial = Add<TutorialManager>(systems);
        SoundManager sound = Sound("Sound");

        Transform world = Obj("WorldMap");
        // Child 0 carries the Camera and MoveMapCtr, and MoveMapCtr's mainCamera is that same
        // transform. WalkRight and WalkLeft start inactive.
        Transform[] marks = Kids(world, "MainCamera", "MapBg", "PlayerIdle", "-WalkRight", "-WalkLeft");
        // The standard MainCamera tag lets a lookup of the main camera by tag find this object.
        marks[0].gameObject.tag = "MainCamera";
        marks[0].gameObject.AddComponent<Camera>();
        var mapCtr = Add<MoveMapCtr>(marks[0]);
        mapCtr.mainCamera = marks[0];
        mapCtr.scaleSpeed = 10f;
        mapCtr.scaleMin = 3f;
        mapCtr.scaleMax = 10f;
        // MoveProcess sits on the WorldMap root, above the map points added next.
        var move = Add<MoveProcess>(world);
        for (int v = 1; v <= 29; v++)
        {
            Transform point = Obj("Point_" + (DETAILMAP)v, world);
            // The column (v-1)%6 steps x by 7 from -17.5, and the row (v-1)/6 steps y down by 8
            // from 16. v = 1 lands at (-17.5, 16), v = 6 at (17.5, 16), v = 7 at (-17.5, 8) and v
            // = 29 at (10.5, -16).
            point.localPosition = new Vector3(-17.5f + (v - 1) % 6 * 7f, 16f - (v - 1) / 6 * 8f, 0f);
            Add<MapPointContriller>(point).mapName = (DETAILMAP)v;
            // Names come from the enum value's string form, so Point_ and Tap_ objects are
            // addressed by the map's enum name.
            Add<TouchView>(Obj("Tap_" + (DETAILMAP)v, point));
            Obj("Name", Obj("View", point)).gameObject.AddComponent<TextMesh>();
        }

        Transform canvas = Obj("Canvas");
        // The layers are used by index: 0 GameUI, 1 DetailPopup, 2 PopupManager, 3 AlertManager, 4
        // DragLayer.
        Transform[] layers = Kids(canvas, "GameUI", "DetailPopup", "PopupManager", "AlertManager", "DragLayer");
        Transform[] hud = Kids(layers[0], "Weather", "TopLeft", "TopRight", "DownLeft", "DownRight");
        Kids(hud[0], "Dark", "-Sun", "-Rain", "-Wind", "-Storm", "-Snow", "-Fog");
        // Every Fx child gets an inactive Anim child with an Animator. Every other bar except
        // Mental gets a Slider with maximum 100.
        foreach (Transform t in Kids(hud[1], "Mental", "MentalFx", "Hunger", "HungerFx", "Stamina", "StaminaFx", "Life", "LifeFx"))
            if (t.name.EndsWith("Fx")) Obj("-Anim", t).gameObject.AddComponent<Animator>();
            else if (t.name != "Mental") t.gameObject.AddComponent<Slider>().maxValue = 100;
        // BagIcon is child 2 of TopRight, and its inactive BagFx child carries the Animator.
        Obj("-BagFx", Kids(hud[2], "Gold", "Menu", "BagIcon")[2]).gameObject.AddComponent<Animator>();
        // SearchLog (child 4) starts inactive and becomes the zone. Its Log child, at index 1, is
        // read further down for ZoneTextController's text.
        Transform[] downLeft = Kids(hud[3], "Day", "WeatherIcons", "Temp", "Clock", "-SearchLog");
        Kids(downLeft[1], "-SunDay", "-SunNight", "-PartlyDay", "-PartlyNight", "-Cloudy", "-Rain", "-Storm", "-Wind", "-Snow", "-Fog");
        Transform zone = downLeft[4];
        Kids(zone, "Title", "Log");
        // DownRight gets five inactive traps, Trap0 through Trap4. Each has inactive Idle and Anim
        // children, and the Anim child carries an Animator.
        for (int i = 0; i < 5; i++)
            Kids(Obj("-Trap" + i, hud[4]), "-Idle", "-Anim")[1].gameObject.AddComponent<Animator>();

        // DetailPopup: child 0 the base camp, 14 the second camp, every other child a searchable map.
        var order = new System.Collections.Generic.List<DETAILMAP>();
        // The values other than CAMP2 are added in ascending order, then CAMP2 is inserted at
        // index 14, shifting the rest right. details[i] is built from order[i], and the
        // SearchProcess loop relies on that match.
        for (int v = 1; v <= 29; v++) if (v != (int)DETAILMAP.CAMP2) order.Add((DETAILMAP)v);
        order.Insert(14, DETAILMAP.CAMP2);
        Transform[] details = Array.ConvertAll(order.ToArray(), m => Obj("-" + m, layers[1]));

        // Only DropLayer (0) and Inven (17) start active. Later steps use 8 Bed, 9, 10 and 12 the
        // makers, 13 Storage, 16 Battle, and 18 to 22 the last popups.
        Transform[] popups = Kids(layers[2], "DropLayer", "-GoldShop", "-BagPopup", "-Option", "-MentalPopup", "-HungerPopup",
            "-StaminaPopup", "-LifePopup", "-Bed", "-Oven", "-Sewing", "-Hobby", "-Worktable", "-Storage", "-ItemShop",
            "-EtcShop", "-Battle", "Inven", "-Language", "-Day", "-WeatherPopup", "-Season", "-TimeOfDay");
        // Inven's children are 0 to 2 the storages, 3 Bag, 4 Gear, and 5 and 6 the install slots.
        // The first five each get an Inventory.
        Transform[] inven = Kids(popups[17], "-Storage1", "-Storage2", "-Storage3", "-Bag", "-Gear", "-InstallL", "-InstallR");
        var invenCtr = Add<InvenController>(popups[17]);
        invenCtr.draggingItem = layers[4];
        Kids(inven[3], "UseOff", "UseOn", "DelOff", "DelOn", "-Selected", "ExplOff", "ExplOn");
        Kids(inven[4], "Attack", "Defence", "Move", "AtkSpeed");
        var inventories = new Inventory[5];
        // names[i] pairs with inven[i], so STORAGE1 lands on Storage1, BAG on Bag and GEAR on
        // Gear.
        InventoryName[] names = { InventoryName.STORAGE1, InventoryName.STORAGE2, InventoryName.STORAGE3, InventoryName.BAG, InventoryName.GEAR };
        for (int i = 0; i < 5; i++)
        {
            inventories[i] = Add<Inventory>(inven[i]);
            inventories[i].invenName = names[i];
            // All five inventories share the same 3 by 4 layout and start offset, and all clone
            // the same Slot prefab.
            inventories[i].xCount = 3;
            inventories[i].yCount = 4;
            inventories[i].startX = -190;
            inventories[i].startY = 260;
            inventories[i].slot = slot;
        }
        // This Bag inventory is handed to the file manager, the drop controller, the makers and
        // several alerts below.
        Inventory bag = inventories[3];
        // The install slots get slotNumber i - 4, that is 1 and 2. Their Icon child is made before
        // the Slot component.
        for (int i = 5; i < 7; i++)
        {
            Obj("Icon", inven[i]);
            Slot install = Add<Slot>(inven[i]);
            install.slotNumber = i - 4;
            install.itemIndex = -1;
        }

        // The alerts are used by index 0 to 14, and all start inactive.
        Transform[] alerts = Kids(layers[3], "-UpgradeAlert", "-WorldMapAlert", "-TutorialAlert", "-DelItemAlert", "-DieAlert",
            "-ExitAlert", "-SleepAlert", "-OkAlert", "-MoveSearchAlert", "-MessageAlert", "-ExplanAlert", "-TrapAlert",
            "-BuyItemAlert", "-NotGoldAlert", "-Ending");
        var alertManager = Add<AlertManager>(layers[3]);
        alertManager.worldMapAlert = alerts[1].gameObject;
        // TutorialManager was created earlier on Systems, so it is wired here once its alert and
        // MoveProcess exist.
        tutorial.tutorialAlert = alerts[2].gameObject;
        tutorial.moveProcess = move;

        // The game's own systems, after everything they reach when they wake.
        var gameData = Add<GameData>(systems);
        var xml = Add<XmlManager>(systems);
        var file = Add<FileManager>(systems);
        var iap = Add<IAPManager>(systems);
        var admob = Add<AdmobManager>(systems);
        var gameUi = Add<GameUiManager>(layers[0]);
        var detail = Add<DetailPopupController>(layers[1]);
        var popupManager = Add<PopupManager>(layers[2]);
        gameData.fileManager = file;
        gameData.moveProcess = move;
        gameData.stateData.playerLocal = DETAILMAP.BASECAMP;
        // stateData and playData are filled by Add only if their types are marked Serializable and
        // the fields are still null. Otherwise they must come from GameData itself.
        gameData.playData.hunger = gameData.playData.stamina = gameData.playData.life = 100;
        xml.detailPopupController = detail;
        xml.moveProcess = move;
        file.gameUiManager = gameUi;
        file.storage1 = inventories[0];
        file.storage2 = inventories[1];
        file.storage3 = inventories[2];
        file.bag = bag;
        file.gear = inventories[4];
        timer.gameUiManager = gameUi;
        timer.alertManager = alertManager;
        timer.fileManager = file;
        move.alertManager = alertManager;
        gameUi.invenController = invenCtr;
        gameUi.textZone = zone.gameObject;
        // WeatherController on Weather receives the DownLeftUiManager that is added to DownLeft in
        // the same statement.
        Add<WeatherController>(hud[0]).dlUiManager = Add<DownLeftUiManager>(hud[3]);
        Add<TopLeftUiManager>(hud[1]);
        Add<TopRightUiManager>(hud[2]);
        Add<ZoneTextController>(zone).text = zone.GetChild(1).GetComponent<Text>();
        Add<DownRightUiManager>(hud[4]).alertManager = alertManager;
        detail.gameUiManager = gameUi;
        detail.popupManager = popupManager;
        detail.fileManager = file;
        // The base camp is details[0], and its controller is kept for the upgrade alert.
        var baseCamp = Add<BaseCampController>(details[0]);
        baseCamp.alertManager = alertManager;
        Add<Camp2Controller>(details[14]).alertManager = alertManager;
        // Every detail child except 0 and 14 gets a SearchProcess. details[i] and order[i] name
        // the same map because details was made from order.
        for (int i = 1; i < 29; i++)
            if (i != 14) Add<SearchProcess>(details[i]).mapName = order[i];
        popupManager.alertManager = alertManager;
        iap.alertManager = alertManager;
        iap.fileManager = file;

        // Popups.
        var drops = Add<DropItemController>(popups[0]);
        drops.bagInventory = bag;
        drops.dropItem = dropPrefab;
        drops.trap = trapPrefab;
        drops.gameUiManager = gameUi;
        drops.admobManager = admob;
        drops.alertManager = alertManager;
        var goldShop = Add<GoldShopController>(popups[1]);
        // The gold shop reads item names from children 8 to 11 and descriptions from children 12
        // to 14 of its popup.
        goldShop.textItemName = Texts(popups[1], 8, 4);
        goldShop.textItemDec = Texts(popups[1], 12, 3);
        iap.goldShop = goldShop;
        Add<BagPopupController>(popups[2]).invenCtr = invenCtr;
        var option = Add<OptionController>(popups[3]);
        option.soundManager = sound;
        option.fileManager = file;
        Add<MentalPopupController>(popups[4]);
        Add<HungerPopupController>(popups[5]);
        Add<StaminaPopupController>(popups[6]);
        Add<LifePopupController>(popups[7]);
        // Kids(...)[0].parent is the popup itself, so Marker is appended after Bg through Buff4 as
        // child 10 of each of popups 4 to 7.
        for (int p = 4; p < 8; p++) Obj("-Marker", Kids(popups[p], "Bg", "Frame", "Close", "Title", "Scroll", "-Buff0", "-Buff1", "-Buff2", "-Buff3", "-Buff4")[0].parent);
        Transform bed = popups[8];
        // Later steps use these indexes: 9 TextBox, 12 Sleep, 13 Rest. Marker ends up as child 14.
        Transform[] bedKids = Kids(bed, "Bg", "Frame", "Title", "Close", "SleepLabel", "RestLabel", "Upgrade", "SleepOff", "-SleepOn", "TextBox", "Deco1", "Deco2", "Sleep", "Rest", "-Marker");
        var textBox = Add<SetTextBox>(bedKids[9]);
        // The text box's title and body are its children 0 and 1.
        textBox.textBoxTitle = bedKids[9].GetChild(0).GetComponent<Text>();
        textBox.textBox = bedKids[9].GetChild(1).GetComponent<Text>();
        for (int i = 0; i < 4; i++)
        {
            // Sleep1 to Sleep4 under Sleep and Rest1 to Rest4 under Rest each get a ClickSleeping
            // with a two-entry text array.
            Add<ClickSleeping>(Obj("Sleep" + (i + 1), bedKids[12])).textSleeping = new string[2];
            Add<ClickSleeping>(Obj("Rest" + (i + 1), bedKids[13])).textSleeping = new string[2];
        }
        var bedCtr = Add<BadPopupController>(bed);
        // noamlAlert is the SleepAlert, alerts[6], whose Sleeping and Meditating children are made
        // further down.
        bedCtr.noamlAlert = Add<NomalAlertController>(alerts[6]);
        popupManager.badPopupController = bedCtr;
        MakeItemController[] makers = new MakeItemController[3];
        // Each number picks the popup child and, cast to POPUP, becomes that maker's popup value.
        int[] makerPopups = { 9, 10, 12 };
        for (int i = 0; i < 3; i++)
        {
            Transform maker = popups[makerPopups[i]];
            Transform[] mk = Kids(maker, "Bg", "Frame", "Title", "List", "Upgrade", "MakeOff", "-MakeOn", "Info", "Materials");
            makers[i] = Add<MakeItemController>(maker);
            makers[i].popup = (POPUP)makerPopups[i];
            // content is a new Recipes child under List (child 3), and itemView is Materials
            // (child 8).
            makers[i].content = Obj("Recipes", mk[3]);
            makers[i].itemView = mk[8];
            makers[i].transMakeButton = makeButton;
            makers[i].itemImage = upgradeRow;
            makers[i].bag = bag;
            makers[i].alertManager = alertManager;
        }
        popupManager.ovenPopup = makers[0];
        popupManager.sewingPopup = makers[1];
        popupManager.worktablePopup = makers[2];
        var hobby = Add<HobbyController>(popups[11]);
        hobby.alertManager = alertManager;
        hobby.gameUiManager = gameUi;
        var storage = Add<StoragePopupController>(popups[13]);
        storage.invenCtr = invenCtr;
        storage.arrTabObject = new GameObject[10];
        // The ten tab objects are children 2 to 11 of the Storage popup.
        for (int i = 0; i < 10; i++) storage.arrTabObject[i] = popups[13].GetChild(i + 2).gameObject;
        var itemShop = Add<ItemShopController>(popups[14]);
        itemShop.alertManager = alertManager;
        // Item shop names come from children 8 to 10 and descriptions from 11 to 13. The etc shop
        // uses the same ranges plus 14 to 16.
        itemShop.textItemName = Texts(popups[14], 8, 3);
        itemShop.textItemDec = Texts(popups[14], 11, 3);
        var etcShop = Add<EtcShopController>(popups[15]);
        etcShop.alertManager = alertManager;
        etcShop.textItemName = Texts(popups[15], 8, 3);
        etcShop.textItemDec = Texts(popups[15], 11, 3);
        etcShop.textItemDec1 = Texts(popups[15], 14, 3);
        // Approach starts active and Fight inactive. Fight holds the HP slider and three inactive
        // animated monsters.
        Transform[] battleKids = Kids(popups[16], "Bg", "Approach", "-Fight");
        Transform[] approach = Kids(battleKids[1], "Anim", "Title", "Panel");
        Kids(approach[2], "Icon", "Attack", "Hide", "AttackLabel", "HideLabel", "FleeLabel");
        approach[0].gameObject.AddComponent<Animator>();
        Transform[] fight = Kids(battleKids[2], "Monsters", "HP", "-MonsterHit", "-PlayerHit");
        fight[1].gameObject.AddComponent<Slider>();
        for (int m = 0; m < 3; m++) Obj("-Monster" + m, fight[0]).gameObject.AddComponent<Animator>();
        var battle = Add<BattleProcess>(popups[16]);
        battle.alertManager = alertManager;
        battle.gameUiManager = gameUi;
        // BagInvenController shares the Bag object with that object's Inventory.
        var bagCtr = Add<BagInvenController>(inven[3]);
        bagCtr.gameUiManager = gameUi;
        bagCtr.alertManager = alertManager;
        Add<LanguageController>(popups[18]);
        Add<Data1PopupController>(popups[19]);
        Add<Data2PopupController>(popups[20]);
        Add<Data3PopupController>(popups[21]);
        Add<Data4PopupController>(popups[22]);

        // Alerts (children 0..14 of AlertManager).
        var upgrade = Add<UpgradeAlertController>(alerts[0]);
        upgrade.baseCampController = baseCamp;
        upgrade.popupManager = popupManager;
        // Upgrade rows go under a new Rows child of List, which is child 3 of the alert.
        upgrade.content = Obj("Rows", Kids(alerts[0], "Bg", "Frame", "Title", "List")[3]);
        upgrade.item = upgradeRow;
        upgrade.bag = bag;
        var worldAlert = Add<WorldMapAlertController>(alerts[1]);
        worldAlert.dpCtr = detail;
        worldAlert.battleProc = battle;
        // WorldMapAlert's text is its child 3. TutorialAlert's text is three levels down: child 4,
        // then that object's child 0, then its child 0.
        worldAlert.cont = alerts[1].GetChild(3).GetComponent<Text>();
        var tutorialAlert = Add<TutorialAlertController>(alerts[2]);
        tutorialAlert.battleProcess = battle;
        tutorialAlert.cont = alerts[2].GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>();
        var delItem = Add<DelItemAlertController>(alerts[3]);
        delItem.bagInvenController = bagCtr;
        delItem.bag = bag;
        var die = Add<PlayDieAlertController>(alerts[4]);
        die.detailPopupController = detail;
        die.invenBag = bag;
        die.gameUiManager = gameUi;
        die.fileManager = file;
        die.moveProcess = move;
        Add<ExitAlertController>(alerts[5]).fileManager = file;
        Kids(alerts[6], "-Sleeping", "-Meditating");
        Add<NomalOkAlertComtroller>(alerts[7]);
        var moveAlert = Add<MoveSearchAlertController>(alerts[8]);
        moveAlert.moveProcess = move;
        moveAlert.detailPopup = detail;
        Add<MessageAlertController>(alerts[9]).battleProcess = battle;
        Add<ExplanAlertController>(alerts[10]);
        // TrapAlert's child 0 gets its Animator before the alert's controller is added.
        alerts[11].GetChild(0).gameObject.AddComponent<Animator>();
        Add<TrapMessageAlertController>(alerts[11]);
        var buy = Add<BuyItemAlert>(alerts[12]);
        buy.itemShop = itemShop;
        buy.etcShop = etcShop;
        buy.iapManager = iap;
        buy.bagInventory = bag;
        buy.fileManager = file;
        Add<NotGoldAlertController>(alerts[13]);
        // The last alert, Ending, is an Animator carrying GotoMenuScene, just as the intro's
        // animator carries GotoPlayScene.
        Add<Animator>(alerts[14]).behaviours.Add(new GotoMenuScene());
    }
}
