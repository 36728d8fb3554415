/*
 * Central game controller, reached through a lazy singleton. On Awake it re-adds saved resource
 * counts to the backpack; on Start it equips the starting weapon and starts the intro. It handles
 * looting, consuming, crafting, eating and using items by keeping the InventoryBackpack,
 * InventoryHotPanel, RecipeDetails and RecipesWindow singletons in step. PlayItemPhrase advances
 * the story through one-shot flags and playerData.historyState, and SlowUpdate periodically shows
 * a hint chosen by that state. SetPause ties Time.timeScale, playerData.gameState and joystick
 * visibility together, and leaving the scene saves weapon ammo and money to PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

// Ensure that GameController always holds PlayerData object
[RequireComponent(typeof(PlayerData))]

// Main entry point for all game logic
public class GameController : MonoBehaviour {

    /// <summary>
    /// On first access this looks for a GameController in the scene and, if none exists, creates a
    /// new GameObject with one; RequireComponent then adds a PlayerData as well. The result is
    /// cached in _instance.
    /// </summary>
    public static GameController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameController>();
                if (_instance == null)
                {
                    GameObject instance = new GameObject("GameController");
                    _instance = instance.AddComponent<GameController>();
                }
            }

            return _instance;
        }
    }
    static GameController _instance;

    /// <summary>
    /// When true, LoadMission shows the intro screen, which pauses the game at start.
    /// </summary>
    public bool doPlayIntro = true;

    // Gameplay sounds
    public AudioClip eatSound;
    public AudioSource sound;

    // Current game state
    public List<Collider> botsInRange;
    /// <summary>
    /// Colliders of loot the player is currently touching, maintained by ProcessLoot. Entries can
    /// become null once their objects are destroyed, so readers filter out nulls.
    /// </summary>
    public List<Collider> lootsInRange;

    public GameObject LootButton;
    public FireLightScript fireInRange;

    // Public game objects
    public Transform playerTrf;
    public PlayerController playerController;

    public WeaponController playerWeapons;

    public PlayerData playerData;

    // Bot control
    public bool doMakeBots;

    public int botMax;
    public int botNum;

    public bool MakeBotArroundPlayer;

    public float botAddDelay;
    public float radius;

    public int currentLevel;

    public GameObject[] missions;

    public GameObject ScreenWin, ScreenLose;

    public Text MissionInfo;

    public GameObject tutor;
    public GameObject intro;
    bool tutorOpened = false;
    public GameObject GAME;
    public GameObject SHOP;
    public bool shopOpened = false;

    public GameObject joy2;
    public Image joystickImage;

    /// <summary>
    /// Indexed by an item type's position in the ItemType enum, not by its numeric value. It is
    /// sized to the number of enum names, so each type has one slot, which may be left empty.
    /// </summary>
    public GameObject[] historyMessages = new GameObject[Enum.GetNames(typeof(ItemType)).Length];
    public bool repeatHelpMessages = true;
    /// <summary>
    /// Seconds between SlowUpdate calls. With the default countdown of 45, a hint appears every
    /// ninth call.
    /// </summary>
    public float slowRepeatRate = 5.0f;
    public float helpMessageTime = 45.0f;
    public string lootPhraseFormat = "You picked up a {0}";

    // HISTORY DEPENDENT VARIABLES
    public Text miss1;
    public Text miss2;
    public GameObject miss;

    /// <summary>
    /// One-shot story flags set by PlayItemPhrase, so each discovery phrase or state change happens
    /// once.
    /// </summary>
    public bool sunglassesUsed = false;
    public bool townSignUsed = false;
    public bool newspaperUsed = false;
    public bool radioUsed = false;
    public bool antiradUsed = false;
    public bool portalAreaUsed = false;
    public bool caveAreaUsed = false;
    public bool woodTaken = false;
    public bool stoneTaken = false;

    public GameObject newspaperObject;
    public GameObject radioObject;
    public GameObject antiradObject;

    public GameObject minimapCamera;

    public GameObject portal;
    public GameObject glasses;

    /// <summary>
    /// Counts down from helpMessageTime in SlowUpdate steps and is reset whenever the story state
    /// advances.
    /// </summary>
    float helpMessageTimer;
    public GameObject[] bornPeriodicallyTexts;
    public GameObject[] townSignPeriodicallyTexts;
    public GameObject[] newspaperPeriodicallyTexts;
    public GameObject[] radioPeriodicallyTexts;

    public GameObject fireplacePrefab;

    public ItemType startingWeapon;

    /// <summary>
    /// These gate the Matches action in UseItem and the Cook method.
    /// </summary>
    public bool canKindleFire;
    public bool canCook;

    public GameObject CookButton;

    public AudioSource frySound;

    // Journal
    public LootJournal lootJournal;

    public Transform gimg;
    public SetCurCube fr2;
    /// <summary>
    /// Block type chosen by UseItem: 0 ground, 1 stone, 2 stick, 3 wood.
    /// </summary>
    public int CurrentCube;


    void Awake()
    {       
        // fix playerData field if dragged data wasn't persistent between runs
        playerData = GetComponent<PlayerData>();
        // playerController must already be assigned in the scene, because its playerData is set
        // here.
        playerController.playerData = playerData;

        // Create a sound player if none was attached
        if (sound == null)
        {
            sound = GetComponent<AudioSource>();
        }

        helpMessageTimer = helpMessageTime;

        // Every start grants 30 Ground items, whatever the saved data says.
        for (int i = 0; i < 30; i++)
        {
            Instance.LootTheItem(ItemType.Ground);
        }
        var groundCount = PlayerPrefs.HasKey("cground") ? PlayerPrefs.GetInt("cground") : 0;
        // Only saved ground above the 30 already granted is added. For example, cground 45 yields
        // 30 + 15 = 45, while cground 10 still leaves 30.
        for (int i = 0; i < groundCount; i++)
        {
            if (i >= 30)
            {
                Instance.LootTheItem(ItemType.Ground);
            }
        }
        var woodCount = PlayerPrefs.HasKey("cwood") ? PlayerPrefs.GetInt("cwood") : 0;
        // Each saved count is re-added one unit at a time through LootTheItem, so the backpack,
        // hot panel, recipes and loot journal are all updated once per unit.
        for (int i = 0; i < woodCount; i++)
        {
                Instance.LootTheItem(ItemType.Wood);
        }
        var stoneCount = PlayerPrefs.HasKey("cstone") ? PlayerPrefs.GetInt("cstone") : 0;
        for (int i = 0; i < stoneCount; i++)
        {
                Instance.LootTheItem(ItemType.Stone);
        }
        var stickCount = PlayerPrefs.HasKey("cleaves") ? PlayerPrefs.GetInt("cleaves") : 0;
        for (int i = 0; i < stickCount; i++)
        {
                Instance.LootTheItem(ItemType.Stick);
        }
        var flowerCount = PlayerPrefs.HasKey("cflower") ? PlayerPrefs.GetInt("cflower") : 0;
        for (int i = 0; i < flowerCount; i++)
        {
            Instance.LootTheItem(ItemType.Flower);
        }
        var bottleCount = PlayerPrefs.HasKey("cbottle") ? PlayerPrefs.GetInt("cbottle") : 0;
        for (int i = 0; i < bottleCount; i++)
        {
            Instance.LootTheItem(ItemType.Bottle);
        }
    }

    void Start()
    {
        // Defaults to level 1 when no level was saved.
        currentLevel = PlayerPrefs.HasKey("LevelCurrent")? PlayerPrefs.GetInt("LevelCurrent"):1;
    
        Debug.LogWarning("Loaded Level: " + currentLevel);

        // Draw player's weapon
        LootTheItem(startingWeapon);
        // Equip reads the backpack entry for this type, so the weapon has to be looted first, as
        // on the line above.
        Equip(startingWeapon);

        // Give the access to all resources from the start
        LootTheItem(ItemType.PickAxe);

        // InvokeRepeating allows certain functions to be repeatedly done with a specified delay
        InvokeRepeating("SlowUpdate", slowRepeatRate, slowRepeatRate);

        // Load mission's objectives
        LoadMission();
    }

    /// <summary>
    /// Runs once per physics step, so the number of UpdateStats calls per second follows the fixed
    /// timestep rather than the frame rate.
    /// </summary>
    void FixedUpdate()
    {
        // Update player stats
        playerData.UpdateStats();
    }

   void SlowUpdate()
    {
        // periodic history messages
        if (Time.timeScale > 0 && repeatHelpMessages)
        {
            // No hint counts down while the game is paused or when repeatHelpMessages is off.
            helpMessageTimer -= slowRepeatRate;
            if (helpMessageTimer <= 0.0f)
            {
                helpMessageTimer = helpMessageTime;
                PlayPeriodicallyPhrase(playerData.historyState);
            }
        }
    }

    /// <summary>
    /// Activates one random hint object for the given story state. Radio hints appear only after
    /// the portal area was visited, and any other state shows nothing.
    /// </summary>
    public void PlayPeriodicallyPhrase(HistoryState state)
    {
        GameObject[] texts;
        switch (state)
        {
            case HistoryState.Born:
                texts = bornPeriodicallyTexts;
                break;
            case HistoryState.Sign:
                texts = townSignPeriodicallyTexts;
                break;
            case HistoryState.Newspaper:
                texts = newspaperPeriodicallyTexts;
                break;
            case HistoryState.Radio:
                if (!portalAreaUsed)
                    return;
                texts = radioPeriodicallyTexts;
                break;
            default:
                return;
        }

        var l = texts.Length;
        if (l > 0)
        {
            // Random.value can return exactly 1.0, which gives ind == l. With 4 texts, 1.0 * 4 = 4
            // is clamped to 3.
            int ind = (int)(UnityEngine.Random.value * l);
            if (ind == l)
                ind = l - 1;
           texts[ind].SetActive(true);
        }
    }

    /// <summary>
    /// Opening the map hides the GAME UI and the joystick and enables the minimap camera; closing
    /// reverses both. Without a minimap camera, nothing changes.
    /// </summary>
    public void ShowHideMap(bool on)
    {
        if (minimapCamera == null)
            return;
        GAME.SetActive(!on);

        minimapCamera.SetActive(on);

        if (on)
        {
            HideJOY();
        }
        else
        {
            ShowJOY();
        }
    }

    public void Cook()
    {
        // Only the presence of a Meat entry is checked here; ConsumeItem then removes one unit.
        bool hasMeat = InventoryBackpack.Instance.itemsDictionary.ContainsKey(ItemType.Meat);
        if (hasMeat && canCook)
        {
            // Fried meat is added before the meat is removed, and the inventory closes afterwards.
            LootTheItem(ItemType.FriedMeat);
            ConsumeItem(ItemType.Meat);

            playerWeapons.CloseInventory();

            if (frySound != null)
                frySound.Play();
        }

    }

    /// <summary>
    /// Int overload, so UI events can pass an ItemType value.
    /// </summary>
    public void UseItem(int type)
    {
            UseItem((ItemType)type);
    }

    /// <summary>
    /// Availability is left to the caller. This adds one result item, then calls ConsumeItem count
    /// times for each ingredient.
    /// </summary>
    public void CraftItem(CraftingRecipe craftingRecipe)
    {
        // give output
        LootTheItem(craftingRecipe.result);
        // consume ingredients
        foreach (var ingredient in craftingRecipe.ingredients)
        {
            for (int i = 0; i < ingredient.count; i++)
            {
                ConsumeItem(ingredient.type);
            }
        }
    }

    public void UseItem(ItemType type)
    {
        switch (type)
        {
            case ItemType.Campfire:
                // put campfire prefab
                RaycastHit hit;
                // Casts straight down from the player. The campfire goes at the ground hit point,
                // shifted one unit along the player's facing, and the item is consumed only when
                // ground was found.
                if (Physics.Raycast(playerController.transform.position, -Vector3.up, out hit))
                {
                    Instantiate(fireplacePrefab, hit.point + playerController.transform.forward, Quaternion.identity);
                    ConsumeItem(ItemType.Campfire);
                }

                break;

            // The block types set CurrentCube and fr2.SetC to indices that differ for sticks and
            // wood: ground 0/0, stone 1/1, stick 2/3, wood 3/2.
            case ItemType.Stick:
                
                CurrentCube = 2;
                print("USE LEAVES");
                gimg.localScale = Vector3.one;
                fr2.SetC(3);
                playerWeapons.CloseInventory();
                break;


            case ItemType.Ground:
                
                CurrentCube = 0;
                print("USE GROUND");
                gimg.localScale = Vector3.one;
                fr2.SetC(0);
                playerWeapons.CloseInventory();
                break;

            case ItemType.Bottle:

                print("USE BOTTLE");
                // Adds 10 to each of the five stats, in the same order Eat uses: healing, energy,
                // fullness, oxygen, water.
                playerData.ChangeStats(10, 10, 10, 10, 10);
                playerWeapons.CloseInventory();
                break;

            case ItemType.Stone:
                
                CurrentCube = 1;
                print("USE STONE");
                gimg.localScale = Vector3.one;
                fr2.SetC(1);
                playerWeapons.CloseInventory();
                break;

            case ItemType.Wood:

                CurrentCube = 3;
                gimg.localScale = Vector3.one;
                fr2.SetC(2);
                playerWeapons.CloseInventory();
                print("USE WOOD");
                break;

            case ItemType.Matches:
                if (canKindleFire && fireInRange != null)
                {
                    // Lights the fire in range by enabling its FireLightScript, but only when
                    // kindling is allowed and a fire is in range.
                    fireInRange.enabled = true;
                    playerWeapons.CloseInventory();
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Int overload, so UI events can pass an ItemType value.
    /// </summary>
    public void PlayItemPhrase(int type)
    {
        PlayItemPhrase((ItemType)type);
    }

    public void PlayItemPhrase(ItemType type)
    {
        // Finds the item's position in the enum, so the lookup still works if ItemType values are
        // not 0 to n-1.
        var phrase = historyMessages[Array.IndexOf(Enum.GetValues(typeof(ItemType)), type)];

        switch (type)
        {
            case ItemType.Sunglasses:
                if (phrase != null)
                {
                    if (!sunglassesUsed)
                    {
                        phrase.SetActive(true);
                        sunglassesUsed = true;
                    }
                    // Sunglasses show their phrase once, but they toggle the portal and glasses
                    // objects on every use.
                    bool pon = portal.activeInHierarchy;
                    portal.SetActive(!pon);
                    pon = glasses.activeInHierarchy;
                    glasses.SetActive(!pon);
                }
                break;
            case ItemType.TownSign:
                // The town sign advances the story to Sign once, restarts the hint countdown so
                // the new state's first hint comes a full interval later, and reveals the
                // newspaper.
                if (phrase != null && !townSignUsed)
                {
                    phrase.SetActive(true);

                    townSignUsed = true;
                    playerData.historyState = HistoryState.Sign;
                    helpMessageTimer = helpMessageTime;

                    // reveal further objectives after reading old townsign
                    newspaperObject.SetActive(true);
                }
                break;
            case ItemType.Newspaper:
                // The newspaper and the radio advance the story once but show their phrase on
                // every use. The newspaper also reveals the radio.
                if (phrase != null)
                {
                    if (!newspaperUsed)
                    {
                        newspaperUsed = true;
                        playerData.historyState = HistoryState.Newspaper;
                        helpMessageTimer = helpMessageTime;

                        // reveal further objectives after reading old newspaper
                        radioObject.SetActive(true);
                    }
                    phrase.SetActive(true);
                }
                break;
            case ItemType.Radio:

                if (phrase != null)
                {
                    if (!radioUsed)
                    {
                        radioUsed = true;
                        playerData.historyState = HistoryState.Radio;
                        helpMessageTimer = helpMessageTime;
                    }
                    phrase.SetActive(true);
                }
                break;
            case ItemType.AntiRadSuit:
                if (phrase != null)
                {
                    // The first use of the anti-radiation suit advances the story and shows its
                    // phrase; later uses only toggle the glasses object.
                    if (!antiradUsed)
                    {
                        antiradUsed = true;
                        playerData.historyState = HistoryState.AntiRad;
                        helpMessageTimer = helpMessageTime;
                        phrase.SetActive(true);
                    }
                    else
                    {
                        bool gon = glasses.activeInHierarchy;
                        glasses.SetActive(!gon);
                    }
                }
                break;
            case ItemType.Portal:
                // Portal, cave, wood and stone phrases each show once, tracked by their flags.
                if (phrase != null && !portalAreaUsed)
                {
                    phrase.SetActive(true);
                    portalAreaUsed = true;
                }
                break;
            case ItemType.Cave:
                if (phrase != null && !caveAreaUsed)
                {
                    phrase.SetActive(true);
                    caveAreaUsed = true;
                }
                break;
            case ItemType.Wood:
                if (phrase != null && !woodTaken)
                {
                    phrase.SetActive(true);
                    woodTaken = true;
                }
                break;
            case ItemType.Stone:
                if (phrase != null && !stoneTaken)
                {
                    phrase.SetActive(true);
                    stoneTaken = true;
                }
                break;
            default:
                // Any other item type shows its phrase on every call, if one is set.
                if (phrase != null)
                {
                    phrase.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Keeps lootsInRange in step with trigger enter and exit, and shows the loot button while
    /// anything lootable is near.
    /// </summary>
    public void ProcessLoot(Collider other, bool isEnter)
    {
        // This is evaluated before the list changes, so on exit the leaving collider is excluded
        // explicitly. The button stays on only if another non-null loot remains.
        LootButton.SetActive(isEnter || lootsInRange.Count(l => l != null && l != other) > 0);

        if (isEnter)
        {
            // Add loot to "in range" list
            if (!lootsInRange.Contains(other))
            {
                lootsInRange.Add(other);
            }
        }
        else
        {
            // Remove loot from "in range" list
            if (lootsInRange.Contains(other))
            {
                lootsInRange.Remove(other);
            }
        }
    }

    /// <summary>
    /// Loots one item from range by taking the first non-null entry into the inventory. Finite
    /// loot, or loot without a LootItem, then leaves the list and is either hidden through its
    /// parentSI object or destroyed. Infinite loot stays in the list.
    /// </summary>
    public void LootTheItem()
    {
        // Find all loot objects in 'in range' list
        if (lootsInRange.Count(l => l != null) > 0)
        {

            LootItem item;

            // Get one of them (doesnt matter which one), pick it and remove from 'in range' list
            var loot = lootsInRange.FirstOrDefault(l => l != null);

            // A collider without a LootItem adds nothing to the inventory but is still removed and
            // destroyed below.
            item = loot.GetComponent<LootItem>();

            if (item != null)
            {
                LootTheItem(item);
            }
            

            // If loot is finite destroy game object that represent it, or hide it when a spawner
            // brings it back. If its not finite, it will be destroyed when player moves away from it.
            if (item == null || item.isFinite)
            {
                if (lootsInRange.Contains(loot))
                {
                    lootsInRange.Remove(loot);
                }

                if (item != null && item.parentSI != null)
                {
                    item.parentSI.SetActive(false);
                }
                else
                {
                    Destroy(loot.gameObject);
                }
            }

            // Hide loot button if there are not important loots in range.
            if (lootsInRange.Count <= 0)
            {
                LootButton.SetActive(false);
            }

        }
        else
        {
            // Hide loot button, cause there are no loots in range
            LootButton.SetActive(false);
            // Clearing also drops the null leftovers of destroyed loot.
            lootsInRange.Clear();
        }
    }

    /// <summary>
    /// Adds one unit of a type. The new total is the backpack count plus one, or 1 for a new type;
    /// for example, 4 stones become 5, and 5 is sent to both the backpack and the hot panel. Then
    /// the recipe views are refreshed and the journal gets lootPhraseFormat with the item's name.
    /// </summary>
    public void LootTheItem(ItemType type)
    {
        InventoryBackpack.Instance.gridLayoutGroup.enabled = true;

        var count = InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) ? InventoryBackpack.Instance.itemsDictionary[type].count + 1: 1;
       
        InventoryBackpack.Instance.UpdateItemCount(type, count);
        InventoryHotPanel.Instance.UpdateItemCount(type, count);

        // Update recipe details;
        RecipeDetails.Instance.UpdateCount();

        // Update recipe availablility
        RecipesWindow.Instance.UpdateAvailability();

        lootJournal.AddText(String.Format(lootPhraseFormat, ItemsSetup.Instance.itemsDictionary[type].itemName), true);
    }

    public void UpdateItems()
    {

    }

    public void LootTheItem(LootItem item)
    {
        LootTheItem(item.type);
    }

    /// <summary>
    /// Removes one unit only if the type is in the backpack with a count above zero, and returns
    /// false otherwise. The hot panel receives the count read before removal minus one, so 3
    /// becomes 2.
    /// </summary>
    public bool ConsumeItem(ItemType type)
    {
        if (InventoryBackpack.Instance.itemsDictionary.ContainsKey(type) && InventoryBackpack.Instance.itemsDictionary[type].count > 0)
        {
            int count = InventoryBackpack.Instance.itemsDictionary[type].count;
            count--;

            InventoryBackpack.Instance.RemoveItem(type);
            InventoryHotPanel.Instance.UpdateItemCount(type, count);
            
            // Update recipe details;
            RecipeDetails.Instance.UpdateCount();
            // Update recipe availablility
            RecipesWindow.Instance.UpdateAvailability();

            Debug.Log("Consume Item: " + type.ToString());
            return true;
        }
        
        return false;
    }

    public bool ConsumeItem(int ind)
    {
        return ConsumeItem((ItemType)ind);
    }

    /// <summary>
    /// Works on playerData.counterGathered, indexed by the enum's numeric value, instead of the
    /// backpack. It succeeds only when that counter is above zero.
    /// </summary>
    public bool ConsumeItem(LootItem item)
    {
         if (playerData.counterGathered[(int)item.type] > 0)
         {
             playerData.counterGathered[(int)item.type]--;
             UpdateInventoryCount(item);
             Debug.Log("Consume Item: " + item.type.ToString());
             return true;
         }
        return false;
    }

    /// <summary>
    /// Instantiates a copy of the backpack item, links it back to the backpack as its parent
    /// inventory, adds it to the equipped panel and switches the player's weapon. The type must
    /// already be in the backpack.
    /// </summary>
    public void Equip(ItemType type)
    {
        // Create 'equipment' copy from inventory - make it trigger a weapon equip
        var backpackItem = InventoryBackpack.Instance.itemsDictionary[type];
        var equipItem = Instantiate(backpackItem);

        equipItem.parentInventory = InventoryBackpack.Instance;
        
        InventoryEquipped.Instance.AddItem(equipItem);

        playerWeapons.ChangeWeaponTo(type);
    }

    public void Eat(ItemType type)
    {
        ItemStats item = ItemsSetup.Instance.itemsDictionary[type];

        // Only FoodStats items are edible. Stats change and the eat sound plays only after one
        // unit was actually consumed.
        if (item is FoodStats)
        {
            FoodStats foodItem = item as FoodStats;

            if (ConsumeItem(type))
            {
                playerData.ChangeStats(foodItem.healingAmount,
                                   foodItem.energyAmount, 
                                   foodItem.fulnessAmount,
                                   foodItem.oxygenAmount,
                                   foodItem.waterAmount);

                if (sound != null && eatSound != null)
                {
                    sound.clip = eatSound;
                    sound.Play();
                }
            }
        }
    }

    public void Eat(int ind)
    {
        Eat((ItemType)ind);
    }

    public void UpdateInventoryCount(LootItem item)
    {
    }

    /// <summary>
    /// Coroutine that hides the mission details after 3 seconds. WaitForSeconds uses scaled time,
    /// so a pause (timeScale 0) delays it.
    /// </summary>
    IEnumerator HideMissionDetails()
    {
        yield return new WaitForSeconds(3.0f);
        miss.SetActive(false);
    }

    /// <summary>
    /// Showing the intro pauses the game, hides the GAME UI and makes the joystick's first child
    /// image transparent. Hiding it resumes play, restores white, and starts the story at Born.
    /// </summary>
    public void SwitchIntro(bool on)
    {
        SetPause(!on);
        GAME.SetActive(!on);
        
         var color = Color.white;
         if (on)
             color.a = 0.0f;
         joy2.transform.GetChild(0).GetComponent<Image>().color = color;

         intro.SetActive(on);

         if (!on)
         {
             playerData.historyState = HistoryState.Born;
         }
        
    }

    /// <summary>
    /// Shows the tutorial once per device: the first call shows it and pauses, and later calls just
    /// resume.
    /// </summary>
    public void OpenTutor()
    {
        // Only whether the tutor key exists matters; its stored value is never read.
        tutorOpened = PlayerPrefs.HasKey("tutor") ? true : false;
        if (tutorOpened)
        {
            SetPause(false);
        }
        else
        {
            tutor.SetActive(true);
            SetPause(true);
            tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
    }

    /// <summary>
    /// Both branches hide the shop and save its prefs. The first close opens the tutorial and marks
    /// the shop as seen; later closes hide the GAME UI instead.
    /// </summary>
    public void CloseShop()
    {
        if (shopOpened)
        {
            SHOP.SetActive(false);

            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();

            GAME.SetActive(false);
        }
        else
        {
            SHOP.SetActive(false);

            GameObject.Find("Shop").GetComponent<Shop>().SaveShopPrefs();

            OpenTutor();

            shopOpened = true;
        }
    }

    /// <summary>
    /// Shows the GAME UI and the shop, then pauses play.
    /// </summary>
    private void StartShop()
    {
        GAME.SetActive(true);
        var shop = GameObject.Find("Shop").GetComponent<Shop>();
        shop.Open();
        SHOP.SetActive(true);
        SetPause(true);
    }

    public void HideJOY()
    {
        joy2.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }

    public void ShowJOY()
    {
        joy2.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;
    }

    public void LoadMission()
    {
        if (doPlayIntro)
        {
            SwitchIntro(true);
        }
    }

    public void LoadMenu() // Return to Menu
    {
        // Stores the magazine count of the first seven weapons under w1 to w7, plus money, so the
        // weapons list needs at least seven entries.
        PlayerPrefs.SetInt("w1", playerWeapons.weapons[0].bulletsMag);
        PlayerPrefs.SetInt("w2", playerWeapons.weapons[1].bulletsMag);
        PlayerPrefs.SetInt("w3", playerWeapons.weapons[2].bulletsMag);
        PlayerPrefs.SetInt("w4", playerWeapons.weapons[3].bulletsMag);
        PlayerPrefs.SetInt("w5", playerWeapons.weapons[4].bulletsMag);
        PlayerPrefs.SetInt("w6", playerWeapons.weapons[5].bulletsMag);
        PlayerPrefs.SetInt("w7", playerWeapons.weapons[6].bulletsMag);
        PlayerPrefs.SetInt("money", playerController.money);
        Application.LoadLevel("menu");
        // timeScale is global and survives the scene load, so it is reset to 1 in case the game
        // was paused.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Saves the same values as LoadMenu, then reloads the game scene.
    /// </summary>
    public void Replay() // Reload Level
    {
        PlayerPrefs.SetInt("w1", playerWeapons.weapons[0].bulletsMag);
        PlayerPrefs.SetInt("w2", playerWeapons.weapons[1].bulletsMag);
        PlayerPrefs.SetInt("w3", playerWeapons.weapons[2].bulletsMag);
        PlayerPrefs.SetInt("w4", playerWeapons.weapons[3].bulletsMag);
        PlayerPrefs.SetInt("w5", playerWeapons.weapons[4].bulletsMag);
        PlayerPrefs.SetInt("w6", playerWeapons.weapons[5].bulletsMag);
        PlayerPrefs.SetInt("w7", playerWeapons.weapons[6].bulletsMag);
        PlayerPrefs.SetInt("money", playerController.money);
        Application.LoadLevel("game");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Pausing keeps timeScale, playerData.gameState and joystick visibility in step.
    /// </summary>
    public void SetPause(bool on)
    {
        if (on)
        {
            Time.timeScale = 0;
            playerData.gameState = GameState.Pause;
            HideJOY();
        }
        else
        {
            Time.timeScale = 1;
            playerData.gameState = GameState.Play;
            ShowJOY();
        }
    }

    /// <summary>
    /// Switches living players and animals on or off, leaving dead ones (health 0 or less) as they
    /// are, along with every turret and helicopter script. Each Player-tagged object needs a Player
    /// component and each Animal-tagged one an AnimalBotController.
    /// </summary>
    public void TurnEverythingOn(bool on)
    {
        var players = GameObject.FindGameObjectsWithTag("Player");
        foreach (var p in players)
        {
            if (p.GetComponent<Player>().health > 0)
                p.GetComponent<Player>().SetActive(on);
        }

        var animals = GameObject.FindGameObjectsWithTag("Animal");
        foreach (var a in animals)
        {
            if (a.GetComponent<AnimalBotController>().healthCurrent > 0)
                a.GetComponent<AnimalBotController>().SetActive(on);
        }

        fireturrel[] f = FindObjectsOfType<fireturrel>();
        foreach (var fi in f)
        {
            fi.isActive = on;
        }
        rotateTurrel[] r = FindObjectsOfType<rotateTurrel>();
        foreach (var ri in r)
        {
            ri.isActive = on;
        }
        helicfire[] h = FindObjectsOfType<helicfire>();
        foreach (var hi in h)
        {
            hi.isActive = on;
        }
        helicmove[] he = FindObjectsOfType<helicmove>();
        foreach (var hei in he)
        {
            hei.isActive = on;
        }
    }

    public bool CanMakeBot()
    {
        // True while bot creation is enabled and fewer than botMax bots exist.
        return doMakeBots && botNum < botMax;
    }




}
