/*
 * With no save file at all, the first run saves 100 money and level 1 for factory and spawn, and
 * shows the login reward panel.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartSavesTheNewPlayerAndShowsTheScreen()
    {
        var s = Session.Run("wait 2;show");
        Assert.Equal(100, s.Float("money"));
        Assert.Equal(1, s.Int("factoryLevel"));
        Assert.Equal(1, s.Int("spawnLevel"));
        Assert.NotNull(s.Line("Canvas/FactoryButton"));
        Assert.Equal("Login Reward", s.Text("Canvas/LoginPanel/0"));
        Assert.Equal("$99", s.Text("Canvas/LoginPanel/2"));
    }
}
