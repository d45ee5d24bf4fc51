/*
 * Checks the selection and match screens built by Program's builders, calling the scripts' methods
 * directly instead of through typed words. Everything they touch is static (PlayerPrefs,
 * timeScale, the requested scene, timer's fields, the ad counter), so the tests run one at a time
 * and each one resets that state first.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs, timeScale 1, no scene or address asked for.
/// </summary>
public abstract class Fresh
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test. The ad
    /// counter is not reset, so the ad tests compare against the count taken before the call.
    /// </summary>
    protected Fresh()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        SceneManager.requested = null;
        Application.openedURL = null;
    }
}

/// <summary>
/// The selection screen as the example builds it: prices 0, 100, 250, 500, 1000.
/// </summary>
public class SelectionTests : Fresh
{
    /// <summary>
    /// Locked means lock and buy are both shown and play is hidden; unlocked means play is shown
    /// and lock and buy are not both shown.
    /// </summary>
    static void AssertLocked(carselection s, bool locked)
    {
        Assert.Equal(locked, s.Lock.activeSelf && s.buybtn.activeSelf);
        Assert.Equal(!locked, s.playbtn.activeSelf);
    }

    [Fact]
    public void OpeningRestoresTheChoiceAndOwnsItemZero()
    {
        // The saved choice 2 is restored on opening, and the free item 0 (price 0) is saved as
        // owned under key "0".
        PlayerPrefs.SetInt("Currentweapon", 2);
        carselection s = Program.BuildSelection();
        Assert.Equal(2, s.activeObjectIdx);
        Assert.Equal(1, PlayerPrefs.GetInt("0"));
        AssertLocked(s, false);
    }

    [Fact]
    public void NextShowsLockedItemsSavesOwnedOnesAndWraps()
    {
        // Only item 2 is owned. Next goes 0→1, which is locked, and the choice stays 0. Then 1→2,
        // which is owned and saves 2. Then 3, 4, and it wraps to 0, saving 0.
        PlayerPrefs.SetInt("2", 1);
        carselection s = Program.BuildSelection();
        s.Next();
        AssertLocked(s, true);
        Assert.Equal(0, PlayerPrefs.GetInt("Currentweapon"));
        s.Next();
        AssertLocked(s, false);
        Assert.Equal(2, PlayerPrefs.GetInt("Currentweapon"));
        s.Next();
        s.Next();
        s.Next();
        Assert.Equal(0, PlayerPrefs.GetInt("Currentweapon"));
    }

    [Fact]
    public void PreviousWrapsToTheLastItemAndUnlocksFreeOnlyAtTheExactPrice()
    {
        // With 250 coins, Pervious wraps from 0 to 4. Then item 3 (500) is locked. Item 2 (exactly
        // 250) shows unlocked and selected with the coins unspent. Item 1 (100) shows locked.
        PlayerPrefs.SetInt("TotalCash", 250);
        carselection s = Program.BuildSelection();
        s.Pervious();
        Assert.Equal(4, s.activeObjectIdx);
        s.Pervious();
        AssertLocked(s, true);
        s.Pervious();
        AssertLocked(s, false);
        Assert.Equal(2, PlayerPrefs.GetInt("Currentweapon"));
        Assert.Equal(250, PlayerPrefs.GetInt("TotalCash"));
        s.Pervious();
        AssertLocked(s, true);
    }

    [Fact]
    public void BuyTakesThePriceOrShowsTheNotEnoughCashPanel()
    {
        // 150 coins cannot buy item 2 (250), so the panel shows and the coins stay. After ok, item
        // 1 (100) is bought: 150−100 = 50, and key "1" is set to 1.
        PlayerPrefs.SetInt("TotalCash", 150);
        carselection s = Program.BuildSelection();
        s.Next();
        s.Next();
        s.BuyMethod();
        Assert.True(s.enoughcash_pnl.activeSelf);
        Assert.False(s.playbtn.activeSelf);
        Assert.Equal(150, PlayerPrefs.GetInt("TotalCash"));
        s.ok();
        Assert.False(s.enoughcash_pnl.activeSelf);
        s.Pervious();
        s.BuyMethod();
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        AssertLocked(s, false);
    }

    [Fact]
    public void PlayOwnsAndSelectsWhatTheCoinsCover()
    {
        // 100 coins cover item 1 (100), so played owns and selects it. Item 2 (250) only shows the
        // panel and stays unowned.
        PlayerPrefs.SetInt("TotalCash", 100);
        carselection s = Program.BuildSelection();
        s.Next();
        s.played();
        Assert.Equal(1, PlayerPrefs.GetInt("1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Currentweapon"));
        s.Next();
        s.played();
        Assert.True(s.enoughcash_pnl.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("2"));
    }

    [Fact]
    public void AFrameShowsCoinsAndPriceAndMovesTheCamera()
    {
        // One frame fills the labels and moves the camera one eighth of the way toward item 1 plus
        // the offset: (4,0,0)+(0,2,−6) = (4,2,−6).
        PlayerPrefs.SetInt("TotalCash", 70);
        carselection s = Program.BuildSelection();
        s.Next();
        Vector3 from = s.transform.position;
        Program.Frame();
        Assert.Equal("70", s.CoinTxt.text);
        Assert.Equal("100 ", s.PriceText.text);
        Assert.Equal(Vector3.Lerp(from, s.vehicles[1].transform.position + s.cameraOffset, 0.125f), s.transform.position);
    }

    [Fact]
    public void BackAndEscapeAskForTheMainMenu()
    {
        carselection s = Program.BuildSelection();
        s.back();
        Assert.Equal("MM", SceneManager.requested);
        SceneManager.requested = null;
        Input.pressed = KeyCode.Escape;
        // Update is sent directly instead of through Program.Frame, because Frame would consume
        // the requested scene before the check.
        s.gameObject.SendMessage("Update");
        Assert.Equal("MM", SceneManager.requested);
    }
}

/// <summary>
/// The match GP with its clock, as the example builds it at the saved level and weapon.
/// </summary>
public class MatchTests : Fresh
{
    /// <summary>
    /// The level is saved before building, so the match opens at that level.
    /// </summary>
    static Gamemanagers Open(int level)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        return Program.BuildMatch();
    }

    [Fact]
    public void OpeningALevelSpawnsShowsItsDescriptionAndCounts()
    {
        // At level 3, player and partner stand at spawn (3,0,30), the description shows, the level
        // stays hidden until go, and the kill target is 5.
        Gamemanagers g = Open(3);
        Assert.Equal(g.PlayerPos[3].position, g.player.transform.position);
        Assert.Equal(g.PlayerPos[3].position, g.patner.transform.position);
        Assert.True(g.leveldiscription[3].gameObject.activeSelf);
        Assert.False(g.levels[3].activeSelf);
        Assert.Equal("ENEMIES :0/5", g.totalenemies.text);
    }

    /// <summary>
    /// The choices map to first weapons 0→3, 1→4, 2→5, 3→6, 4→0.
    /// </summary>
    [Theory]
    [InlineData(0, 3)]
    [InlineData(1, 4)]
    [InlineData(2, 5)]
    [InlineData(3, 6)]
    [InlineData(4, 0)]
    public void EachChoiceGivesItsWeapon(int choice, int firstWeapon)
    {
        PlayerPrefs.SetInt("Currentweapon", choice);
        Gamemanagers g = Open(0);
        Assert.Equal(firstWeapon, g.player.GetComponent<PlayerWeapons>().firstWeapon);
        Assert.True(g.slectedwepon[choice].GetComponent<WeaponBehavior>().haveWeapon);
        Assert.True(g.gunchangebtns[choice].activeSelf);
    }

    [Fact]
    public void GoShowsTheLevelAndRunsTheClockWhichStandsBeforeAndAfterFail()
    {
        // Opening already ran a frame. The clock stands at 0.00 before go, gains one 0.02 frame
        // after go at timeScale 1, and stands again after fail.
        Gamemanagers g = Open(1);
        Program.Frame();
        Assert.Equal("0.00", timer.instence.timeTxt.text);
        g.leveldiscription_fn();
        Program.Frame();
        Assert.False(g.leveldiscription_pnl.activeSelf);
        Assert.True(g.levels[1].activeSelf);
        Assert.Equal("0.02", timer.instence.timeTxt.text);
        g.Levelfail_fn();
        Program.Frame();
        Assert.Equal("0.02", timer.instence.timeTxt.text);
    }

    [Fact]
    public void KillsCountUpAndTheTargetShowsTheEnd()
    {
        // Level 0 needs 2 kills, and its end shows with the exit prompt. Level 2 needs 3 kills,
        // and its end shows without the prompt.
        Gamemanagers g = Open(0);
        g.enemydie();
        Assert.Equal("ENEMIES :1/2", g.totalenemies.text);
        Assert.False(g.end[0].activeSelf);
        g.enemydie();
        Assert.True(g.end[0].activeSelf && g.moveToExit.activeSelf);
        g = Open(2);
        g.enemydie();
        g.enemydie();
        g.enemydie();
        Assert.True(g.end[2].activeSelf);
        Assert.False(g.moveToExit.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndAsksForAnAdResumeUndoesIt()
    {
        Gamemanagers g = Open(0);
        int ads = Advertising.interstitialsAsked;
        g.pouse_fn();
        Assert.True(g.pouse_pnl.activeSelf && timer.ispous);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(ads + 1, Advertising.interstitialsAsked);
        g.Resume_fn();
        Assert.False(g.pouse_pnl.activeSelf || timer.ispous);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void FailShowsTheFailPanelAndAsksForAnAd()
    {
        Gamemanagers g = Open(0);
        int ads = Advertising.interstitialsAsked;
        g.Levelfail_fn();
        Assert.True(g.Gamefail_pnl.activeSelf);
        Assert.Equal(ads + 1, Advertising.interstitialsAsked);
    }

    [Fact]
    public void CompleteOpensTheNextLevelOnceAndPaysTheReward()
    {
        // Completing level 0 opens level 1 and pays the timer's reward (150). Completing it again,
        // on the same manager or on a new one, leaves OpenLevels at 1.
        Gamemanagers g = Open(0);
        g.level_cmplt();
        Assert.Equal(1, PlayerPrefs.GetInt("OpenLevels"));
        Assert.Equal(timer.instence.reward, PlayerPrefs.GetInt("TotalCash"));
        Assert.True(g.missioncmplt_p.activeSelf);
        g.level_cmplt();
        Open(0).level_cmplt();
        Assert.Equal(1, PlayerPrefs.GetInt("OpenLevels"));
    }

    [Fact]
    public void NextRestartAndHomeAskForTheirScenes()
    {
        // next from level 2 saves level 3 and asks for GP. From level 7 it asks for MM and opens
        // an address.
        Gamemanagers g = Open(2);
        g.next();
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Equal("GP", SceneManager.requested);
        Open(7).next();
        Assert.Equal("MM", SceneManager.requested);
        Assert.NotNull(Application.openedURL);
        g.Restart_fn();
        Assert.Equal("GP", SceneManager.requested);
        g.Home_fn();
        Assert.Equal("MM", SceneManager.requested);
    }
}
