/*
 * Drives either the car selection screen (carselection) or the match scene GP (Gamemanagers plus a
 * timer) from words typed on the console. Main reads a word, Word turns it into a delegate bound
 * to the current screen's script, and the delegate runs. Frame then runs one frame and Print
 * writes one line of state. The static fields selection and match hold the current screen: each
 * builder clears the other one, and the main menu clears both, so at most one of them is set. Open
 * must run Awake on every object before any Start, then one frame, so the labels are filled before
 * the first Print.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part, as the scenes would: builds the selection screen or the match GP, sets the scripts'
/// fields, then calls Awake, Start and Update. Each word read from standard input calls the button or key that
/// it names; one frame runs, the scene asked for opens and one line of the screen's state is printed.
/// </summary>
public static class Program
{
    /// <summary>
    /// Number of selection items and of weapon slots and gun buttons; the five prices in
    /// BuildSelection line up with it by index.
    /// </summary>
    const int Items = 5;
    static carselection selection;
    static Gamemanagers match;
    /// <summary>
    /// Empty until a screen opens, so a Frame before any build updates nothing.
    /// </summary>
    static GameObject[] scripts = { };

    public static void Main()
    {
        BuildSelection();
        Print();
        // Ends when standard input ends, since ReadLine then returns null.
        for (string word; (word = Console.ReadLine()) != null;)
        {
            Action act = Word(word.Trim());
            if (act == null)
            {
                // Unknown words, or words that belong to the screen not shown, print this help and
                // run no frame.
                Console.WriteLine("words: selection: next previous buy play ok back escape; match: go kill pause resume restart fail complete next home; any time: select match");
                continue;
            }
            act();
            Frame();
            Print();
        }
    }

    /// <summary>
    /// The screens are copied into locals first, so each method group returned here (s.Next,
    /// g.next) stays bound to the screen that was current when the word was read. "select" and
    /// "match" are checked first, so they work from any screen. The same word "next" calls the
    /// selection's Next on the selection screen and the match's next in the match.
    /// </summary>
    static Action Word(string word)
    {
        carselection s = selection;
        Gamemanagers g = match;
        if (word == "select") return () => BuildSelection();
        if (word == "match") return () => BuildMatch();
        // "escape" only presses the key; carselection sees it in the Update that Frame runs right
        // after.
        if (s != null) return word switch
        {
            "next" => s.Next, "previous" => s.Pervious, "buy" => s.BuyMethod, "play" => s.played, "ok" => s.ok,
            "back" => s.back, "escape" => () => Input.pressed = KeyCode.Escape, _ => null
        };
        if (g != null) return word switch
        {
            "go" => g.leveldiscription_fn, "kill" => g.enemydie, "pause" => g.pouse_fn, "resume" => g.Resume_fn,
            "restart" => g.Restart_fn, "fail" => g.Levelfail_fn, "complete" => g.level_cmplt, "next" => g.next,
            "home" => g.Home_fn, _ => null
        };
        return null;
    }

    // One frame: Update on the screen's scripts, the key let go, then the scene asked for opens.
    public static void Frame()
    {
        // SendMessage reaches private Update methods too, and it skips components that have none.
        foreach (GameObject scripted in scripts) scripted.SendMessage("Update");
        // Let go after Update, so GetKeyDown is true for exactly one frame.
        Input.pressed = null;
        string scene = SceneManager.requested;
        // Cleared before building, because BuildMatch's own Open runs a Frame; if "GP" were still
        // set, that frame would build the match again and again without end.
        SceneManager.requested = null;
        if (scene == "GP") BuildMatch();
        // Both screens cleared, so Print writes nothing until "select" or "match".
        if (scene == "MM")
        {
            selection = null;
            match = null;
            scripts = new GameObject[0];
            Console.WriteLine("main menu MM: not in these files; say select or match");
        }
    }

    /// <summary>
    /// A builder called from a word runs two frames before the next Print: this one, then Main's.
    /// </summary>
    static void Open(params GameObject[] scene)
    {
        scripts = scene;
        foreach (GameObject scripted in scripts) scripted.SendMessage("Awake");
        foreach (GameObject scripted in scripts) scripted.SendMessage("Start");
        Frame();
    }

    /// <summary>
    /// Panels that start hidden are made with active false.
    /// </summary>
    static GameObject Make(string name, bool active = true)
    {
        GameObject made = new GameObject(name);
        made.SetActive(active);
        return made;
    }

    static GameObject[] Many(int count, Func<int, GameObject> make) => Enumerable.Range(0, count).Select(make).ToArray();

    public static carselection BuildSelection()
    {
        match = null;
        carselection s = selection = Make("Main Camera").AddComponent<carselection>();
        s.mainCamera = s.gameObject.AddComponent<Camera>();
        // Items stand 4 units apart on x; item 2, for example, is at (8, 0, 0).
        s.vehicles = Many(Items, i => Make("item " + i));
        for (int i = 0; i < Items; i++) s.vehicles[i].transform.position = new Vector3(4 * i, 0, 0);
        s.Prices = new[] { 0, 100, 250, 500, 1000 };
        s.cameraOffset = new Vector3(0, 2, -6);
        s.Lock = Make("lock");
        s.buybtn = Make("buy");
        s.playbtn = Make("play");
        s.enoughcash_pnl = Make("not-enough-cash");
        s.CoinTxt = Make("coins").AddComponent<Text>();
        s.PriceText = Make("price").AddComponent<Text>();
        s.next = Make("next").AddComponent<Button>();
        s.previous = Make("previous").AddComponent<Button>();
        // The camera shares the carselection object, so s.transform.position is the camera
        // position that Print shows.
        Open(s.gameObject);
        return s;
    }

    public static Gamemanagers BuildMatch()
    {
        selection = null;
        Gamemanagers g = match = Make("Gamemanagers").AddComponent<Gamemanagers>();
        // Read before Awake or Start runs, so the count comes from how Gamemanagers initialises
        // enemies; every per-level array below gets this length.
        int levels = g.enemies.Length;
        g.player = Make("player");
        g.player.AddComponent<PlayerWeapons>();
        g.patner = Make("partner");
        g.PlayerPos = Many(levels, i => Make("spawn " + i)).Select(o => o.transform).ToArray();
        // Spawn i stands at (i, 0, 10i); spawn 3, for example, is at (3, 0, 30).
        for (int i = 0; i < levels; i++) g.PlayerPos[i].position = new Vector3(i, 0, 10 * i);
        g.leveldiscription = Many(levels, i => Make("description " + i, false)).Select(o => o.AddComponent<Text>()).ToArray();
        g.levels = Many(levels, i => Make("level"));
        g.end = Many(levels, i => Make("end", false));
        g.gunchangebtns = Many(Items, i => Make("gun button " + i, false));
        // Weapons stay active; whether one is held is its WeaponBehavior.haveWeapon, which Print
        // filters on.
        g.slectedwepon = Many(Items, i => Make("weapon " + i));
        foreach (GameObject weapon in g.slectedwepon) weapon.AddComponent<WeaponBehavior>();
        g.leveldiscription_pnl = Make("description");
        g.pouse_pnl = Make("pause", false);
        g.Gamefail_pnl = Make("fail", false);
        g.missioncmplt_p = Make("complete", false);
        g.moveToExit = Make("exit-prompt", false);
        g.totalenemies = Make("enemies").AddComponent<Text>();
        timer clock = Make("timer").AddComponent<timer>();
        clock.timeTxt = Make("time").AddComponent<Text>();
        clock.reward = 150;
        // The timer is passed along with the manager, so it gets Awake, Start and Update in the
        // same frames.
        Open(g.gameObject, clock.gameObject);
        return g;
    }

    /// <summary>
    /// Names of the active objects in order, or an empty string if none is shown.
    /// </summary>
    static string Shown(params GameObject[] objects) => string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));

    static void Print()
    {
        carselection s = selection;
        Gamemanagers g = match;
        // The price label keeps a trailing space (for example "100 "), so it is trimmed here.
        if (s != null) Console.WriteLine($"select: item {s.activeObjectIdx}, coins {s.CoinTxt.text}, price {s.PriceText.text.Trim()}, "
            + $"shown: {Shown(s.Lock, s.buybtn, s.playbtn, s.enoughcash_pnl)}, camera {s.transform.position}");
        if (g == null) return;
        // The saved level indexes levels and end, so it must be below the level count or the
        // indexing throws.
        int level = PlayerPrefs.GetInt("CurrentLevel");
        Console.WriteLine($"match: level {level}, {g.totalenemies.text}, shown: {Shown(g.leveldiscription_pnl, g.levels[level], g.pouse_pnl, g.Gamefail_pnl, g.missioncmplt_p, g.moveToExit, g.end[level])}, "
            + $"timeScale {Time.timeScale}, clock {timer.instence.timeTxt.text}, firstWeapon {g.player.GetComponent<PlayerWeapons>().firstWeapon}, "
            + $"held: {Shown(g.slectedwepon.Where(w => w.GetComponent<WeaponBehavior>().haveWeapon).ToArray())}, {Shown(g.gunchangebtns)}, "
            + $"coins {PlayerPrefs.GetInt("TotalCash")}, open levels {PlayerPrefs.GetInt("OpenLevels")}");
    }
}
