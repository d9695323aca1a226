// The start's scene code: the prefabs the game loads and the scenes' objects that the scripts'
// fields point at, built as the engine would load them from the game's scenes.
using System;
using System.Linq;
using CnControls;
using eeGames.Widget;
using GameDataEditor;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Builds every scene's objects and every prefab in code, tying each script field to the object it
/// needs and each button to its handler; the object names are the ones the console commands find.
/// </summary>
public static class Scenes
{
    public const int CriminalLayer = 8;

    /// <summary>
    /// Ties each scene name to its builder and makes the prefabs once, so the car prefab is the car
    /// named by the user data's nowcar when this runs, and the level prefabs follow the level data
    /// as it stands then.
    /// </summary>
    public static void Register()
    {
        // Names the layer that BuildInGame puts the criminal car on, so a lookup of "Criminal"
        // finds it.
        Host.NameLayer(CriminalLayer, "Criminal");
        Host.RegisterScene("InGame", BuildInGame);
        Host.RegisterScene("Garage", BuildGarage);
        Host.RegisterScene("Loading", () => new GameObject("Loading").AddComponent<Loading>());
        Host.RegisterScene("Cover", BuildCover);
        Host.RegisterScene("LevelSelect", BuildLevelSelect);
        Host.RegisterScene("Shop", BuildShop);
        // One prefab a level: level 3 gives the path "Level/Level3" and an object named "Level3".
        // It carries a parent MissionCtrl with the level's money and photo, and one child node,
        // Catch, marked isCompleteParent.
        foreach (GDELevelDataData data in Main.Sington().gameData.LevelData)
        {
            GameObject level = Prefab("Level/Level" + data.levelNumber);
            MissionCtrl mission = level.AddComponent<MissionCtrl>();
            mission.isParent = true;
            mission.nodeName = level.name;
            mission.money = data.money;
            mission.missionList.Add(new MissionInfo { photoname = data.peoplePhotoPath });
            MissionNode node = Make("Catch", level.transform).AddComponent<MissionNode>();
            node.nodeName = "Catch";
            node.isCompleteParent = true;
            // The level's photo sprite is registered under "Photos/" plus its photo path, and it
            // is named by that path.
            Host.Register("Photos/" + data.peoplePhotoPath, new Sprite { name = data.peoplePhotoPath });
        }
        // The car prefab's path is "Bus/" plus the user's current car, and the prefab is named
        // after that car.
        GameObject car = Prefab("Bus/" + Main.Sington().GetUserData().nowcar);
        car.AddComponent<Rigidbody>();
        PoliceCar police = car.AddComponent<PoliceCar>();
        police.car = car.AddComponent<CarUserControl>();
        police.engineSound = car.AddComponent<AudioSource>();
        CarDirection direction = car.AddComponent<CarDirection>();
        // Front and Back sit 2 units ahead of and behind the car, along its local z axis.
        direction.front = Make("Front", car.transform).transform;
        direction.front.localPosition = new Vector3(0, 0, 2);
        direction.back = Make("Back", car.transform).transform;
        direction.back.localPosition = new Vector3(0, 0, -2);
        GameObject emp = Prefab("Items/EMP");
        EMP device = emp.AddComponent<EMP>();
        // The lock marker and its ring are children of the EMP prefab, and the ring is turned 90
        // degrees about z.
        device.uitarget = Make("Lock", emp.transform, typeof(Renderer)).transform;
        device.uitarget2 = Make("LockRing", emp.transform, typeof(Renderer)).transform;
        device.uitarget2.localEulerAngles = new Vector3(0, 0, 90);
        // A Collider on the oil prefab lets the console's trigger and collision passes see each
        // copy of it.
        Prefab("Items/Oil").AddComponent<Collider>();
        // The shop panel prefab is named after the enum value's text.
        GameObject shop = Prefab(WidgetName.ShopPanle.ToString());
        BuildShopPanel(shop.AddComponent<ShopPanel>());
    }

