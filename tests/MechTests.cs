/*
 * Checks mechs on the slots p1 and p2: the add panel that equips and unequips them, what each of
 * the eight mechs does to passing ores, the upgrade and release panel, and the refit panel that
 * raises a star with diamonds and chips. In the prefs a slot holds the zero-based index of its
 * mech, while mech_mN holds that mech's level, mech_sN its star and mech_cN its chips.
 */
using System.Linq;
using Xunit;
using static Session;

public class MechTests
{
    const string Cells = "Canvas/AddPanel/Scroll View/Content/";

    [Fact]
    public void EquipPutsAMechOnTheSlotAndUnequipTakesItOff()
    {
        // m2 already stands on p2, and there is no mech_m3 pref, so m2's equip button is disabled
        // and m3 gets no cell.
        var s = Run("wait 1;click p1;wait 1;show Canvas/AddPanel;click " + Cells + "m1YaLi/3;wait 0.1;show p1;wait 1",
            Prefs(("mech_m1", 2), ("mech_s1", 2), ("mech_m2", 3), ("p2", 1), Today));
        Assert.Equal("2", s.Text(Cells + "m1YaLi/0"));
        Assert.Equal("2", s.Text(Cells + "m1YaLi/1"));
        Assert.Equal(Cells + "m2DiaS/3 [disabled]", s.Line(Cells + "m2DiaS/3"));
        Assert.Null(s.Line(Cells + "m3ChiL"));
        Assert.Equal("2", s.Text("p1/0"));
        // The clone name ends in the star, 2 here, not the level.
        Assert.NotNull(s.Line("p1/m1YaLi2(Clone)"));
        Assert.Equal(0, s.Int("p1"));

        // The 0/1 click unequips the mech, leaving p1 empty.
        s = Run("wait 1;click p1;wait 1;click " + Cells + "m1YaLi/3;click " + Cells + "0/1;wait 0.1;show p1;wait 1", Prefs(("mech_m1", 2), Today));
        Assert.Equal("+", s.Text("p1/0"));
        Assert.Null(s.Line("p1/m1YaLi1(Clone)"));
        // The p1 key is removed from the saved ints, not set to another value.
        Assert.Null(s.Save["ints"]["p1"]);

        // A mech released from another slot while the panel is open can then be equipped here.
        s = Run("wait 1;click p1;wait 1;click p2;wait 1;click Canvas/UpMechPanel/3/3;wait 1;click " + Cells + "m1YaLi/3;click " + Cells + "m2DiaS/3;wait 0.1;show p1",
            Prefs(("mech_m1", 1), ("mech_m2", 1), ("p2", 1), Today));
        Assert.NotNull(s.Line("p1/m2DiaS1(Clone)"));
        Assert.Equal(1, s.Int("p1"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    public void EachMechActsOnThePassingOres(int mech)
    {
        // Only mech number mech+1 is owned, at level 1, and it stands on p1, whose pref is its
        // zero-based index.
        var s = Run("wait 7;show", Prefs(("mech_m" + (mech + 1), 1), ("p1", mech), Today));
        var hp = s.Screen.Split('\n').Where(l => l.StartsWith("Canvas/TagPanel/HP_bar(Clone)/1: ")).Select(l => int.Parse(l.Split(": ")[1])).ToList();
        if (mech == 7)
        {
            // Mech8 pulls the ores in reach to itself and pays 3 x 1.05 for each.
            var pulled = (s.Float("money") - 100) / 3.15f;
            Assert.True(pulled >= 1 && System.Math.Abs(pulled - System.Math.Round(pulled)) < 0.01, "paid " + s.Float("money"));
        }
        else
        {
            // The first bar shown has lost at least 5 points and its ore is still whole.
            Assert.InRange(hp[0], 1, 95);
        }
    }

    [Fact]
    public void UpgradeBuysMechLevelsAndReleaseTakesTheMechOff()
    {
        var s = Run("wait 1;click p1;wait 1;show Canvas/UpMechPanel;click Canvas/UpMechPanel/5/3;show p1;click Canvas/UpMechPanel/5/2;"
            + "click Canvas/UpMechPanel/5/3;show Canvas/UpMechPanel;click Canvas/UpMechPanel/3/3;wait 1;show",
            Prefs(("mech_m1", 1), ("p1", 0), ("money", 500f), Today));
        Assert.Contains("Canvas/UpMechPanel/4/1: 11\n", s.Output);
        // Price label 12 against the 12.75 charged below, the same cut fraction as the spawner
        // panel.
        Assert.Contains("Canvas/UpMechPanel/5/3/0: 12\n", s.Output);
        // Read after the first 5/3 click, so the slot already shows the new level 2.
        Assert.Contains("p1/0: 2\n", s.Output);
        Assert.Equal(2, s.Int("mech_m1"));
        Assert.Equal(500 - 12.75f, s.Float("money"));
        // After the 5/2 click the 5/3 button is disabled with 487.25 left.
        Assert.Equal("Canvas/UpMechPanel/5/3 [disabled]", s.Line("Canvas/UpMechPanel/5/3"));
        // The 3/3 release leaves the slot empty and the panel closed.
        Assert.Equal("+", s.Text("p1/0"));
        Assert.DoesNotContain("UpMechPanel", s.Screen);

        // Closed while it still slides in, the panel leaves once it is in.
        s = Run("wait 1;click p1;wait 0.2;click Canvas/UpMechPanel/2;wait 2;show", Prefs(("mech_m1", 1), ("p1", 0), Today));
        Assert.DoesNotContain("UpMechPanel", s.Screen);
    }

    [Fact]
    public void StrengthenSpendsDiamondsAndChipsToRaiseTheStar()
    {
        var s = Run("wait 1;click Canvas/RefitButton;wait 1;click Canvas/RefitPanel/3/Content/m1YaLi;show Canvas/RefitPanel;"
            + "click Canvas/RefitPanel/6/0;wait 2.5;show;click Canvas/RefitPanel/3/Content/m2DiaS;click Canvas/RefitPanel/6/0;wait 2.5",
            Prefs(("mech_m1", 1), ("mech_c1", 9), ("p1", 0), ("mech_m2", 1), ("mech_c2", 4), ("diamond", 120), Today));
        // The label reads chips owned over chips needed: 9 owned, and 4 are taken on success,
        // which leaves 5.
        Assert.Contains("Canvas/RefitPanel/4/7: 9/4\n", s.Output);
        Assert.Contains("Canvas/RefitPanel/6/0/0: 50\n", s.Output);
        Assert.Equal((2, 5), (s.Int("mech_s1"), s.Int("mech_c1")));
        // The second try, on a mech that stands on no slot.
        Assert.Equal((2, 0, 20, 2), (s.Int("mech_s2"), s.Int("mech_c2"), s.Int("diamond"), s.Int("achv_counts5")));
        Assert.Equal("Success", s.Text("Canvas/RefitPanel/5/1"));
        Assert.Equal("2", s.Text("Canvas/RefitPanel/3/Content/m1YaLi/1"));
        // Read from the show made after the first try: m1 has 5 of the 6 chips its next star
        // needs, and the button is disabled.
        Assert.Equal("5/6", s.Text("Canvas/RefitPanel/4/7"));
        Assert.Equal("Canvas/RefitPanel/6/0 [disabled]", s.Line("Canvas/RefitPanel/6/0"));
        // The clone on p1 is renamed for star 2.
        Assert.NotNull(s.Line("p1/m1YaLi2(Clone)"));
    }
}
