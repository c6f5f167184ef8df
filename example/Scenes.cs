/*
 * Builds each scene of the game from code when Build is given its name: one builder per scene
 * creates GameObjects through the small helpers here, adds the game's scripts to them and assigns
 * the scripts' public fields. Every object goes into the scene as soon as it is constructed and is
 * parented with a local offset, so a child's position is relative to its parent. Objects that are
 * spawned later (monsters, barrels, bullets and effects) are built the same way and then taken out
 * of the scene with Host.MakePrefab. MakePrefab returns the same object, so components added after
 * that call still land on the prefab. Panels that start hidden are deactivated at the end of their
 * builder; in Play that comes after GameObject.Find, which sees only active objects.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's five scenes in code, as the engine would load them: only the objects that the
/// scripts look up or are wired to, named and tagged as the scripts name them, each component's
/// public fields wired. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Level numbers that get a button in sclevel: 1, 2 and 3, then Enumerable.Range(10, 20), which
    /// gives 10 through 29, so 23 numbers in all. Each number n needs a script type named Lv plus n
    /// in the same assembly as Lv1, because Level() looks the type up by that name.
    /// </summary>
    public static readonly int[] Levels = new[] { 1, 2, 3 }.Concat(Enumerable.Range(10, 20)).ToArray();

    public static void Build(string name)
    {
        Console.WriteLine("scene " + name);
        switch (name)
        {
            case "scmain": MainMenu(); break;
            case "sclevel": Level(); break;
            case "scupgrade": Shop(); break;
            case "scplay": Play(false); break;
            case "scplayhard": Play(true); break;
            // An unknown name only prints a line, and nothing is built.
            default: Console.WriteLine("no scene named " + name); break;
        }
    }

    /// <summary>
    /// Creates the object, which the GameObject constructor puts into the scene, tags it and hangs
    /// it under parent, or at the root when parent is null. SetParent runs with worldPositionStays
    /// false, so at is a local offset. For example, a Target at (-5, 0, 0) under Shop at (0, 2, 5),
    /// which has no rotation, sits at (-5, 2, 5) in the world.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, Vector3 at = default, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = at;
        return go;
    }

    /// <summary>
    /// A Text on a new child object of parent; the scripts get these objects as their label and
    /// counter fields.
    /// </summary>
    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// An Image whose fillAmount starts at fill: 0 for the countbars and 1, a full bar, for the HP
    /// bars.
    /// </summary>
    static Image Bar(string name, GameObject parent, float fill = 0f)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        image.fillAmount = fill;
        return image;
    }

    /// <summary>A menu button whose tap sends message to target (to itself when target is null).</summary>
    static GameObject Button(string name, GameObject parent, string message, GameObject target = null)
    {
        GameObject button = Obj(name, parent);
        EventTrigger click = button.AddComponent<EventTrigger>();
        // With no target, the message goes to the button itself, which is where Level() then adds
        // the script that handles it.
        click.target = target ?? button;
        click.message = message;
        return button;
    }

    /// <summary>A gaze target: an object with a collider that the head's ray can meet.</summary>
    static GameObject Target(string name, GameObject parent, Vector3 at, string tag, float radius = 0.5f)
    {
        GameObject go = Obj(name, parent, at, tag);
        // The radius is 0.5 unless one is given; the WALL in Play uses 1.
        go.AddComponent<SphereCollider>().radius = radius;
        return go;
    }

    /// <summary>
    /// A named placeholder clip with no sound data.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip(name);

    static void MainMenu()
    {
        GameObject menu = Obj("Menu"), canvas1 = Obj("canvas1"), canvas2 = Obj("canvas2"), grid = Obj("canvaslv");
        // lvup holds the three panels. Start, Upgrade, Back and LevelBack send their messages to
        // the Menu object that carries lvup, while Easy and Hard send theirs to the grid, which
        // carries HardEasy.
        lvup main = menu.AddComponent<lvup>();
        (main.canvas1, main.canvas2, main.canvaslv) = (canvas1, canvas2, grid);
        Button("Start", canvas1, "OnClickLevelStartBtn", menu);
        Button("Upgrade", canvas1, "OnClickUpgradeBtn", menu);
        Button("Back", canvas2, "OnClickBackBtn", menu);
        Button("LevelBack", grid, "OnClickLevelEhbackBtn", menu);
        grid.AddComponent<HardEasy>();
        Button("Easy", grid, "OnClickLevelEasyBtn", grid);
        Button("Hard", grid, "OnClickLevelHardBtn", grid);
        // Hiding the grid also hides its Easy, Hard and LevelBack buttons, since an object counts
        // as active in the hierarchy only while all its parents are active.
        grid.SetActive(false);
    }

    static void Level()
    {
        // The three panels are named as in the main menu. canvas1 holds one button per level,
        // canvas2 holds the Upgrade and Backsc buttons, and canvaslv holds the Easy, Hard and Back
        // buttons and is hidden at the end.
        GameObject grid = Obj("canvas1"), other = Obj("canvas2"), mode = Obj("canvaslv");
        foreach (int n in Levels)
        {
            // Each level button messages itself; for example, Lv12 sends OnClickLevelStartBtn12,
            // and its bar is a child of the button named "Lv12 bar".
            GameObject button = Button("Lv" + n, grid, "OnClickLevelStartBtn" + n);
            // dynamic lets one loop set the same four fields on whichever LvN script was added.
            // The field names are bound at run time, so a script that lacks one of them throws
            // when its assignment runs.
            dynamic level = button.AddComponent(typeof(Lv1).Assembly.GetType("Lv" + n));
            level.canvas1 = grid;
            level.canvas2 = other;
            level.canvaslv = mode;
            level.countbar = Bar("Lv" + n + " bar", button);
        }
        // Unlike the level buttons, these scripts get countbars that hang on the panel rather than
        // on the button.
        Button("Easy", mode, "OnClickLevelEasyBtn").AddComponent<Easy>().countbar = Bar("Easy bar", mode);
        Button("Hard", mode, "OnClickLevelHardBtn").AddComponent<Hard>().countbar = Bar("Hard bar", mode);
        Back back = Button("Back", mode, "OnClickLevelEhbackBtn").AddComponent<Back>();
        (back.canvas1, back.canvas2, back.canvaslv, back.countbar) = (grid, other, mode, Bar("Back bar", mode));
        Upgrade upgrade = Button("Upgrade", other, "OnClickUpgradeBtn").AddComponent<Upgrade>();
        (upgrade.countbar, upgrade.clip) = (Bar("Upgrade bar", other), Clip("upgrade"));
        Backsc home = Button("Backsc", other, "OnClickBackBtn").AddComponent<Backsc>();
        (home.countbar, home.clip) = (Bar("Backsc bar", other), Clip("back"));
        mode.SetActive(false);
    }

    static void Shop()
    {
        GameObject gaze = Obj("Gaze");
        // Euler(60, 0, 0) turns the forward axis (0, 0, 1) to about (0, -0.87, 0.5), tilting it 60
        // degrees downward. Upfire gets this object's own transform as firePos.
        gaze.transform.rotation = Quaternion.Euler(60, 0, 0);
        gaze.AddComponent<Upfire>().firePos = gaze.transform;
        // Shop sits at (0, 2, 5). Its purchase targets sit at x = -5, -3, -1, 1, 3 and 5 along it,
        // and each is tagged with its own name in capitals.
        GameObject shop = Obj("Shop", null, new Vector3(0, 2, 5));

        // Each upgrade script gets a level label, a cost label, a bar and two clips, buy and
        // refuse; FullHP takes its bar in a field named bar instead of countbar.
        Gunpower gun = Target("GUNPOWER", shop, new Vector3(-5, 0, 0), "GUNPOWER").AddComponent<Gunpower>();
        (gun.gunpower, gun.gunpowerspend, gun.countbar) = (Label("Gunpower LV", shop), Label("Gunpower cost", shop), Bar("Gunpower bar", shop));
        (gun.clip, gun.clipban) = (Clip("buy"), Clip("refuse"));
        bulb light = Target("BULB", shop, new Vector3(-3, 0, 0), "BULB").AddComponent<bulb>();
        (light.Electric, light.electricspend, light.countbar) = (Label("Bulb LV", shop), Label("Bulb cost", shop), Bar("Bulb bar", shop));
        (light.clip, light.clipban) = (Clip("buy"), Clip("refuse"));
        barrelpower barrel = Target("BARRELPOWER", shop, new Vector3(-1, 0, 0), "BARRELPOWER").AddComponent<barrelpower>();
        (barrel.Barrelpower, barrel.barrelpowerspend, barrel.countbar) = (Label("Barrel LV", shop), Label("Barrel cost", shop), Bar("Barrel bar", shop));
        (barrel.clip, barrel.clipban) = (Clip("buy"), Clip("refuse"));
        FullHP hp = Target("FULLHP", shop, new Vector3(1, 0, 0), "FULLHP").AddComponent<FullHP>();
        (hp.Fullhp, hp.fullhpspend, hp.bar) = (Label("FullHP LV", shop), Label("FullHP cost", shop), Bar("FullHP bar", shop));
        (hp.clip, hp.clipban) = (Clip("buy"), Clip("refuse"));
        barricate wall = Target("BARRICATE", shop, new Vector3(3, 0, 0), "BARRICATE").AddComponent<barricate>();
        (wall.Barrelpower, wall.barrelpowerspend, wall.countbar) = (Label("Barricade LV", shop), Label("Barricade cost", shop), Bar("Barricade bar", shop));
        (wall.clip, wall.clipban) = (Clip("buy"), Clip("refuse"));
        Target("BACKBTN", shop, new Vector3(5, 0, 0), "BACKBTN").AddComponent<back>().countbar = Bar("Back bar", shop);
        // PlayMng is a root object of its own, while its steel label is made under Shop.
        Obj("PlayMng").AddComponent<PlayMng>().txtSteel = Label("Steel", shop);
    }

    /// <summary>scplay, or scplayhard with monsters from behind too. The player stands at the
    /// origin; monsters come from 20 ahead (and 20 behind), barricades stand 5 away.</summary>
    static void Play(bool hard)
    {
        // menu, at (0, 2, 3), is the panel holding the resume, restart and back targets and the
        // win/lose label. It is hidden at the end of this method, but the pause target is a root
        // object and stays visible.
        GameObject hud = Obj("HUD"), manager = Obj("GameManager");
        GameObject menu = Obj("menu", null, new Vector3(0, 2, 3));
        GameObject resumeButton = Target("RESUMEBTN", menu, new Vector3(-1.5f, 0, 0), "RESUMEBTN");
        resume unpause = resumeButton.AddComponent<resume>();
        (unpause.menu, unpause.countbar) = (menu, Bar("RESUMEBTN bar", menu));
        GameObject restartButton = Target("RESTARTBTN", menu, new Vector3(0, 0, 0), "RESTARTBTN");
        // Casting one branch to MonoBehaviour gives the conditional a single type. dynamic then
        // sets menu and countbar on whichever restart script was added.
        dynamic restart = hard ? restartButton.AddComponent<RestartHard>() : (MonoBehaviour)restartButton.AddComponent<Restart>();
        (restart.menu, restart.countbar) = (menu, Bar("RESTARTBTN bar", menu));
        backbtn leave = Target("BACKBTN", menu, new Vector3(1.5f, 0, 0), "BACKBTN").AddComponent<backbtn>();
        (leave.menu, leave.countbar) = (menu, Bar("BACKBTN bar", menu));
        GameObject pauseButton = Target("PAUSEBTN", null, new Vector3(-3, 2, 3), "PAUSEBTN");
        PlayBtn pause = pauseButton.AddComponent<PlayBtn>();
        (pause.menu, pause.countbar) = (menu, Bar("PAUSEBTN bar", pauseButton));

        GameObject monster = Monster("monster", hard ? null : typeof(MonsterCtrl));
        // The barrel prefab gets a collider of radius 0.6, a mesh child, three textures and an
        // explosion prefab.
        GameObject barrel = Obj("barrel", null, default, "BARREL");
        barrel.AddComponent<SphereCollider>().radius = 0.6f;
        Obj("barrel mesh", barrel).AddComponent<MeshRenderer>();
        BarrelCtrl barrelCtrl = barrel.AddComponent<BarrelCtrl>();
        barrelCtrl.textures = new[] { new Texture("rust"), new Texture("red"), new Texture("blue") };
        // MakePrefab hands back the same object, so the Lifetime added on the next line still ends
        // up on the explosion prefab. The bullet and spark prefabs below rely on the same thing.
        barrelCtrl.ExpEffect = Host.MakePrefab(Obj("explosion"));
        barrelCtrl.ExpEffect.AddComponent<Lifetime>();
        Host.MakePrefab(barrel);

        dynamic game = hard ? manager.AddComponent<GameMgrhard0>() : (MonoBehaviour)manager.AddComponent<GameMgr>();
        (game.monsterPrefab, game.BarrelPrefab, game.resume, game.gameover, game.pause) = (monster, barrel, GameObject.Find("RESUMEBTN"), menu, pauseButton);
        game.winlose = Label("WINLOSE", menu);
        (game.plastice, game.glasse, game.toolkite, game.steeel) = (Label("Plastic", hud), Label("Glass", hud), Label("Toolkit", hud), Label("Steel", hud));
        (game.gunpowdere, game.foode, game.LV) = (Label("Gunpowder", hud), Label("Food", hud), Label("LV", hud));
        // SpawnPoint sits at z = 20 with children at x = -4, 0 and 4, which puts them at (-4, 0,
        // 20), (0, 0, 20) and (4, 0, 20). BrSpawnPoint sits at z = 12 with children at x = -3 and
        // 3.
        Points("SpawnPoint", 20f, -4f, 0f, 4f);
        Points("BrSpawnPoint", 12f, -3f, 3f);

        GameObject player = Obj("Player", null, default, "Player");
        SphereCollider body = player.AddComponent<SphereCollider>();
        (body.isTrigger, body.radius) = (true, 1.5f);
        PlayerCtrl playerCtrl = player.AddComponent<PlayerCtrl>();
        (playerCtrl.imgHpbar1, playerCtrl.imgHpbar2) = (Bar("HP bar", hud, 1f), Bar("HP bar 2", player, 1f));
        (playerCtrl.killtext, playerCtrl.canvase) = (Label("Kills", hud), Obj("canvase", player));

        GameObject gaze = Obj("Gaze", player);
        // Euler(-60, 0, 0) tilts the forward axis up to about (0, 0.87, 0.5). FireCtrl fires from
        // this transform, and its muzzle flash is a child of it.
        gaze.transform.localRotation = Quaternion.Euler(-60, 0, 0);
        gaze.AddComponent<AudioSource>();
        FireCtrl gun = gaze.AddComponent<FireCtrl>();
        (gun.firePos, gun.muzzleFlash, gun.fireSfx) = (gaze.transform, Obj("muzzleFlash", gaze).AddComponent<MeshRenderer>(), Clip("shot"));
        // The Rigidbody and BulletCtrl are added after MakePrefab, onto the same returned object,
        // so the bullet prefab carries them.
        gun.bullet = Host.MakePrefab(Obj("bullet"));
        gun.bullet.AddComponent<Rigidbody>();
        gun.bullet.AddComponent<BulletCtrl>();

        if (hard)
        {
            // Hard mode adds a second spawn row at z = -20, behind the player. It is run by a
            // GameMgrhard whose monster prefab uses MonsterCtrlhard.
            GameObject back = Points("SpawnPointback", -20f, -4f, 0f, 4f);
            GameMgrhard backs = back.AddComponent<GameMgrhard>();
            backs.monsterPrefab = Monster("monsterback", typeof(MonsterCtrlhard));
            // The hard barricade script gets two sets. The front set sits at z = 5, is tagged
            // BARRICATE and is named barricate0 to barricate2. The back set sits at z = -5, is
            // tagged BARRICATE0 and is named barricate00 to barricate02.
            barricateprehard sets = Obj("barricateprehard").AddComponent<barricateprehard>();
            (sets.barricate0, sets.barricate1, sets.barricate2) = Barricades(sets.gameObject, 5f, "BARRICATE", "", typeof(barricateCtrl), typeof(barricate1Ctrl), typeof(barricate2Ctrl));
            (sets.barricate00, sets.barricate01, sets.barricate02) = Barricades(sets.gameObject, -5f, "BARRICATE0", "0", typeof(barricate0Ctrl), typeof(barricate01Ctrl), typeof(barricate02Ctrl));
        }
        else
        {
            barricatepre set = Obj("barricatepre").AddComponent<barricatepre>();
            (set.barricate0, set.barricate1, set.barricate2) = Barricades(set.gameObject, 5f, "BARRICATE", "", typeof(barricateCtrl), typeof(barricate1Ctrl), typeof(barricate2Ctrl));
        }

        // The WALL target sits at (-10, 0, 5). Its WallCtrl gets a spark prefab, which then
        // receives a ParticleSystem.
        GameObject wall = Target("WALL", null, new Vector3(-10, 0, 5), "WALL", 1f);
        wall.AddComponent<WallCtrl>().sparkEffect = Host.MakePrefab(Obj("spark"));
        wall.GetComponent<WallCtrl>().sparkEffect.AddComponent<ParticleSystem>();
        GameObject bulbLight = Obj("bulb", null, new Vector3(0, 4, 5));
        bulbLight.AddComponent<Light>();
        bulbLight.AddComponent<bulbCtrl>();
        GameObject flash = Obj("spotlight", player);
        flash.AddComponent<Light>();
        flash.AddComponent<spotlightCtrl>();
        Obj("FPS", hud).AddComponent<FPS>();
        Obj("bgm").AddComponent<bgmsc>().clip = Clip("bgm");
        // menu is hidden last, after the Find above, and its three targets and the win/lose label
        // are hidden with it.
        menu.SetActive(false);
    }

    static GameObject Points(string name, float z, params float[] xs)
    {
        // Makes a root at (0, 0, z) with one child per x, named after the root and x (for example
        // "SpawnPoint -4"), and each child carries a MyGizmo. The root is returned so that hard
        // mode can add its manager to it.
        GameObject points = Obj(name, null, new Vector3(0, 0, z));
        foreach (float x in xs) Obj(name + " " + x, points, new Vector3(x, 0, 0)).AddComponent<MyGizmo>();
        return points;
    }

    /// <summary>A monster prefab: body collider, agent, animator, sound, a PUNCH collider that the
    /// attack swings, its HP bar and text, and blood prefabs.</summary>
    static GameObject Monster(string name, Type script)
    {
        // The monster is tagged BODY. Its PUNCH child, also tagged PUNCH, sits at the local offset
        // Game.PunchAway.
        GameObject monster = Obj(name, null, default, "BODY");
        monster.AddComponent<CapsuleCollider>();
        monster.AddComponent<NavMeshAgent>();
        monster.AddComponent<Animator>();
        monster.AddComponent<AudioSource>();
        Obj("PUNCH", monster, Game.PunchAway, "PUNCH").AddComponent<SphereCollider>();
        // A null script means MonsterCtrl. The fields below are set through dynamic, so every
        // script used here needs all of them.
        dynamic ctrl = monster.AddComponent(script ?? typeof(MonsterCtrl));
        (ctrl.hpbar, ctrl.hptext) = (Bar(name + " HP", monster, 1f), Label(name + " HP text", monster));
        (ctrl.bloodEffect, ctrl.bloodDecal) = (Host.MakePrefab(Obj("blood")), Host.MakePrefab(Obj("bloodDecal")));
        (ctrl.painSfx, ctrl.spawnSfx, ctrl.attackSfx, ctrl.dieSfx, ctrl.traceSfx) = (Clip("pain"), Clip("spawn"), Clip("attack"), Clip("die"), Clip("trace"));
        // Taking the monster out of the scene also takes out its PUNCH child, HP bar and HP text.
        // The blood prefabs were made as separate roots.
        return Host.MakePrefab(monster);
    }

    /// <summary>A barricade set: the level-0 placeholder and the 300 and 600 HP barricades, triggers
    /// on the layer the gun shoots through.</summary>
    static (GameObject, GameObject, GameObject) Barricades(GameObject parent, float z, string tag, string suffix, params Type[] scripts)
    {
        var set = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // All three objects sit at the same point, z along the parent's axis, and are named
            // barricate plus suffix plus index; with suffix "0" that gives barricate00,
            // barricate01 and barricate02.
            set[i] = Obj("barricate" + suffix + i, parent, new Vector3(0, 0, z), tag);
            set[i].layer = LayerMask.NameToLayer("barricate");
            dynamic ctrl = set[i].AddComponent(scripts[i]);
            // Index 0 gets only its script. Indices 1 and 2 also get a trigger sphere of radius
            // 1.5 and a full HP bar, which is wired to imgHpbar1.
            if (i == 0) continue;
            SphereCollider c = set[i].AddComponent<SphereCollider>();
            (c.isTrigger, c.radius) = (true, 1.5f);
            ctrl.imgHpbar1 = Bar(set[i].name + " HP", set[i], 1f);
        }
        return (set[0], set[1], set[2]);
    }
}
