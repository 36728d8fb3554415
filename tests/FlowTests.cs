/*
 * Drives game-flow scripts through a scripted host: each test builds a scene with Game or Menu,
 * changes it with Run commands that name an object and then a method to call or a field to set,
 * advances frames with Host.Frame or Host.Frames, and asserts on active flags, Time.timeScale,
 * PlayerPrefs and components. Time, PlayerPrefs, Input and Host are static, so what one call
 * leaves there is what the next step reads. For example, the money and magazines that LoadMenu
 * saves are checked back through PlayerPrefs, and Replay is then checked against a freshly stocked
 * game.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class FlowTests : Play
{
    [Fact]
    public void ShowHideMapSwapsScreenAndJoystick()
    {
        var gc = Game();
        Run("call GameController ShowHideMap true");
        // One Assert.False over an OR passes only when all three are off, so a single joystick
        // part left on fails the test.
        Assert.False(gc.GAME.activeSelf || gc.joy2.GetComponent<Canvas>().enabled || gc.joystickImage.enabled);
        Assert.True(gc.minimapCamera.activeSelf);
        Run("call GameController ShowHideMap false");
        Assert.True(gc.GAME.activeSelf && gc.joy2.GetComponent<Canvas>().enabled && gc.joystickImage.enabled);
        Assert.False(gc.minimapCamera.activeSelf);
    }

    [Fact]
    public void SwitchIntroShowsIntroThenStartsTheStory()
    {
        // With intro: true the scene starts on the intro, with the joystick image fully
        // transparent.
        var gc = Game(intro: true);
        Assert.True(gc.intro.activeSelf);
        Assert.False(gc.GAME.activeSelf);
        Assert.Equal(0, gc.joystickImage.color.a);
        // Radio is set first, so finding Born afterwards proves SwitchIntro resets the story state
        // rather than leaving it as it was.
        gc.playerData.historyState = HistoryState.Radio;
        Run("call GameController SwitchIntro false");
        Assert.Equal(HistoryState.Born, gc.playerData.historyState);
        Assert.False(gc.intro.activeSelf);
        Assert.True(gc.GAME.activeSelf);
        Assert.Equal(1, gc.joystickImage.color.a);
    }

    [Fact]
    public void OpenTutorPausesOnlyTheFirstTime()
    {
        var gc = Game();
        Run("call GameController OpenTutor");
        Assert.True(gc.tutor.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("true", PlayerPrefs.GetString("tutor"));
        // The tutor is hidden by hand, so its staying off after the second call shows that a saved
        // tutor key stops it from reopening; time scale, set to 0 by the first call, must also be
        // back to 1.
        gc.tutor.SetActive(false);
        Run("call GameController OpenTutor");
        Assert.False(gc.tutor.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SetPauseStopsTimeAndSetsState()
    {
        var gc = Game();
        // Pause and resume are checked as a pair: time scale 0, Pause state and a disabled
        // joystick, then each reverses.
        Run("call GameController SetPause true");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameState.Pause, gc.playerData.gameState);
        Assert.False(gc.joystickImage.enabled);
        Run("call GameController SetPause false");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GameState.Play, gc.playerData.gameState);
        Assert.True(gc.joystickImage.enabled);
    }

    [Fact]
    public void CloseShopSavesMoneyOpensTutorOnceThenHidesGame()
    {
        var gc = Game();
        gc.SHOP.SetActive(true);
        // Money 25 is set on the Shop object before closing, so the saved value can be told apart
        // from the default 0.
        Run("set Shop money 25", "call GameController CloseShop");
        Assert.False(gc.SHOP.activeSelf);
        Assert.Equal(25, PlayerPrefs.GetInt("money"));
        Assert.True(gc.tutor.activeSelf && gc.shopOpened && gc.GAME.activeSelf);
        // On the second close shopOpened is already true, and GAME is expected to stay hidden
        // rather than shown as on the first close.
        gc.SHOP.SetActive(true);
        Run("call GameController CloseShop");
        Assert.False(gc.SHOP.activeSelf || gc.GAME.activeSelf);
    }

    /// <summary>
    /// Fills the magazines of weapons 0 to 6 with b to b + 6, sets the money and pauses. For
    /// example, b = 10 gives 10 to 16, and the pause lets the tests show that LoadMenu and Replay
    /// put time scale back to 1.
    /// </summary>
    static void Stock(GameController gc, int b, int money)
    {
        for (int i = 0; i < 7; i++)
        {
            gc.playerWeapons.weapons[i].bulletsMag = b + i;
        }
        gc.playerController.money = money;
        gc.SetPause(true);
    }

    [Fact]
    public void LoadMenuAndReplaySaveAmmoAndMoneyForTheNextGame()
    {
        Stock(Game(), 10, 42);
        Run("call GameController LoadMenu");
        Assert.Equal("menu", Host.Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(42, PlayerPrefs.GetInt("money"));
        // Weapon i is saved under key w(i + 1), so with b = 10, w1 = 10 and w7 = 16, which is the
        // sequence Range(10, 7).
        Assert.Equal(Enumerable.Range(10, 7), Enumerable.Range(1, 7).Select(i => PlayerPrefs.GetInt("w" + i)));
        // A second game is stocked with 20 to 26 and money 7 before Replay. The values are read
        // through GameController.Instance and Get after two frames, not through the first
        // controller.
        Stock(Game(keep: true), 20, 7);
        Run("call GameController Replay");
        Assert.Equal("game", Host.Scene);
        Assert.Equal(1, Time.timeScale);
        Host.Frames(2);
        Assert.Equal(Enumerable.Range(20, 7), GameController.Instance.playerWeapons.weapons.Select(w => w.bulletsMag));
        Assert.Equal(7, Get<PlayerController>("FPSController").money);
    }

    [Fact]
    public void TurnEverythingOnSwitchesLivingActors()
    {
        Game();
        // Gathers isActive from seven actor scripts: player, shooting bot, animal, both turret
        // scripts and both helicopter scripts.
        bool[] States() => new[]
        {
            Get<PlayerController>("FPSController").isActive, Get<ShootingBotController>("ShootingBot").isActive,
            Get<AnimalBotController>("Animal").isActive, Get<fireturrel>("Turret").isActive, Get<rotateTurrel>("Turret").isActive,
            Get<helicfire>("Helicopter").isActive, Get<helicmove>("Helicopter").isActive,
        };
        Run("call GameController TurnEverythingOn false");
        Assert.All(States(), Assert.False);
        // Switching off also disables the shooting bot's component itself, not only its flag.
        Assert.False(Get<ShootingBotController>("ShootingBot").enabled);
        Run("call GameController TurnEverythingOn true");
        Assert.All(States(), Assert.True);
        // With the animal's health at 0, the off switch leaves it active, so an actor at zero
        // health is left out of the switch.
        Run("set Animal healthCurrent 0", "call GameController TurnEverythingOn false");
        Assert.True(Get<AnimalBotController>("Animal").isActive);
    }

    [Fact]
    public void CanMakeBotWhileAllowedAndBelowMax()
    {
        var gc = Game();
        Assert.True(gc.CanMakeBot());
        // Each condition blocks on its own: botNum reaching botMax, or doMakeBots false even with
        // botNum back at 0.
        gc.botNum = gc.botMax;
        Assert.False(gc.CanMakeBot());
        gc.botNum = 0;
        gc.doMakeBots = false;
        Assert.False(gc.CanMakeBot());
    }

    [Fact]
    public void SpawnAnimalBotSpawnsInItsBandUpToMax()
    {
        Game();
        var s = Get<SpawnAnimalBot>("SpawnAnimalBot");
        // Range 2 and a 0.01 s timer make spawning quick. Neither of the first two player spots
        // yields a bot, so both lie outside the spawner's band.
        Run("set SpawnAnimalBot randomRange 2", "set SpawnAnimalBot timer 0.01", "move FPSController 124 7 54");
        Host.Frames(3);
        Run("move FPSController 124 7 224");
        Host.Frames(3);
        Assert.Empty(s.bots);
        Run("move FPSController 24 7 24");
        for (int i = 0; i < 8; i++)
        {
            Host.Frame();
            // Each frame every bot is moved to 20 units along x from the spawner before the next
            // frame runs.
            s.bots.ForEach(b => b.transform.position = s.transform.position + Vector3.right * 20);
        }
        // After eight frames the count is expected to stay at 3, with each bot parented to the
        // spawner.
        Assert.Equal(3, s.bots.Count);
        Assert.All(s.bots, b => Assert.Same(s.transform, b.transform.parent));
        Assert.All(s.bots, b => Assert.Contains(b.name, new[] { "BotBoar", "BotWolf" }));
    }

    [Fact]
    public void BillboardTreeSwapsMeshQuadAndTexturesEveryHalfSecond()
    {
        Game();
        var tree = Get<BillboardTree>("Tree");
        var quad = tree.quad;
        // Each switch needs 25 frames: 24 leave the tree as it was and the 25th changes it. At z
        // 140 the quad replaces the mesh, at 38 the mesh returns, and at 400 both are off.
        Run("move FPSController 30 0 140");
        Host.Frames(24);
        Assert.False(quad.activeSelf);
        Host.Frame();
        Assert.True(quad.activeSelf);
        Assert.False(tree.treeRenderer.enabled);
        Run("move FPSController 30 0 38");
        Host.Frames(24);
        Assert.True(quad.activeSelf);
        Host.Frame();
        Assert.True(tree.treeRenderer.enabled);
        Assert.False(quad.activeSelf);
        Run("move FPSController 30 0 400");
        Host.Frames(25);
        Assert.False(tree.treeRenderer.enabled || quad.activeSelf);
        // The camera yaw picks the texture and the quad's facing: 90 degrees gives texture 1 and
        // forward along +x, and 270 gives texture 3 and forward along -x.
        Run("move FPSController 30 0 140", "turn CPlayer 0 90 0");
        Host.Frames(26);
        Assert.Same(tree.textures[1], tree.quadMaterial.GetTexture(0));
        // The 1e-3 tolerance allows for float error in the quaternion maths.
        Assert.True(Vector3.Distance(Vector3.right, quad.transform.forward) < 1e-3f);
        Run("turn CPlayer 0 270 0");
        Host.Frames(25);
        Assert.Same(tree.textures[3], tree.quadMaterial.GetTexture(0));
        Assert.True(Vector3.Distance(-Vector3.right, quad.transform.forward) < 1e-3f);
    }

    [Fact]
    public void BillboardTexturesLoadFromResources()
    {
        // LoadAll sorts file names ordinally, which fixes tree0 to tree3 in order and Bark before
        // TreeBillboard.
        Assert.Equal(new[] { "tree0", "tree1", "tree2", "tree3" }, BillboardTextures.T2Ds.Select(t => t.name));
        Assert.Equal(new[] { "Bark", "TreeBillboard" }, BillboardTextures.Materials.Select(m => m.name));
    }

    [Fact]
    public void CamSwipeKeepsLongDragsOnly()
    {
        Game();
        var swipe = Get<CamSwipe>("CPlayer");
        void Drag(float x, float y, float dx, float dy)
        {
            Host.Touch(TouchPhase.Moved, new Vector2(x, y));
            Host.Touch(TouchPhase.Moved, new Vector2(x + dx / 2, y + dy / 2));
            Host.Touch(TouchPhase.Moved, new Vector2(x + dx, y + dy));
            Host.Touch(TouchPhase.Ended, new Vector2(x + dx, y + dy));
        }
        // Each drag sends three Moved touches and one Ended touch. The 300-by-100 and -20-by--250
        // drags replace dv, while the 200-pixel drag along x leaves the earlier value.
        Drag(100, 100, 300, 100);
        Assert.Equal(new Vector2(300, 100), swipe.dv);
        Drag(1000, 1000, 200, 0);
        Assert.Equal(new Vector2(300, 100), swipe.dv);
        Drag(500, 800, -20, -250);
        Assert.Equal(new Vector2(-20, -250), swipe.dv);
    }

    [Fact]
    public void SoundTrackPlaysRandomClipOnlyWhenSilent()
    {
        Game();
        var st = Get<SoundTrack>("SoundTrack");
        // The first clip starts on frame 250, and not one frame earlier.
        Host.Frames(249);
        Assert.False(st.audioSource.isPlaying);
        Host.Frame();
        var first = st.audioSource.clip;
        Assert.Contains(first, st.soundtrackClips);
        Assert.True(st.audioSource.isPlaying);
        var next = AudioClip.Create("Next", 44100, 1, 44100, false);
        // A one-clip list makes the random choice certain. The clip stays the first one for 250
        // more frames and has become the new one within 1000 after that.
        st.soundtrackClips = new[] { next };
        Host.Frames(250);
        Assert.Same(first, st.audioSource.clip);
        Host.Frames(1000);
        Assert.Same(next, st.audioSource.clip);
    }

    [Fact]
    public void ShowHideUrlsFollowsMenuPanels()
    {
        Menu();
        Find("MainPanel").SetActive(false);
        Host.Frame();
        Assert.False(Find("UrlButton1").activeSelf || Find("UrlButton2").activeSelf);
        Find("ModePanel").SetActive(true);
        Host.Frame();
        Assert.True(Find("UrlButton1").activeSelf && Find("UrlButton2").activeSelf);
    }

    [Fact]
    public void MaterialChangerSetsBodyMaterial()
    {
        Game();
        Run("call MaterialChanger ChandeMaterial Billboard/Materials/Bark");
        // Resources.Load caches each file, so the Body renderer is expected to hold the very same
        // Material object.
        Assert.Same(Resources.Load("Billboard/Materials/Bark"), Get<SkinnedMeshRenderer>("Body").material);
    }

    [Fact]
    public void FinishCameraRemovesIntroEffects()
    {
        Game();
        // Removal is checked, not disabling: Get must give null for the blur, animator and intro
        // components, while the Camera stays.
        Run("call CPlayer FinishCamera");
        Assert.Null(Get<BlurOptimized>("CPlayer"));
        Assert.Null(Get<Animator>("CPlayer"));
        Assert.Null(Get<PlayIntro>("CPlayer"));
        Assert.NotNull(Get<Camera>("CPlayer"));
    }
}
