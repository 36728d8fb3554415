/*
 * Drives the game scene through text commands and direct calls to check item handling: looting,
 * using, crafting, cooking, eating, equipping, story phrases, saving, journal expiry and
 * respawning loot. Each test starts a fresh scene through Game(), which clears saved preferences.
 * It then fills the backpack with Loot or by entering trigger areas, issues "call GameController"
 * lines, and reads results back from inventory dictionaries, PlayerData fields and the active
 * flags of objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : Play
{
    /// <summary>
    /// Reads only the object's own active flag, so an object under an inactive parent still counts
    /// as on.
    /// </summary>
    static bool On(string name)
    {
        return Find(name).activeSelf;
    }

    static PlayerData Half(GameController gc)
    {
        var p = gc.playerData;
        // Puts all five stats at 50 so a later change shows as a plain difference; the Bottle
        // check reads 60, a rise of 10.
        p.healthCurrent = p.energyCurrent = p.fulnessCurrent = p.oxygenCurrent = p.waterCurrent = 50;
        return p;
    }

    [Fact]
    public void LootPicksFromRangeRemovesFiniteAndHidesButton()
    {
        var gc = Game();
        var wood = Find("WoodLoot");
        // Entering the loot's trigger brings up the loot button; LootTheItem with no argument then
        // takes the loot in range.
        Run("enter WoodLoot FPSController");
        Assert.True(gc.LootButton.activeSelf);
        Run("call GameController LootTheItem");
        Assert.Equal(1, Count(ItemType.Wood));
        Assert.Equal(1, InventoryHotPanel.Instance.itemsDictionary[ItemType.Wood].count);
        Assert.Contains("You picked up a Wood", Get<Text>("JournalText").text);
        // A non-finite source survives looting and keeps the button up, so the same wood can be
        // taken again.
        Assert.True(wood != null && gc.LootButton.activeSelf);
        Run("set WoodLoot isFinite true", "call GameController LootTheItem");
        Assert.Equal(2, Count(ItemType.Wood));
        // Unity's overloaded equality reports a destroyed object as null, which is how the finite
        // wood is seen removed.
        Assert.True(wood == null);
        Assert.False(gc.LootButton.activeSelf);
        // With nothing left in range, forcing the button on and looting adds nothing and hides the
        // button again.
        gc.LootButton.SetActive(true);
        Run("call GameController LootTheItem");
        Assert.Equal(2, Count(ItemType.Wood));
        Assert.False(gc.LootButton.activeSelf);
    }

    [Fact]
    public void UseItemSetsCubesDrinksPlacesAndLightsFire()
    {
        var gc = Game();
        var cubes = new[] { "CubeGround", "CubeStone", "CubeWood", "CubeLeaves" };
        // CurrentCube and the index of the shown cube differ for some items: Wood sets CurrentCube
        // 3 but shows cubes[2], CubeWood, while Stick sets 2 and shows cubes[3].
        foreach (var (type, cube, shown) in new[] { ("Stone", 1, 1), ("Wood", 3, 2), ("Stick", 2, 3), ("Ground", 0, 0) })
        {
            Find("Inventory").SetActive(true);
            Run("call GameController UseItem " + type);
            Assert.Equal(cube, gc.CurrentCube);
            // Single throws unless exactly one cube is active, so this also checks that the others
            // are hidden.
            Assert.Equal(cubes[shown], cubes.Single(On));
            Assert.False(On("Inventory"));
        }
        var p = Half(gc);
        Run("call GameController UseItem Bottle");
        Assert.Equal(new[] { 60f, 60f, 60f, 60f }, new[] { p.healthCurrent, p.energyCurrent, p.oxygenCurrent, p.waterCurrent });
        Loot(ItemType.Campfire, 1);
        // Placing a campfire spawns a FireplacePrefab clone carrying FireLightScript and takes the
        // campfire out of the backpack.
        Run("call GameController UseItem Campfire");
        Assert.NotNull(Find("FireplacePrefab(Clone)").GetComponent<FireLightScript>());
        Assert.Equal(0, Count(ItemType.Campfire));
        var fire = Get<FireLightScript>("Fireplace");
        Loot(ItemType.Matches, 1);
        // Matches used away from the fireplace leave its light disabled; only inside its trigger
        // does a use enable it and show Fire.
        Run("call GameController UseItem Matches");
        Assert.False(fire.enabled);
        Run("enter Fireplace FPSController", "call GameController UseItem Matches");
        Assert.True(fire.enabled && On("Fire"));
    }

    [Fact]
    public void CraftItemMakesResultUsesIngredientsAndUpdatesRecipes()
    {
        Game();
        var recipe = Get<CraftingRecipe>("RecipeCampfire");
        var details = Get<Text>("RecipeDetailsText");
        Assert.False(recipe.isAvailable);
        Loot(ItemType.Wood, 2);
        Loot(ItemType.Stone, 1);
        // Each line reads name, owned and needed; with Stone at 1 of 2 the recipe stays
        // unavailable until more stone arrives.
        Assert.Equal("Wood 2/2\nStone 1/2", details.text);
        Assert.False(recipe.isAvailable);
        Loot(ItemType.Stone, 2);
        Assert.True(recipe.isAvailable);
        Run("call GameController CraftItem RecipeCampfire");
        // Crafting takes two of each: Wood 2 to 0 and Stone 3 to 1, so the lines drop to 0/2 and
        // 1/2 and availability is lost.
        Assert.Equal(new[] { 1, 0, 1 }, new[] { Count(ItemType.Campfire), Count(ItemType.Wood), Count(ItemType.Stone) });
        Assert.Equal("Wood 0/2\nStone 1/2", details.text);
        Assert.False(recipe.isAvailable);
    }

    [Fact]
    public void CookFriesMeatOnlyWithMeat()
    {
        var gc = Game();
        Run("call GameController Cook");
        Assert.Equal(0, Count(ItemType.FriedMeat));
        Assert.True(On("Inventory"));
        Assert.False(gc.frySound.isPlaying);
        Loot(ItemType.Meat, 1);
        Run("call GameController Cook");
        Assert.Equal(1, Count(ItemType.FriedMeat));
        Assert.Equal(0, Count(ItemType.Meat));
        Assert.False(On("Inventory"));
        Assert.True(gc.frySound.isPlaying);
    }

    [Fact]
    public void EatConsumesFoodOnlyAndChangesStats()
    {
        var gc = Game();
        var p = Half(gc);
        Loot(ItemType.Meat, 1);
        Loot(ItemType.Wood, 1);
        // The call with 300 leaves the wood and every stat untouched.
        Run("call GameController Eat 300");
        Assert.Equal(1, Count(ItemType.Wood));
        Assert.Equal(new[] { 50f, 50f, 50f }, new[] { p.healthCurrent, p.energyCurrent, p.fulnessCurrent });
        // The call with 106 eats the meat: energy rises 5 to 55, fulness at least 10, health and
        // water stay 50.
        Run("call GameController Eat 106");
        Assert.Equal(0, Count(ItemType.Meat));
        Assert.Equal(new[] { 50f, 55f, 50f }, new[] { p.healthCurrent, p.energyCurrent, p.waterCurrent });
        Assert.True(p.fulnessCurrent >= 60);
        Assert.True(gc.sound.clip == gc.eatSound && gc.sound.isPlaying);
        var fulness = p.fulnessCurrent;
        // With no meat left the same call changes nothing, ConsumeItem reports false, and the meat
        // key is gone from the hot panel.
        Run("call GameController Eat 106");
        Assert.False(gc.ConsumeItem(ItemType.Meat));
        Assert.Equal(55f, p.energyCurrent);
        Assert.Equal(fulness, p.fulnessCurrent);
        Assert.False(InventoryHotPanel.Instance.itemsDictionary.ContainsKey(ItemType.Meat));
    }

    [Fact]
    public void EquipCopiesItemAndShowsOnlyItsWeapon()
    {
        var gc = Game();
        Loot(ItemType.Knife, 1);
        Run("call GameController Equip Knife");
        var copy = InventoryEquipped.Instance.itemsDictionary[ItemType.Knife];
        // The equipped dictionary gets a separate item object, while the backpack keeps its own
        // with count 1.
        Assert.NotSame(InventoryBackpack.Instance.itemsDictionary[ItemType.Knife], copy);
        Assert.Equal(ItemType.Knife, copy.type);
        Assert.Equal(1, Count(ItemType.Knife));
        Assert.Equal("Knife", gc.playerWeapons.weapons.Single(w => w.gameObject.activeSelf).name);
    }

    [Fact]
    public void StoryItemsShowPhrasesAndMoveHistoryOn()
    {
        var gc = Game();
        // The first call shows the message, Portal and Glasses; with the message hidden, a second
        // call leaves all three off.
        Run("call GameController PlayItemPhrase Sunglasses");
        Assert.True(On("MsgSunglasses") && On("Portal") && On("Glasses"));
        Find("MsgSunglasses").SetActive(false);
        Run("call GameController PlayItemPhrase Sunglasses");
        Assert.False(On("MsgSunglasses") || On("Portal") || On("Glasses"));
        // Each item moves historyState one step from Sign to AntiRad, and the first two reveal the
        // next story object.
        var steps = new[] { ("TownSign", HistoryState.Sign, "NewspaperObject"), ("Newspaper", HistoryState.Newspaper, "RadioObject"), ("Radio", HistoryState.Radio, null), ("AntiRadSuit", HistoryState.AntiRad, null) };
        foreach (var (item, state, reveals) in steps)
        {
            Run("call GameController PlayItemPhrase " + item);
            Assert.Equal(state, gc.playerData.historyState);
            Assert.True(On("Msg" + item) && (reveals == null || On(reveals)));
        }
        Run("call GameController PlayItemPhrase AntiRadSuit");
        Assert.True(On("Glasses"));
        // Only the first call shows the message; once hidden, a repeat call leaves it hidden.
        foreach (var item in new[] { "Portal", "Cave", "Wood", "Stone" })
        {
            Run("call GameController PlayItemPhrase " + item);
            Assert.True(On("Msg" + item));
            Find("Msg" + item).SetActive(false);
            Run("call GameController PlayItemPhrase " + item);
            Assert.False(On("Msg" + item));
        }
    }

    [Fact]
    public void PeriodicPhrasesFollowHistoryState()
    {
        var gc = Game();
        var sets = new[] { gc.bornPeriodicallyTexts, gc.townSignPeriodicallyTexts, gc.newspaperPeriodicallyTexts, gc.radioPeriodicallyTexts };
        var states = new[] { "Born", "Sign", "Newspaper", "Radio", "AntiRad" };
        for (int i = 0; i < states.Length; i++)
        {
            Run("call GameController PlayPeriodicallyPhrase " + states[i]);
            var shown = sets.Select(t => t.Count(o => o.activeSelf)).ToArray();
            // Only Born, Sign and Newspaper show one phrase from their own set; Radio and AntiRad
            // show none while portalAreaUsed is false.
            Assert.Equal(Enumerable.Range(0, 4).Select(j => j == i && i < 3 ? 1 : 0), shown);
            // Assert.All serves here only to run SetActive(false) on every phrase object before
            // the next state.
            Assert.All(sets.SelectMany(t => t), o => o.SetActive(false));
        }
        // Once portalAreaUsed is set, Radio shows exactly one of its phrases.
        gc.portalAreaUsed = true;
        Run("call GameController PlayPeriodicallyPhrase Radio");
        Assert.Equal(1, gc.radioPeriodicallyTexts.Count(o => o.activeSelf));
    }

    [Fact]
    public void SaveAllKeepsCountsForTheNextGame()
    {
        Game();
        Loot(ItemType.Ground, 5);
        Loot(ItemType.Wood, 2);
        Loot(ItemType.Stone, 3);
        Loot(ItemType.Stick, 4);
        Loot(ItemType.Flower, 1);
        Loot(ItemType.Bottle, 2);
        Run("call SaveAll SetActive true");
        Game(keep: true);
        var types = new[] { ItemType.Ground, ItemType.Wood, ItemType.Stone, ItemType.Stick, ItemType.Flower, ItemType.Bottle };
        // Ground reads 35 because a fresh game holds 30 Ground, as WorldTests' 31 after one mined
        // cell shows, plus the 5 looted.
        Assert.Equal(new[] { 35, 2, 3, 4, 1, 2 }, types.Select(Count));
    }

    [Fact]
    public void JournalLinesExpire()
    {
        var gc = Game();
        // Lines added after 60 frames still show 100 frames later and are gone, with the journal
        // hidden, 200 after that.
        Run("frames 60");
        Loot(ItemType.Wood, 1);
        Loot(ItemType.Stone, 1);
        Run("frames 100");
        var text = Get<Text>("JournalText").text;
        Assert.Contains("a Wood", text);
        Assert.Contains("a Stone", text);
        Run("frames 200");
        Assert.Empty(gc.lootJournal.messages);
        Assert.False(On("LootJournal"));
    }

    [Fact]
    public void SpawnedLootHidesAndComesBack()
    {
        var gc = Game();
        var berries = Find("Berries");
        Run("enter Berries FPSController", "call GameController LootTheItem");
        Assert.Equal(1, Count(ItemType.Berries));
        // Respawning loot is deactivated, not destroyed, so the reference stays valid.
        Assert.True(berries != null && !berries.activeSelf);
        Assert.False(gc.LootButton.activeSelf);
        for (int i = 0; i < 2; i++)
        {
            // Still hidden 495 frames after looting and back by 605; checked twice, ending at
            // three berries.
            Run("frames 495");
            Assert.False(berries.activeSelf);
            Run("frames 110");
            Assert.True(berries.activeSelf);
            Run("enter Berries FPSController", "call GameController LootTheItem");
        }
        Assert.Equal(3, Count(ItemType.Berries));
    }
}
