/*
 * Drives the game through Session.Run scripts of waits, clicks and shows, starting from prefs
 * dated Today, and checks the rock belt: spawning, tapping ores through their tiers, selling at
 * the target, HP bars and the spawner upgrade panel. Each test reads its results back from the
 * printed output, the screen dump and the saved prefs.
 */
using System.Linq;
using Xunit;
using static Session;

public class BeltTests
{

    /// <summary>
    /// Takes the x of every printed a1Rock(Clone) line: splitting "a1Rock(Clone) (-3.5, 0, 0)" on
    /// '(' and ',' gives "a1Rock", "Clone) ", "-3.5", …, so index 2 is x; clones of the later tiers
    /// are not counted.
    /// </summary>
    static float[] Rocks(Session s)
    {
        return s.Output.Split('\n').Where(l => l.StartsWith("a1Rock(Clone) (")).Select(l => float.Parse(l.Split('(', ',')[2])).ToArray();
    }

    [Fact]
    public void SpawnerMakesRocksThatRideTheBelt()
    {
        var s = Run("wait 10;show", Prefs(Today));
        // First after 1.8 s, then every 1.5 - 0.04 x 0.1 s.
        var rocks = Rocks(s);
        // Spawns at 1.8 s and then every 1.496 s land at 1.8, 3.296, 4.792, 6.288, 7.784 and 9.28;
        // the next one, at 10.776, falls after the 10 s wait.
        Assert.Equal(6, rocks.Length);
        // The largest x belongs to the rock made first, about 8.2 s on the belt, so this range
        // pins both the spawn point and the belt speed.
        Assert.InRange(rocks.Max(), -3.6f, -3.3f);
        Assert.Equal("1", s.Text("SpawnButton/Text"));
    }

    [Fact]
    public void TappingAnOreHurtsItAndBreaksItIntoTheNextOre()
    {
        // The tap comes at 2 s, just after the first rock appears at 1.8 s, so exactly one rock
        // can be hit.
        var s = Run("wait 2;click a1Rock(Clone);wait 0.1;show Canvas/TagPanel", Prefs(Today));
        Assert.Equal("90", s.Text("Canvas/TagPanel/HP_bar(Clone)/1"));
        Assert.Equal(1, s.Int("achv_counts0"));

        // Factory level 25 taps for 250: a rock breaks at once into a first tier, which breaks
        // into its second tier (the last tier a4Zan1 stays).
        var clicks = string.Concat(new[] { "a1Tie1", "a2Gui1", "a3Tao1", "a4Zan1" }.Select(n => string.Concat(Enumerable.Repeat("click " + n + "(Clone);", 40)) + "wait 0.1;"));
        s = Run("wait 2;click a1Rock(Clone);wait 0.1;" + clicks + "show", Prefs(("factoryLevel", 25), Today));
        Assert.Empty(Rocks(s));
        // With a predicate, Assert.Single passes only when exactly one of the four names has a
        // printed clone line.
        Assert.Single(new[] { "a1Tie2", "a2Gui2", "a3Tao2", "a4Zan1" }, n => s.Line(n + "(Clone)") != null);
    }

    [Fact]
    public void OreSoldAtTheTargetPaysWithFactoryAndBankBonus()
    {
        // By 24.5 s only the first rock can have reached the target, so the gain is a single
        // payment; the 100 is the money a game starts with when no money pref is given.
        var s = Run("wait 24.5;show", Prefs(("factoryLevel", 10), ("bankMoneyBones", 0.2f), Today));
        // 1 x (0.5 + 1) x (0.2 + 1)
        Assert.Equal(100 + 1.8f, s.Float("money"), 3);
        Assert.Equal(1, s.Int("achv_counts4"));
        // The sold rock's bar is gone; a bar shows once its rock is past x -9.85.
        Assert.Equal(Rocks(s).Count(x => x > -9.8f), s.Output.Split('\n').Count(l => l == "Canvas/TagPanel/HP_bar(Clone)"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void HpBarsFollowTheSetting(int setting, bool shown)
    {
        // At 3 s only the rock from 1.8 s exists, since the second comes at 3.296 s.
        var s = Run("wait 3;show Canvas/TagPanel", Prefs(("setting_hp", setting), Today));
        Assert.Equal(shown, s.Line("Canvas/TagPanel/HP_bar(Clone)") != null);
    }

    [Fact]
    public void SpawnerUpgradeBuysLevelsItCanPay()
    {
        var s = Run("wait 1;click SpawnButton;wait 1;show Canvas/UpSpawnPanel;click Canvas/UpSpawnPanel/5/3;"
            + "click Canvas/UpSpawnPanel/5/2;click Canvas/UpSpawnPanel/5/3;show Canvas/UpSpawnPanel;click Canvas/UpSpawnPanel/1;wait 1;show", Prefs(Today));
        // The first 5/3 click buys one level; after the 5/2 click the next 5/3 click does not buy,
        // because it is disabled.
        Assert.Equal(2, s.Int("spawnLevel"));
        Assert.Equal(100 - 13.75f, s.Float("money"));
        Assert.Contains("Canvas/UpSpawnPanel/3/1: 0.1\n", s.Output);
        // The price label reads 13 while 13.75 is charged, so the shown price drops the fraction.
        Assert.Contains("Canvas/UpSpawnPanel/5/3/0: 13\n", s.Output);
        Assert.Equal("Canvas/UpSpawnPanel/5/3 [disabled]", s.Line("Canvas/UpSpawnPanel/5/3"));
        // The price shown after the 5/2 click, 8.875K, is more than the 86.25 left, which is why
        // 5/3 is disabled.
        Assert.Contains("Canvas/UpSpawnPanel/5/3/0: 8.875K\n", s.Output);
        Assert.DoesNotContain("UpSpawnPanel", s.Screen);

        s = Run("wait 1;click SpawnButton;wait 1;show Canvas/UpSpawnPanel", Prefs(("money", 0f), Today));
        // With no money the buy button is disabled as soon as the panel opens.
        Assert.Equal("Canvas/UpSpawnPanel/5/3 [disabled]", s.Line("Canvas/UpSpawnPanel/5/3"));
    }
}
