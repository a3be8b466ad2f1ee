/*
 * Checks that stars and items saved through GameDataManager survive World.Restart: 12 added stars
 * come back as 12, and 4 added lasers plus the starting one come back as 5.
 */
using Xunit;

public class BuildTests
{
    [Fact]
    public void SavedStarsAndItemsComeBackFromPlayerPrefs()
    {
        World.Start();
        World.Data.StarData.IncreaseHaveStarCount(12);
        World.Data.ShopData.IncreaseRazerCount(4);
        GameDataManager.Instance.StartSavingGameData();

        World.Restart();

        Assert.Equal(12, World.Data.StarData.HaveStarCount);
        Assert.Equal(5, World.Data.ShopData.HaveRazerCount);
        Assert.False(GameManager.IsFirstUser);
        World.NoErrors();
    }
}
