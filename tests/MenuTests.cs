using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void Job01_MenuPagesOpenAndReturnWithOnePageOfHistory()
    {
        Run("tap MenuHandler ShowShopPage");
        Assert.True(Shown("ShopPage"));
        Run("tap MenuHandler CloseShopPage");
        Assert.False(Shown("ShopPage"));
        Assert.True(Shown("MenuPage"));

        Run("tap MenuHandler ShowSelectModePage", "wait 1.5");
        Assert.Equal(UnityEngine.Vector3.one, Find("RacingMode").transform.localScale);
    }
}
