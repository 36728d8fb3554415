/*
 * Checks the handoff from menu to game through PlayerPrefs: the menu writes defaults, and starting
 * stores gmode and scores and loads the game scene. The game then reads its starting item counts
 * from those keys.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuLoadsDefaultsSetsModeAndStartsTheGame()
    {
        Menu();
        Assert.Equal(50, PlayerPrefs.GetInt("health"));
        Assert.True(PlayerPrefs.HasKey("blockGrass"));
        Find("MenuManager").GetComponent<MenuManager>().playerData.scores = 7;
        Run("call MenuManager SetGameMode 1", "call MenuManager StartGame");
        Assert.Equal(1, PlayerPrefs.GetInt("gmode"));
        Assert.Equal(7, PlayerPrefs.GetInt("scores"));
        Assert.Equal("game", Host.Scene);
        Assert.Null(GameObject.Find("MenuManager"));
    }

    [Fact]
    public void GameStartsWithGroundWeaponPickaxeAndIntro()
    {
        // Preferences set before a kept load survive Game; the game adds a PickAxe and equips
        // startingWeapon.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("cground", 40);
        PlayerPrefs.SetInt("cwood", 2);
        var gc = Game(intro: true, keep: true);
        Assert.Equal(40, Count(ItemType.Ground));
        Assert.Equal(2, Count(ItemType.Wood));
        Assert.Equal(1, Count(ItemType.PickAxe));
        Assert.True(InventoryEquipped.Instance.itemsDictionary.ContainsKey(gc.startingWeapon));
        Assert.True(Find(gc.startingWeapon.ToString()).activeSelf);
        Assert.True(gc.intro.activeSelf);
        Assert.False(gc.GAME.activeSelf);
    }
}
