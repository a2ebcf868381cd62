// The start: the host's part that Unity plays on a phone. It builds the menu and range scenes in code,
// reads one command a line, runs the frames that the command needs and prints what the game shows:
// the Debug.Log lines, then a status line.
using System;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Only one of Menu and Manager is set after a scene load: LoadMenu clears Manager, LoadRange
    /// clears Menu, and Status picks its line by whether Manager is set.
    /// </summary>
    public static mainmenu Menu;
    public static WeaponManager Manager;

    /// <summary>
    /// The quitting check comes before each read, so the command that quits still prints its status
    /// line and then the loop stops.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine("commands: menu, click NAME, back, gun N, touch 1|0, reload, ammo N, weapon I, play, frames N");
        string line;
        while (!Application.quitting && (line = Console.ReadLine()) != null)
            Console.WriteLine(Command(line));
    }

    /// <summary>Carries out one typed command and returns the status line.</summary>
    public static string Command(string line)
    {
        // Splitting into at most two parts keeps the rest of the line whole, so a name after click
        // may contain spaces.
        string[] words = line.Trim().Split(' ', 2);
        // A missing or non-numeric argument gives 0: gun alone selects gun 0, and frames abc runs
        // no frame.
        int number = words.Length > 1 && int.TryParse(words[1], out int value) ? value : 0;
        // Every command except frames N advances exactly one frame; Input is cleared at the end of
        // each frame, so a click or key reaches only the first one.
        int frames = 1;
        switch (words[0])
        {
            case "menu": LoadMenu(); break;
            case "click":
                GameObject target = GameObject.Find(words.Length > 1 ? words[1] : "");
                // An unknown name clicks (0,0). For exit at (0,2), with the menu camera at
                // (0,0,-10), size 5 and 480 pixels high, one pixel is 10/480 world units, so the
                // click lands at (400, 336).
                Input.Release(target ? Camera.main.WorldToScreenPoint(target.transform.position) : Vector3.zero);
                break;
            case "back": Input.Press(KeyCode.Escape); break;
            case "gun":
                // The choice is stored before LoadRange rebuilds the scene.
                PlayerPrefs.SetInt("selectgun", number);
                LoadRange();
                break;
            case "touch": PlayerPrefs.SetInt("touch", number); break;
            // This command and the ones up to play need the range scene: after menu, Manager is
            // null and no prop exists.
            case "reload": Manager.weapons[Manager.activeWeapon].weaponScript.ForcedReload(); break;
            case "ammo": Manager.AddAmmoToWeapon(number); break;
            case "weapon": Manager.ChangeWeapon(number); break;
            case "play": GameObject.Find("prop").GetComponent<anim>().play(); break;
            case "frames": frames = number; break;
            // An unknown command returns at once and runs no frame.
            default: return "unknown command: " + line;
        }
        for (int i = 0; i < frames; i++)
            Engine.Frame();
        return Status();
    }

    public static string Status()
    {
        // In the menu scene, panel.y follows the exit panel's height and sound names the last
        // one-shot; with no scene loaded, Menu is null and these print empty and -.
        if (!Manager)
            return $"level={Application.loadedLevelName} panel.y={Menu?.exitDialog.transform.position.y:0.###} sound={Menu?.audio.oneShots.LastOrDefault()?.name ?? "-"} quit={Application.quitting}";
        WeaponClass weapon = Manager.weapons[Manager.activeWeapon];
        WeaponsBasicUI ui = Manager.gameObject.GetComponent<WeaponsBasicUI>();
        // Sound and animation come from the weapon's own object; the launcher has neither, so it
        // shows sound=- and fireanim=False.
        AudioSource sound = weapon.weaponScript.audio;
        Animation animation = weapon.weaponScript.animation;
        // Destroying the crate removes it from the object list, so Find gives null and the line
        // shows gone.
        MaterialGeneric crate = GameObject.Find("crate")?.GetComponent<MaterialGeneric>();
        Transform flash = GameObject.Find("flash").transform;
        GameObject trace = GameObject.Find("trace");
        return $"weapon={weapon.caption} ammo={ui.primaryAmmoText.text} secondary={ui.secondaryAmmoText.text} status={weapon.weaponScript.weaponStatus}"
            + $" sound={(sound && sound.isPlaying ? sound.clip.name : "-")} fireanim={animation && animation.IsPlaying(animation.clip.name)}"
            + $" crate={(crate ? crate.health.ToString() : "gone")} shells={Count("shell(Clone)")} missiles={Count("missile(Clone)")}"
            + $" flash={flash.localScale.x:0.##} roll={flash.localEulerAngles.z:0.#} trace={trace.GetComponent<LineRenderer>().GetPosition(1).z} {(trace.activeSelf ? "on" : "off")}";
    }

    /// <summary>
    /// Instantiate names copies name(Clone), so this counts spawned shells and missiles, never the
    /// inactive templates.
    /// </summary>
    static int Count(string name) => Engine.objects.Count(o => o.name == name);

    static GameObject NewObject(string name, float x, float y, float z, bool active = true)
    {
        var created = new GameObject(name);
        created.transform.position = new Vector3(x, y, z);
        created.SetActive(active);
        return created;
    }

    static GameObject Button(string name, float x, float y)
    {
        GameObject button = NewObject(name, x, y, 0f);
        // The Collider makes the button a unit box around its position (default localScale), which
        // a ray from the camera can hit.
        button.AddComponent<Collider>();
        return button;
    }

    /// <summary>The main menu scene: camera, buttons, the quit panel with its buttons, and mainmenu.</summary>
    public static void LoadMenu()
    {
        // Reset discards every object, component and waiting coroutine of the previous scene and
        // rewinds time to 0.
        Engine.Reset();
        Application.LoadLevel("MainMenu");
        Manager = null;
        NewObject("camera", 0f, 0f, -10f).AddComponent<Camera>();
        GameObject menuObject = new GameObject("mainmenu");
        menuObject.AddComponent<AudioSource>();
        // AddComponent runs Awake and OnEnable at once, before the fields below are set; Start
        // runs on the first frame, when they are all in place.
        Menu = menuObject.AddComponent<mainmenu>();
        Menu.adio = new AudioClip { name = "click", length = 0.2f };
        Menu.playButton = Button("play", 0f, 4f);
        Menu.moreappsButton = Button("moreapps", -4f, 4f);
        Menu.feedbackButton = Button("feedback", 4f, 4f);
        Menu.exitbutton = Button("exit", 0f, 2f);
        Menu.exitDialog = NewObject("exitpanel", 0f, -1.867946f, 0f);
        Menu.exitDialogYesButton = Button("yes", -2f, -3.5f);
        Menu.exitDialogNoButton = Button("no", 2f, -3.5f);
    }

    /// <summary>The range scene: the player's weapons, a crate before a wall, and the effects.</summary>
    public static void LoadRange()
    {
        Engine.Reset();
        Application.LoadLevel("Range");
        Menu = null;
        GameObject player = new GameObject("player");
        Manager = player.AddComponent<WeaponManager>();
        WeaponsBasicUI ui = player.AddComponent<WeaponsBasicUI>();
        ui.primaryAmmoText = new GameObject("primaryammo").AddComponent<GUIText>();
        ui.secondaryAmmoText = new GameObject("secondaryammo").AddComponent<GUIText>();
        NewObject("camera", 0f, 0f, -10f).AddComponent<Camera>();

        // The arguments after the type are fire rate, rounds per holder, spare holders and damage.
        WeaponGeneric pistol = Weapon("pistol", WeaponType.projective, 0.5f, 12, 3, 1f);
        pistolanimation pistolAnimation = pistol.gameObject.AddComponent<pistolanimation>();
        pistolAnimation.fireAnimation = Animated(pistol.gameObject, "pistolfire").clip;
        pistolAnimation.mag = Animated(NewObject("mag", 0f, 0f, 0f), "magout").gameObject;
        pistolAnimation.slider = Animated(NewObject("slider", 0f, 0f, 0f), "slide").gameObject;
        MuffGenerator muffs = pistol.gameObject.AddComponent<MuffGenerator>();
        muffs.muff = NewObject("shell", 0f, 0f, 0f, false);
        muffs.muff.AddComponent<Rigidbody>();
        muffs.muffSpeed = 2f;
        muffs.muffRotation = new Vector3(0f, 90f, 0f);

        WeaponGeneric mac11 = Weapon("mac11", WeaponType.projective, 0.1f, 30, 2, 1f);
        mac11animation mac11Animation = mac11.gameObject.AddComponent<mac11animation>();
        // clips keeps the order of the names, so index 0 is the fire clip and index 1 the reload
        // clip.
        Animation mac11Clips = Animated(mac11.gameObject, "mac11fire", "mac11reload");
        mac11Animation.fireAnimation = mac11Clips.clips[0];
        mac11Animation.reloadAnimation = mac11Clips.clips[1];

        // One round per holder: with AmmoHolder.decAmmo, firing it while holders remain reloads at
        // once, so 1 round and 4 holders become 1 round, 3 holders and inReload set.
        WeaponGeneric launcher = Weapon("launcher", WeaponType.missile, 1f, 1, 4, 5f);
        launcher.missileSpeed = 20f;
        GameObject missile = NewObject("missile", 0f, 0f, 0f, false);
        launcher.missile = missile.AddComponent<Rigidbody>();
        missile.AddComponent<Missile>();

        // Mac11's secondary and the Launcher entry are the same WeaponGeneric, so they share one
        // AmmoHolder.
        Manager.weapons = new[]
        {
            new WeaponClass { caption = "Pistol", weaponScript = pistol },
            new WeaponClass { caption = "Mac11", weaponScript = mac11, secondaryWeaponScript = launcher },
            new WeaponClass { caption = "Launcher", weaponScript = launcher },
        };

        // The crate has 3 health, so three applyDamage calls at the pistol's damage 1 destroy it.
        // A hit on the face toward the camera has normal (0,0,-1), so each hit adds the damage to
        // its z velocity and the engine moves it toward the wall.
        GameObject crate = NewObject("crate", 0f, 0f, 5f);
        crate.AddComponent<Collider>();
        crate.AddComponent<Rigidbody>();
        MaterialGeneric crateMaterial = crate.AddComponent<MaterialGeneric>();
        crateMaterial.type = MaterialType.reactive_destructable;
        crateMaterial.health = 3f;
        GameObject wall = NewObject("wall", 0f, 0f, 10f);
        // The wall is a 10×10×1 box, so shots that miss the crate hit it; its inactive decal
        // template is copied and activated at each hit point, since Weapon sets createDecals.
        wall.transform.localScale = new Vector3(10f, 10f, 1f);
        wall.AddComponent<Collider>();
        wall.AddComponent<MaterialGeneric>().decal = NewObject("decal", 0f, 0f, 0f, false);

        NewObject("flash", 0f, 0f, -8f).AddComponent<MuzzleFX>();
        GameObject trace = NewObject("trace", 0f, 0f, -8f);
        trace.AddComponent<LineRenderer>();
        TraceFX traceFX = trace.AddComponent<TraceFX>();
        traceFX.maxZ = 10f;
        traceFX.speed = 2f;
        Animated(NewObject("prop", 3f, 0f, 0f), "spin").gameObject.AddComponent<anim>();
    }

    static WeaponGeneric Weapon(string name, WeaponType type, float fireRate, int rounds, int holders, float damage)
    {
        WeaponGeneric weapon = NewObject(name, 0.5f, -0.5f, -9f).AddComponent<WeaponGeneric>();
        weapon.type = type;
        weapon.fireRate = fireRate;
        weapon.ReloadTime = 1f;
        weapon.damage = damage;
        weapon.createDecals = true;
        weapon.ammo = new AmmoHolder { maxInHolder = rounds, currentAmmoInHolder = rounds, currentHoldersNum = holders };
        // Only projective weapons get an AudioSource and sounds.
        if (type == WeaponType.projective)
        {
            weapon.gameObject.AddComponent<AudioSource>();
            WeaponSounds sounds = weapon.gameObject.AddComponent<WeaponSounds>();
            sounds.idleSound = new AudioClip { name = "idle", length = 2f };
            // A clip's length fixes how long isPlaying stays true after Play: 0.3 s for fire is 18
            // frames at 1/60 s.
            sounds.fireSound = new AudioClip { name = "fire", length = 0.3f };
            sounds.reloadSound = new AudioClip { name = "reload", length = 1f };
        }
        return weapon;
    }

    /// <summary>Adds an Animation whose default clip is the first of the named ones.</summary>
    static Animation Animated(GameObject target, params string[] clipNames)
    {
        Animation animation = target.AddComponent<Animation>();
        animation.clips = clipNames.Select(n => new AnimationClip { name = n, length = 0.3f }).ToArray();
        // clipNames must hold at least one name; the first becomes the clip that Play() with no
        // argument starts.
        animation.clip = animation.clips[0];
        return animation;
    }
}