    /// <summary>
    /// Names the object after the text past the last slash: "Items/EMP" gives "EMP". A path with no
    /// slash has LastIndexOf -1, so the whole path is the name. The prefab is registered under the
    /// full path.
    /// </summary>
    static GameObject Prefab(string path, params Type[] types)
    {
        GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), types);
        Host.Register(path, prefab);
        return prefab;
    }

    /// <summary>The parent is set before the components are added, so that none under a prefab wakes;
    /// the scale is the child's own, as under a hidden group.</summary>
    static GameObject Make(string name, Transform parent, params Type[] types)
    {
        // Only a RectTransform goes to the constructor, so the object has it from the start; the
        // other types are added after the parent is set.
        GameObject g = new GameObject(name, types.Where(t => t == typeof(RectTransform)).ToArray());
        g.transform.parent = parent;
        g.transform.localScale = Vector3.one;
        foreach (Type t in types.Where(t => t != typeof(RectTransform)))
            g.AddComponent(t);
        return g;
    }

    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static RectTransform Rect(string name, Transform parent)
    {
        // The cast holds because Make gave the object a RectTransform when it was built.
        return (RectTransform)Make(name, parent, typeof(RectTransform)).transform;
    }

    /// <summary>A tk2d button: a tap sends the message, with the button's item, to the target.</summary>
    static void Tk2d(GameObject button, Component target, string message)
    {
        tk2dUIItem item = button.AddComponent<tk2dUIItem>();
        item.target = target.gameObject;
        item.message = message;
    }

    /// <summary>
    /// The button's object carries the given name, which the console's Tap looks up.
    /// </summary>
    static Button Tap(string name, Transform parent, UnityAction onTap)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onTap);
        return button;
    }

    /// <summary>
    /// SetHide runs before the object's active state is set, so the pause, game over and win panels
    /// start both hidden and inactive.
    /// </summary>
    static UITween Group(string name, Transform parent, string tweenName, bool active = true)
    {
        UITween tween = Add<UITween>(name, parent);
        tween.tweenName = tweenName;
        tween.SetHide();
        tween.gameObject.SetActive(active);
        return tween;
    }

    /// <summary>
    /// The tappable child is the item's name plus "Tap": "OilButton" gives "OilButtonTap", the name
    /// the oil command taps. The buy effect group tweens as the name plus "Bought", and every item
    /// costs 300.
    /// </summary>
    static ItemButtonInGame ItemButton(string name, Transform parent, UnityAction onTap)
    {
        ItemButtonInGame item = Add<ItemButtonInGame>(name, parent);
        Tap(name + "Tap", item.transform, onTap);
        item.numbertext = Add<Text>("Number", item.transform);
        item.intObj = Make("Unlimited", item.transform);
        item.mask = Add<Image>("Mask", item.transform);
        item.buyState = Make("BuyState", item.transform);
        item.priceText = Add<Text>("Price", item.buyState.transform);
        item.buyeffects = Group("BuyEffect", item.transform, name + "Bought");
        item.price = 300;
        return item;
    }

    /// <summary>
    /// rotateSpeed is 0 unless given; of the views below only Camera_High_Rota turns, at 45.
    /// </summary>
    static CameraView View(string name, float distance, float height, float rotateSpeed = 0)
    {
        return new CameraView { name = name, distance = distance, height = height, rotateSpeed = rotateSpeed };
    }

    /// <summary>
    /// Builds the chase: its controller and cameras, the in-game UI with three item buttons and
    /// three hidden panels, the minimap, the settings, the on-screen controls, and the criminal
    /// car, hydrant and box.
    /// </summary>
    static void BuildInGame()
    {
        GameRunCtrl run = Add<GameRunCtrl>("GameRunCtrl", null);
        GameObject cam = Make("Main Camera", null, typeof(Camera));
        // Tagged MainCamera, the tag Camera.main looks for.
        cam.tag = "MainCamera";
        run.mainCamera = cam.AddComponent<SmoothFollow>();
        run.mainCamera.views = new[] { View("Camera_High", 12, 8), View("Camera_Low", 8, 3), View("Camera_Criminal_High", 12, 8),
            View("Camera_Criminal_Low", 6, 2), View("Camera_High_Rota", 12, 8, 45) };
        // Lists three of the five views; the two Criminal views are left out.
        run.cameraList = new[] { "Camera_High", "Camera_Low", "Camera_High_Rota" };

        InGameUI ui = run.ui = Add<InGameUI>("UI", null);
        ui.uicamera = Add<Camera>("UICamera", ui.transform);
        // Far off the world, so that the UI camera sees the UI alone.
        ui.uicamera.transform.position = new Vector3(0, 10000, -1000);
        ui.inUI = Make("InUI", ui.transform).transform;
        ui.InGamePanel = Make("InGamePanel", ui.transform);
        ui.gameTime = Add<Text>("GameTime", ui.InGamePanel.transform);
        // PauseButton, CameraButton and SkipButton are the names the pause, camera and skip
        // commands tap.
        ui.pauseButton = Tap("PauseButton", ui.InGamePanel.transform, run.Pause);
        ui.cameraButton = Tap("CameraButton", ui.InGamePanel.transform, run.CameraNextChange);
        ui.skipButton = Tap("SkipButton", ui.InGamePanel.transform, run.SkipMissionInfo);
        ui.policeLightToggle = Add<Toggle>("PoliceLight", ui.InGamePanel.transform);
        Tap("AddLevelId", ui.InGamePanel.transform, run.AddLevelId);
        ui.tipText = Group("Tip", ui.transform, "Tip").gameObject.AddComponent<Text>();
        ui.tipText.text = "Not enough money!";
        ui.card = Add<Card>("Card", ui.transform);
        ui.loseinfo = Add<LoseInfo>("LoseInfo", ui.transform);
        // LoseInfo starts with a y scale of 0.
        ui.loseinfo.transform.localScale = new Vector3(1, 0, 1);
        run.oilItemButton = ItemButton("OilButton", ui.InGamePanel.transform, run.OnOil);
        run.boostItemButton = ItemButton("BoostButton", ui.InGamePanel.transform, run.OnBoost);
        run.EMPItemButton = ItemButton("EMPButton", ui.InGamePanel.transform, run.OnEmp);

        // Again and Menu are made under more than one panel with the same names, and a tap by name
        // acts on whichever object Find returns.
        ui.pausePanel = Group("PausePanel", ui.transform, "Pause", false).gameObject;
        Tap("Continue", ui.pausePanel.transform, run.Continue);
        Tap("Again", ui.pausePanel.transform, run.PlayAgain);
        Tap("Menu", ui.pausePanel.transform, run.OnMenu);
        ui.gameOverPanel = Group("GameOverPanel", ui.transform, "GameOver", false).gameObject;
        Tap("Again", ui.gameOverPanel.transform, run.PlayAgain);
        Tap("SkipLevel", ui.gameOverPanel.transform, run.SkipLevel);
        Tap("Garage", ui.gameOverPanel.transform, run.OnGarage);
        ui.winPanel = Group("WinPanel", ui.transform, "Win", false).gameObject;
        ui.winmenu = ui.winPanel.AddComponent<WinPanel>();
        ui.winmenu.timeText = Add<Text>("WinTime", ui.winPanel.transform);
        ui.winmenu.rewardText = Add<Text>("WinReward", ui.winPanel.transform);
        // The win panel's buttons sit in a group of their own, whose tween is named "RateUsOver".
        Transform buttons = Group("WinButtons", ui.winPanel.transform, "RateUsOver").transform;
        Tap("Again", buttons, run.PlayAgain);
        Tap("Next", buttons, run.NextLevel);
        Tap("SelectLevel", buttons, run.SelectLevel);
        Tap("Menu", buttons, run.OnMenu);

        MiniMap map = ui.minimap = Add<MiniMap>("MiniMap", ui.transform);
        Make("MapCenter", null);
        map.mapParent = Make("MapParent", map.transform).transform;
        map.map = Make("Map", map.mapParent).transform;
        map.player = Make("Player", map.transform, typeof(tk2dSprite)).transform;
        // Sets the map's scale to 50 and the RadarPoint prefab as othersptite; CriminalCar's Start
        // adds the criminal car to this minimap.
        map.mapscale = 50;
        map.othersptite = Prefab("MiniMap/RadarPoint");
        map.othersptite.AddComponent<tk2dSprite>();

        Setting setting = Add<Setting>("Setting", ui.transform);
        setting.ctrl1 = Add<tk2dSprite>("Ctrl1", setting.transform);
        setting.ctrl2 = Add<tk2dSprite>("Ctrl2", setting.transform);
        setting.ctrl3 = Add<tk2dSprite>("Ctrl3", setting.transform);
        // The three control sprites go with the ctrl command, which sends SetCtrl plus its number
        // to Setting; the Cover button sends OnCover to it.
        Tk2d(Make("Cover", setting.transform), setting, "OnCover");

        // The on-screen controls, on a canvas over the screen, where a unit is a screen pixel.
        OneFingerContro finger = Rect("TouchZone", ui.transform).gameObject.AddComponent<OneFingerContro>();
        // TouchZone is the control's own rect, and the control works with the main world camera,
        // not the UI camera.
        finger.TouchZone = (RectTransform)finger.transform;
        finger.camera = cam.GetComponent<Camera>();
        finger.fingerPoint = Rect("Finger", finger.transform);
        finger.fingerPointImage = finger.fingerPoint.gameObject.AddComponent<Image>();
        finger.carBackPoint = Rect("CarBack", finger.transform);
        finger.carFrontPoint = Rect("CarFront", finger.transform);
        // The joystick sits at screen point (150, 150) and the wheel below at (1130, 150), at the
        // two lower corners of the screen.
        Add<SensitiveJoystick>("Joystick", ui.transform).transform.position = new Vector3(150, 150, 0);
        // The wheel steers; its axis is set before it wakes, as the inspector's value would be.
        GameObject wheel = Make("Wheel", ui.transform);
        wheel.SetActive(false);
        wheel.AddComponent<SteeringWheel>().axisName = "Horizontal";
        wheel.transform.position = new Vector3(1130, 150, 0);
        wheel.SetActive(true);

        // With a Rigidbody, a Collider and a Renderer, the criminal car takes part in the
        // console's collision and trigger passes. It starts 8 units along z, and with speed 1 its
        // FixedUpdate drives it forward at 1 unit a second.
        GameObject criminal = Make("CriminalCar", null, typeof(Rigidbody), typeof(Collider), typeof(Renderer));
        criminal.layer = CriminalLayer;
        criminal.transform.position = new Vector3(0, 0, 8);
        criminal.AddComponent<CriminalCar>().speed = 1;
        // The heli camera follows the criminal car.
        Add<HeliCamera>("HeliCamera", null).target = criminal.transform;
        criminal.AddComponent<IsInCamera>();
        GameObject hydrant = Make("Hydrant", null, typeof(Rigidbody));
        // The hydrant is kinematic, yet as a Rigidbody it still counts as a body in the console's
        // collision pass.
        hydrant.GetComponent<Rigidbody>().isKinematic = true;
        hydrant.AddComponent<HydrantCtrl>().par = Add<ParticleSystem>("Spray", hydrant.transform);
        hydrant.transform.position = new Vector3(-5, 0, 15);
        Make("Box", null, typeof(Rigidbody), typeof(ItemBody)).transform.position = new Vector3(5, 0, 20);
    }

    /// <summary>
    /// Builds the garage: a top bar with the cash and ad removal buttons, and the level select
    /// panel.
    /// </summary>
    static void BuildGarage()
    {
        TopBarW topBar = Add<TopBarW>("TopBar", null);
        Tap("CashButton", topBar.transform, topBar.OnCashClick);
        Add<RemoveAdButton>("RemoveAds", topBar.transform).gameObject.AddComponent<Image>();

        LevelSelectPanelW panel = Add<LevelSelectPanelW>("LevelSelectPanel", null);
        panel.movePanel = Rect("MovePanel", panel.transform);
        // Icons stack down the move panel, 150 apart.
        panel.movePanel.gameObject.AddComponent<VerticalLayoutGroup>().spacing = 150;
        // This single LevelIcon becomes the panel's levelCopyObj, the object the panel copies; the
        // level command finds icons by their level number.
        GameObject icon = Make("LevelIcon", panel.movePanel, typeof(RectTransform));
        LevelIcon li = icon.AddComponent<LevelIcon>();
        li.button = icon.AddComponent<Button>();
        li.stars = new[] { Add<Image>("Star1", icon.transform), Add<Image>("Star2", icon.transform), Add<Image>("Star3", icon.transform) };
        li.lockObj = Make("Lock", icon.transform);
        li.choosedObj = Make("Choosed", icon.transform);
        panel.levelCopyObj = icon;
        panel.peopleInfoShow = Group("PeopleInfo", panel.transform, "PeopleInfo");
        panel.rewardMoney = Add<Text>("RewardMoney", panel.peopleInfoShow.transform);
        panel.peoplePhoto = Add<Image>("PeoplePhoto", panel.peopleInfoShow.transform);
        // Play is the name the play command taps.
        panel.playButton = Tap("Play", panel.transform, panel.OnPlay);
    }

    /// <summary>
    /// Fills the shop panel prefab: a hidden cash page with one pack for each Shop entry, named
    /// CashPack0 upward, the special offer slot, one weapon button for each weaponType value, and
    /// the VIP button.
    /// </summary>
    static void BuildShopPanel(ShopPanel shop)
    {
        shop.cashPage = Make("CashPage", shop.transform);
        shop.cashPage.SetActive(false);
        for (int i = 0; i < Main.Sington().gameData.Shop.Count; i++)
        {
            BuyCashButton pack = Add<BuyCashButton>("CashPack" + i, shop.cashPage.transform);
            pack.clickButton = pack.gameObject.AddComponent<Button>();
            pack.realMoneyText = Add<Text>("Price", pack.transform);
            pack.addCoinText = Add<Text>("Coins", pack.transform);
            pack.hotImage = Add<Image>("Hot", pack.transform);
            shop.cashButtons.Add(pack);
        }
        SpecialOfferLoader loader = Make("SpecialOfferSlot", shop.cashPage.transform, typeof(RectTransform), typeof(Image)).AddComponent<SpecialOfferLoader>();
        // The special offer prefab is registered as "SpecialOffer", and the offer on it adds 50000
        // coins and removes ads.
        loader.specialOfferStoreItemPrefab = Prefab("SpecialOffer", typeof(RectTransform));
        SpecialOffer offer = loader.specialOfferStoreItemPrefab.AddComponent<SpecialOffer>();
        offer.key = "special_offer";
        offer.AddCoin = 50000;
        offer.removeAd = true;
        // The offer's ClickBuy is hooked to its button through AddSaved.
        offer.gameObject.AddComponent<Button>().onClick.AddSaved(offer.ClickBuy);
        foreach (WeaponBuyButton.weaponType type in Enum.GetValues(typeof(WeaponBuyButton.weaponType)))
        {
            WeaponBuyButton weapon = Add<WeaponBuyButton>("Weapon" + type, shop.transform);
            weapon._weaponType = type;
            weapon.priceText = Add<Text>("Price", weapon.transform);
            weapon.numberText = Add<Text>("Number", weapon.transform);
            weapon.cashBuyButton = weapon.gameObject.AddComponent<Button>();
        }
        VIPbuyButton vip = Add<VIPbuyButton>("VIP", shop.transform);
        // Two VIP entries, both with default values.
        vip.vips = new[] { new VIPData(), new VIPData() };
        vip.weaponMask = Make("WeaponMask", shop.transform);
    }

    /// <summary>
    /// Builds the cover's help text: a cursor with a sprite and a typing sound, two maskers with
    /// local position limits of (0, 4) and (0, 6), a fully transparent show colour and a normal
    /// loading time of 2.
    /// </summary>
    static void BuildCover()
    {
        HelpDescription help = Add<HelpDescription>("HelpDescription", null);
        help.cursor = Make("Cursor", help.transform).transform;
        help.cursorSprite = help.cursor.gameObject.AddComponent<tk2dSprite>();
        help.showColor = new Color(1, 1, 1, 0);
        help.keyboardSoundEffect = help.gameObject.AddComponent<AudioSource>();
        help.maskers = new[] { Make("Masker1", help.transform).transform, Make("Masker2", help.transform).transform };
        help.maskerLocalPositionLimit = new[] { new Vector2(0, 4), new Vector2(0, 6) };
        help.normalLoadingTime = 2;
    }

    /// <summary>
    /// Builds the older level select: a target paper, one button for each level, and the Play, Shop
    /// and Back buttons.
    /// </summary>
    static void BuildLevelSelect()
    {
        LevelSelectCtrl select = Add<LevelSelectCtrl>("LevelSelectCtrl", null);
        select.targetpaper = Group("TargetPaper", select.transform, "TargetPaper").gameObject.AddComponent<TargetPaper>();
        select.targetpaper.photo = Add<tk2dSprite>("Photo", select.targetpaper.transform);
        select.targetpaper.money = Add<tk2dTextMesh>("Money", select.targetpaper.transform);
        select.levelButtonList = new LevelButton[Main.Sington().gameData.LevelData.Count];
        for (int i = 0; i < select.levelButtonList.Length; i++)
        {
            // Buttons are named Level1 upward, and entry i holds level i + 1; each one sends
            // OnLevel, with its item, to the controller.
            LevelButton button = select.levelButtonList[i] = Add<LevelButton>("Level" + (i + 1), select.transform);
            Tk2d(button.gameObject, select, "OnLevel");
            button.level = i + 1;
            button.noOpen = Add<MailAnimator>("NoOpen", button.transform);
            button.open = Add<MailAnimator>("Open", button.transform);
            button.open.paper = Make("Paper", button.open.transform).transform;
            button.lockObj = Make("Lock", button.transform).transform;
            button.stars = new[] { Add<tk2dSprite>("Star1", button.transform), Add<tk2dSprite>("Star2", button.transform), Add<tk2dSprite>("Star3", button.transform) };
            button.leveltxt = Add<tk2dTextMesh>("LevelText", button.transform);
        }
        // Play, Shop and Back send OnPlay, OnShop and OnBack to the controller.
        foreach (string name in new[] { "Play", "Shop", "Back" })
            Tk2d(Make(name, select.transform), select, "On" + name);
    }

    /// <summary>
    /// Builds the shop scene: Home and Back, two tabs, three item buttons and the items info.
    /// </summary>
    static void BuildShop()
    {
        Shop shop = Add<Shop>("Shop", null);
        foreach (string name in new[] { "Home", "Back" })
            Tk2d(Make(name, shop.transform), shop, "On" + name);
        foreach (string tab in new[] { "Coins", "Items" })
            Tk2d(Make(tab, shop.transform), shop, "Show" + tab);
        Group("CoinsTab", shop.transform, "Coins");
        Transform items = Group("ItemsTab", shop.transform, "Items").transform;
        foreach (string name in new[] { "Oil", "Boost", "Emp" })
        {
            ShopItemButton item = Add<ShopItemButton>(name, items);
            item.itemname = name;
            // The key is the lowered name plus "_pack": "Oil" gives "oil_pack".
            item.purchaseKey = name.ToLower() + "_pack";
            item.realMoneyPrice = 0.99f;
            item.text = Add<tk2dTextMesh>("Cost", item.transform);
            item.priceText = Add<tk2dTextMesh>("Price", item.transform);
            // Each item has two buttons: OilCoins, for one, sends OnBuy to the item and OilMoney
            // sends ClickBuy.
            Tk2d(Make(name + "Coins", item.transform), item, "OnBuy");
            Tk2d(Make(name + "Money", item.transform), item, "ClickBuy");
        }
        ItemsInfo info = Add<ItemsInfo>("ItemsInfo", shop.transform);
        info.boost = Add<EasyFontTextMesh>("Boost", info.transform);
        info.oil = Add<EasyFontTextMesh>("Oil", info.transform);
        info.emp = Add<EasyFontTextMesh>("Emp", info.transform);
        // ItemsShop sends OnShop to the items info.
        Tk2d(Make("ItemsShop", info.transform), info, "OnShop");
    }
}
