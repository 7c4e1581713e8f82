// The game's three scenes, built in code as the editor's scene files would hold them: every object,
// name, tag, link and serialized field that the scripts use; the art is blank placeholders.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // The panels of the loaded scene, as "show" prints them.
    public static readonly List<GameObject> panels = new List<GameObject>();

    public static void Register()
    {
        Engine.scenes["Splash"] = SplashScene;
        Engine.scenes["MainMenu"] = MainMenuScene;
        Engine.scenes["LevelSelection"] = MainMenuScene;
        Engine.scenes["Level1"] = Level1Scene;
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    static T Add<T>(string name, GameObject parent) where T : Component, new() { return Make(name, parent).AddComponent<T>(); }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Button MakeButton(string name, GameObject parent)
    {
        GameObject g = Make(name, parent);
        g.AddComponent<Image>();
        return g.AddComponent<Button>();
    }

    static Slider MakeSlider(string name, GameObject parent, float min, float max)
    {
        Slider slider = Add<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    static GameObject Panel(string name, GameObject parent, bool animated = true)
    {
        GameObject panel = Make(name, parent);
        if (animated) panel.AddComponent<Animator>();
        panels.Add(panel);
        return panel;
    }

    // Sets a serialized field that the script keeps private.
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static Sprite[] Sprites(string name, int count) { return Enumerable.Range(1, count).Select(i => new Sprite(name + i)).ToArray(); }

    static void SplashScene()
    {
        panels.Clear();
        GameObject splash = Panel("Splash", null, false);
        splash.AddComponent<Splash>();
        splash.AddComponent<Image>().overrideSprite = new Sprite("splash");
        Add<LoadingScreen>("LoadingScreen", null).loadingTexture = new Texture("loading");
    }

    static void MainMenuScene()
    {
        panels.Clear();
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        MainMenuBttn_Click menu = Add<MainMenuBttn_Click>("MenuButtons", canvas);
        GameObject main = Panel("MainMenu", canvas), levels = Panel("LevelSelection", canvas), warning = Panel("Warning", canvas),
            loading = Panel("Loading", canvas), vehicles = Panel("VehicleSelection", canvas), garage = Panel("Garage", canvas),
            settings = Panel("Settings", canvas);
        menu.mainMenu = new[] { main };
        menu._levelSelection = new[] { levels };
        menu._warningScreen = new[] { warning };
        menu._loadingScreen = new[] { loading };
        menu._vehicleSlection = new[] { vehicles };
        menu._garage = new[] { garage };
        menu._setting = new[] { settings };
        menu.soundBttnTexture = new[] { new Sprite("sound_on"), new Sprite("sound_off") };
        menu.soudnBttn = MakeButton("Sound", main).GetComponent<Image>();
        menu.bgSound = Add<AudioSource>("Music", canvas);
        menu.bgSound.enabled = false;
        Label("Question", warning, "QUIT?");
        Label("LoadingText", loading, "LOADING...");
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        menu.flyingCamera = camera.AddComponent<Flying_Camera>();

        CarSelection cars = vehicles.AddComponent<CarSelection>();
        menu.carSelection = cars;
        MakeButton("Prev", vehicles);
        MakeButton("Next", vehicles);
        cars.TotalCoin = Label("Coins", vehicles);
        cars.car = Sprites("car", 3);
        cars.car_ = Add<Image>("Car", vehicles);
        cars.lockIcon = new[] { Add<Image>("Lock", vehicles) };
        cars.lockIcon[0].overrideSprite = new Sprite("lock");
        cars.buy = MakeButton("Buy", vehicles);
        cars.BuyText = new[] { Label("BuyText", cars.buy.gameObject, "BUY").gameObject };
        cars.CostText = new[] { Label("CostText", Make("Cost", vehicles)).gameObject };
        cars.players = new[] { Make("Car1", null, 0), Make("Car2", null, 10), Make("Car3", null, 20) };
        cars.storePanel = Make("StorePanel", vehicles);
        Label("StoreText", cars.storePanel, "STORE");
        cars.specs = new[] { "Speed", "Acceleration", "Handling", "Braking" }.Select(n => Add<Image>(n, vehicles)).ToArray();

        Store store = garage.AddComponent<Store>();
        Set(store, "TotalCoin", Label("StoreCoins", garage));
        Set(store, "shopButton", Enumerable.Range(1, 4).Select(i => MakeButton("shope_" + i, garage)).ToArray());
        Set(store, "currentItemLevel", Enumerable.Range(1, 4).Select(i => MakeSlider("Level" + i, garage, 1, 5)).ToArray());
        Set(store, "updatePrice", Enumerable.Range(1, 4).Select(i => Label("Price" + i, garage)).ToArray());
        for (int i = 1; i <= 3; i++) MakeButton("shopeItem_" + i, garage);
        MakeButton("buy_1", garage);

        Setting setting = settings.AddComponent<Setting>();
        Set(setting, "sfx", MakeSlider("Sfx", settings, 0, 1));
        Set(setting, "music", MakeSlider("MusicVolume", settings, 0, 1));

        LevelSelection selection = levels.AddComponent<LevelSelection>();
        menu.levelselection = selection;
        selection.minSwipeDistX = 100;
        selection.btnContainer = Add<Image>("Levels", levels);
        for (int i = 1; i <= 20; i++) Label("Text", MakeButton(i + "_Level", selection.btnContainer.gameObject).gameObject);
    }

    static Collider Box(string name, GameObject parent, float x, float z, float width, float length)
    {
        Collider box = Add<Collider>(name, parent);
        box.transform.localPosition = new Vector3(x, 0, z);
        box.size = new Vector3(width, 2, length);
        box.isTrigger = true;
        return box;
    }

    static WeaponLauncher Launcher(string name, GameObject parent, GameObject missile, float fireRate)
    {
        WeaponLauncher launcher = Add<WeaponLauncher>(name, parent);
        launcher.Missile = missile;
        launcher.FireRate = fireRate;
        return launcher;
    }

    // A bay, parked in facing +z: the inner box, its four lines, and the box ahead of a parked car's nose.
    static GameObject Bay(GameObject missile)
    {
        GameObject bay = Make("Enemy");
        EnemyHealth health = bay.AddComponent<EnemyHealth>();
        bay.AddComponent<bl_MiniMapItem>().enabled = false;
        Make("bg", bay).AddComponent<Renderer>();
        Box("Inner", bay, 0, 0, 4, 7).gameObject.AddComponent<ParkingTrigger>();
        Box("Top", bay, 0, 4, 4.4f, 0.2f).gameObject.AddComponent<Parking_Top>();
        Box("Buttom", bay, 0, -4, 4.4f, 0.2f).gameObject.AddComponent<Parking_Buttom>();
        Box("Left", bay, -2.2f, 0, 0.2f, 8).gameObject.AddComponent<Parking_Left>();
        Box("Right", bay, 2.2f, 0, 0.2f, 8).gameObject.AddComponent<Parking_Right>();
        Box("ParkedoutTopTrigger", bay, 0, 3.2f, 3, 0.5f);
        WeaponLauncher gun = Launcher("Gun", bay, missile, 5);
        gun.gameObject.AddComponent<WeaponController>().WeaponLists = new[] { gun };
        health.gun = gun.gameObject;
        health.gun.transform.localPosition = new Vector3(4, 1, 4);
        health.gun.AddComponent<AILook>().TargetTag = new[] { "Player" };
        return Engine.Prefab(bay);
    }

    static GameObject Car(int number, GameObject missile)
    {
        GameObject car = Make("Car" + number);
        car.tag = "Player";
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<Collider>().size = new Vector3(1.8f, 1.5f, 4);
        car.AddComponent<WeaponController>().WeaponLists = new[] { Launcher("Weapon", car, missile, 0.1f) };
        car.AddComponent<CarController>().enabled = false;
        car.AddComponent<CarAudio>().enabled = false;
        car.AddComponent<CarUserControl>().enabled = false;
        return Engine.Prefab(car);
    }

    static void Level1Scene()
    {
        panels.Clear();
        GameObject missile = Make("Missile");
        missile.AddComponent<DeadTime>();
        missile.AddComponent<Light>().intensity = 4;
        missile.AddComponent<FlashLight>();
        Engine.Prefab(missile);

        GameObject canvas = Make("Canvas");
        GameObject[] ui = new GameObject[9];
        ui[0] = Panel("LevelState", canvas);
        ui[1] = Panel("HUD", canvas, false);
        ui[2] = Panel("Countdown", canvas, false);
        ui[3] = Panel("Controls", canvas, false);
        ui[5] = Panel("Tutorial", canvas, false);
        ui[6] = Panel("MoreLife", canvas, false);
        ui[7] = Panel("MoreTime", canvas, false);
        ui[8] = Panel("MiniMapPanel", canvas, false);

        GameObject root = Make("GamePlay", null, 0, -20);
        GamePlay play = root.AddComponent<GamePlay>();
        root.AddComponent<TrollyManagement>();
        root.AddComponent<soundControll>();
        root.AddComponent<AD>();
        root.AddComponent<AudioSource>().enabled = false;
        Camera[] cameras = { Add<Camera>("Camera1", null), Add<Camera>("Camera2", null) };
        cameras[0].gameObject.tag = "MainCamera";
        root.AddComponent<CamControll>().allCam = cameras;
        play.UI = ui;
        play.MainCanvas = canvas.AddComponent<Canvas>();
        play.arrow = Make("Arrow", root);

        LevelState state = ui[0].AddComponent<LevelState>();
        ui[0].AddComponent<AnimationControl>();
        state.gameplay = play;
        Set(state, "tittleText", Label("Title", ui[0]));
        Set(state, "score", Label("score_txt", ui[0]));
        state.parents = new[] { Make("Buttons1", ui[0]).transform, Make("Buttons2", ui[0]).transform };
        state.buttonPostion = Enumerable.Range(1, 4).Select(i => Make("Pos" + i, ui[0], i * 100)).ToArray();
        state.buttonList = new[] { "Menu", "Level", "Retry", "Next", "Quit", "Resume" }.Select(n => MakeButton(n, ui[0]).gameObject).ToArray();
        GameObject banner = Make("Banner", ui[0]);
        banner.AddComponent<Image>();
        banner.AddComponent<RandomAd>().AdList = Sprites("ad", 8);

        Label("FPS", ui[1]);
        Label("P_txt", ui[1]);
        Label("parking_txt", ui[1]);
        Label("coin_txt", ui[1]);
        Label("Timer", ui[1]).gameObject.AddComponent<timer>();
        play.healthSlider = MakeSlider("Health", ui[1], 0, 100).gameObject;
        Label("Count", ui[2]);
        MakeButton("Pause", ui[3]);
        MakeButton("Fire", ui[3]);
        play.tut = new[] { Add<Image>("Tutorial1", ui[5]).gameObject, Add<Image>("Tutorial2", ui[5]).gameObject };
        play.tut[0].GetComponent<Image>().overrideSprite = new Sprite("tutorial1");
        play.tut[1].GetComponent<Image>().overrideSprite = new Sprite("tutorial2");
        MakeButton("getMoreLife", ui[6]);
        MakeButton("cancelMoreLife", ui[6]);
        MakeButton("getMoreTime", ui[7]);
        MakeButton("cancelMoreTime", ui[7]);
        play.miniMap = Add<bl_MiniMap>("MiniMap", ui[8]);
        play.miniMap.enabled = false;
        play.MiniMap = play.miniMap.gameObject;
        play.miniMapButton = MakeButton("MiniMapButton", ui[8]).gameObject;
        Label("Text", play.miniMapButton, "-");

        play.EnemyContainer = Make("Enemies");
        play.levelPropsPostion = Make("LevelProps");
        play.levelProps = Enumerable.Range(1, 20).Select(i => Engine.Prefab(Make("Props" + i))).ToArray();
        play._EnemyPosition = Make("EnemyPositions");
        for (int i = 0; i < 31; i++) Make("Point" + i, play._EnemyPosition, i % 8 * 20, i / 8 * 30).AddComponent<Renderer>();
        play.Players = Enumerable.Range(1, 3).Select(i => Car(i, missile)).ToArray();
        play.Enemy_ = new[] { Bay(missile) };
    }
}
