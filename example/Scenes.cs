// The two scenes of the game, built from its own classes as the engine's scene loading would build
// them: private serialized fields are set by reflection, public ones directly. Sprites, clips and
// profiles are blank placeholders that carry only a name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    public const string Menu = "Main Menu", Level = "main 1";

    /// <summary>What `look` reads: the held-item image, the black image and the action menu.</summary>
    public static Image heldItem, black;
    public static GameObject choicePanel;

    /// <summary>The 11 items in the order of Items.item, as MenuObject indexes its sprites.</summary>
    static readonly string[] itemNames = { "OneUp", "Branch", "DeadGoomba", "Flower", "Gamepad", "Shroom", "Coin", "PokeEmpty", "PokeFull", "Rock", "Star" };

    public static void Register()
    {
        Engine.AddScene(Menu, BuildMenu);
        Engine.AddScene(Level, BuildLevel);
    }

    static void Set(object target, string field, object value) => Engine.SetField(target, field, value);

    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Ui(string name, GameObject parent)
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent?.transform, false);
        return go;
    }

    static Text Label(string name, string text, GameObject parent)
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, float offsetY = 0)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.offset = new Vector2(0, offsetY);
        return box;
    }

    static SpriteRenderer Look(GameObject go, string sprite)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite(sprite);
        return renderer;
    }

    /// <summary>A solid static box whose bottom-left corner is at (left, bottom).</summary>
    static GameObject Solid(string name, float left, float bottom, float width, float height, string tag = "Untagged")
    {
        GameObject go = Make(name, left + width / 2, bottom + height / 2, tag);
        Box(go, width, height);
        return go;
    }

    /// <summary>A thing the player can stand by: a trigger zone that registers it with the player.</summary>
    static GameObject Spot(string name, string tag, float x, float y, float width, float height)
    {
        GameObject go = Make(name, x, y, tag);
        Look(go, name.ToLower());
        Box(go, width, height, true);
        go.AddComponent<Overlappable>();
        return go;
    }

    /// <summary>A loose item: it falls, hits, and can be taken while the player stands by it.</summary>
    static GameObject Item(string tag, float x, float y)
    {
        GameObject go = Make(tag, x, y, tag);
        Look(go, tag.ToLower());
        go.AddComponent<Rigidbody2D>();
        Box(go, 0.5f, 0.5f);
        Box(go, 1f, 1f, true);
        go.AddComponent<Overlappable>();
        return go;
    }

    static void BuildMenu()
    {
        GameObject canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        var menu = canvas.AddComponent<MainMenuManager>();
        Button MenuButton(string name)
        {
            GameObject button = Ui(name, canvas);
            Label(name + " Text", name, button);
            return button.AddComponent<Button>();
        }
        menu.playButton = MenuButton("PLAY");
        menu.creditsButton = MenuButton("CREDITS");
        menu.quitButton = MenuButton("QUIT");
        menu.credits = Ui("Credits", canvas);
        Label("Credits Text", "Credits", menu.credits);
    }

    static void BuildLevel()
    {
        // Prefabs: templates at the origin that the scripts instantiate.
        var prefabs = new Dictionary<string, GameObject>();
        foreach (string tag in new[] { "Flower", "Pad", "Shroom", "PokeEmpty", "Rock", "Star", "Coin", "Branch", "DeadGoomba", "OneUp" })
            prefabs[tag] = Engine.Prefab(Item(tag, 0, 0));
        GameObject fire = Engine.Prefab(Make("Fire", 0, 0));
        Look(fire, "fire");
        GameObject burning = Engine.Prefab(Make("Burning", 0, 0));
        Look(burning, "burning");
        burning.AddComponent<BurnManager>();
        GameObject fireball = Engine.Prefab(Make("Fireball", 0, 0));
        Look(fireball, "fireball");
        fireball.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(fireball, 0.5f, 0.5f);
        var fireballManager = fireball.AddComponent<FireBallManager>();
        fireballManager.speed = 200f;
        fireballManager.burning = burning;

        GameObject Goomba(string name, float x, string tag, float speed)
        {
            GameObject go = Make(name, x, 1, tag);
            Look(go, "goomba");
            go.AddComponent<Rigidbody2D>();
            Box(go, 1, 1, false, -0.5f);
            var behaviour = go.AddComponent<GoombaBehavior>();
            behaviour.speed = speed;
            behaviour.deadGoomba = prefabs["DeadGoomba"];
            behaviour.fireball = fireball;
            behaviour.spriteDeadGoomba = new Sprite("deadgoomba");
            behaviour.padSprite = new Sprite("pad");
            var mob = go.AddComponent<Mob>();
            mob.projectile = prefabs["PokeEmpty"];
            mob.pokeSprite = new Sprite("pokefull");
            return go;
        }
        GameObject tiedUp = Engine.Prefab(Goomba("Tied-up Goomba", 0, "TiedMob", 0));
        Box(tiedUp, 9, 2, true, -0.5f);
        tiedUp.AddComponent<Overlappable>();
        GameObject normalGoomba = Engine.Prefab(Goomba("Goomba", 0, "Mob", 1));
        foreach (GameObject g in new[] { tiedUp, normalGoomba })
        {
            g.GetComponent<GoombaBehavior>().tiedUpGoomba = tiedUp;
            g.GetComponent<GoombaBehavior>().normalGoomba = normalGoomba;
        }

        // Ground, the pit and the walls at both ends.
        Solid("Ground", -24, -5, 48, 5);
        Solid("Pit Floor", 24, -15, 3, 5);
        Solid("Ground", 27, -5, 190, 5);
        Solid("Left End", -26, 0, 2, 20, "Terrain");
        Solid("Right End", 217, 0, 2, 20, "Terrain");
        Solid("Secret Floor", 130, -27.2f, 25, 5);

        // The player: child 0 the foot, then the head, the hand and the camera.
        GameObject player = Make("Player", 0, 1, "Player");
        Look(player, "player");
        var body = player.AddComponent<Rigidbody2D>();
        body.mass = 10;
        body.gravityScale = 3;
        BoxCollider2D coll = Box(player, 1, 2);
        player.AddComponent<Animator>();
        var sounds = player.AddComponent<PlayerSounds>();
        var mvt = player.AddComponent<Mvt>();
        var flagManager = player.AddComponent<FlagManager>();
        var actions = player.AddComponent<Actions>();
        foreach (string clip in new[] { "jump", "death", "headThump", "legBreak", "hurt", "pipe", "victory" })
            Set(sounds, clip, new AudioClip(clip));
        Set(sounds, "source", player.AddComponent<AudioSource>());
        var song = player.AddComponent<AudioSource>();
        song.clip = new AudioClip("music");
        Set(sounds, "song", song);
        GameObject foot = Make("Foot", 0, -1, parent: player);
        Box(foot, 0.8f, 0.2f, true);
        GameObject head = Make("Head", 0, 1, parent: player);
        BoxCollider2D headBox = Box(head, 0.8f, 0.2f, true);
        var footScript = foot.AddComponent<Foot>();
        footScript.playerSounds = sounds;
        footScript.head = head;
        var death = head.AddComponent<Death>();
        Set(death, "playerSounds", sounds);
        GameObject hand = Make("Hand", 0.7f, 0.2f, parent: player);
        mvt.handTransform = hand.transform;
        Set(mvt, "head", headBox);
        Set(mvt, "coll", coll);
        Set(mvt, "rigidB", body);
        Set(mvt, "actions", actions);
        Set(mvt, "playerSounds", sounds);

        GameObject camera = Make("Main Camera", 0, 1.88f, "MainCamera", player);
        camera.transform.localPosition = new Vector3(0, 1.88f, -10);
        camera.AddComponent<Camera>();
        Box(camera, 1, 1, true);
        var camMoover = camera.AddComponent<CamMoover>();
        var postProcessing = camera.AddComponent<PostProcessingBehaviour>();
        var lsd = camera.AddComponent<LSD>();
        Set(lsd, "normal", new PostProcessingProfile { name = "Normal" });
        Set(lsd, "lsd", new PostProcessingProfile { name = "LSD" });
        Set(lsd, "behavior", postProcessing);

        // The UI: comments, the action menu, the held item and the black image.
        GameObject canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        var comments = canvas.AddComponent<Comments>();
        GameObject commentPanel = Ui("Comment Panel", canvas);
        Set(comments, "displayCanvas", commentPanel);
        Set(comments, "commentText", Label("Comment Text", "", commentPanel));
        choicePanel = Ui("Choice Panel", canvas);
        var menuInteract = canvas.AddComponent<MenuInteract>();
        Set(menuInteract, "choicePanel", choicePanel);
        Set(menuInteract, "textPrefab", Engine.Prefab(Label("Choice Text", "", null).gameObject));
        GameObject cursorPrefab = Ui("Choice Cursor", null);
        cursorPrefab.AddComponent<Image>();
        cursorPrefab.SetActive(false);
        Set(menuInteract, "imagePrefab", Engine.Prefab(cursorPrefab));
        Set(menuInteract, "flagManager", flagManager);
        Set(menuInteract, "comments", comments);
        Set(menuInteract, "mvt", mvt);
        heldItem = Ui("Held Item", canvas).AddComponent<Image>();
        GameObject cursor = Make("Cursor", -200, -200);
        Look(cursor, "cursor");
        var menuObject = canvas.AddComponent<MenuObject>();
        Set(menuObject, "image", heldItem);
        Set(menuObject, "cursor", cursor);
        Set(menuObject, "sprites", itemNames.Select(n => new Sprite(n)).ToList());
        Set(menuObject, "hand", hand);
        Set(menuObject, "flagManager", flagManager);
        menuObject.player = player;
        menuObject.goomba = normalGoomba;
        foreach (var prefab in prefabs) Set(menuObject, prefab.Key, prefab.Value);
        black = Ui("Black", canvas).AddComponent<Image>();
        black.color = new Color(0, 0, 0, 0);
        death.black = black.gameObject;
        Set(flagManager, "menuInteract", menuInteract);
        Set(flagManager, "actions", actions);

        // To the left: the goomba in its pen, and a spot by the pen that registers it.
        Solid("Pen Wall", -13.5f, 0, 0.5f, 0.5f, "Terrain");
        Solid("Pen Wall", -10, 0, 0.5f, 0.5f, "Terrain");
        GameObject goomba = Goomba("Goomba", -11.75f, "Mob", 1);
        goomba.GetComponent<GoombaBehavior>().tiedUpGoomba = tiedUp;
        goomba.GetComponent<GoombaBehavior>().normalGoomba = normalGoomba;
        GameObject penSpot = Make("Pen", -8.5f, 1);
        Box(penSpot, 2, 2, true);
        Set(penSpot.AddComponent<Proximity>(), "remoteObject", goomba);

        // To the right, along the ground.
        Spot("Bush", "Bush", 3, 0.75f, 2, 1.5f);
        Spot("Cloud", "Cloud", 9, 1.5f, 2, 1);
        GameObject block = Spot("Block", "Block", 6, 3.5f, 1.5f, 1);
        Box(block, 1, 1);
        block.GetComponent<BoxCollider2D>().offset = new Vector2(0, -2.5f);
        GameObject pipe = Spot("Pipe", "Pipe", 12, 1, 3, 2);
        Box(pipe, 2, 2);
        GameObject secret = Spot("Secret Pipe", "Secret", 16, 1, 3, 2);
        Box(secret, 2, 2);
        Set(actions, "location", Make("Secret Location", 143.2086f, -21.14f).transform);
        GameObject wall = Spot("Wall", "Wall", 20, 0.75f, 3, 1.5f);
        Box(wall, 1, 1.5f);
        Spot("Pit", "Pit", 23, 1, 2, 2);

        // A rope hangs from a holder: shown when the pad hits it; its start and end register it.
        (GameObject, GameObject, SpriteRenderer) Rope(GameObject holder, Vector3 start, Vector3 end)
        {
            Vector3 at = holder.transform.position;
            GameObject rope = Make("Rope", 0, 0, "Rope", holder);
            SpriteRenderer renderer = Look(rope, "rope");
            rope.AddComponent<Animator>();
            GameObject RopeEnd(string name, Vector3 p)
            {
                GameObject go = Make(name, p.x - at.x, p.y - at.y, parent: holder);
                Box(go, 1, 2, true);
                Set(go.AddComponent<Proximity>(), "remoteObject", rope);
                return go;
            }
            return (RopeEnd("Rope Start", start), RopeEnd("Rope End", end), renderer);
        }
        void Grapple(Component grapple, GameObject holder, Vector3 start, Vector3 end)
        {
            var (ropeStart, ropeEnd, renderer) = Rope(holder, start, end);
            Set(grapple, "actions", actions);
            Set(grapple, "start", ropeStart);
            Set(grapple, "end", ropeEnd);
            Set(grapple, "spriteRenderer", renderer);
        }
        GameObject grappleBox = Make("Grapple Box", 23.5f, 4);
        Box(grappleBox, 2, 2, true);
        Grapple(grappleBox.AddComponent<GrappleBox>(), grappleBox, new Vector3(25.5f, -9, 0), new Vector3(23, 1, 0));

        GameObject breakable = Make("Breakable Block", 30, 4.5f);
        Look(breakable, "brick");
        Box(breakable, 1, 1);
        var breakableBlock = breakable.AddComponent<BreakableBlock>();
        Set(breakableBlock, "rock", prefabs["Rock"]);
        Set(breakableBlock, "grappleable", true);
        Grapple(breakableBlock, breakable, new Vector3(30, 1, 0), new Vector3(30, 6, 0));

        GameObject itemBlockObject = Make("Item Block", 34, 4.5f);
        Look(itemBlockObject, "question");
        Box(itemBlockObject, 1, 1);
        var itemBlock = itemBlockObject.AddComponent<ItemBlock>();
        Set(itemBlock, "obj", prefabs["Shroom"]);
        Set(itemBlock, "used", new Sprite("used"));
        Set(itemBlock, "grappleable", true);
        Grapple(itemBlock, itemBlockObject, new Vector3(34, 1, 0), new Vector3(34, 6, 0));

        // The 11 pickups, 2.5 apart.
        string[] pickups = { "Pad", "OneUp", "Branch", "DeadGoomba", "Flower", "Shroom", "Coin", "PokeEmpty", "PokeFull", "Rock", "Star" };
        for (int i = 0; i < pickups.Length; i++) Item(pickups[i], 38 + 2.5f * i, 0.25f);

        GameObject wheel = Make("Wheel", 56, 6);
        wheel.AddComponent<Rigidbody>();
        var wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 20;
        wheelController.motionVectorRenderer = wheel.AddComponent<Renderer>();

        GameObject sonicObject = Solid("Sonic", 65.5f, 0, 1, 1);
        var sonic = sonicObject.AddComponent<Sonic>();
        sonic.source = sonicObject.AddComponent<AudioSource>();
        sonic.clip = new AudioClip("ring");

        GameObject toadObject = Solid("Toad", 68.5f, 0, 1, 2);
        Look(toadObject, "toad");
        GameObject toadCanvas = Ui("Toad Canvas", null);
        toadCanvas.AddComponent<Canvas>();
        Text text1 = Label("Toad Text 1", "(Toad's first line)", toadCanvas);
        Text text2 = Label("Toad Text 2", "(Toad's second line)", toadCanvas);
        text1.gameObject.SetActive(false);
        text2.gameObject.SetActive(false);
        toadCanvas.SetActive(false);
        var toad = toadObject.AddComponent<Toad>();
        Set(toad, "canvas", toadCanvas.GetComponent<Canvas>());
        Set(toad, "text1", text1);
        Set(toad, "text2", text2);
        Set(toad, "menu1", menuInteract);
        Set(toad, "menu2", menuObject);
        Set(toad, "mvt", mvt);
        Set(toad, "cam", camMoover);

        Solid("Killer", 71.5f, 0, 1, 0.5f).AddComponent<Killer>();

        GameObject teleporterObject = Solid("Teleporter", 74.5f, 0, 1, 2);
        Look(teleporterObject, "teleporter");
        var teleporter = teleporterObject.AddComponent<Teleporter>();
        Set(teleporter, "location", Make("Teleporter Location", 200, 1).transform);
        Set(teleporter, "black", black.gameObject);
        Set(teleporter, "camera", camera);

        // The flag: its "down" animation calls AnimationTriggers.flag as its event.
        GameObject flag = Spot("Flag", "Flag", 205, 5, 1, 10);
        var flagAnimator = flag.AddComponent<Animator>();
        flagAnimator.AddEvent("down", "flag");
        Set(flag.AddComponent<AnimationTriggers>(), "comments", comments);

        Set(actions, "flagManager", flagManager);
        Set(actions, "menuObject", menuObject);
        Set(actions, "comments", comments);
        Set(actions, "death", death);
        Set(actions, "lsd", lsd);
        Set(actions, "flag", flagAnimator);
        Set(actions, "fire", fire);
        Set(actions, "mvt", mvt);
        Set(actions, "black", black.gameObject);
        Set(actions, "camera", camera);
    }
}
