/*
 * Runs Program.Main on fresh prefs, expecting exit code 0, a logged backup error, the Menu scene,
 * level 2 and 2000 coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void TheExamplePlaysFromTheConfigToLevelTwo()
    {
        Play.Fresh();
        Assert.Equal(0, Program.Main());
        Assert.Contains(Host.Log, l => l.Contains("Backup ERROR"));
        Assert.Equal(Scenes.Menu, Application.loadedLevelName);
        Assert.Equal(2, PlayerPrefs.GetInt(StoreManager.LevelsData));
        Assert.Equal(2000, PlayerPrefs.GetInt(StoreManager.TotalCoins));
    }
}
