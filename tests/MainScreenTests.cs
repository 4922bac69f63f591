/*
 * Launches the game from stored prefs, or from a save file shared between runs, and checks the
 * main screen: formatted money and diamonds, hidden panels, autosave and restore, the star bonus,
 * the daily login reward and offline earnings. A test that relaunches passes the same NewFile()
 * path to both runs, so the second run starts from what the first one saved.
 */
using System;
using Xunit;
using static Session;

public class MainScreenTests
{

    [Fact]
    public void LaunchHidesPanelsAndCountsUpToTheStoredMoney()
    {
        var s = Run("wait 1;show", Prefs(("money", 1234567f), ("diamond", 7), Today));
        // 1234567 shows as $1.2345M, not $1.2346M, so the fraction is cut after four digits rather
        // than rounded.
        Assert.Equal("$1.2345M", s.Text("Canvas/MoneyText"));
        Assert.Equal("7", s.Text("Canvas/DiamondText"));
        foreach (var panel in new[] { "Factory", "Shop", "Achievement", "Refit", "Bank", "Challenge", "Add", "UpMech", "UpSpawn", "Setting", "Info", "Login" })
            Assert.Null(s.Line("Canvas/" + panel + "Panel"));
    }

    [Fact]
    public void AutosaveCountsPlayTimeAndARelaunchRestoresTheGame()
    {
        var file = NewFile();
        // The setting clicks account for setting_hp being 0 and for the 工厂 title after the
        // relaunch; the other clicks add money and equip m1YaLi on slot p1.
        var first = Run("wait 1;click Canvas/DebugerView/AddMoney;click p1;wait 1;click Canvas/AddPanel/Scroll View/Content/m1YaLi/3;"
            + "click Canvas/SettingButton;wait 1;click Canvas/SettingPanel/2;click Canvas/SettingPanel/4;wait 0.1",
            Prefs(("mech_m1", 1), ("mech_s1", 2), ("mech_c1", 5), ("diamond", 9), ("factoryLevel", 4), ("spawnLevel", 6), Today), file: file);
        // About 3 s of play, each save made before that second is counted.
        Assert.InRange(first.Int("achv_counts2"), 2, 3);
        // No prefs are passed, so everything asserted below comes from the file the first run
        // wrote.
        var s = Run("wait 1;click Canvas/FactoryButton;wait 1;show", file: file);
        // 100 more than 100000, and shown as $100.1K, the same cut-off formatting.
        Assert.Equal(100100, s.Float("money"));
        Assert.Equal("$100.1K", s.Text("Canvas/MoneyText"));
        Assert.Equal("9", s.Text("Canvas/DiamondText"));
        Assert.Equal("4", s.Text("Canvas/FactoryPanel/2/1"));
        Assert.Equal("6", s.Text("SpawnButton/Text"));
        Assert.Equal((1, 2, 5), (s.Int("mech_m1"), s.Int("mech_s1"), s.Int("mech_c1")));
        // p1 holds mech index 0, that is m1; the clone name ends in 2 because mech_s1 was 2.
        Assert.Equal("1", s.Text("p1/0"));
        Assert.NotNull(s.Line("p1/m1YaLi2(Clone)"));
        Assert.Equal(0, s.Int("p1"));
        Assert.Equal("工厂", s.Text("Canvas/FactoryPanel/0"));
        Assert.Equal(0, s.Int("setting_hp"));
    }

    [Fact]
    public void RelaunchTakesTheStarBonusFromTheStoredStar()
    {
        var s = Run("wait 1;click Canvas/RefitButton;wait 1;click Canvas/RefitPanel/3/Content/m1YaLi;show Canvas/RefitPanel/4",
            Prefs(("mech_m1", 30), ("mech_s1", 1), Today));
        // Level 30 with star 1 still shows 1 in both fields.
        Assert.Equal("1", s.Text("Canvas/RefitPanel/4/3"));
        Assert.Equal("1", s.Text("Canvas/RefitPanel/4/5"));
    }

    [Fact]
    public void DailyRewardIsPaidOnceADay()
    {
        var file = NewFile();
        var s = Run("wait 1;show;click Canvas/LoginPanel/5;wait 1", Prefs(("loginTimes", 1), ("lastDayLoginTime", Ago(86400))), file: file);
        Assert.Equal("10", s.Text("Canvas/LoginPanel/4"));
        // No lastSaveDate is given, so no offline earnings text appears.
        Assert.Null(s.Line("Canvas/LoginPanel/2"));
        Assert.Equal(10, s.Int("diamond"));
        Assert.Equal(2, s.Int("loginTimes"));
        // The stored login date is rewritten to today, so the second launch of the same file is on
        // the same day.
        Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), s.Str("lastDayLoginTime"));
        var again = Run("wait 1;show;click Canvas/LoginPanel/5;wait 1", file: file);
        // A second launch on the same day shows no login panel and pays no more diamonds.
        Assert.Null(again.Line("Canvas/LoginPanel/0"));
        Assert.Equal(10, again.Int("diamond"));

        // Taken while the panel still slides in, the panel leaves once it is in.
        s = Run("wait 0.1;click Canvas/LoginPanel/5;wait 2;show");
        Assert.DoesNotContain("LoginPanel/", s.Screen);
        Assert.Equal(199, s.Float("money"));
    }

    [Theory]
    [InlineData(3600, "$388", 100 + 388.8f)]
    [InlineData(2 * 86400, "$9.3312K", 100 + 9331.2f)]
    [InlineData(30, null, 100)]
    public void OfflineEarningsAreDpsTimesSecondsAwayCappedAtADay(int away, string shown, float money)
    {
        var s = Run("wait 1;show;click Canvas/LoginPanel/5;wait 1;show", Prefs(("lastSaveDate", Ago(away)), Today));
        Assert.Equal(shown, s.Text("Canvas/LoginPanel/2"));
        // The one-unit slack leaves room for the small earnings made during the run itself.
        Assert.InRange(s.Float("money"), money, money + 1);
        Assert.DoesNotContain("LoginPanel/", s.Screen);
    }
}
