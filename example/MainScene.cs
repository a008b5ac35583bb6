using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// MainScene, built in code as Unity's scene file would hold it: the camera, the EventSystem, one
/// object for each of the game's components with their references wired, the rockets and planets,
/// and the UI under "Canvas". Sprites, particles and other visual leaves are blank placeholders.
/// </summary>
internal static class MainScene
{
    private const int RocketCount = 11;
    private const int PlanetCount = 4;

    public static void Build(Host host)
    {
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 8f;
        host.EventSystem = Obj("EventSystem");

        // MainObject comes first: its Awake sets the first run's defaults that the others read.
        Add<MainObject>("MainObject");
        Add<UpdateManager>("UpdateManager");
        Add<ControlManager>("ControlManager");
        var sound = Add<SoundController>("SoundController");
        Set(sound, "Source", Obj("Sounds", sound.transform).AddComponent<AudioSource>());
        sound.SteamSoundSource = Obj("SteamSound", sound.transform).AddComponent<AudioSource>();
        sound.SteamSoundSource.clip = new AudioClip(nameof(Sounds.SteamSound));
        Set(sound, "Clips", Enum.GetNames(typeof(Sounds)).Select(n => new AudioClip(n)).ToArray());
        Add<AdRewardController>("AdRewardController");
        Add<InAppMagager>("InAppMagager");
        Add<SettingManager>("SettingManager");
        Add<BotsNick>("BotsNick");

        BuildWorld();
        var canvas = Obj("Canvas").transform;
        var menu = Group("Menu", canvas);
        var counts = BuildHud(canvas, menu);
        BuildUpgrades(host, menu);
        BuildResults(host, canvas, counts);
        BuildOffline(host, canvas);
        BuildSettings(host, canvas, menu);
        BuildSkinWindows(host, canvas, menu);

        var wipe = Add<WipeController>("WipeController");
        var wipeWindow = Obj("WipeWindow", canvas, false);
        Label("WipeTitle", wipeWindow.transform, "Wipe.Title");
        Set(wipe, "WindowWipe", wipeWindow);
        host.AddButton("wipe", Obj("WipeConfirm", wipeWindow.transform), wipe.Wipe);
        host.AddButton("close-wipe", Obj("WipeClose", wipeWindow.transform), () => wipe.ShowWindowWipe(false));

        var noConnection = Add<NoConnectionController>("NoConnection");
        var notice = Obj("NoConnectionWindow", canvas, false);
        Label("NoConnectionText", notice.transform, "NoConnection.Title");
        Set(noConnection, "Window", notice);

        var promo = Obj("CrossPromo", canvas);
        Fill(promo.AddComponent<CrossPromoController>());
        Fill(Add<StarTextController>("StarText", menu));
        Fill(Add<LeftButtonAlpha>("LeftButtons", menu));
    }

