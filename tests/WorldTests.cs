/*
 * Checks the voxel world and survival systems: terrain layout, mining and placing cells, the
 * highlight, stats over time, death, radiation and the portal, coin and health pack triggers. Cell
 * and SetCell read and write voxels of chunk (0,0,0) by local index. Tests steer the player with
 * move, turn, tap and frames commands, then read back counts, cell ids, stats and UI flags. Most
 * checks rely on seed 5's column at x 24, z 24, whose top cell is y 6.
 */
using System.Linq;
using Uniblocks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play
{
    static ushort Cell(int x, int y, int z) => Engine.Instance.GetChunk(0, 0, 0).GetVoxel(new Index(x, y, z));

    static void SetCell(int x, int y, int z, int id) => Engine.Instance.GetChunk(0, 0, 0).SetVoxel(new Index(x, y, z), (ushort)id, true);

    [Fact]
    public void TerrainIsGrassOverTwoStoneOverOreChunksFlaggedAndSeeded()
    {
        Game();
        // Reading y 0 to 9 gives 4 for y 0 to 3, 1 for y 4 and 5, 2 at y 6, then empty.
        Assert.Equal("4444112000", string.Concat(Enumerable.Range(0, 10).Select(y => Cell(24, y, 24))));
        for (int x = 0; x < 48; x++)
        {
            for (int z = 0; z < 48; z++)
            {
                int top = 79;
                // Walks down from y 79 to the first filled cell; an all-empty column leaves top at
                // -1 and checks nothing.
                while (top >= 0 && Cell(x, top, z) == 0)
                {
                    top--;
                }
                for (int y = top; y >= 0; y--)
                {
                    Assert.Equal(y == top ? 2 : y >= top - 2 ? 1 : 4, Cell(x, y, z));
                }
            }
        }
        var chunks = Host.Objects.Select(o => o.GetComponent<Chunk>()).Where(c => c != null && c.VoxelData != null).ToList();
        // Each chunk with data must be finished and flagged Empty exactly when all its cells are
        // 0.
        Assert.All(chunks, c => Assert.True(c.VoxelsDone && c.Empty == c.VoxelData.All(v => v == 0)));
        Assert.True(Engine.Instance.GetChunk(1, 4, 1).Empty);
        Assert.False(Engine.Instance.GetChunk(1, 0, 1).Empty);
        var cells = Engine.Instance.GetChunk(0, 0, 0).VoxelData;
        // A different seed must change chunk (0,0,0); finally restores 5 even on failure, since
        // other tests read that layout.
        Engine.WorldSeed = 105;
        try
        {
            Game();
            Assert.NotEqual(cells, Engine.Instance.GetChunk(0, 0, 0).VoxelData);
        }
        finally
        {
            Engine.WorldSeed = 5;
        }
    }

    [Fact]
    public void MiningLootsByNameShowsCubeAndClearsCells()
    {
        var gc = Game();
        var cubes = Get<SetCurCube>("FIRE2").gos;
        // Looking down and tapping mines (24, 6, 24): Ground goes 30 to 31 and cube 0 is shown,
        // overriding the Stone selection.
        Run("call GameController UseItem Stone", "turn CPlayer 90 0 0", "tap");
        Assert.Equal(31, Count(ItemType.Ground));
        Assert.Equal(0, Cell(24, 6, 24));
        Assert.Equal(new[] { 0 }, Enumerable.Range(0, 4).Where(i => cubes[i].activeSelf));
        Assert.Equal(0, gc.CurrentCube);
        Run("turn CPlayer 0 0 0");
        foreach (var (id, type, cube, current) in new[] { (4, ItemType.Stone, 1, 1), (10, ItemType.Wood, 2, 3), (9, ItemType.Stick, 3, 2), (1, ItemType.Ground, 0, 0) })
        {
            // A cell of the given id with an 8 above it is mined by one tap, which loots the
            // matching type, restores gimg's scale and clears both cells.
            SetCell(24, 9, 25, id);
            SetCell(24, 10, 25, 8);
            gc.gimg.localScale = Vector3.zero;
            int n = Count(type);
            Run("tap");
            Assert.Equal(n + 1, Count(type));
            Assert.Equal(new[] { cube }, Enumerable.Range(0, 4).Where(i => cubes[i].activeSelf));
            Assert.Equal(current, gc.CurrentCube);
            Assert.Equal(Vector3.one, gc.gimg.localScale);
            Assert.Equal(0, Cell(24, 9, 25) + Cell(24, 10, 25));
        }
    }

    [Fact]
    public void PlacingPutsSelectedMaterialInAdjacentCell()
    {
        var gc = Game();
        Run("set CPlayer cbt 1", "turn CPlayer 90 0 0");
        // Each placement lands at (24, 7, 24) and costs one item; the cell below turns from 2 to 1
        // except for id 9. gimg's x scale drops to 0 only when the last item is used.
        foreach (var (type, id) in new[] { (ItemType.Ground, 2), (ItemType.Stone, 4), (ItemType.Stick, 9), (ItemType.Wood, 10) })
        {
            Loot(type, 1);
            int n = Count(type);
            Run("call GameController UseItem " + type, "tap");
            Assert.Equal(n - 1, Count(type));
            Assert.Equal(id, Cell(24, 7, 24));
            Assert.Equal(id == 9 ? 2 : 1, Cell(24, 6, 24));
            Assert.Equal(n == 1 ? 0 : 1, gc.gimg.localScale.x);
            SetCell(24, 7, 24, 0);
            SetCell(24, 6, 24, 2);
        }
        // With no Stone left, tapping places nothing.
        Run("call GameController UseItem Stone", "tap");
        Assert.Equal(0, Count(ItemType.Stone));
        Assert.Equal(0, Cell(24, 7, 24));
        Assert.Equal(2, Cell(24, 6, 24));
    }

    [Fact]
    public void HighlightFollowsTheLookedAtCell()
    {
        Game();
        var sel = GameObject.FindWithTag("UBSelectedBlock");
        Assert.False(sel.GetComponent<Renderer>().enabled);
        Run("turn CPlayer 90 0 0", "frames 1");
        Assert.Equal(new Vector3(24, 6, 24), sel.transform.position);
        Assert.True(sel.GetComponent<Renderer>().enabled);
        SetCell(24, 9, 26, 4);
        Run("turn CPlayer 0 0 0", "frames 1");
        Assert.Equal(new Vector3(24, 9, 26), sel.transform.position);
    }

    [Fact]
    public void StatsChangeOverTimeAndDeathPauses()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("gmode", 1);
        var gc = Game(keep: true);
        var pd = gc.playerData;
        pd.energyCurrent = 50;
        pd.fulnessCurrent = 10;
        // Over 50 frames energy climbs about 2 and oxygen falls to about 97; health holds at 100
        // though fulness is 10.
        Run("move CPlayer 24 2 24", "frames 50");
        Assert.InRange(pd.energyCurrent, 51.9f, 52.1f);
        Assert.InRange(pd.oxygenCurrent, 96.9f, 97.1f);
        Assert.Equal(100, pd.healthCurrent);
        // Bars fill from the whole part of the stat, so 51.95 gives 0.51.
        Assert.Equal((int)pd.energyCurrent / 100f, Get<StatBar>("BarEnergy").indicatorImage.fillAmount);
        Assert.Equal((int)pd.oxygenCurrent / 100f, Get<StatBar>("BarOxygen").indicatorImage.fillAmount);
        Assert.Contains(pd.hungryText, Get<Text>("JournalText").text);
        Run("move CPlayer 24 8.6 24", "frames 10");
        Assert.InRange(pd.oxygenCurrent, 99.1f, 99.3f);
        pd.oxygenCurrent = 0;
        pd.healthCurrent = 1;
        // With oxygen 0, health falls about 0.3 in 5 frames; the lose screen appears within 20
        // more and stops time, freezing energy.
        Run("move CPlayer 24 2 24", "frames 5");
        Assert.InRange(pd.healthCurrent, 0.6f, 0.8f);
        Assert.False(gc.ScreenLose.activeSelf);
        Run("frames 20");
        Assert.True(gc.ScreenLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
        float e = pd.energyCurrent;
        Run("frames 5");
        Assert.Equal(e, pd.energyCurrent);
    }

    [Fact]
    public void PlayerHealthOutLosesAndBotIsRemoved()
    {
        var gc = Game();
        var bot = Find("ShootingBot");
        var player = Get<Player>("FPSController");
        // A bot at zero health is gone after a frame; the player at -5 loses, health clamped to 0
        // and the controller off.
        bot.GetComponent<Player>().health = 0;
        player.health = 1;
        Run("frames 1");
        Assert.True(bot == null);
        Assert.False(gc.ScreenLose.activeSelf);
        player.health = -5;
        Run("frames 1");
        Assert.True(gc.ScreenLose.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, player.health);
        Assert.False(gc.playerController.isActive);
    }

    [Fact]
    public void RadiationHurtsInZoneUnlessGlasses()
    {
        var gc = Game();
        var green = Find("GreenScreen");
        Run("move FPSController 40 3 45", "enter RadiationZone FPSController");
        Assert.True(green.activeSelf);
        Run("frames 60");
        // Sixty frames in the zone cost about 4 health; with Sunglasses there is no green screen
        // and health stays 96.
        Assert.Equal(96, gc.playerData.healthCurrent, 3);
        Run("exit RadiationZone FPSController");
        Assert.False(green.activeSelf);
        Run("frames 60", "call GameController PlayItemPhrase Sunglasses", "enter RadiationZone FPSController");
        Assert.False(green.activeSelf);
        Run("frames 60");
        Assert.Equal(96, gc.playerData.healthCurrent, 3);
    }

    [Fact]
    public void PortalWinsForThePlayerOnly()
    {
        var gc = Game();
        Run("call GameController PlayItemPhrase Sunglasses", "enter Portal WoodLoot");
        Assert.False(gc.ScreenWin.activeSelf);
        Run("enter Portal FPSController");
        Assert.True(gc.ScreenWin.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(gc.playerController.isActive);
    }

    [Fact]
    public void CoinAddsMoneyForThePlayerOnly()
    {
        var gc = Game();
        var coin = Find("Coin");
        gc.playerController.money = 5;
        // Only the player takes the coin: money 5 becomes 15 and the coin is destroyed.
        Run("enter Coin WoodLoot");
        Assert.True(coin != null);
        Run("enter Coin FPSController");
        Assert.Equal(15, gc.playerController.money);
        Assert.Equal("15", Get<Text>("Money").text);
        Assert.True(coin == null);
        Assert.True(Get<AudioSource>("sndCoin").isPlaying);
    }

    [Fact]
    public void HealthPackHealsWhenNearCappedAtFullHealth()
    {
        Game();
        var player = Get<Player>("FPSController");
        var pack = Find("HealthPack");
        // From 9950, health caps at 10000 only once the player reaches the pack, which is then
        // used up.
        player.health = 9950;
        Run("frames 10");
        Assert.True(pack != null);
        Run("move FPSController 30 4 30", "frames 10");
        Assert.Equal(10000, player.health);
        Assert.True(pack == null);
        Assert.True(Get<AudioSource>("sndHealthPack").isPlaying);
    }
}
