/*
 * Drives the game through Session.Run scripts of wait, click, show and drag commands against a
 * seeded save, then checks the printed UI lines and the save file left behind. Most runs add Today
 * so that no login reward panel covers the screen. InfoPanelShowsAMessageAndHidesIt instead loads
 * the scene in process and steps the engine by hand.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

public class PanelTests
{
    /// <summary>
    /// Every achievement cell is a clone with this same name, so a path built from it can match
    /// lines from several cells; Cell + "2" is a progress text and Cell + "4" a claim button.
    /// </summary>
    const string Cell = "Canvas/AchievementPanel/Scroll View/Content/ItemCellAchv(Clone)/";

    [Fact]
    public void AchievementsPayTheirStepAndFourTimesThroughTheAd()
    {
        // The first claim goes through 3/2 and the second, after reopening, through the ad button
        // 3/3; the seeded count of 6000 covers both the 500 and 2000 targets.
        var s = Run("wait 1;click Canvas/AchievementButton;wait 1;show Canvas/AchievementPanel;click " + Cell + "4;wait 0.6;show Canvas/AchievementPanel/3;"
            + "click Canvas/AchievementPanel/3/2;wait 0.6;show Canvas/AchievementPanel;click " + Cell + "4;wait 0.6;click Canvas/AchievementPanel/3/3;wait 0.6",
            Prefs(("achv_counts0", 6000), Today));
        // First picks the line from the opening show, before any claim moved the target on.
        var first = s.Output.Split('\n').First(l => l.StartsWith(Cell + "2: "));
        Assert.EndsWith(": 6000/500", first);
        Assert.Contains("Canvas/AchievementPanel/3/1: Watching ads\n", s.Output);
        Assert.Contains(Cell + "2: 6000/2000\n", s.Output);
        // 125 diamonds is 25 for the plain claim plus 100 for the ad claim, four times as much;
        // the two claims raise the level to 2, and achv_counts8 records the one ad.
        Assert.Equal((125, 2, 1), (s.Int("diamond"), s.Int("achv_levels0"), s.Int("achv_counts8")));
        // Because the clones share a name, this line can come from any cell with no progress yet.
        Assert.Contains(Cell + "2: 0/100\n", s.Output);
        Assert.Contains(Cell + "4 [disabled]\n", s.Output);

        // At level 5 with 60000 counted, the button prints Max and the progress prints the bare
        // count with no target.
        s = Run("wait 1;click Canvas/AchievementButton;wait 1;show Canvas/AchievementPanel", Prefs(("achv_counts0", 60000), ("achv_levels0", 5), Today));
        Assert.Contains(Cell + "4/0: Max\n", s.Output);
        Assert.Contains(Cell + "2: 60000\n", s.Output);

        // A cell other than the first, reached by its index; a second click while the tip hides pays nothing.
        s = Run("wait 1;click Canvas/AchievementButton;wait 1;click Canvas/AchievementPanel/Scroll View/Content/4/4;wait 0.6;click Canvas/AchievementPanel/3/2;click Canvas/AchievementPanel/3/2;wait 0.6",
            Prefs(("achv_counts4", 15000), Today));
        // 25 diamonds and level 1 show that the second click on 3/2 paid nothing.
        Assert.Equal((25, 1), (s.Int("diamond"), s.Int("achv_levels4")));
    }

    [Fact]
    public void GiftOffersArePaidThroughTheAd()
    {
        // Each minute an offer comes 4 times in 10: claim any that shows.
        var minute = "wait 60.1;click Canvas/GivePanel/0;click Canvas/GivePanel/1;wait 0.6;show Canvas/GivePanel/2;click Canvas/GivePanel/2/4;wait 0.1;show Canvas/GivePanel;";
        // Offers are random, so fifteen minutes are run and the test only needs at least one to
        // show.
        var s = Run(string.Concat(Enumerable.Repeat(minute, 15)), Prefs(Today));
        var amounts = s.Output.Split('\n').Where(l => l.StartsWith("Canvas/GivePanel/2/3: ")).Select(l => l.Split(": ")[1]).ToList();
        Assert.NotEmpty(amounts);
        // Each paid offer adds one to both achv_counts7 and achv_counts8.
        Assert.Equal(amounts.Count, s.Int("achv_counts7"));
        Assert.Equal(amounts.Count, s.Int("achv_counts8"));
        // Money is dps 108 x 20; diamonds 20 to 59.
        Assert.All(amounts, a => Assert.True(a == "$2.16K" || int.Parse(a) is >= 20 and < 60, a));
        // Only the amounts without a leading $ are diamonds, and together they must make up the
        // whole diamond total.
        Assert.Equal(amounts.Where(a => a[0] != '$').Sum(int.Parse), s.Int("diamond"));
        // Each popup closes once paid: shown once, gone by the next look.
        Assert.Equal(amounts.Count, s.Output.Split('\n').Count(l => l == "Canvas/GivePanel/2"));
    }

    [Fact]
    public void SettingsToggleHpBarsAndSwitchTheLanguageFromTheSystemOne()
    {
        // Button 2 turns the HP display off and button 9 switches the language; the child process
        // starts with a German LANG.
        var s = Run("wait 1;click Canvas/SettingButton;wait 1;show Canvas/SettingPanel;click Canvas/SettingPanel/2;click Canvas/SettingPanel/9;show Canvas/SettingPanel",
            Prefs(Today), "de_DE.UTF-8");
        Assert.Contains("Canvas/SettingPanel/0: settings\n", s.Output);
        Assert.Contains("Canvas/SettingPanel/2/0: HP Display schließen\n", s.Output);
        // The last show has the title in the newly chosen language, which is saved as LanguageType
        // 6.
        Assert.Equal("設定", s.Text("Canvas/SettingPanel/0"));
        Assert.Equal((0, 6), (s.Int("setting_hp"), s.Int("LanguageType")));
    }

    [Fact]
    public void ChallengeButtonShowsItsPanel()
    {
        // The panel is missing from the first full show and appears in the second.
        var s = Run("wait 1;show;click Canvas/ChallengeButton;show", Prefs(Today));
        Assert.Single(s.Output.Split('\n'), l => l == "Canvas/ChallengePanel");
    }

    [Fact]
    public void InfoPanelShowsAMessageAndHidesIt()
    {
        MyScene.Load();
        Engine.Run(0.1f);
        var mainUI = MyData.Instance.mainUI;
        mainUI.showInfoPanel("saved");
        var info = mainUI.InfoPanel.GetComponent<CanvasGroup>();
        Assert.Equal("saved", mainUI.InfoPanel.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().text);
        // 0.7 s after showing, the panel is still fully opaque; 0.2 s later its alpha has reached
        // 0.
        Engine.Run(0.7f);
        Assert.Equal(1, info.alpha);
        Engine.Run(0.2f);
        Assert.Equal(0, info.alpha);
    }

    [Fact]
    public void DebugOverlayReportsAndItsButtonsWork()
    {
        var s = Run("wait 1.1;show Canvas/DebugerView;click Canvas/DebugerView/AddMoney;click Canvas/DebugerView/AddDiamond;click Canvas/DebugerView;"
            + "wait 1.1;show;click Canvas/DebugerView/EditorTest;click Canvas/DebugerView/DeletePrefs", Prefs(Today));
        // The overlay's report lines are printed together, in this order.
        Assert.Contains("fps:50\ndps:108\nGameObject数量：", s.Output);
        Assert.DoesNotContain("DebugerView", s.Screen);
        // 100100 is the starting 100 plus the 100000 from AddMoney; 1000 diamonds come from
        // AddDiamond alone.
        Assert.Equal((100100f, 1000), (s.Float("money"), s.Int("diamond")));
        Assert.Null(s.Save["ints"]["openTimes"]);
        // The Replace lets the stderr text match whether or not a maxLevel part follows level=100.
        Assert.Contains("[level=100]", s.Errors.Replace(" [maxLevel", "]"));

        s = Run("wait 1;click Canvas/DebugerView/AddMoney;wait 1.1;click Canvas/DebugerView/ClearData;wait 1;show Canvas/MoneyText", Prefs(Today));
        Assert.Null(s.Save["floats"]["money"]);
        // ClearData removes the saved money, so the screen falls back to the starting $100.
        Assert.Equal("$100", s.Text("Canvas/MoneyText"));
    }

    [Theory]
    [InlineData(-20, 0, 2)]
    [InlineData(-500, 0, 10)]
    [InlineData(500, 0, -10.5)]
    [InlineData(-5, 20, 0)]
    public void DraggingSidewaysPansTheCamera(float dx, float dy, float x)
    {
        var s = Run($"wait 0.1;drag Main Camera {dx} {dy};show Main Camera", Prefs(Today));
        // Horizontal drags move the camera by -0.1 per unit and are clamped: -20 gives 2, -500 is
        // held at 10, 500 at -10.5, and a mostly vertical drag leaves x at 0.
        Assert.Equal($"Main Camera ({x.ToString(System.Globalization.CultureInfo.InvariantCulture)}, 3, -10)", s.Line("Main Camera"));
    }
}