    /// <summary>The rockets, planets, background and scenery of the flight, in world units.</summary>
    private static void BuildWorld()
    {
        var skins = Add<SkinsController>("SkinsController");
        var rockets = Obj("Rockets");
        for (int i = 0; i < RocketCount; i++)
        {
            var rocket = Obj("Rocket " + i, rockets.transform);
            rocket.tag = "Rocket";
            var box = rocket.AddComponent<SkinBox>();
            box.RigidbodyRocket = rocket.AddComponent<Rigidbody2D>();
            box.RigidbodyRocket.gravityScale = 0f;
            rocket.AddComponent<BoxCollider2D>().size = new Vector2(1f, 3f);
            box.HeightTracker = Obj("HeightTracker", rocket.transform).transform;
            box.FireRocket = Label("Flame", rocket.transform, null, "flame").gameObject;
            box.FireRocket.SetActive(false);
            box.Parachute = Label("Parachute", rocket.transform, null, "parachute").gameObject;
            box.Parachute.SetActive(false);
            box.BoomFireParticle = Label("Explosion", rocket.transform, null, "boom").gameObject.AddComponent<ParticleSystem>();
            box.BoomFireParticle.gameObject.SetActive(false);
        }
        Set(skins, "SkinBox", rockets);
        var planets = Obj("Planets").transform;
        Set(skins, "SkinListPlanet", Enumerable.Range(0, PlanetCount).Select(i => Obj("Planet " + i, planets)).ToArray());

        var cameraManager = Add<CameraManager>("CameraManager");
        Set(cameraManager, "BackColorGradients", Enumerable.Range(0, PlanetCount).Select(i => new BackGradients
        {
            ColorGradientUp = Gradient(new Color(0.2f * i, 0.5f, 1f - 0.2f * i), new Color(0f, 0f, 0.1f)),
            ColorGradientDown = Gradient(new Color(1f, 0.8f - 0.2f * i, 0.5f), new Color(0f, 0f, 0f)),
        }).ToArray());
        Set(cameraManager, "ColorGradientMaterial", new Material { name = "Background" });

        Add<ParallaxController>("ParallaxController");
        var clouds = Obj("Clouds").AddComponent<ParallaxLayer>();
        clouds.yRatio = 0.5f;
        var planetBackground = Obj("PlanetBackground");
        var layer = planetBackground.AddComponent<ParallaxLayer>();
        layer.yRatio = 0.9f;
        layer.Enable = false;
        var background = planetBackground.AddComponent<PlanetBackgroundController>();
        Set(background, "Layer", layer);
        var planetImage = Obj("PlanetImage", planetBackground.transform);
        var visible = planetImage.AddComponent<PlanetVisible>();
        Set(visible, "Controller", background);
        Set(visible, "ImagePlanet", planetImage.AddComponent<SpriteRenderer>());
        Set(visible, "Planets", Enumerable.Range(0, PlanetCount).Select(i => new Sprite("Planet " + i)).ToArray());

        var skyA = Scenery<SkyScript>("Sky A", 25f);
        var skyB = Scenery<SkyScript>("Sky B", 45f);
        Set(skyA, "OtherSky", skyB);
        Set(skyB, "OtherSky", skyA);
        var starA = Scenery<StarScript>("Star A", 60f);
        var starB = Scenery<StarScript>("Star B", 100f);
        Set(starA, "OtherStar", starB);
        Set(starB, "OtherStar", starA);
        Set(starA, "Sprite", starA.gameObject.AddComponent<SpriteRenderer>());
        Set(starB, "Sprite", starB.gameObject.AddComponent<SpriteRenderer>());

        var rivals = Add<BotsRecord>("Rivals");
        var rival = new GameObject("Rival");
        // Below the launch pad, so that a row that gets no height does not sit on the rocket.
        rival.transform.localPosition = new Vector3(0f, -50f);
        rival.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        var line = Fill(rival.AddComponent<BotLine>());
        Set(line, "SpritesFon", new[] { Obj("Fon 0", rival.transform).AddComponent<Image>(), Obj("Fon 1", rival.transform).AddComponent<Image>() });
        ((GameObject)Get(line, "BoxFierworks")).SetActive(false);
        Set(rivals, "BotsPrefab", Engine.MakeAsset(rival));
        Set(rivals, "Flags", Enumerable.Range(0, 3).Select(i => new Sprite("Flag " + i)).ToArray());

        var record = Fill(Add<RecordController>("Record"));
        Set(record, "FireWork", Enumerable.Range(0, 3).Select(i => Obj("Firework " + i, record.transform, false)).ToArray());

        var steam = Add<SteamController>("Steam");
        Set(steam, "SteamParticle", Obj("SteamParticle", steam.transform, false).AddComponent<ParticleSystem>());
        Set(steam, "SteamColor", new Gradient());
        Fill(Add<FallFon>("FallFon"));
        Fill(Add<HeightIndicatorController>("HeightIndicator"));
        Add<SnapToEdgeCamera>("EdgeDecor");
        var jump = Add<JumpSelectionCheck>("JumpSelection");
        Set(jump, "Trajectory", Obj("Trajectory", jump.transform).AddComponent<JumpTrajectory>());
        Add<RandomizeDecor>("Decor");
    }

    /// <summary>The money and height, and the flight's bars.</summary>
    private static UICounts BuildHud(Transform canvas, Transform menu)
    {
        var bars = Group("FlightBars", canvas);
        var throttle = Add<AccelBarControlle>("AccelBar", bars);
        throttle.Bar = Obj("Throttle", bars).AddComponent<Slider>();
        var rocketBars = Add<RocketBarController>("RocketBars", bars);
        rocketBars.BarTemp = Obj("Heat", bars).AddComponent<Slider>();
        rocketBars.BarFuel = Obj("Fuel", bars).AddComponent<Slider>();
        rocketBars.BarFuel.maxValue = 100f;
        var cool = Add<AcelleratorManager>("Accelerator", bars);
        var warning = Label("OverheatWarning", bars, "Flight.Overheat").gameObject;
        warning.SetActive(false);
        Set(cool, "CoolWarning", warning);

        var counts = Add<UICounts>("UICounts");
        Set(counts, "_heightRocketText", Label("Height", canvas));
        Set(counts, "_totalScoreText", Label("Money", canvas));
        counts.StartMenu = menu.GetComponent<CanvasGroup>();
        counts.BarIndicator = bars.GetComponent<CanvasGroup>();
        Label("HoldToLaunch", menu, "Menu.HoldToLaunch");
        return counts;
    }

