// The example host: does the Unity player's part for the game's scripts. It registers the prefabs,
// builds each scene as the editor would hold it, loads Splash, runs frames through the engine
// stand-in and turns the commands typed or piped in, one a line, into input. No game logic lives here.
using System;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Ads;
using Assets.Scripts.Utils;
using UnityEngine;

/// <summary>
/// The host entry point. Register must run before Main loads Splash, so that the prefab paths and
/// scene builders exist.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per frame for every command, so the host runs at 30 frames a second; wait converts
    /// its seconds into frames of this length.
    /// </summary>
    const float Step = 1f / 30;

    public static void Main()
    {
        // Registration comes first because Resources.Load looks in Player.prefabs before it looks
        // for any file.
        Register();
        Application.LoadLevel("Splash");
        Player.Frame(0);
        string line;
        // Reads one command a line until input ends or Player.Quitting is set. An empty line
        // becomes the command "" and prints UNKNOWN.
        while (!Player.Quitting && (line = Console.ReadLine()) != null)
        {
            // Splits at the first space only, so the argument keeps its inner spaces for drag and
            // message.
            Run(line.Trim().Split(' ', 2));
        }
    }

    public static void Register()
    {
        // Prefabs are registered under their Resources paths; Resources.Load returns them before
        // it looks for any file.
        Player.Prefab("Prefabs/LeadboltController").AddComponent<LeadboltAdController>();
        var audioSource = Player.Prefab("Prefabs/buttonAudioSource");
        audioSource.AddComponent<AudioSource>();
        // BaseMonoBehaviour.Init instantiates this prefab once and plays button sounds through its
        // AudioSource.
        audioSource.AddComponent<DestroyOnLoad>();

        // Each scene name maps to a builder that makes its objects; AdInitialize holds only one
        // object, at the origin.
        Player.Scene("Splash", Splash);
        Player.Scene("Start", Start);
        Player.Scene("AdInitialize", () => Make("adinit", 0, 0).AddComponent<AdInitializerController>());
        Player.Scene("Climb", Climb);
        Player.Scene("GameOver", GameOver);
    }

    static void Run(string[] command)
    {
        // Only click and flick read target. When it is null, those cases do not match and fall to
        // default, so "click nosuch" prints UNKNOWN click nosuch.
        var argument = command.Length > 1 ? command[1].Trim() : "";
        var target = GameObject.Find(argument);
        // wait, click, show and unknown commands return on their own; flick, key, drag and message
        // break out and get one more frame of Step below.
        switch (command[0])
        {
            case "wait":
                // The frame count is the seconds divided by Step, rounded: "wait 1" gives 30
                // frames and "wait 2.5" gives 75. A negative value or one under half a step gives
                // none. The number is parsed with the invariant culture, so a point is the decimal
                // mark, and the loop stops early if the game quits.
                for (int i = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Step); i > 0 && !Player.Quitting; i--)
                {
                    Player.Frame(Step);
                }
                return;
            case "click" when target != null:
                // A click sends mouse-down to the named object, runs one frame, then sends
                // mouse-up. No hit test is made, and no frame follows the up message.
                target.SendMessage("OnMouseDown");
                Player.Frame(Step);
                target.SendMessage("OnMouseUp");
                return;
            case "flick" when target != null:
                // Turns the object's world position into a screen point through the main camera
                // and feeds one touch in the Moved phase. With the camera at x, y 0, an object at
                // (1, 0.5) gives (1 × 100 + 568, 0.5 × 100 + 320) = (668, 370).
                Player.Touch(Camera.main.WorldToScreenPoint(target.transform.position), TouchPhase.Moved);
                break;
            case "key":
                // Key names match without case, so "key escape" gives KeyCode.Escape; a name
                // KeyCode lacks makes Enum.Parse throw.
                Player.Key(Enum.Parse<KeyCode>(argument, true));
                break;
            case "drag":
                // Expects numbers split by single spaces: "drag 568 320" gives the point (568,
                // 320, 0). Numbers past the second are ignored, and fewer than two throw.
                var point = argument.Split(' ').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
                Player.Hold(new Vector3(point[0], point[1]));
                break;
            case "message":
                var words = argument.Split(' ');
                // The first word names the object and the second the message. A missing object is
                // skipped, while a missing second word throws.
                GameObject.Find(words[0])?.SendMessage(words[1]);
                break;
            case "show":
                // Prints the loaded level, then one OBJECT line for each object Player.Live
                // returns, then the GUI labels gathered in Player.Labels.
                Console.WriteLine("SHOW " + Application.loadedLevelName);
                foreach (var o in Player.Live())
                {
                    var p = o.transform.position;
                    var renderer = o.GetComponent<SpriteRenderer>();
                    var animator = o.GetComponent<Animator>();
                    // Arguments 3, 5 and 6 may be null and print as empty. renderer prints - when
                    // the object has none. scale is only the x of the local scale, shown before
                    // sprite though it is argument 7.
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "OBJECT {0} ({1:0.00}, {2:0.00}) scale={7:0.00} sprite={3} renderer={4} anim={5}/{6}",
                        o.name, p.x, p.y, renderer?.sprite?.name, renderer == null ? "-" : renderer.enabled ? "on" : "off",
                        animator?.runtimeAnimatorController?.name, animator?.state, o.transform.localScale.x));
                }
                Player.Labels.ForEach(l => Console.WriteLine("LABEL " + l));
                return;
            default:
                Console.WriteLine("UNKNOWN " + string.Join(" ", command));
                return;
        }
        Player.Frame(Step);
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        // The tag defaults to Untagged; MakeCamera passes MainCamera, the tag Camera.main searches
        // for.
        var o = new GameObject(name) { tag = tag };
        // The parent is set first, so x and y are taken relative to it; z is 0 because the Vector3
        // constructor defaults it.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    static Sprite Art(string name)
    {
        // A sprite here is only a name: nothing is loaded from Resources, and this name is what
        // show prints after sprite=.
        return new Sprite { name = name };
    }

    static SpriteRenderer Show(GameObject o, string sprite)
    {
        // The renderer starts enabled and is returned, so callers can switch it off to start
        // hidden, as the flick arrows, the control arrows and the badge do.
        var renderer = o.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    // 100 pixels a world unit on the 1136x640 screen.
    static Transform MakeCamera()
    {
        var camera = Make("Main Camera", 0, 0, null, "MainCamera");
        // z -3 puts the camera in front of the objects at z 0 and the backgrounds at z 1.
        camera.transform.localPosition = new Vector3(0, 0, -3);
        // Camera turns this into 640 / (2 × 3.2) = 100 pixels per unit, so the view spans 11.36 by
        // 6.4 units, from -5.68 to 5.68 in x and -3.2 to 3.2 in y around the camera.
        camera.AddComponent<Camera>().orthographicSize = 3.2f;
        return camera.transform;
    }

    static GameObject MenuButton(string name, float x, float y, Transform parent = null)
    {
        var button = Make(name, x, y, parent);
        Show(button, name);
        // The default 1 by 1 unit box, which Physics2D.Raycast finds from a point inside it; the
        // click command sends its messages without it.
        button.AddComponent<BoxCollider2D>();
        button.AddComponent<SpriteButtonController>();
        return button;
    }

    static void Toggle<T>(string name, float x, float y) where T : Assets.Scripts.Models.BaseToggleButtonController, new()
    {
        // The button keeps the sprite named after itself; the checked and unchecked sprites are
        // only set on the controller, as name_checked and name_unchecked.
        var toggle = MenuButton(name, x, y).AddComponent<T>();
        toggle.checkedSprite = Art(name + "_checked");
        toggle.uncheckedSprite = Art(name + "_unchecked");
    }

    // Each background is 5 units high; the lower one leaves the view after a rise of 2 units.
    static Transform Background(string name, float y, bool follow)
    {
        var background = Make(name, 0, y);
        // Sets the position again with z 1, farther from the camera at z -3 than the objects at z
        // 0.
        background.transform.localPosition = new Vector3(0, y, 1);
        // The x scale of 11.36 equals the view width that MakeCamera gives.
        background.transform.localScale = new Vector3(11.36f, 5, 1);
        Show(background, name);
        if (follow)
        {
            // Only Climb passes follow; each background then gets height 5, the same as the
            // distance between their centres.
            background.AddComponent<BackgroundFollow>().height = 5;
        }
        return background.transform;
    }

    static void Splash()
    {
        MakeCamera();
        var logo = Make("logo", 0, 0);
        Show(logo, "logo");
        logo.AddComponent<SplashScreenController>();
        logo.AddComponent<Drag>();
    }

    static void Start()
    {
        Make("start", 0, 0).AddComponent<StartController>();
        MakeCamera();
        // The play button sits above a row of five buttons 2 units apart along y -2, from x -4 to
        // 4.
        MenuButton("play", 0, 0.5f).AddComponent<PlayButtonController>();
        Toggle<MuteButtonController>("mute", -4, -2);
        Toggle<TutorialButtonController>("tutorial", -2, -2);
        MenuButton("rate", 0, -2).AddComponent<RateButtonController>();
        MenuButton("leaderboard", 2, -2).AddComponent<LeaderboardButtonController>();
        MenuButton("achievements", 4, -2).AddComponent<AchievementsButtonController>();
    }

    static void Climb()
    {
        // The climber starts at y -2 with the Player tag; LimbHeight is made at the same height
        // further down.
        var climber = Make("climber_base", 0, -2, null, "Player");
        var climberController = climber.AddComponent<ClimberController>();
        climber.AddComponent<Rigidbody2D>().isKinematic = true;
        climber.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1);
        Show(climber, "climber");
        // The flick is read before anything moves in the frame.
        Make("raydetector", 0, 0).AddComponent<RayDetector>();
        // The two limb sets sit 0.3 units either side of the climber, as its children.
        Limbs("LeftLimbs", -0.3f, climber.transform);
        Limbs("RightLimbs", 0.3f, climber.transform);

        var camera = MakeCamera();
        // The score icon, the tutorial objects and the climbing controls made below are all
        // children of this camera.
        var follow = camera.gameObject.AddComponent<CameraFollow>();
        follow.target = climber.transform;
        follow.lockRotation = true;
        follow.height = 2;
        camera.gameObject.AddComponent<HiResScreenShots>();
        // The centres are 5 units apart and each tile is 5 high, so the tiles cover -6.2 to -1.2
        // and -1.2 to 3.8 and meet at y -1.2. The same array goes to Parallaxing.
        var backgrounds = new[] { Background("bg", -3.7f, true), Background("bg1", 1.3f, true) };
        Make("parallax", 0, 0).AddComponent<Parallaxing>().backgrounds = backgrounds;
        Make("LimbHeight", 0, -2);
        // Placed relative to the camera, near the top-left corner of its view of ±5.68 by ±3.2.
        Show(Make("score_icon", -4.8f, 2.7f, camera), "score_icon");
        // The crows start at x -7 and 7, beyond the view's half-width of 5.68, so they are off
        // screen at first.
        Crow("crow_left", -7, "crow_sprite_0");
        Crow("crow_right", 7, "crow_sprite_right_0");

        // The tutorial objects hang off the camera and share the Tutorial tag; the two flick
        // arrows start hidden.
        var tutorialBox = Make("tutorialbox", 1, 1.8f, camera, "Tutorial");
        tutorialBox.AddComponent<TutorialController>();
        tutorialBox.AddComponent<TutorialDisplayController>();
        Show(tutorialBox, "tutorialbox");
        Show(Make("tutorial_overlay", 0, 0, camera, "Tutorial"), "tutorial_overlay");
        Show(Make("flick_left", -3, 0.5f, camera, "Tutorial"), "flick_left").enabled = false;
        Show(Make("flick_right", 3, 0.5f, camera, "Tutorial"), "flick_right").enabled = false;

        // Each control is wired to the climber's controller through its own field, and up starts
        // highlighted.
        climberController.leftButton = Control("left", ClimberController.Limbs.LEFT, -4.5f, -2.4f, camera);
        climberController.rightButton = Control("right", ClimberController.Limbs.RIGHT, 4.5f, -2.4f, camera);
        climberController.upButton = Control("up", ClimberController.Limbs.UP, 4.5f, -0.9f, camera);
        climberController.upButton.highlighted = true;
    }

    static void Limbs(string name, float x, Transform climber)
    {
        // The arm sits 0.3 units above and the leg 0.3 units below the limb set's centre, both
        // kinematic; ice_chips gets an Animator with no controller.
        var limbs = Make(name, x, 0, climber);
        var controller = limbs.AddComponent<LimbController>();
        controller.arm = Make("arm", 0, 0.3f, limbs.transform);
        controller.arm.AddComponent<Rigidbody2D>().isKinematic = true;
        controller.leg = Make("leg", 0, -0.3f, limbs.transform);
        controller.leg.AddComponent<Rigidbody2D>().isKinematic = true;
        Make("ice_chips", 0, 0.5f, limbs.transform).AddComponent<Animator>();
    }

    static void Crow(string name, float x, string sprite)
    {
        var crow = Make(name, x, 0.6f, null, "Crow");
        var bird = crow.AddComponent<BirdController>();
        // These two named controllers are only handed to BirdController; the crow's own Animator
        // starts with none.
        bird.attackAnimationController = new RuntimeAnimatorController { name = "crow_attack" };
        bird.flyAwayAnimationController = new RuntimeAnimatorController { name = "crow_fly_away" };
        Show(crow, sprite);
        crow.AddComponent<Animator>();
        crow.AddComponent<CircleCollider2D>().radius = 0.3f;
    }

    static ClimbingControls Control(string name, ClimberController.Limbs limb, float x, float y, Transform camera)
    {
        var button = Make(name, x, y, camera);
        Show(button, name);
        var controls = button.AddComponent<ClimbingControls>();
        controls.limb = limb;
        // Each control gets four sprites: for the up button, up, up_depressed, up_error and
        // up_highlighted.
        controls.defaultSprite = Art(name);
        controls.depressedSprite = Art(name + "_depressed");
        controls.depressedErrorSprite = Art(name + "_error");
        controls.highlightedSprite = Art(name + "_highlighted");
        // A hidden arrow 0.8 units above each control.
        Show(Make("arrow", 0, 0.8f, button.transform), "arrow").enabled = false;
        return controls;
    }

    static void GameOver()
    {
        var panel = Make("gameover", 0, 0);
        panel.AddComponent<GameOverController>();
        Show(panel, "gameover");
        MakeCamera();
        // The same two backgrounds as in Climb, but without BackgroundFollow.
        Background("bg", -3.7f, false);
        Background("bg1", 1.3f, false);
        // These crows only show a sprite and carry an Animator; they have no BirdController or
        // collider.
        Show(Make("crow_left", -7, 0.6f), "crow_sprite_0").gameObject.AddComponent<Animator>();
        Show(Make("crow_right", 7, 0.6f), "crow_sprite_right_0").gameObject.AddComponent<Animator>();
        Show(Make("scorebox", 0, 0, panel.transform), "scorebox");
        Show(Make("new_badge", 1.5f, 0.6f, panel.transform), "new_badge").enabled = false;
        // Five buttons under the panel, 1.5 units apart along y -1.2, from x -3 to 3.
        MenuButton("retry", -3, -1.2f, panel.transform).AddComponent<RetryButtonController>();
        MenuButton("back", -1.5f, -1.2f, panel.transform).AddComponent<BackButtonController>();
        MenuButton("share", 0, -1.2f, panel.transform).AddComponent<ShareButtonController>();
        MenuButton("leaderboard", 1.5f, -1.2f, panel.transform).AddComponent<LeaderboardButtonController>();
        MenuButton("achievements", 3, -1.2f, panel.transform).AddComponent<AchievementsButtonController>();
    }
}
