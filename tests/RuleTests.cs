/*
 * Reads the item table directly: the first tie tier has 500 HP and pays 10, it links to the second
 * tier, and rocks and last tiers have no next.
 */
using Xunit;

public class RuleTests
{
    [Fact]
    public void ItemTableLinksEachTierToTheNext()
    {
        var items = MyDef.Instance.ItemBeanDict;
        var tie1 = items[MyDef.ItemType.a1Tie1];
        Assert.Equal(500, tie1.HP);
        Assert.Equal(10, tie1.money);
        Assert.True(tie1.hasNext);
        Assert.Equal(MyDef.ItemType.a1Tie2, tie1.next.itemType);
        Assert.False(items[MyDef.ItemType.a1Rock].hasNext);
        Assert.False(items[MyDef.ItemType.a1Tie5].hasNext);
        Assert.False(items[MyDef.ItemType.a2Gui5].hasNext);
    }
}