    private static readonly (string button, string name, string fon, string free, ListUpgrade type, Action<UpgradeManager> press)[] Panels =
    {
        ("speed", "Speed", "Speed", "Speed", ListUpgrade.Speed, u => u.UpgradeSpeedOn()),
        ("fuel", "Fuel", "Fiel", "Fuel", ListUpgrade.Fuel, u => u.UpgradeFuelOn()),
        ("earn", "Earnings", "Earnings", "Earn", ListUpgrade.Earn, u => u.UpgradeEarningsOn()),
        ("offline", "Mining", "Mining", "Offline", ListUpgrade.Offline, u => u.UpgradeMiningOn()),
    };

    /// <summary>The four upgrade panels, each with its title, level, price, free box and arrow.</summary>
    private static void BuildUpgrades(Host host, Transform menu)
    {
        var upgrades = Add<UpgradeManager>("Upgrades", menu);
        var free = Add<FreeUpgradeController>("FreeUpgrades", menu);
        Set(upgrades, "_offColorTitle", new Color(0.5f, 0.5f, 0.5f));
        Set(upgrades, "OffFonSprite", new Sprite("PanelOff"));
        var keys = new[] { "Upgrades.Speed", "Upgrades.Fuel", "Upgrades.Earnings", "Upgrades.Offline" };
        for (int i = 0; i < Panels.Length; i++)
        {
            var p = Panels[i];
            var panel = Obj(p.name + "Panel", upgrades.transform);
            var title = Label("Level" + p.name + "Title", panel.transform, keys[i]);
            title.color = new Color(1f, 0.8f - 0.2f * i, 0.2f * i);
            title.gameObject.AddComponent<Outline>();
            Set(upgrades, "Level" + p.name + "Title", title);
            Set(upgrades, "Level" + p.name, Label("Level" + p.name, panel.transform));
            var price = Obj("BoxPrice" + p.free, panel.transform);
            Set(free, "BoxPrice" + p.free, price);
            Set(upgrades, "CountUpgrade" + p.name, Label("CountUpgrade" + p.name, price.transform));
            var freeBox = Obj("BoxFree" + p.free, panel.transform, false);
            Label("Free" + p.free, freeBox.transform, "Upgrades.Free");
            Set(free, "BoxFree" + p.free, freeBox);
            Set(free, "OffImage" + p.free, Label("OffImage" + p.free, panel.transform, null, "no video").gameObject);
            Get<GameObject>(free, "OffImage" + p.free).SetActive(false);
            Set(upgrades, p.fon + "FonSprite", new Sprite(p.name + "PanelOn"));
            Set(upgrades, p.name + "FonImage", panel.AddComponent<Image>());
            var arrow = Label(p.name + "Arrow", panel.transform, null, "↑");
            var learn = arrow.gameObject.AddComponent<LearnUpgradeController>();
            Set(learn, "Type", p.type);
            Set(learn, "ToAlpha", arrow.gameObject.AddComponent<CanvasGroup>());
            host.AddButton(p.button, panel, () => p.press(upgrades));
        }
    }

    /// <summary>The results window with its collect and double buttons.</summary>
    private static void BuildResults(Host host, Transform canvas, UICounts counts)
    {
        var window = Obj("ResultsWindow", canvas);
        var final = window.AddComponent<FinalWindow>();
        final.ToAlpha = window.AddComponent<CanvasGroup>();
        var panel = Obj("ResultsPanel", window.transform).transform;
        Set(final, "AnimateWindow", panel);
        Set(final, "TextTitle", Label("ResultsTitle", panel, "ResultsScreen.Title"));
        Set(final, "Score", Label("Payout", panel));
        Set(counts, "RecordText", Label("NewBest", panel));
        var collect = Label("Collect", panel, "ResultsScreen.Collect").gameObject;
        collect.AddComponent<PlaySoundWindow>();
        host.AddButton("collect", collect, () => final.Restart());
        var twice = Label("Double", panel, "ResultsScreen.Double").gameObject;
        twice.AddComponent<PlaySoundWindow>();
        Set(twice.AddComponent<AdButtonController>(), "Window", TypeWindow.FinalWindow);
        host.AddButton("double", twice, final.DoubleScore);
    }

