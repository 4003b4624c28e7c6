/*
 * Builds each level's objects in code when Player.Load calls the builder that Program.Start
 * installs, after the old level's unkept root objects are gone. Every level, named or not, first
 * gets a new SDKManager object; a name other than the three listed gets only that. Positions are
 * world units seen by a camera at the origin with orthographic size 5, so on a 720-pixel-high
 * screen one unit is 72 pixels: the pause button at x -7 lands at 640 - 7 × 72 = 136 on a
 * 1280-wide screen.
 */
using UnityEngine;

/// <summary>
/// The scenes that the example runs, built in code: the objects that each script's fields name,
/// wired as Unity's inspector would, and an SDKManager as every scene of the game has. Buttons
/// have colliders and stand apart on screen; the dialogs start off screen at y -12.
/// </summary>
public static class Scenes
{
    public static void Build(string level)
    {
        // Built anew on every load, the SDKManager tests nonetheless expect only one such object
        // after a restart.
        new GameObject("SDKManager").AddComponent<SDKManager>();
        if (level == "run")
        {
            Run();
        }
        else if (level == "vehicles")
        {
            Vehicles();
        }
        else if (level == "loading")
        {
            Loading();
        }
    }

    static void Run()
    {
        GameObject menu = new GameObject("PauseMenu");
        // Added ahead of the script so that it already exists when AddComponent sends the script
        // Awake; the volume test reads this AudioSource.
        menu.AddComponent<AudioSource>();
        PauseMenuScript script = menu.AddComponent<PauseMenuScript>();
        script.HudCamera = MainCamera();
        script.batterylowIndicator = Make("batterylowIndicator", 0, 0, null);
        script.settingzz = Make("settingzz", 0, 0, null);
        script.pausebutton = Button("pause", -7, 0, null);
        // Held by no script field; the tag "cam" is what sets it apart from the other buttons.
        Button("cam", -5, 0, null).tag = "cam";
        script.pausedialog = Make("pausedialog", 0, 0, null);
        // Children of pausedialog take positions relative to it, and hiding the dialog hides them
        // too through activeInHierarchy.
        script.resumeButton = Button("resume-01", -1, 0, script.pausedialog);
        script.mainMenuButton = Button("menu-01", 1, 0, script.pausedialog);
        script.restartButton = Button("restart-01", 3, 0, script.pausedialog);
        script.adio = new AudioClip();
        script.score = Text("score", 6, 0, null);
        script.distance = Text("distance", 6, 0, null);
        script.speedometer = Text("speedometer", 6, 0, null);
    }

    static void Vehicles()
    {
        GameObject shop = new GameObject("VehicleSelection");
        shop.AddComponent<AudioSource>();
        VehicleSelection script = shop.AddComponent<VehicleSelection>();
        script.adio = new AudioClip();
        script.selectbuttonaudio = new AudioClip();
        script.audiounlockbuttonyes = new AudioClip();
        script.HudCamera = MainCamera();
        script.List = new GameObject[4];
        for (int i = 0; i < script.List.Length; i++)
        {
            script.List[i] = Make("vehicle" + (i + 1), 0, 0, null);
            // Only the first vehicle starts visible, as the browsing test expects.
            script.List[i].SetActive(i == 0);
        }
        script.leftButton = Button("left", -7, 0, null);
        script.rightButton = Button("right", 7, 0, null);
        script.backButton = Button("back", -5, 0, null);
        script.selectButton = Button("select", 5, 0, null);
        script.FreeCoin = Button("freecoin", 3, 0, null);
        script.totalEarningTxt = Text("total", -3, 0, null).gameObject;
        script.lockedImage = Make("locked", 0, 0, null);
        // Child of the lock image, so it shows and hides with it.
        Text("price", 0, 0, script.lockedImage);
        // At y -12 the dialog is below the ±5 units the camera sees (360 - 12 × 72 = -504 pixels),
        // so taps on its buttons report them off screen until it is moved up.
        script.cashDialog = Make("cash-dialog", 0, -12, null);
        script.cashDialogButton = Button("cash-ok", 0, 0, script.cashDialog);
        script.unlockDialog = Make("unlock-dialog", 0, -12, null);
        script.unlockDialogYesButton = Button("unlock-yes", -2, 0, script.unlockDialog);
        script.unlockDialogNoButton = Button("unlock-no", 2, 0, script.unlockDialog);
    }

    static void Loading()
    {
        ScreenFree script = new GameObject("ScreenFree").AddComponent<ScreenFree>();
        script.BG = Make("BG", 0, 0, null);
        script.load = Make("load", 0, 0, null);
    }

    static Camera MainCamera()
    {
        GameObject camera = Make("Main Camera", 0, 0, null);
        camera.tag = "MainCamera";
        // At z -10 the camera's rays start behind the buttons at z 0, which Physics.Raycast needs,
        // since it hits only boxes at a distance of 0 or more.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        return camera.AddComponent<Camera>();
    }

    static GameObject Make(string name, float x, float y, GameObject parent)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
        {
            // The parent is set before the position, so x and y are relative to the parent when
            // one is given.
            o.transform.parent = parent.transform;
        }
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static GameObject Button(string name, float x, float y, GameObject parent)
    {
        GameObject o = Make(name, x, y, parent);
        // The collider makes the object hittable by Physics.Raycast as a 1 × 1 box, the default
        // localScale.
        o.AddComponent<Collider>();
        return o;
    }

    static TextMesh Text(string name, float x, float y, GameObject parent)
    {
        return Make(name, x, y, parent).AddComponent<TextMesh>();
    }
}
