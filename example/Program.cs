// The host: builds scene 0 as Unity would load it, runs its frames at 60 a second,
// and turns each typed command into the click, press or release that Unity's input would make.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Each Engine.Frame call adds this step to Time.time, and wait turns its seconds into a count
    /// of these steps.
    /// </summary>
    public const float FrameTime = 1 / 60f;
    /// <summary>
    /// Copied into the Magija component each time BuildScene0 runs, so Main sets both before Start
    /// builds the scene.
    /// </summary>
    public static bool ReverseMode = false;
    public static bool LongTilesMode = true;
    /// <summary>
    /// Holds the tiles the tap command has taken, and ToPlay skips them. Nothing here removes an
    /// entry, so a tile is offered once even if it stays in the scene.
    /// </summary>
    private static readonly HashSet<Magijosburtai> played = new HashSet<Magijosburtai>();
    /// <summary>
    /// Holds the long tile until a release. A second long tap before that replaces it without
    /// ending the first.
    /// </summary>
    private static Magijosburtai held;

    public static void Main(string[] args)
    {
        // With no arguments, reverse mode is off and long tiles are on; "short" turns long tiles
        // off.
        ReverseMode = args.Contains("reverse");
        LongTilesMode = !args.Contains("short");
        // Start must come before Status, which looks up "Main Camera". Engine.Load only stores the
        // builder, and the scene exists only after the first frame has run.
        Start();
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var said = Command(line.Trim());
            if (said != null)
            {
                Console.WriteLine(said);
            }
            Console.WriteLine(Status());
        }
    }

    public static void Start()
    {
        Application.productName = "Magic Tiles - Piano";
        // The following Frame builds the scene, then runs Start on each enabled behaviour it finds
        // before any Update.
        Engine.Load(BuildScene0);
        Engine.Frame(FrameTime);
    }

    public static void BuildScene0()
    {
        var camera = Make("Main Camera", null);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var game = camera.AddComponent<Magija>();
        game.ReverseMode = ReverseMode;
        game.LongTilesMode = LongTilesMode;
        game.startmusicat = 1.5f;
        // Status names a tile's lane as its index here, matching its x exactly: -67.5 gives lane
        // 1, and an x not listed gives -1.
        game.kurlavaperx = new float[] { -202.5f, -67.5f, 67.5f, 202.5f };
        game.deadsound = new AudioClip { name = "death" };
        // A world-space canvas: a short tile's 137.26 units stand for the 2.45 world units climbed for each tile laid.
        game.UI = Make("UI", null);
        // Transform.position multiplies child offsets by this scale, so 137.26 canvas units come
        // out as 2.45 world units, about 0.01785 world units each.
        game.UI.transform.localScale = new Vector3(2.45f / 137.26f, 2.45f / 137.26f, 2.45f / 137.26f);
        game.UI.AddComponent<CanvasGroup>();
        var prefabs = Make("Prefabs", null);
        // Kept inactive, so Find and FindObjectsOfType skip the tile and button templates below it
        // while it stays so. Instantiate copies a template without its parent, so a copy is
        // active.
        prefabs.SetActive(false);
        game.lava = Tile(prefabs, "lava", 137.26f, 1);
        game.lavalong = Tile(prefabs, "lavalong", 379.73f, 0);
        game.zaidimometui = Make("InGame", null);
        var score = Make("TextInGame", game.zaidimometui);
        score.AddComponent<Animator>();
        game.kieklavos = score.AddComponent<Text>();
        game.textaskurprdz = Make("TapToStart", game.zaidimometui);
        game.UIdead = Make("DeathScreen", null);
        game.deathtext = Make("Score", game.UIdead).AddComponent<Text>();
        game.deathcbesttext = Make("Best", game.UIdead).AddComponent<Text>();
        game.MusicPlayer = Make("MusicPlayer", null);
        game.MusicPlayer.AddComponent<AudioSource>().clip = new AudioClip { name = "Magic Tiles - Theme" };
        game.MessageBoard = Make("MessageBoard", null);
        game.IsejimoMyg = Make("Exit", game.MessageBoard);

        // PickASongButton sits under the death screen, so Find, and with it the songs command,
        // sees it only while that screen is active.
        var shop = Make("SongShop", null).AddComponent<MusicControler>();
        shop.MainCamera = camera;
        shop.MusicPlayer = game.MusicPlayer;
        shop.PickASongButton = Make("PickASong", game.UIdead);
        shop.SongShopCanvas = Make("SongShopCanvas", null);
        shop.Content = Make("Content", shop.SongShopCanvas);
        shop.Songs = new AudioClip[] { null, new AudioClip { name = "Lava Run - DJ Tile" }, new AudioClip { name = "Moonlight - Piano Trio" }, new AudioClip { name = "Untitled" } };
        var button = Make("SongButton", prefabs).AddComponent<ButtonScript>();
        button.SongText = Make("Title", button.gameObject).AddComponent<Text>();
        button.ArtistText = Make("Artist", button.gameObject).AddComponent<Text>();
        button.counterText = Make("Counter", button.gameObject).AddComponent<Text>();
        button.LockUnlockImage = Make("Lock", button.gameObject);
        button.logoimage = Make("Logo", button.gameObject).AddComponent<Image>();
        button.LockedColor = Color.white;
        shop.SongButton = button.gameObject;
    }

    // A tile prefab: its sprite at the root, the button with Magijosburtai inside, the point where it dies at its top.
    static GameObject Tile(GameObject prefabs, string name, float height, int lavaid)
    {
        var sprite = Make(name, prefabs);
        sprite.AddComponent<Image>();
        sprite.AddComponent<Animator>();
        var button = Make("Button", sprite);
        button.AddComponent<Image>();
        button.AddComponent<Button>();
        button.AddComponent<Animator>();
        var tile = button.AddComponent<Magijosburtai>();
        tile.lavaid = lavaid;
        tile.ButtonSprite = sprite;
        tile.taskaskurmire = Make("Top", button);
        // The top sits half a height above the button's centre: 68.63 for a short tile and 189.865
        // for a long one. ToPlay sorts tiles by its world y.
        tile.taskaskurmire.transform.localPosition = new Vector3(0, height / 2, 0);
        tile.isThisAlongTile = lavaid == 0;
        if (tile.isThisAlongTile)
        {
            tile.ColorForLongTile = new Color(0.2f, 0.4f, 1, 1);
            tile.LongTileAnimation = Make("Fill", button);
            tile.LongTileAnimation.transform.localPosition = new Vector3(0, -height, 0);
            tile.LongTileAnimation.SetActive(false);
        }
        // Returns the root sprite, so the game's templates are these roots, and ButtonSprite leads
        // Status back to them for the lane.
        return sprite;
    }

    static GameObject Make(string name, GameObject parent)
    {
        var obj = new GameObject(name);
        obj.transform.parent = parent == null ? null : parent.transform;
        return obj;
    }

    static Magija Game()
    {
        // Looked up by name on every call. Before the scene is built, or while the camera is
        // inactive, Find returns null and this throws.
        return GameObject.Find("Main Camera").GetComponent<Magija>();
    }

    // The tiles not yet tapped or held, lowest first.
    static IEnumerable<Magijosburtai> ToPlay()
    {
        // Only tiles on active objects are found. Sorting by the Top point places a long tile by
        // its upper end.
        return Object.FindObjectsOfType<Magijosburtai>().Where(t => !played.Contains(t)).OrderBy(t => t.taskaskurmire.transform.position.y);
    }

    // Does what a player's input would; says why when it can't.
    public static string Command(string line)
    {
        var game = Game();
        // Repeated spaces make no empty words. An empty line leaves the command empty and ends in
        // the help message.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.Length == 0 ? string.Empty : words[0];
        float seconds;
        int id;
        // Frames are rounded from seconds: wait 1 runs 60, wait 0.01 runs round(0.6) = 1, and wait
        // 0.005 runs none, as does a negative time. This branch returns before the closing Frame,
        // so it adds no extra frame.
        if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            for (var frames = Math.Round(seconds / FrameTime); frames > 0; frames--)
            {
                Engine.Frame(FrameTime);
            }
            return null;
        }
        else if (command == "tap")
        {
            // Takes the lowest unplayed tile whose Image takes raycasts, and none at all while the
            // UI group's blocksRaycasts is false.
            var tile = ToPlay().FirstOrDefault(t => t.GetComponent<Image>().raycastTarget && game.UI.GetComponent<CanvasGroup>().blocksRaycasts);
            if (tile == null)
            {
                return "nothing to tap";
            }
            // The tile is marked played before its action runs, so the next tap moves on to the
            // tile above.
            played.Add(tile);
            if (tile.isThisAlongTile)
            {
                held = tile;
                tile.StartLongTile();
            }
            else
            {
                tile.disablebutton();
            }
        }
        else if (command == "release" && held != null)
        {
            held.EndLongTile();
            held = null;
        }
        else if (command == "again" && game.UIdead.activeInHierarchy)
        {
            game.StartOver();
        }
        else if (command == "update" && game.MessageBoard.activeInHierarchy)
        {
            game.MessageButtonAction();
        }
        else if (command == "close" && game.IsejimoMyg.activeInHierarchy)
        {
            game.MessageCanvasExit();
        }
        else if (command == "songs" && GameObject.Find("PickASong"))
        {
            game.OpenSongs();
        }
        else if (command == "pick" && words.Length == 2 && int.TryParse(words[1], out id))
        {
            var button = Object.FindObjectsOfType<ButtonScript>().FirstOrDefault(b => b.id == id);
            if (button == null)
            {
                return "no song " + id + " in the shop";
            }
            button.PickAsong();
        }
        else
        {
            return "can't \"" + line + "\" now; the commands: wait S, tap, release, again, update, close, songs, pick N";
        }
        // Each command that acted advances one frame, so its Update calls, due invocations and
        // destroys take effect before the status is printed.
        Engine.Frame(FrameTime);
        return null;
    }

    public static string Status()
    {
        var game = Game();
        var music = game.MusicPlayer.GetComponent<AudioSource>();
        var next = ToPlay().FirstOrDefault();
        var status = "score " + Magija.lavosvnt + " | speed " + game.lavaosgreitis + " | camera at " + game.transform.position.y.ToString("0.00", CultureInfo.InvariantCulture);
        if (next != null)
        {
            // Array.IndexOf compares floats exactly, so any x off the four lanes prints -1.
            status += " | next: " + (next.isThisAlongTile ? "long" : "short") + " tile in lane " + Array.IndexOf(game.kurlavaperx, next.ButtonSprite.GetComponent<RectTransform>().anchoredPosition.x);
        }
        // The music player must hold a clip, or clip.name throws.
        status += " | music " + music.clip.name + " at volume " + music.volume.ToString("0.00", CultureInfo.InvariantCulture) + (music.isPlaying ? ", playing" : string.Empty);
        if (game.UIdead.activeInHierarchy)
        {
            status += " | death screen: score " + game.deathtext.text + ", best " + game.deathcbesttext.text;
        }
        if (game.MessageBoard.activeInHierarchy)
        {
            status += " | update board" + (game.IsejimoMyg.activeInHierarchy ? " with exit button" : string.Empty);
        }
        if (GameObject.Find("SongShopCanvas"))
        {
            status += " | song shop: " + string.Join(", ", Object.FindObjectsOfType<ButtonScript>().Select(b => b.id + " " + b.SongText.text + " / " + b.ArtistText.text
                + (b.LockUnlockImage.activeInHierarchy ? " (locked)" : string.Empty) + (b.id == PlayerPrefs.GetInt("SongPlayingId") ? " (chosen)" : string.Empty)));
        }
        if (GameObject.Find("PickASong"))
        {
            status += " | pick-a-song button";
        }
        return status;
    }
}
