/*
 * Load first gives DataModel an inventory and starts a race, then has Build create and wire every
 * object. Only after that does it activate the roots, in the order they were made. Build records
 * each top-level object through Root; objects made with Prefab stay off that list. The finish and
 * level-up windows are stored in Resources.assets under "Windows/" plus their WindowType name, the
 * path Windows.Show loads. The public fields keep the components that Program drives and reads
 * directly.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the gameplay scene as Unity would load it: the player's data and a race first, then the
/// scene's objects created inactive and wired as the inspector would, then activated in order. Prefabs
/// stay inactive and never run; placeholders stand where art would be.
/// </summary>
public class Scene
{
    public SensitivityOptions sensitivity;
    public TestShow testShow;
    public ScrollViewLoader scrollView;
    public SwitchButtons nextButton, previousButton;
    public ParseSendUserDatas sendButton;
    public VFXButtonClick effectButton;
    public WetRoadManaget wetRoad;
    public MobCar traffic;
    /// <summary>
    /// Every top-level object in creation order: Music first, then the camera, Garage, HUD,
    /// GamePlay and so on. Load activates them in that order.
    /// </summary>
    readonly List<GameObject> roots = new List<GameObject>();

    public static Scene Load()
    {
        // The id "Coupe" matches the car prefab's name, which GarageManager.GetCarLOD looks up.
        // Its fuel of 100 is a full tank, and a CarBonus of 0.1 adds 10% to points.
        var car = new CarBuyableItem { id = "Coupe", baseCarFuel = 100, CarBonus = 0.1f, bodyMaterial = new Material { name = "RedPaint" } };
        // RaceManager is created inside Initialize, so StartRace can only be called after it.
        DataModel.Initialize(new Inventory { CurrentCar = car, Gold = 250 });
        DataModel.RaceManager.StartRace();
        SocialPlayer.Id = "player";

        var scene = new Scene();
        scene.Build();
        // Activation waits until Build has wired every reference, so no root becomes active half
        // set up.
        foreach (GameObject root in scene.roots) root.SetActive(true);
        return scene;
    }

    GameObject Root(string name, Vector3 position = default)
    {
        // A root has no parent and starts inactive. It is recorded so that Load can activate it
        // later.
        GameObject go = Child(name, null, position);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// Prefabs are neither parented nor recorded in roots, so they stay inactive. Only copies made
    /// from them could run.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Child(string name, Transform parent, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Creates a child object named name under parent and returns the component T added to it.
    /// </summary>
    static T Part<T>(Transform parent, string name) where T : Component, new() => Child(name, parent).AddComponent<T>();

    // A panel that slides between two markers.
    static Showable Panel(string name, Transform parent, float y, bool shown = false)
    {
        // The panel starts at its shown marker's y when shown, otherwise at -10, where the hidden
        // marker sits.
        var panel = Child(name, parent, new Vector3(0, shown ? y : -10, 0)).AddComponent<Showable>();
        panel.showGO = Child(name + "Shown", parent, new Vector3(0, y, 0));
        panel.hideGO = Child(name + "Hidden", parent, new Vector3(0, -10, 0));
        panel.showed = shown;
        return panel;
    }

    static LabelProvider[] Popups(Transform parent, string name)
    {
        // Each pool holds three popups, all invisible (alpha 0) until used.
        var pool = new LabelProvider[3];
        for (int i = 0; i < pool.Length; i++)
        {
            pool[i] = Part<LabelProvider>(parent, name + i);
            pool[i].label = pool[i].gameObject.AddComponent<UILabel>();
            pool[i].label.alpha = 0;
            // The Animation lets Screen report whether a visible popup is animating.
            pool[i].anim = pool[i].gameObject.AddComponent<Animation>();
        }
        return pool;
    }

    void Build()
    {
        // Program reports the current clip of PlaylistController.Instances[0].
        Root("Music").AddComponent<PlaylistController>().songs = new[] { new AudioClip { name = "Menu Theme" }, new AudioClip { name = "Gameplay Drive" } };

        // This is CamSmoothFollow's default offset, so with the target at the origin the camera
        // starts where it would settle.
        GameObject mainCamera = Root("Main Camera", new Vector3(0, 3, -6));
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CamSmoothFollow>();

        GameObject car = Prefab("Coupe");
        var player = car.AddComponent<PlayerControl>();
        player.control = car.AddComponent<CarController>();
        player.mecollider = car.AddComponent<ME.MECollider>();
        // The size (1,1,2) is what Pass uses to place the traffic car beside and just ahead of the
        // player.
        player.mecollider.size = new Vector3(1, 1, 2);
        car.AddComponent<Rigidbody>();
        var visuals = car.AddComponent<CarVisuals>();
        car.AddComponent<CarResources>().carVisuals = visuals;
        GameObject body = Child("Body", car.transform);
        // Program reports the layer of ignoredColliders[0], this body's collider.
        body.layer = LayerMask.NameToLayer("PlayerBody");
        visuals.ignoredColliders = new[] { body.AddComponent<Collider>() };
        visuals.bobyMesh = body.AddComponent<Renderer>();
        visuals.MeshFR = Part<Renderer>(car.transform, "Wheels");
        visuals.backReflectionFlares = Child("BackReflectionFlares", car.transform);
        visuals.backFlares = Child("BackFlares", car.transform);
        visuals.lightPoint = Child("LightPoint", car.transform);
        visuals.lightBeam = Child("LightBeam", car.transform);
        Root("Garage").AddComponent<GarageManager>().carLODs = new[] { car };

        GameObject level = Prefab("Level");
        var tile = Part<RoadTile>(level.transform, "Tile");
        // Places the tile's end 500 units along z.
        tile.endPoint = Child("EndPoint", tile.transform, new Vector3(0, 0, 500)).transform;
        level.AddComponent<RoadTileLoader>().nextTile = tile;
        GameObject fuelCan = Prefab("FuelCan");
        fuelCan.tag = "FuelCan";

        Transform hud = Root("HUD").transform;
        var manager = Root("GamePlay").AddComponent<GamePlayManager>();
        // NIGHT_RAIN counts as night in CarVisuals.setupVisuals, so the car's lights are switched
        // on.
        manager.environment = GamePlayManager.EnvironmentSitation.NIGHT_RAIN;
        // The spawn height of 0.8 matches the traffic car's y, so both cars sit at the same
        // height.
        manager.playerSpawnPoint = Child("SpawnPoint", manager.transform, new Vector3(0, 0.8f, 0)).transform;
        manager.glassTexture = Part<UITexture>(hud, "Glass");
        manager.bloodTexture = Part<UITexture>(hud, "Blood");
        // Both overlays start invisible; Screen reports their alpha.
        manager.glassTexture.alpha = manager.bloodTexture.alpha = 0;
        manager.LevelToLoad = level;
        manager.FuelBonusPrefab = fuelCan;

        var scores = Part<GameScoresView>(hud, "Scores");
        scores.scoresLabel = Part<UILabel>(hud, "Points");
        scores.distanceLabel = Part<UILabel>(hud, "Distance");
        scores.fuelSlider = Part<UISlider>(hud, "Fuel");
        scores.healthSlider = Part<UISlider>(hud, "Health");

        var combo = Part<ComboVisual>(hud, "Combo");
        combo.slider = Part<UISlider>(combo.transform, "ComboBar");
        combo.label = Part<UILabel>(combo.transform, "ComboLabel");
        // The bar drains from 1 at 0.5 a second: a combo lasts two seconds.
        combo.speed = 0.5f;

        var popups = Part<guiEffectsManager>(hud, "Popups");
        popups.NearMissLabels = Popups(popups.transform, "NearMiss");
        popups.CoinsLabels = Popups(popups.transform, "Coins");

        var revive = Root("Revive").AddComponent<ReviveManager>();
        // The panels rest at y 0, 1 and 2 when shown, so their reported positions tell them apart.
        revive.reviveFreeGO = Panel("ReviveVideo", revive.transform, 0);
        revive.reviveGoldGO = Panel("ReviveGold", revive.transform, 1);
        revive.finishGO = Panel("FinishButton", revive.transform, 2);
        // The cost label sits under the gold panel, where Screen finds it through
        // GetComponentInChildren<ReviveCost>.
        Part<ReviveCost>(revive.reviveGoldGO.transform, "Cost").costLabel = Part<UILabel>(revive.reviveGoldGO.transform, "CostLabel");
        // The panels start inactive inside the active Revive root and stay off until something
        // activates them.
        foreach (Showable panel in new[] { revive.reviveFreeGO, revive.reviveGoldGO, revive.finishGO }) panel.gameObject.SetActive(false);

        // The traffic car waits 100 units to the side until Pass moves it next to the player.
        GameObject trafficCar = Root("TrafficCar", new Vector3(100, 0.8f, 0));
        traffic = trafficCar.AddComponent<MobCar>();
        var detector = trafficCar.AddComponent<NearMissDetector>();
        detector.mob = traffic;
        detector.me_collider = trafficCar.AddComponent<ME.MECollider>();
        detector.me_collider.size = new Vector3(1, 1, 2);

        wetRoad = Root("WetRoad").AddComponent<WetRoadManaget>();
        // Wetness rises from 0 to 1 over the first 3 units of the curve's time and falls back to 0
        // at 6.
        wetRoad.wetCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(3, 1), new Keyframe(6, 0));
        // mats[0], the road, is the material whose _WetPower Program reports.
        wetRoad.mats = new[] { new Material { name = "Road" }, new Material { name = "Sidewalk" } };
        wetRoad.fxCamera = Part<ReflectionFx>(wetRoad.transform, "ReflectionCamera");

        sensitivity = Root("Sensitivity").AddComponent<SensitivityOptions>();
        sensitivity.slider = Part<UISlider>(sensitivity.transform, "SensitivitySlider");

        testShow = Root("Menu").AddComponent<TestShow>();
        testShow.showables = new[] { Panel("Shop", testShow.transform, 0) };
        testShow.hidables = new[] { Panel("Garage", testShow.transform, 1) };
        // BuyPanel is the only menu panel that starts shown.
        Part<BuyButton>(testShow.transform, "BuyButton").root = Panel("BuyPanel", testShow.transform, 2, true);

        scrollView = Root("ScrollView").AddComponent<ScrollViewLoader>();
        scrollView.content = Child("Content", scrollView.transform).transform;
        scrollView.items = new Transform[3];
        // The three items sit 10 units apart along x, at 0, 10 and 20.
        for (int i = 0; i < 3; i++) scrollView.items[i] = Child("Item" + i, scrollView.content, new Vector3(10 * i, 0, 0)).transform;
        nextButton = Part<SwitchButtons>(scrollView.transform, "Next");
        // The next button moves forward; the previous one keeps forward at its default.
        nextButton.forward = true;
        previousButton = Part<SwitchButtons>(scrollView.transform, "Previous");
        nextButton.scrollViewLoader = previousButton.scrollViewLoader = scrollView;

        sendButton = Root("SendButton").AddComponent<ParseSendUserDatas>();
        effectButton = Root("EffectButton").AddComponent<VFXButtonClick>();
        effectButton.effect = Part<ParticleSystem>(effectButton.transform, "Sparks");

        GameObject finish = Prefab("FinishGameWindow");
        finish.AddComponent<Window>();
        finish.AddComponent<UIPanel>();
        var stats = finish.AddComponent<GameFinishScrollDelegate>();
        stats.pointsLabel = Part<UILabel>(finish.transform, "Points");
        stats.goldLabel = Part<UILabel>(finish.transform, "Gold");
        GameObject row = Prefab("Row");
        // A row template that the stats delegate copies for each list row.
        stats.prefab = row.AddComponent<ScrollItemPropertyView>();
        stats.prefab.captionLabel = Part<UILabel>(row.transform, "Caption");
        stats.prefab.valueLabel = Part<UILabel>(row.transform, "Value");
        stats.prefab.moneyLabel = Part<UILabel>(row.transform, "Money");
        var list = finish.AddComponent<DynamicScrollView>();
        list.viewDelegate = stats;
        list.content = Child("Content", finish.transform).transform;
        var doubleButton = Part<DoublePointsFinishGame>(finish.transform, "DoubleButton");
        doubleButton.finishScrollDelegate = stats;
        doubleButton.scrollView = list;
        // This key is the path Windows.Show builds for WindowType.FinishGameWindow.
        Resources.assets["Windows/FinishGameWindow"] = finish;

        GameObject levelUp = Prefab("LevelUpWindow");
        levelUp.AddComponent<Window>();
        Resources.assets["Windows/LevelUpWindow"] = levelUp;
    }
}
