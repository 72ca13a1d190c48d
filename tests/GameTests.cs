/*
 * Drives the game only through Host.Load and Host.Run commands, then checks saved values, Gameplay
 * fields and the captured console text. All tests share static state (the scene list, PlayerPrefs,
 * Time.timeScale, Host.Gameplay and the leaderboard client), so parallel runs are off and the
 * constructor resets that state before each test. Kill and ClearWave play rocks and waves to their
 * end, each bounded by a loop limit so that a rock or level that never changes fails an assertion
 * instead of hanging.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of shared/DESIGN.md, played through the host as a player plays them, then the
/// rules they rest on. Each test starts from empty saved values.</summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// The real console writer, put back in Dispose so later tests and the runner write to it
    /// again.
    /// </summary>
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// Collects everything printed during the test, including the ad, vibration and leaderboard
    /// lines that some tests search for.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// DeleteAll empties both the cached values and the file; clearing GOOGLE_ACCOUNT means nobody
    /// is signed in unless a test sets it; timeScale is static and may have been left at 0 or 0.5
    /// by an earlier test.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GOOGLE_ACCOUNT", null);
        Time.timeScale = 1;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// Read anew on each use, because every Load, including one started by ReStart or StopHome,
    /// makes a new Gameplay.
    /// </summary>
    static Gameplay G { get { return Host.Gameplay; } }

    /// <summary>
    /// Always in the order centre, left, right, matching the InlineData columns of the fire-rate
    /// theory.
    /// </summary>
    static C01_Gun[] Guns { get { return new[] { G.Gun, G.GunL, G.GunR }.Select(g => g.GetComponent<C01_Gun>()).ToArray(); } }

    /// <summary>
    /// Only spawned rocks: the templates are outside the scene list, so they never appear here.
    /// </summary>
    static C_02_HP[] Rocks { get { return UnityEngine.Object.FindObjectsOfType<C_02_HP>(); } }

    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>Steers under the rock, releases the pointer and waits until the rock is gone.</summary>
    static void Kill(C_02_HP rock)
    {
        // Pressing at the rock's x for a second brings the player under it; releasing lets the
        // guns fire, since they hold fire while the pointer is down. The rock's GameObject turns
        // false once destroyed, which ends the loop.
        Run("down " + rock.transform.position.x + " 0", "wait 1", "up");
        for (int i = 0; i < 400 && rock.gameObject; i++)
        {
            Run("wait 0.25");
        }
        Assert.False(rock.gameObject);
    }

    static void ClearWave()
    {
        // Kills the first rock again and again until Level changes, and just waits while no rock
        // is on screen between spawns.
        int level = PlayerPrefs.GetInt("Level");
        for (int i = 0; i < 400 && PlayerPrefs.GetInt("Level") == level; i++)
        {
            if (Rocks.Length > 0)
            {
                Kill(Rocks[0]);
            }
            else
            {
                Run("wait 0.25");
            }
        }
        Assert.Equal(level + 1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void StartSetsDefaultsReplaysUpgradesAndSubmitsTheLevel()
    {
        Host.Load();
        // HasKey is checked so a missing key shows as -1 rather than the default 0 of GetInt.
        Assert.Equal(new[] { 0, 1, 0, 0, 10, 0 }, new[] { "TopScore", "Level", "S", "FireATKLV", "FireSpeed", "Adsing" }.Select(k => PlayerPrefs.HasKey(k) ? PlayerPrefs.GetInt(k) : -1));
        Assert.Equal(1, PlayerPrefs.GetFloat("FireATK"));

        // Second load replays saved values: attack 1.5 on every gun, fire rate 40 split over the
        // guns, and, with an account set, the saved level 7 goes to the leaderboard.
        PlayerPrefs.SetFloat("FireATK", 1.5f);
        PlayerPrefs.SetInt("FireSpeed", 40);
        PlayerPrefs.SetInt("Level", 7);
        Environment.SetEnvironmentVariable("GOOGLE_ACCOUNT", "player@example.com");
        Host.Load();
        Assert.All(Guns, g => Assert.Equal(1.5f, g.ATK));
        Assert.Equal(40, Guns.Sum(g => g.hSliderValue));
        Assert.Equal(40, G.FireSpeedUpMoneyNeeded);
        Assert.InRange(G.FireATKUpMoneyNeeded, 14, 15);
        Assert.Equal("YOUR_LEADERBOARD_ID: 7", SA.Android.GMS.Games.AN_Games.GetLeaderboardsClient().Submitted.Last());
    }

    [Theory]
    [InlineData("down 0 0")]
    [InlineData("click StartG")]
    public void FirstTouchOrStartButtonSwapsThePanelsAndStartsTheWaves(string command)
    {
        Host.Load();
        // A second with no input must not start the waves.
        Run("wait 1");
        Assert.False(G.round);
        Run(command, "wait 2");
        Assert.False(G.GL1.active);
        Assert.True(G.GL2.active);
        Assert.True(G.GamePlayB);
        Assert.True(G.round);
        Assert.NotEmpty(Rocks);
    }

    [Fact]
    public void ThePlayerFollowsThePointerWhilePressedAndTheGunsFireWhenReleased()
    {
        Host.Load();
        Run("down 30 0", "wait 0.5");
        // The third argument is the decimal precision; GunR sits 4 to the right of the player.
        Assert.Equal(30, G.Player.transform.position.x, 3);
        Assert.Equal(34, G.GunR.transform.position.x, 3);
        Assert.All(Guns, g => Assert.True(g.Stop));
        Assert.Equal(1, Time.timeScale);
        // After release the pointer no longer moves the player, the guns fire and time runs at
        // half speed.
        Run("up", "move -30 0", "wait 0.5");
        Assert.Equal(30, G.Player.transform.position.x, 3);
        Assert.All(Guns, g => Assert.False(g.Stop));
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void AWaveSpawnsRocksThatTheGunsWearDownForCoins()
    {
        Host.Load();
        Run("down 0 0", "up", "wait 2");
        C_02_HP rock = Rocks.Single();
        Assert.Contains(Math.Abs(rock.transform.position.x), new[] { 66.8f, 70.3f, 85f });
        Assert.Equal(86, rock.transform.position.y);
        Assert.Equal(rock.MaxHp, rock.Hp);
        Assert.Equal(G.BeingRockMax, G.BeingRock);
        Assert.Equal(-70, G.RockLV2.transform.position.x);
        int units = rock.gameObject.name == "rock1" ? 1 : rock.gameObject.name == "rock2" ? 3 : 7;

        // A short aim and release must already take at least one point of Hp.
        Run("down " + rock.transform.position.x + " 0", "wait 0.5", "up", "wait 0.5");
        Assert.InRange(rock.Hp, 0, rock.MaxHp - 1);
        Kill(rock);
        Assert.Equal(G.BeingRockMax - units, G.BeingRock);
        Assert.Equal(units, PlayerPrefs.GetInt("S"));
        Run("wait 1");
        // The bar moves from -70 toward 0 in proportion to units destroyed: 3 units of a budget of
        // 30 give -70 + 7 = -63.
        Assert.Equal(-70f + 70f * units / G.BeingRockMax, G.RockLV2.transform.position.x, 3);
    }

    [Fact]
    public void ClearingAWaveSavesTheNextLevelAndTheBestScore()
    {
        Host.Load();
        Run("down 0 0", "up");
        ClearWave();
        Assert.Equal(2, PlayerPrefs.GetInt("TopScore"));
        Assert.True(G.G12345.GetComponent<Animator>().GetBool("UP"));
        Assert.False(G.LVUP);
        Run("wait 2");
        Assert.True(G.round);
        Assert.Equal(2, G.RockLV);
        // Level 2 gives 2 * 3 / 4.5 * 30 + 10 = 50.
        Assert.Equal(2 * 3 / 4.5f * 30 + 10, G.RockMaxHP, 3);
    }

    [Fact]
    public void AnAdIsShownOnEveryThirdLevelUpOnly()
    {
        Host.Load();
        Run("down 0 0", "up");
        for (int level = 1; level <= 3; level++)
        {
            ClearWave();
            Run("wait 0.1");
            // Splitting on the ad line and subtracting one counts its occurrences so far.
            Assert.Equal(level == 3 ? 1 : 0, output.ToString().Split("(ad shown: video)").Length - 1);
            // The saved counter runs 1, 2, 0 as the ad fires on the third level-up.
            Assert.Equal(level % 3, PlayerPrefs.GetInt("Adsing"));
        }
    }

    [Fact]
    public void UpgradesAreChargedAtTheOldPriceAndRaiseIt()
    {
        PlayerPrefs.SetInt("S", 100);
        Host.Load();
        int atkPrice = G.FireATKUpMoneyNeeded;
        Run("click BAtkUP");
        // Charged the price read before the click, then the price rises by one.
        Assert.Equal(100 - atkPrice, PlayerPrefs.GetInt("S"));
        Assert.Equal(1.1f, PlayerPrefs.GetFloat("FireATK"));
        Assert.All(Guns, g => Assert.Equal(1.1f, g.ATK));
        Assert.Equal(atkPrice + 1, G.FireATKUpMoneyNeeded);

        Run("click BSpeedUP", "click BSpeedUP");
        // Fire-rate prices start at 10 and rise by one per purchase: 10 then 11.
        Assert.Equal(100 - atkPrice - 10 - 11, PlayerPrefs.GetInt("S"));
        Assert.Equal(12, G.FireSpeedUpMoneyNeeded);
        Assert.Equal(10, Guns.Sum(g => g.hSliderValue));
        // Each frame raises the guns' total rate by one toward the purchased 12, so one-frame
        // waits show 11 then 12.
        Run("wait 0.02");
        Assert.Equal(11, Guns.Sum(g => g.hSliderValue));
        Run("wait 0.02");
        Assert.Equal(12, Guns.Sum(g => g.hSliderValue));
    }

    [Fact]
    public void UpgradePanelTabsSwapThePanels()
    {
        Host.Load();
        Run("click OPFireSpeedButton");
        Assert.True(G.FireSpeed.active);
        Assert.False(G.FireATK.active);
        Run("click OPFireATKButton");
        Assert.True(G.FireATK.active);
        Assert.False(G.FireSpeed.active);
    }

    [Fact]
    public void DisplaysShowTheSavedValues()
    {
        PlayerPrefs.SetInt("Level", 57);
        PlayerPrefs.SetInt("TopScore", 123);
        PlayerPrefs.SetInt("S", 250);
        PlayerPrefs.SetFloat("FireATK", 1.5f);
        PlayerPrefs.SetInt("FireSpeed", 123);
        Host.Load();
        Run("click OPFireSpeedButton", "wait 0.02", "show");
        // Level 57 lights two digits, best 123 three, coins 250 three; the group positions shift
        // with the digit count.
        Assert.Contains("digits: level 2 at x=-6.6, best 3 at x=-10, coins 3 at x=10.95", output.ToString());
        Assert.Contains("attack digits: 1 . 5 0; fire-rate digits: 1 2 3", output.ToString());
    }

    [Fact]
    public void PausePlayRestartAndHome()
    {
        PlayerPrefs.SetFloat("FireATK", 1.5f);
        Host.Load();
        // Stop pauses time and vibrates; while paused a press does not move the player.
        Run("click Stop", "wait 0.5");
        Assert.Contains("vibrates", output.ToString());
        Assert.Equal(0, Time.timeScale);
        Run("down 30 0", "wait 0.5");
        Assert.Equal(0, G.Player.transform.position.x);
        Run("click Play");
        Assert.Equal(1, Time.timeScale);

        // Each button rebuilds the scene: a new Gameplay, the start panel back, saved attack
        // replayed, and time running again after a frame.
        foreach (string button in new[] { "ReStart", "StopHome" })
        {
            Gameplay before = G;
            Run("click Stop", "click " + button);
            Assert.NotSame(before, G);
            Assert.True(G.GL1.active);
            Assert.All(Guns, g => Assert.Equal(1.5f, g.ATK));
            Run("wait 0.1");
            Assert.Equal(1, Time.timeScale);
        }
    }

    /// <summary>
    /// The rate is split centre, left, right: 21 gives 11, 5, 5; 32 gives 11, 11, 10; 150 gives 50
    /// each, and one more level-up stays at 150.
    /// </summary>
    [Theory]
    [InlineData(10, 10, 0, 0)]
    [InlineData(21, 11, 5, 5)]
    [InlineData(32, 11, 11, 10)]
    [InlineData(150, 50, 50, 50)]
    public void FireRateLevelsSpreadOverTheThreeGunsUpTo150(int fireSpeed, float centre, float left, float right)
    {
        PlayerPrefs.SetInt("FireSpeed", fireSpeed);
        Host.Load();
        Assert.Equal(new[] { centre, left, right }, Guns.Select(g => g.hSliderValue));
        G.AtkspeedLvUp();
        Assert.Equal(Math.Min(fireSpeed + 1, 150), Guns.Sum(g => g.hSliderValue));
    }

    [Theory]
    [InlineData(1, 0, 0)]
    [InlineData(55, 3, 6)]
    public void TheWaveBudgetGrowsFromLevel30(int level, int extraRock, int extraRockHP)
    {
        PlayerPrefs.SetInt("Level", level);
        Host.Load();
        // Calls CallingB directly, without frames, until a wave begins.
        for (int i = 0; i < 1000 && !G.round; i++)
        {
            G.CallingB();
        }
        Assert.Equal(extraRock, G.ExtraRock);
        Assert.Equal(extraRockHP, G.ExtraRockHP);
        // The wave budget beyond extraRockHP lies between 21 and 9 units per rock slot.
        Assert.InRange(G.RockAmount - extraRockHP, 21, 9 * (3 + extraRock));
        Assert.Equal(G.RockAmount, G.BeingRockMax);
    }

    [Theory]
    [InlineData(10, 210)]
    [InlineData(60, 4010)]
    public void RockHpFollowsTheLevel(int level, float maxHp)
    {
        PlayerPrefs.SetInt("Level", level);
        Host.Load();
        Run("click StartG", "wait 2");
        C_02_HP rock = Rocks.Single();
        // Level 10 gives 210 and level 60 gives 4010, within two decimals.
        Assert.Equal(maxHp, G.RockMaxHP, 2);
        int[] lowest = { 40, 60, 80 }, highest = { 79, 99, 99 };
        // Character 4 of "rock1", "rock2" or "rock3" picks the size; each size has its own share
        // of RockMaxHP, 40-79%, 60-99% or 80-99%.
        int type = rock.gameObject.name[4] - '1';
        Assert.InRange(rock.Hp, maxHp * lowest[type] / 100 - 1, (int)(maxHp * highest[type] / 100));
    }

    [Fact]
    public void PurchasesAreRefusedWhenCoinsAreShortOrFireRateIsAt150()
    {
        // Five coins are too few for either upgrade, so nothing is charged or changed.
        PlayerPrefs.SetInt("S", 5);
        Host.Load();
        Run("click BAtkUP", "click BSpeedUP");
        Assert.Equal(5, PlayerPrefs.GetInt("S"));
        Assert.Equal(1, PlayerPrefs.GetFloat("FireATK"));
        Assert.Equal(10, PlayerPrefs.GetInt("FireSpeed"));

        PlayerPrefs.SetInt("S", 1000);
        // At rate 150 the purchase is refused even with coins, and the maximum panel replaces the
        // fire-rate digits.
        PlayerPrefs.SetInt("FireSpeed", 150);
        Host.Load();
        Run("click BSpeedUP");
        Assert.Equal(1000, PlayerPrefs.GetInt("S"));
        Assert.True(G.FireSpeedMax.active);
        Assert.False(G.FireSpeed12345.active);
    }
}
