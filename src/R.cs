/// <summary>UI相关资源</summary>
public class R
{
    public const string UI_HP_bar = "UI/HP_bar";
    /// <summary>
    /// Each constant is a Resources path loaded with Resources.Load&lt;GameObject&gt;, as the
    /// panels do for the item and diamond-bar prefabs.
    /// </summary>
    public const string UI_ItemCell = "UI/ItemCell";
    public const string UI_ShopItemCell = "UI/ShopItemCell";
    public const string UI_StrengthItemCell = "UI/StrengthItem";
    public const string UI_MoneyBar = "UI/Money_Bar";
    public const string UI_DiamondBar = "UI/Diamond_Bar";
    public const string UI_ItemCellAchv = "UI/ItemCellAchv";

}
