/*
 * Runs shop, factory and bank scripts through Session.Run, then checks the popups' printed text
 * and the money, diamonds, chips and counters left in the save. Random box contents are checked by
 * range and summed over the eight mech slots.
 */
using Xunit;
using static Session;

public class ShopTests
{
    /// <summary>
    /// Each box is a child of this content path by index, and its button is child 2.
    /// </summary>
    const string Box = "Canvas/ShopPanel/Scroll View/Content/";

    [Fact]
    public void FactoryUpgradeBuysLevelsAndRechecksThePrice()
    {
        // The first attempts run on the starting 100, then AddMoney adds 100000, the panel shows
        // again, and button 1 closes the panel.
        var s = Run("wait 1;click Canvas/FactoryButton;wait 1;click Canvas/FactoryPanel/5/3;show Canvas/FactoryPanel;click Canvas/FactoryPanel/5/2;"
            + "show Canvas/FactoryPanel;click Canvas/DebugerView/AddMoney;wait 0.6;show Canvas/FactoryPanel;click Canvas/FactoryPanel/1;wait 1;show", Prefs(Today));
        Assert.Equal(2, s.Int("factoryLevel"));
        Assert.Equal(1, s.Int("achv_counts1"));
        // One level bought for 12.75.
        Assert.Equal(100000 + 100 - 12.75f, s.Float("money"));
        Assert.Contains("Canvas/FactoryPanel/2/1: 2\n", s.Output);
        Assert.Contains("Canvas/FactoryPanel/3/1: 0.1%\n", s.Output);
        Assert.Contains("Canvas/FactoryPanel/5/3 [disabled]\n", s.Output);
        // The last show, after AddMoney, lists 5/3 enabled again, so the price is checked anew.
        Assert.Equal("Canvas/FactoryPanel/5/3", s.Line("Canvas/FactoryPanel/5/3"));
        Assert.DoesNotContain("FactoryPanel", s.Screen);
    }

    [Fact]
    public void FreeBoxGrantsChipsAndStartsTheTenHourCountdown()
    {
        var s = Run("wait 1;click Canvas/ShopButton;wait 1;click " + Box + "0/2;wait 1.5;show Canvas/ShopPanel;click Canvas/ShopPanel/3/4;wait 0.1", Prefs(Today));
        // After 1.5 s the ten-hour countdown already reads 9:59:58, and the box button stays
        // disabled while it runs.
        Assert.Equal("9:59:58", s.Text(Box + "0/2/0"));
        Assert.Equal(Box + "0/2 [disabled]", s.Line(Box + "0/2"));
        Assert.Equal("You Opened Free Box", s.Text("Canvas/ShopPanel/3/0"));
        var amount = int.Parse(s.Text("Canvas/ShopPanel/3/2").TrimStart('+'));
        Assert.InRange(amount, 1, 3);
        int owned = 0, chips = 0;
        // The free box grants exactly one new mech, and its chips equal the amount shown.
        for (int m = 1; m <= 8; m++) { owned += s.Int("mech_m" + m); chips += s.Int("mech_c" + m); }
        Assert.Equal((1, amount), (owned, chips));
    }

    [Fact]
    public void AdAndBoughtBoxesPayTheirPriceAndGrantChips()
    {
        var s = Run("wait 1;click Canvas/ShopButton;wait 1;click " + Box + "0/3;click Canvas/ShopPanel/3/3;click " + Box + "1/2;show Canvas/ShopPanel;"
            + "click Canvas/ShopPanel/3/4;click " + Box + "3/2;wait 1;show Canvas/ShopPanel;click Canvas/ShopPanel/4/5;wait 0.1;show",
            Prefs(("money", 150f), ("diamond", 250), Today));
        Assert.Equal(149, s.Float("money"));
        Assert.Equal(50, s.Int("diamond"));
        Assert.Equal(1, s.Int("shop_btn2_times"));
        // achv_counts3 counts the three boxes opened: ad, coin and gold.
        Assert.Equal(3, s.Int("achv_counts3"));
        Assert.Equal(1, s.Int("achv_counts8"));
        Assert.Contains(Box + "1/2/0: 100\n", s.Output);
        Assert.Equal("You Opened Gold Chest", s.Text("Canvas/ShopPanel/4/0"));
        Assert.Equal(Box + "2/2 [disabled]", s.Line(Box + "2/2"));
        Assert.Equal(Box + "4/2 [disabled]", s.Line(Box + "4/2"));
        int chips = 0;
        for (int m = 1; m <= 8; m++) chips += s.Int("mech_c" + m);
        // Ad box 1 to 3, coin box 1 to 5, gold box two draws of 8 to 14.
        Assert.InRange(chips, 18, 36);
        // Button 4/5 closed the gold chest result before the final show.
        Assert.DoesNotContain("ShopPanel/4/0", s.Screen);
    }

    [Fact]
    public void BankSaleResetsMechsForALastingBonus()
    {
        var s = Run("wait 1;click Canvas/BankButton;wait 1;show Canvas/BankPanel;click Canvas/BankPanel/11;wait 0.1;show",
            Prefs(("factoryLevel", 10), ("spawnLevel", 7), ("mech_m1", 5), ("mech_s1", 3), ("mech_c1", 4), ("p1", 0), ("diamond", 25),
                ("money", 1500f), ("bankMoneyBones", 0.5f), Today));
        // dps 5 + 3 x 13 + 7 x 13 + 10 x 3 + 7 = 172
        Assert.Contains("Canvas/BankPanel/5: +222%\n", s.Output);
        Assert.Contains("Canvas/BankPanel/8: 1\n", s.Output);
        Assert.Equal("Sell Success", s.Text("Canvas/BankPanel/2"));
        Assert.Equal("+222%", s.Text("Canvas/BankPanel/4"));
        Assert.Equal("+", s.Text("p1/0"));
        // The sale clears the mechs and resets both levels to 1, but keeps the diamonds.
        Assert.Equal((0, 0, 0, 1, 1, 25), (s.Int("mech_m1"), s.Int("mech_s1"), s.Int("mech_c1"), s.Int("factoryLevel"), s.Int("spawnLevel"), s.Int("diamond")));
        // The bonus becomes 2.22 in place of the old 0.5 rather than adding to it, and bankLuck
        // starts at 1.
        Assert.Equal((0, 2.22f, 1, 1), (s.Float("money"), s.Float("bankMoneyBones"), s.Int("bankLuck"), s.Int("achv_counts6")));

        // Factory level 9 is below the level the bank needs for a sale.
        s = Run("wait 1;click Canvas/BankButton;wait 1;show", Prefs(("factoryLevel", 9), ("bankMoneyBones", 0.5f), ("bankLuck", 3), Today));
        Assert.Equal("Factory Level of 10 can be Sold", s.Text("Canvas/BankPanel/2"));
        Assert.Equal("3", s.Text("Canvas/BankPanel/7"));
        // Without enough factory level, the sell button stays disabled.
        Assert.Equal("Canvas/BankPanel/11 [disabled]", s.Line("Canvas/BankPanel/11"));
    }
}