    /// <summary>The offline income window with its collect and double buttons.</summary>
    private static void BuildOffline(Host host, Transform canvas)
    {
        var offline = Add<OfflineWindow>("OfflineIncome", canvas);
        var window = Obj("OfflineWindow", offline.transform);
        Set(offline, "Window", window);
        Set(offline, "ToAlpha", window.AddComponent<CanvasGroup>());
        var panel = Obj("OfflinePanel", window.transform).transform;
        Set(offline, "AnimateWindow", panel);
        Label("OfflineTitle", panel, "OfflineScreen.Title");
        Set(offline, "Score", Label("OfflinePayout", panel));
        var collect = Label("OfflineCollect", panel, "ResultsScreen.Collect").gameObject;
        collect.AddComponent<PlaySoundWindow>();
        host.AddButton("offline-collect", collect, () => offline.Collect());
        var twice = Label("OfflineDouble", panel, "ResultsScreen.Double").gameObject;
        twice.AddComponent<PlaySoundWindow>();
        Set(twice.AddComponent<AdButtonController>(), "Window", TypeWindow.OfflineWindow);
        host.AddButton("offline-double", twice, offline.DoubleIncome);
    }

    private static void BuildSettings(Host host, Transform canvas, Transform menu)
    {
        var window = Obj("SettingsWindow", canvas);
        var fade = window.AddComponent<CanvasGroup>();
        fade.alpha = 0f;
        var settings = window.AddComponent<SettingWindowController>();
        Set(settings, "FadeWindow", fade);
        var panel = Obj("SettingsPanel", window.transform).transform;
        Set(settings, "AnimateWindow", panel);
        Label("SettingsTitle", panel, "Settings.Title");
        var soundCheck = Obj("SoundCheck", panel).AddComponent<Image>();
        var hapticCheck = Obj("HapticCheck", panel).AddComponent<Image>();
        Set(settings, "SoundCheck", soundCheck);
        Set(settings, "HapticCheck", hapticCheck);
        Set(settings, "CheckSoundTexture", new[] { new Sprite("SoundOff"), new Sprite("SoundOn") });
        Set(settings, "CheckHapticTexture", new[] { new Sprite("HapticOff"), new Sprite("HapticOn") });

        var open = Obj("SettingsButton", menu);
        open.AddComponent<PlaySoundWindow>();
        host.AddButton("settings", open, () => SettingManager.Single.OpenSettingWindow());
        host.AddButton("close-settings", Obj("CloseSettings", panel), () => settings.CloseWindow());
        host.AddButton("sound", soundCheck.gameObject, () => settings.ChangeSoundSetting());
        host.AddButton("haptic", hapticCheck.gameObject, () => settings.ChangeHapticSetting());
        host.AddButton("restore", Obj("Restore", panel), settings.RestoreInApp);
        host.AddButton("privacy", Obj("Privacy", panel), settings.OpenPP);
        host.AddButton("publisher", Obj("Publisher", panel), settings.OpenEllavio);
        host.AddButton("mail", Obj("Mail", panel), settings.OpenMail);
    }

    /// <summary>
    /// The rocket and planet windows: a list that slides in from the left, its entries (active at
    /// load, so that each entry's Awake counts the open ones) and the menu button that opens it.
    /// </summary>
    private static void BuildSkinWindows(Host host, Transform canvas, Transform menu)
    {
        var rocketList = SkinWindow(host, canvas, menu, "Rocket", "Skins.Rockets");
        for (int i = 0; i < RocketCount; i++)
        {
            var entry = Entry<SkinOpen>(rocketList, "Rocket " + i);
            Set(entry, "WipeNumberOpen", i >= 8 ? i - 7 : 0);
            Set(entry, "Scroll", rocketList.GetComponent<ScrollRect>());
            host.AddButton("rocket " + i, entry.gameObject, entry.SelectSkin);
        }
        var planetList = SkinWindow(host, canvas, menu, "Planet", "Skins.Planets");
        for (int i = 0; i < PlanetCount; i++)
        {
            var entry = Entry<SkinPlanet>(planetList, "Planet " + i);
            Set(entry, "CheckGO", Obj("Check", entry.transform, false));
            host.AddButton("planet " + i, entry.gameObject, entry.SelectSkin);
        }
    }

