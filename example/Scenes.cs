/*
 * Builds the two scenes in code: Register maps the names "menu" and "game" to builder methods in
 * Host.Scenes, and each builder makes named GameObjects with Make, adds components and fills their
 * public fields. Game builds the screen, the inventory window, the player and camera, the voxel
 * engine, the world objects, and last the GameController, whose fields point back at much of what
 * came before. Small helpers make labels, silent audio clips, stat bars, recipes, weapons, blocks
 * and fireplaces. Objects made inactive can still be reached by name, since Find searches inactive
 * ones too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Uniblocks;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// Builds the scenes that Unity would load, wired as a designer would in the Inspector.
public static class Scenes
{
    public static void Register()
    {
        // The keys are the scene names, as in Program's Host.Load("menu").
        Host.Scenes["menu"] = Menu;
        Host.Scenes["game"] = Game;
    }

    /// <summary>
    /// The parent is set before the active state; a child made active under an inactive parent
    /// stays inactive in the hierarchy.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent = null, bool active = true)
    {
        // The label shows its own name until a script writes to it.
        var text = Make(name, parent, active).AddComponent<Text>();
        text.text = name;
        return text;
    }

    static AudioSource Sound(GameObject go, string clip, float seconds)
    {
        var source = go.AddComponent<AudioSource>();
        // A mono clip at 44100 Hz holding seconds × 44100 samples; 2 seconds gives 88200, and the
        // cast drops any fraction.
        source.clip = AudioClip.Create(clip, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    static GameObject[] Texts(string prefix, int count, GameObject parent)
    {
        // Names are numbered from 1, so ("BornText", 2) gives BornText1 and BornText2, both
        // inactive children of the parent.
        return Enumerable.Range(1, count).Select(i => Label(prefix + i, parent, false).gameObject).ToArray();
    }

    static void Menu()
    {
        var menu = Make("MenuManager").AddComponent<MenuManager>();
        // The loading object starts hidden.
        menu.textLoading = Make("Loading", null, false);
        var urls = Make("Urls").AddComponent<ShowHideUrls>();
        // Of the two panels, only MainPanel starts active.
        urls.menu = new[] { Make("MainPanel"), Make("ModePanel", null, false) };
        urls.btn1 = Make("UrlButton1");
        urls.btn2 = Make("UrlButton2");
    }

    static StatBar Bar(string name, GameObject parent, Color color)
    {
        var bar = Make(name, parent).AddComponent<StatBar>();
        // The indicator is a child of the bar, carrying an Image.
        bar.BarIndicator = Make(name + "Indicator", bar.gameObject);
        bar.BarIndicator.AddComponent<Image>();
        bar.barColor = color;
        return bar;
    }

    static void Game()
    {
        // The screen: stat bars, journal, buttons and windows.
        var game = Make("GAME");
        // Holds the five bars until the PlayerData fields are filled at the end of Game.
        var data = new
        {
            health = Bar("BarHealth", game, Color.red),
            energy = Bar("BarEnergy", game, Color.white),
            fulness = Bar("BarFulness", game, Color.green),
            oxygen = Bar("BarOxygen", game, Color.white),
            water = Bar("BarWater", game, Color.white),
        };
        var journal = Make("LootJournal").AddComponent<LootJournal>();
        Label("JournalText", journal.gameObject);
        var joystick = Make("Joystick");
        joystick.AddComponent<Canvas>();
        var joystickImage = Make("JoystickImage", joystick).AddComponent<Image>();
        var fire2 = Make("FIRE2").AddComponent<SetCurCube>();
        // Four cube children, with only CubeGround active at first.
        fire2.gos = new[] { Make("CubeGround", fire2.gameObject), Make("CubeStone", fire2.gameObject, false), Make("CubeWood", fire2.gameObject, false), Make("CubeLeaves", fire2.gameObject, false) };
        var shop = Make("Shop").AddComponent<Shop>();
        shop.text = Label("ShopMoney", shop.gameObject);

        // The inventory window: backpack, hot panel, equipment, item definitions and recipes.
        var window = Make("Inventory");
        var backpack = Make("Backpack", window).AddComponent<InventoryBackpack>();
        // The grid layout sits on the backpack's own object.
        backpack.gridLayoutGroup = backpack.gameObject.AddComponent<GridLayoutGroup>();
        Make("HotPanel", window).AddComponent<InventoryHotPanel>();
        Make("Equipped", window).AddComponent<InventoryEquipped>();
        var items = Make("ItemsSetup").AddComponent<ItemsSetup>();
        // One stats asset per ItemType value in enum order; Stats makes food types FoodStats and
        // every other type plain ItemStats.
        items.items = Enum.GetValues(typeof(ItemType)).Cast<ItemType>().Select(Stats).ToArray();
        var recipes = Make("Recipes", window).AddComponent<RecipesWindow>();
        // Each recipe names its result and two ingredient counts; the campfire needs 2 Wood and 2
        // Stone.
        recipes.recipes = new[]
        {
            Recipe("RecipeCampfire", recipes.gameObject, ItemType.Campfire, ItemType.Wood, 2, ItemType.Stone, 2),
            Recipe("RecipeMatches", recipes.gameObject, ItemType.Matches, ItemType.Stick, 1, ItemType.Flower, 1),
        };
        var details = Make("RecipeDetails", window).AddComponent<RecipeDetails>();
        details.text = Label("RecipeDetailsText", details.gameObject);
        // Details start on the campfire, so RecipeDetails.UpdateCount lists Wood and Stone against
        // the backpack, e.g. "Wood 0/2" when it is empty.
        details.recipe = recipes.recipes[0];

        // The player: body with weapons, and the camera as its head.
        var player = Make("FPSController");
        // The Player tag is what LootItem and FireLightScript check with CompareTag in their
        // trigger handlers.
        player.tag = "Player";
        player.transform.position = new Vector3(24, 7, 24);
        // The collider is what "enter" and "exit" commands pass when this object is the one
        // walking in.
        player.AddComponent<Collider>();
        var controller = player.AddComponent<PlayerController>();
        controller.text = Label("Money", game);
        player.AddComponent<Player>();
        var weapons = player.AddComponent<WeaponController>();
        weapons.inventoryWindow = window;
        var types = new[] { ItemType.Fists, ItemType.PickAxe, ItemType.Knife, ItemType.Axe, ItemType.Sword, ItemType.Pistol, ItemType.Rifle };
        // Seven inactive children, each named after its weapon type.
        weapons.weapons = types.Select((t, i) => Weapon(t, i, player)).ToArray();
        var cam = Make("CPlayer", player);
        cam.tag = "MainCamera";
        // The camera is a child sitting 1.6 above the player's origin, so it moves and turns with
        // the body.
        cam.transform.localPosition = new Vector3(0, 1.6f, 0);
        cam.AddComponent<Camera>().farClipPlane = 300;
        cam.AddComponent<CameraEventsSender>();
        var underwater = cam.AddComponent<UnderwaterCamera>();
        cam.AddComponent<CamSwipe>();
        cam.AddComponent<BlurOptimized>();
        cam.AddComponent<Animator>();
        cam.AddComponent<PlayIntro>();
        Make("Water").transform.position = new Vector3(24, 3, 24);

        // The world: the voxel engine with its block types and chunk template.
        var prefabs = Make("Prefabs", null, false);
        var engine = Make("Engine").AddComponent<Engine>();
        // Slots are indexed by block id, so Block ids must stay below 11; ids 0, 3, 5, 6 and 7 are
        // left empty.
        engine.blocks = new GameObject[11];
        Block(engine, 1, "dirt", VoxelData.TransparencyType.Solid);
        Block(engine, 2, "grass", VoxelData.TransparencyType.Solid);
        Block(engine, 4, "mossy cobblestone", VoxelData.TransparencyType.Solid);
        Block(engine, 8, "tall grass", VoxelData.TransparencyType.Transparent);
        Block(engine, 9, "leaves", VoxelData.TransparencyType.Semitransparent);
        Block(engine, 10, "wood", VoxelData.TransparencyType.Solid);
        engine.chunkObject = Make("Chunk", prefabs);
        engine.chunkObject.AddComponent<Chunk>();
        engine.chunkObject.AddComponent<ExampleTerrainGenerator>();
        var highlight = Make("SelectedBlock");
        highlight.tag = "UBSelectedBlock";
        // The highlight's renderer starts disabled.
        highlight.AddComponent<MeshRenderer>().enabled = false;

        // Things in the world.
        Make("BillboardHelp").AddComponent<BillboardHelp>();
        var tree = Make("Tree");
        tree.transform.position = new Vector3(30, 4, 40);
        var billboard = tree.AddComponent<BillboardTree>();
        billboard.treeRenderer = tree.GetComponent<Renderer>();
        billboard.quad = Make("Quad", tree, false);
        billboard.quadTrf = billboard.quad.transform;
        billboard.quadRenderer = billboard.quad.AddComponent<MeshRenderer>();
        billboard.quad.AddComponent<CameraFacingBillboard>().quadRenderer = billboard.quadRenderer;
        billboard.quadMaterial = BillboardTextures.Materials[0];
        billboard.quadRenderer.material = billboard.quadMaterial;
        billboard.textures = BillboardTextures.T2Ds;
        billboard.txCount = billboard.textures.Length;
        var soundtrack = Make("SoundTrack").AddComponent<SoundTrack>();
        // At 44100 Hz, 441000 samples make a 10-second theme and 882000 a 20-second one.
        soundtrack.soundtrackClips = new[] { AudioClip.Create("Theme1", 441000, 1, 44100, false), AudioClip.Create("Theme2", 882000, 1, 44100, false) };
        soundtrack.audioSource = soundtrack.gameObject.AddComponent<AudioSource>();
        Sound(Make("sndCoin"), "Coin", 1);
        Sound(Make("sndHealthPack"), "HealthPack", 1);
        var spawner = Make("SpawnAnimalBot");
        spawner.transform.position = new Vector3(124, 7, 24);
        spawner.AddComponent<MeshRenderer>();
        spawner.AddComponent<MeshFilter>();
        spawner.AddComponent<SpawnAnimalBot>().max = 3;
        var spawnItems = Make("SpawnItems").AddComponent<SpawnItems>();
        spawnItems.respawnTimerBase = 10;
        spawnItems.randomModifier = 2;
        // The berries template is a child of the spawner and carries its own trigger.
        spawnItems.itemGO = Make("Berries", spawnItems.gameObject);
        // As a trigger, "enter Berries FPSController" reaches LootItem.OnTriggerEnter, which hands
        // this collider to GameController.ProcessLoot.
        spawnItems.itemGO.AddComponent<Collider>().isTrigger = true;
        var berries = spawnItems.itemGO.AddComponent<LootItem>();
        berries.type = ItemType.Berries;
        berries.isFinite = true;
        var radiation = Make("RadiationZone").AddComponent<RadiationZone>();
        radiation.transform.position = new Vector3(40, 3, 40);
        // The green overlay is an inactive child of GAME.
        radiation.greenScreen = Make("GreenScreen", game, false);
        radiation.mult = 100;
        // The portal starts inactive; GameController gets its GameObject below.
        var portal = Make("Portal", null, false).AddComponent<Portal>();
        portal.playerController = controller;
        var coin = Make("Coin").AddComponent<Coin>();
        coin.transform.position = new Vector3(26, 7.5f, 24);
        coin.addMoney = 10;
        var healthPack = Make("HealthPack").AddComponent<HealthPack>();
        healthPack.transform.position = new Vector3(30, 4, 30);
        healthPack.addH = 100;
        healthPack.player = player.GetComponent<Player>();
        healthPack.pos = player.transform;
        Make("SaveAll", null, false).AddComponent<SaveAll>();
        Make("MaterialChanger").AddComponent<MaterialChanger>().meshObj = Make("Body").AddComponent<SkinnedMeshRenderer>();
        var animal = Make("Animal");
        animal.tag = "Animal";
        animal.AddComponent<AnimalBotController>().healthCurrent = 100;
        var bot = Make("ShootingBot");
        bot.tag = "Player";
        // Tagged Player like the real player, so the tag checks in LootItem and FireLightScript
        // treat it the same.
        bot.AddComponent<Player>().isBot = true;
        bot.AddComponent<ShootingBotController>();
        var turret = Make("Turret");
        turret.AddComponent<fireturrel>();
        turret.AddComponent<rotateTurrel>();
        var helicopter = Make("Helicopter");
        helicopter.AddComponent<helicfire>();
        helicopter.AddComponent<helicmove>();
        // A lit-able fireplace in the world; it starts unlit.
        Fireplace(Make("Fireplace"), "Fire");
        var woodLoot = Make("WoodLoot");
        woodLoot.AddComponent<Collider>().isTrigger = true;
        woodLoot.AddComponent<LootItem>().type = ItemType.Wood;

        // The game itself, with everything it refers to.
        var gc = Make("GameController").AddComponent<GameController>();
        gc.sound = gc.gameObject.AddComponent<AudioSource>();
        // A one-second clip (44100 samples at 44100 Hz); the fry sound is two seconds.
        gc.eatSound = AudioClip.Create("Eat", 44100, 1, 44100, false);
        gc.frySound = Sound(Make("sndFry"), "Fry", 2);
        // Both range lists start empty.
        gc.botsInRange = new List<Collider>();
        gc.lootsInRange = new List<Collider>();
        gc.LootButton = Make("LootButton", game, false);
        gc.CookButton = Make("CookButton", game, false);
        gc.playerTrf = player.transform;
        gc.playerController = controller;
        gc.playerWeapons = weapons;
        gc.doMakeBots = true;
        gc.botMax = 5;
        gc.ScreenWin = Make("ScreenWin", null, false);
        gc.ScreenLose = Make("ScreenLose", null, false);
        gc.MissionInfo = Label("MissionInfo", game);
        gc.tutor = Make("Tutor", null, false);
        gc.intro = Make("Intro", null, false);
        gc.GAME = game;
        gc.SHOP = Make("SHOP", null, false);
        gc.joy2 = joystick;
        gc.joystickImage = joystickImage;
        // One inactive label per ItemType name, named "Msg" plus that name.
        gc.historyMessages = Enum.GetNames(typeof(ItemType)).Select(n => Label("Msg" + n, game, false).gameObject).ToArray();
        gc.miss1 = Label("Mission1", game);
        gc.miss2 = Label("Mission2", game);
        gc.miss = Make("Mission", game, false);
        gc.newspaperObject = Make("NewspaperObject", null, false);
        gc.radioObject = Make("RadioObject", null, false);
        gc.antiradObject = Make("AntiRadObject", null, false);
        gc.minimapCamera = Make("MinimapCamera", null, false);
        gc.portal = portal.gameObject;
        gc.glasses = Make("Glasses", game, false);
        // Each of these four arrays holds two inactive labels.
        gc.bornPeriodicallyTexts = Texts("BornText", 2, game);
        gc.townSignPeriodicallyTexts = Texts("TownSignText", 2, game);
        gc.newspaperPeriodicallyTexts = Texts("NewspaperText", 2, game);
        gc.radioPeriodicallyTexts = Texts("RadioText", 2, game);
        // The prefab copy lives under the inactive Prefabs parent.
        gc.fireplacePrefab = Fireplace(Make("FireplacePrefab", prefabs), "FireplacePrefabFire");
        gc.startingWeapon = ItemType.Axe;
        gc.canKindleFire = true;
        gc.canCook = true;
        gc.lootJournal = journal;
        gc.gimg = fire2.transform;
        gc.fr2 = fire2;
        // PlayerData is read from the GameController's object rather than added here.
        var playerData = gc.GetComponent<PlayerData>();
        playerData.underwaterCamera = underwater;
        playerData.redEffectAnimator = Make("FadeRed", game).AddComponent<Animator>();
        // Chained assignment sets all five maxima to 100.
        playerData.healthMax = playerData.energyMax = playerData.fulnessMax = playerData.oxygenMax = playerData.waterMax = 100;
        playerData.barHealth = data.health;
        playerData.barEnergy = data.energy;
        playerData.barFulness = data.fulness;
        playerData.barOxygen = data.oxygen;
        playerData.barWater = data.water;
    }

    static ItemStats Stats(ItemType type)
    {
        // Columns are healing, energy, fulness, oxygen and water, in the order the fields are
        // filled below; FriedMeat gives 10, 10, 30, 0, 0.
        var food = new Dictionary<ItemType, float[]>
        {
            { ItemType.Meat, new float[] { 0, 5, 10, 0, 0 } },
            { ItemType.FriedMeat, new float[] { 10, 10, 30, 0, 0 } },
            { ItemType.Berries, new float[] { 0, 2, 5, 0, 5 } },
            { ItemType.Banana, new float[] { 0, 5, 15, 0, 5 } },
        };
        var stats = food.ContainsKey(type) ? ScriptableObject.CreateInstance<FoodStats>() : ScriptableObject.CreateInstance<ItemStats>();
        stats.type = type;
        // Both the asset name and itemName are the enum name; RecipeDetails displays itemName.
        stats.name = stats.itemName = type.ToString();
        if (stats is FoodStats f)
        {
            var a = food[type];
            f.healingAmount = a[0];
            f.energyAmount = a[1];
            f.fulnessAmount = a[2];
            f.oxygenAmount = a[3];
            f.waterAmount = a[4];
        }
        return stats;
    }

    static CraftingRecipe Recipe(string name, GameObject parent, ItemType result, ItemType a, int countA, ItemType b, int countB)
    {
        var recipe = Make(name, parent).AddComponent<CraftingRecipe>();
        recipe.result = result;
        // Every recipe built here has exactly two ingredients.
        recipe.ingredients = new[] { new CraftingIngredient { type = a, count = countA }, new CraftingIngredient { type = b, count = countB } };
        return recipe;
    }

    static Weapon Weapon(ItemType type, int index, GameObject player)
    {
        var weapon = Make(type.ToString(), player, false).AddComponent<Weapon>();
        weapon.type = type;
        // Pistol and Rifle start with 12 in the magazine, every other weapon 0.
        weapon.bulletsMag = type == ItemType.Pistol || type == ItemType.Rifle ? 12 : 0;
        return weapon;
    }

    static void Block(Engine engine, int id, string name, VoxelData.TransparencyType transparency)
    {
        // Named "Block" plus its id, as a child of the engine.
        var block = Make("Block" + id, engine.gameObject);
        var voxel = block.AddComponent<Voxel>();
        voxel.VName = name;
        voxel.VTransparency = transparency;
        block.AddComponent<DefaultVoxelEvents>();
        engine.blocks[id] = block;
    }

    // A fireplace: unlit (the script disabled) until matches light it.
    static GameObject Fireplace(GameObject go, string fireName)
    {
        go.AddComponent<Collider>().isTrigger = true;
        var light = go.AddComponent<FireLightScript>();
        // The fire child starts inactive; FireLightScript's OnEnable shows it and OnDisable hides
        // it again.
        light.fire = Make(fireName, go, false);
        light.enabled = false;
        return go;
    }
}
