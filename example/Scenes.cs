// The engine's part that its editor would hold: the scenes and prefabs of the game, built in code,
// with every script of src/ placed where its job runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The buttons of the scene now loaded, each calling the method its scene would.</summary>
    public static Dictionary<string, Action> Buttons = new Dictionary<string, Action>();
    public static InputField RoomField;
    public static Dictionary<string, Material> Materials = new Dictionary<string, Material>();
    /// <summary>The spawn points that the NetworkManager is given, team A's then team B's.</summary>
    static GameObject[] spawns;

    /// <summary>Starts the game afresh: registers the scenes and prefabs and loads the main menu.</summary>
    public static void Start()
    {
        Host.Reset();
        PhotonNetwork.Reset();
        Materials.Clear();
        Prefabs();
        Host.Scene("MainMenu", MainMenu);
        Host.Scene("Resized_Scene_Sample_03_05_16", Arena);
        Host.Scene("Alnevan_scene", Arena);
        Host.Scene("GameOverScene", GameOver);
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        // One frame loads the menu, the next starts its scripts.
        Host.Run(0.04f);
    }

    /// <summary>Another player joins the room and spawns the next team's craft, as that player's own client would.</summary>
    public static GameObject Join()
    {
        var player = PhotonNetwork.JoinOther(PhotonNetwork.room.name);
        if (player == null) return null;
        int team = (PhotonNetwork.playerList.Length - 1) % 2;
        var spawn = spawns[team].transform;
        return PhotonNetwork.Spawn(player, team == 0 ? "Player_A" : "Player_B", spawn.position, spawn.rotation);
    }

    static T Set<T>(T target, string field, object value)
    {
        Host.Set(target, field, value);
        return target;
    }

    static T Off<T>(T script) where T : Behaviour
    {
        script.enabled = false;
        return script;
    }

    static Material Mat(string name, float r, float g, float b, float a = 1)
        => Materials[name] = new Material { name = name, color = new Color(r, g, b, a) };

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject Make(string name, Vector3 position, float scale = 1, string tag = "Untagged", Transform parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        g.transform.localScale = Vector3.one * scale;
        g.transform.SetParent(parent);
        return g;
    }

    static void Look(GameObject g, Material material) => g.AddComponent<MeshRenderer>().material = material;

    static SphereCollider Sphere(GameObject g, bool trigger = false, float radius = 0.5f)
    {
        var c = g.AddComponent<SphereCollider>();
        c.isTrigger = trigger;
        c.radius = radius;
        return c;
    }

    static Rigidbody Body(GameObject g, bool kinematic = false)
    {
        var b = g.AddComponent<Rigidbody>();
        b.isKinematic = kinematic;
        return b;
    }

    static GameObject Planet(string name, Vector3 position, float scale)
    {
        var g = Make(name, position, scale, "Planet");
        Sphere(g);
        Body(g, true);
        Look(g, Mat(name, 0.4f, 0.6f, 0.3f));
        return g;
    }

    static void Prefabs()
    {
        var indicator = Host.Prefab("Indicator", g => Look(g, Mat("Indicator", 1, 1, 1)));
        indicator.GetComponent<MeshRenderer>().enabled = false;
        var normal = Host.Prefab("Normal_Bullet", g =>
        {
            g.tag = "NormalBullet";
            Body(g);
            Sphere(g, radius: 0.1f);
            Look(g, Mat("Normal_Bullet", 1, 0.5f, 0));
            g.AddComponent<Bullet_Death>();
        });
        var effect = Host.Prefab("Bullet_Explosion_Effect", g =>
        {
            g.AddComponent<PhotonView>();
            g.AddComponent<ParticleSystem>().duration = 0.8f;
            Look(g, Mat("Bullet_Explosion_Effect", 1, 0.8f, 0.2f));
            g.AddComponent<Bullet_Explosion_ParticleEffect_Death>();
        });
        var explosive = Host.Prefab("Explosion_Bullet", g =>
        {
            g.tag = "NormalBullet";
            g.AddComponent<PhotonView>();
            Body(g);
            Sphere(g, radius: 0.3f);
            Look(g, Mat("Explosion_Bullet", 1, 0.2f, 0));
            g.AddComponent<Bullet_Explosion>().explosion = effect;
            g.AddComponent<ForceReceiver>();
        });
        Host.Prefab("Player_Explosion", g =>
        {
            g.AddComponent<PhotonView>();
            g.AddComponent<ParticleSystem>().duration = 1;
            Look(g, Mat("Player_Explosion", 1, 0.4f, 0));
            g.AddComponent<ParticleSystemDestroyer>();
        });
        Host.Prefab("LittleKillerBall", g =>
        {
            g.AddComponent<PhotonView>();
            Body(g, true);
            Sphere(g, radius: 1);
            Look(g, Mat("LittleKillerBall", 1, 0, 0));
            g.AddComponent<Killer_Ball_Movement>();
            g.AddComponent<Kill_on_Contact>();
        });
        var line = Host.Prefab("TractorBeamLine", g =>
        {
            g.AddComponent<PhotonView>();
            Look(g, Mat("TractorBeamLine", 0.3f, 0.8f, 1, 0.5f));
            g.GetComponent<MeshRenderer>().enabled = false;
            Set(g.AddComponent<ChangingLengthOfTractorBeam>(), "mat", Materials["TractorBeamLine"]);
        });
        var own = Mat("Own_Craft", 0.2f, 1, 0.4f);
        foreach (var team in new[] { "A", "B" })
            Host.Prefab("Player_" + team, g =>
            {
                g.tag = "Player";
                g.AddComponent<PhotonView>();
                Body(g);
                Sphere(g);
                Look(g, team == "A" ? Mat("Craft_A", 0, 0.5f, 1) : Mat("Craft_B", 1, 0.3f, 0.8f));
                g.AddComponent<AudioSource>();
                var eye = Make("Camera", Vector3.zero, 1, "MainCamera", g.transform);
                Off(eye.AddComponent<Camera>());
                Off(eye.AddComponent<AudioListener>());
                Set(g.AddComponent<NetworkPlayer>(), "myCamera", eye.GetComponent<Camera>());
                g.AddComponent<P_Stats>();
                Set(g.AddComponent<Player_Respawn>(), "Team", team);
                Set(g.AddComponent<Player_Collision_Audio>(), "collisionSound", Clip("Impact"));
                Set(Off(g.AddComponent<P_Controller>()), "mat", own);
                Off(g.AddComponent<P_Propulsion>());
                Off(g.AddComponent<P_Docking>());
                var weapon = Off(g.AddComponent<Weapon_Bullet>());
                weapon.Normal_Bullet_Template = normal;
                weapon.Explosion_Bullet_Template = explosive;
                weapon.shootingSound = Clip("Shot");
                var beam = Off(g.AddComponent<TractorBeam>());
                beam.line = line;
                beam.tractAbleTags.AddRange(new[] { "Player", "NormalBullet", "Planet" });
                beam.beamSound = Clip("Beam");
                Off(g.AddComponent<Spawn_LittleKillerBalls>());
                var dock = Make("DockingTrigger", Vector3.zero, 8, parent: g.transform);
                Sphere(dock, true);
                Set(dock.AddComponent<P_Docking_Trigger>(), "dockAbleTags", new List<string> { "Planet", "Arena" });
                var range = Make("IndicatorTrigger", Vector3.zero, 130, parent: g.transform);
                Sphere(range, true);
                var indicators = range.AddComponent<Player_Indicators>();
                indicators.indicator_template = indicator;
                Set(indicators, "IndicatorTag", "Player");
                Set(indicators, "IndicatorColor", new Color(1, 1, 0, 1));
            });
    }

    static Text Label(string name, string text, bool shown = true)
    {
        var t = Make(name, Vector3.zero).AddComponent<Text>();
        t.text = text;
        t.enabled = shown;
        return t;
    }

    static void MainMenu()
    {
        Buttons = new Dictionary<string, Action>();
        Make("Main Camera", new Vector3(0, 0, -10), tag: "MainCamera").AddComponent<Camera>();
        var field = Make("RoomName", Vector3.zero);
        RoomField = field.AddComponent<InputField>();
        var gui = field.AddComponent<MainMenuGui>();
        gui.mainInputField = RoomField;
        Set(field.AddComponent<RoomNameUpdater>(), "roomInput", RoomField);
        var swapper = Make("Play", Vector3.zero).AddComponent<SceneSwapper>();
        Buttons["Join"] = gui.ClickJoin;
        Buttons["Play"] = swapper.SwapScene;
        Buttons["Exit"] = gui.ClickExit;

        // The deprecated one-piece controller flies the menu's craft.
        var craft = Make("Legacy_Craft", new Vector3(0, -3, 0));
        Body(craft);
        Sphere(craft);
        Look(craft, Mat("Legacy_Craft", 0.8f, 0.8f, 0.8f));
        craft.AddComponent<Player_Controller>();
        craft.AddComponent<Player_DisplayFuel>();
        var magnet = Make("Magnet", craft.transform.position, 8, parent: craft.transform);
        Sphere(magnet, true);
        Set(magnet.AddComponent<Player_Docking_Gravity>(), "dockAbleTags", new List<string> { "Planet" });
        Planet("Menu_Planet", new Vector3(5, -3, 0), 4);
    }

    static void Arena()
    {
        Set(Make("Main Camera", new Vector3(0, 40, -60), tag: "MainCamera").AddComponent<Camera>().gameObject.AddComponent<GlowingShader>(), "mat", Mat("Glow", 1, 1, 1));
        var arena = Make("Arena", Vector3.zero, 100, "Arena");
        Sphere(arena, true);
        Body(arena, true);
        Look(arena, Mat("Arena", 1, 1, 1, 0.3f));
        arena.AddComponent<Arena_Point_Recolor>();

        Make("SpawnPoint_A2", new Vector3(-30, -10, -10), tag: "SpawnPoint_A");
        var spawnA = Make("SpawnPoint_A1", new Vector3(0, 10, -30), tag: "SpawnPoint_A");
        var spawnB = Make("SpawnPoint_B1", new Vector3(0, 10, 30), tag: "SpawnPoint_B");
        Make("SpawnPoint_B2", new Vector3(30, -10, 10), tag: "SpawnPoint_B");
        spawnB.transform.rotation = Quaternion.Euler(0, 180, 0);
        spawns = new[] { spawnA, spawnB };
        Planet("Planet_1", new Vector3(5, 10, -30), 4);
        Set(Planet("Planet_2", new Vector3(-34.5f, -11.5f, -11.5f), 4).AddComponent<ShowCollision>(), "mat", Materials["Planet_2"]);
        Planet("Planet_3", new Vector3(-5, 10, 30), 4);
        var deadzone = Make("Deadzone", new Vector3(0, -45, 0), 6, "Deadzone");
        Sphere(deadzone);
        Body(deadzone, true);
        Look(deadzone, Mat("Deadzone", 0.1f, 0.1f, 0.1f));

        var hologram = Make("Hologram", new Vector3(0, 20, 0));
        hologram.transform.localScale = new Vector3(1, 4, 1);
        Look(hologram, Mat("Hologram", 0.3f, 1, 1, 0.6f));
        Set(hologram.AddComponent<HologrammShader>(), "mat", Materials["Hologram"]);
        Set(hologram.AddComponent<ChangingLength>(), "mat", Materials["Hologram"]);
        var marker = Make("Marker", new Vector3(0, 25, 0));
        Look(marker, Mat("Marker", 1, 1, 1));
        marker.AddComponent<BillBoard>();

        var controller = Make("GameController", Vector3.zero, tag: "GameController");
        var gui = controller.AddComponent<InGame_GUI>();
        Set(gui, "TextPointA", Label("ScoreA", "00"));
        Set(gui, "TextPointB", Label("ScoreB", "00"));
        controller.AddComponent<GameManager>();
        controller.AddComponent<Cursorlock>();
        Make("GameValues", Vector3.zero).AddComponent<Save_GameValues>();

        var network = Make("NetworkManager", Vector3.zero).AddComponent<NetworkManager>();
        Set(network, "playerPreFab_A", Host.Prefabs["Player_A"]);
        Set(network, "playerPreFab_B", Host.Prefabs["Player_B"]);
        Set(network, "Spawnpoint_A", spawnA);
        Set(network, "Spawnpoint_B", spawnB);
        var session = Make("GameSession", Vector3.zero);
        session.AddComponent<PhotonView>();
        session.AddComponent<GameSession>();
    }

    static void GameOver()
    {
        Buttons = new Dictionary<string, Action>();
        Make("Main Camera", new Vector3(0, 0, -10), tag: "MainCamera").AddComponent<Camera>();
        var winner = Make("Winner", Vector3.zero).AddComponent<SetWinner>();
        Set(winner, "TeamA", Label("TeamA", "Team A"));
        Set(winner, "TeamB", Label("TeamB", "Team B"));
        Set(winner, "Draw", Label("Draw", "", false));
        Look(Make("Display_A", new Vector3(-3, 0, 0), tag: "Player"), Mat("Display_A", 0, 0.5f, 1));
        Look(Make("Display_B", new Vector3(3, 0, 0), tag: "Player"), Mat("Display_B", 1, 0.3f, 0.8f));
        var exit = Make("Menu", Vector3.zero).AddComponent<Exit_Game>();
        Buttons["MainMenu"] = exit.ClickMainMenu;
        Buttons["Rematch"] = exit.ClickJoin;
        Buttons["Exit"] = exit.ClickExit;
    }
}