    private static Transform SkinWindow(Host host, Transform canvas, Transform menu, string saveName, string titleKey)
    {
        var root = Obj(saveName + "Window", canvas);
        var window = Obj(saveName + "List", root.transform);
        window.transform.localPosition = new Vector3(-550f, 0f);
        var group = window.AddComponent<CanvasGroup>();
        group.interactable = false;
        Label(saveName + "sTitle", window.transform, titleKey);
        var list = Obj(saveName + "Entries", window.transform);
        list.AddComponent<ScrollRect>();

        var opener = Obj(saveName + "sButton", menu).AddComponent<SkinWindowOpen>();
        Set(opener, "SkinWindow", window.transform);
        Set(opener, "GroupSkinWindow", group);
        var indicator = Obj("New" + saveName + "s", opener.transform);
        Set(opener, "NewIndicator", indicator);
        Set(opener, "TextIndicator", Label("New" + saveName + "sCount", indicator.transform));
        Set(opener, "SaveName", saveName);
        string name = saveName.ToLowerInvariant() + "s";
        host.AddButton(name, opener.gameObject, opener.OpenSkin);
        host.AddButton("close-" + name, Obj("Close" + saveName + "s", window.transform), opener.CloseSkin);
        return list.transform;
    }

    private static T Entry<T>(Transform list, string name) where T : MonoBehaviour
    {
        var entry = Add<T>(name, list);
        Set(entry, "SelectedRamka", Label(name + " selected", entry.transform, null, "selected").gameObject);
        Get<GameObject>(entry, "SelectedRamka").SetActive(false);
        var closeBox = Obj(name + " locked", entry.transform);
        Set(entry, "CloseBox", closeBox);
        Set(entry, "TextHeight", Label(name + " unlock height", closeBox.transform));
        Set(entry, "RocketIcon", Obj(name + " icon", entry.transform).AddComponent<Image>());
        Set(entry, "RocketOnSprite", new Sprite(name + " open"));
        Set(entry, "NewLabels", Label(name + " new", entry.transform, null, "new").gameObject);
        Get<GameObject>(entry, "NewLabels").SetActive(false);
        Set(entry, "LockGO", Label(name + " lock", entry.transform, null, "closed").gameObject);
        Get<GameObject>(entry, "LockGO").SetActive(false);
        return entry;
    }

    private static T Scenery<T>(string name, float height) where T : MonoBehaviour
    {
        var script = Add<T>(name);
        script.transform.localPosition = new Vector3(0f, height);
        script.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        return script;
    }

    private static Gradient Gradient(Color from, Color to) => new Gradient
    {
        colorKeys = new[] { new GradientColorKey(from, 0f), new GradientColorKey(to, 1f) }
    };

    private static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    private static Transform Group(string name, Transform parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<CanvasGroup>();
        return go.transform;
    }

    private static T Add<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    /// <summary>A text; with a key, TextLocal fills it from the localisation table.</summary>
    private static Text Label(string name, Transform parent, string key = null, string text = "")
    {
        var go = Obj(name, parent);
        var label = go.AddComponent<Text>();
        label.text = text;
        if (key != null) Set(go.AddComponent<TextLocal>(), "KeyString", key);
        return label;
    }

    private static FieldInfo Field(object target, string name)
    {
        for (var t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    private static void Set(object target, string name, object value) => Field(target, name).SetValue(target, value);
    private static object Get(object target, string name) => Field(target, name).GetValue(target);
    private static T Get<T>(object target, string name) => (T)Get(target, name);

    /// <summary>Fills a component's empty serialized fields of engine types with blank placeholders, each on a child named after its field.</summary>
    private static T Fill<T>(T component) where T : Component
    {
        for (var t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                if (!f.IsDefined(typeof(SerializeField)) || f.GetValue(component) != null) continue;
                Type type = f.FieldType;
                object value = type == typeof(Sprite) ? new Sprite(f.Name)
                    : type == typeof(Gradient) ? new Gradient()
                    : type == typeof(GameObject) ? Obj(f.Name, component.transform)
                    : type == typeof(Transform) ? Obj(f.Name, component.transform).transform
                    : typeof(Component).IsAssignableFrom(type) ? Obj(f.Name, component.transform).AddComponent(type)
                    : null;
                if (value != null) f.SetValue(component, value);
            }
        return component;
    }
}
