/*
 * Drives the pause menu, options, hub doors, keys, scene transitions and on-screen prompts through
 * the inherited World harness. Each test loads a scene with Start, moves the character or fires
 * input actions with Put, Press, Release and Tap, and advances time in whole frames with
 * Engine.Frames. It then reads back the scene name, UI positions, sprite names, labels and
 * PlayerPrefs. The small helpers look UI objects up by name so the asserts stay short. The
 * expectations rest on frame counts, so changing a duration in the game's scripts can shift when a
 * state is reached and break these tests.
 */
using Character;
using Example;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Keys, hub doors, transitions, the pause menu and its options, prompts and text; then their rules.
    public class MenuTests : World
    {
        /// <summary>
        /// Read afresh on each access, so it reflects any load that finished during the frames
        /// already run.
        /// </summary>
        static string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>
        /// The cast means this only works on UI objects. Tests compare the result to fixed values,
        /// such as 0 for the Key HUD in the hub and 170 once a platformer level has settled.
        /// </summary>
        static float Y(string name) { return ((RectTransform)Find(name).transform).anchoredPosition.y; }

        static string Art(string name)
        {
            // Tries the canvas Image first and falls back to a world SpriteRenderer, so one helper
            // covers both. It returns the sprite's name, which is what the asserts compare.
            Image image = Find<Image>(name);
            return image != null ? image.sprite.name : Find<SpriteRenderer>(name).sprite.name;
        }

        /// <summary>
        /// Can return null: the prompt test expects null once the character leaves a tutorial zone.
        /// </summary>
        static string Label(string name) { return Find<Text>(name).text; }

        // Opens the pause menu and its options panel.
        static void OpenOptions()
        {
            // The pause menu must be open before the Options button can be clicked.
            Tap("Pause");
            // Click's result is asserted because it comes back false for a button that can't be
            // clicked, as the tab test shows.
            Assert.True(Game.Click("Options"));
            // One frame lets the options panel activate before callers read its contents.
            Engine.Frames(1);
        }

        // Walks the character into the key and lets the rise and punch finish.
        static void TakeKey()
        {
            // Starts just left of the key and walks right into it.
            Put(Player, 68.5f, 1f);
            Press("Movement", 1f);
            Engine.Frames(20);
            // The 50 frames after release give the key's rise time to finish; the tests then check
            // the key's height is above 1.5.
            Release("Movement");
            Engine.Frames(50);
        }

        [Fact]
        public void KeyIsSavedAndTakesTheCharacterToTheHubShowingTheTotal()
        {
            Start("W1 Level 1");
            progressManager progress = Find<progressManager>();
            GameObject key = Find("Key");
            TakeKey();
            // Right after the pickup the key has risen and the collection is already stored, both
            // in memory and in PlayerPrefs. The scene has not changed yet.
            Assert.True(key.transform.position.y > 1.5f);
            // Index 1 matches the level's keyID, which the numbering test shows is 1 for this
            // level.
            Assert.True(progress.keysCollected[1]);
            Assert.Equal(1, progress.totalKeysCollected);
            Assert.Equal(1, PlayerPrefs.GetInt("keyCollected 1"));
            Assert.Equal("W1 Level 1", Scene);
            // After 130 more frames the on-screen count reads 1. After a further 120 frames the
            // hub has loaded and its HUD sits at y 0 showing the same total.
            Engine.Frames(130);
            Assert.Equal("1", Label("Key Count"));
            Engine.Frames(120);
            Assert.Equal("W1 Hub", Scene);
            Assert.Equal("1", Label("Key HUD Count"));
            Assert.Equal(0f, Y("Key HUD"), 2);
            NoErrors();
        }

        [Fact]
        public void ButtonLiftsTheShuttersAndTheOpenDoorLoadsItsLevel()
        {
            Start("W1 Hub");
            Transform shutters = Find("Shutters").transform;
            BoxCollider2D doorway = Find<BoxCollider2D>("Door");
            // With no key saved, the door screen is shown with its digits and the next-hub panel
            // is off; the restart test shows the opposite once a key is held.
            Assert.True(Find("Screen").activeSelf);
            Assert.Equal("number 0", Art("First Number"));
            Assert.Equal("number 1", Art("Second Number"));
            Assert.False(Find<PanelFunctions>("Next Hub Panel").panelIsOn);
            // Standing at x 4 presses the floor button. After 30 frames the shutters have started
            // rising past 1.6, but the doorway collider stays off until they finish.
            Put(Player, 4f, 1f);
            Engine.Frames(30);
            Assert.True(shutters.position.y > 1.6f);
            Assert.False(doorway.enabled);
            Engine.Frames(60);
            // By 90 frames the shutters rest at 4.5 and the doorway is enabled. Closed, they sit
            // at 1.5.
            Assert.Equal(4.5f, shutters.position.y, 2);
            Assert.True(doorway.enabled);
            // Walking into the open door at x 9 starts the magnet wipe within 5 frames, and the
            // level has loaded by 200 frames later.
            Put(Player, 9f, 1f);
            Engine.Frames(5);
            Assert.True(Find<transitionManager>().transitionActive);
            Assert.True(Find("Magnet Transition").transform.GetChild(0).localScale.x > 0f);
            Engine.Frames(200);
            Assert.Equal("W1 Level 1", Scene);
            NoErrors();
        }

        // The floor button left of the hub's start closes the door again.
        [Fact]
        public void HubDoorClosesFromTheButtonLeftOfTheStart()
        {
            Start("W1 Hub");
            Put(Player, 4f, 1f);
            Engine.Frames(90);
            Assert.True(Find<BoxCollider2D>("Door").enabled);
            Put(Player, -3f, 1f);
            Engine.Frames(90);
            Assert.Equal(1.5f, Find("Shutters").transform.position.y, 2);
            Assert.False(Find<BoxCollider2D>("Door").enabled);
        }

        [Fact]
        public void TransitionWipesLoadsAndTakesTheNewLevelsTypeSongAndHud()
        {
            Start("Title Screen");
            Game.Click("Start");
            Engine.Frames(240);
            Assert.Equal(0f, Y("Key HUD"), 2);
            // A fade-out longer than the wipes doesn't carry on into the new song.
            Engine.Set(Find<musicManager>(), "fadeOutDuration", 5f);
            transitionManager tm = Find<transitionManager>();
            Transform wipe = Find("Magnet Transition").transform.GetChild(0);
            tm.loadNewLevel("W1 Level 1", transitionManager.TransitionType.Magnet);
            // Halfway through the wipe, the canvas is on and the scale is still growing, but the
            // old scene is still loaded.
            Engine.Frames(30);
            Assert.True(tm.GetComponent<Canvas>().enabled);
            Assert.InRange(wipe.localScale.x, 1f, 19f);
            Assert.Equal("W1 Hub", Scene);
            // At the 60-frame point the wipe covers the screen at 19.2 and the new scene is
            // active. After another 150 frames it has shrunk back to 0 and the canvas is off.
            Engine.Frames(30);
            Assert.Equal("W1 Level 1", Scene);
            Assert.Equal(19.2f, wipe.localScale.x, 2);
            Engine.Frames(150);
            levelManager levels = Find<levelManager>();
            Assert.Equal(levelManager.Type.Platformer, levels.currentLevelType);
            // Checks that the level manager took the levelInfo from the new scene's object tagged
            // Level Manager.
            Assert.Same(GameObject.FindGameObjectWithTag("Level Manager").GetComponent<levelInfo>(), levels.currentLevelInfo);
            AudioSource music = Find<AudioSource>("Music");
            Assert.Equal("level song", music.clip.name);
            Assert.True(music.isPlaying);
            Assert.Equal(1f, music.volume);
            Assert.Equal(0f, Y("Button HUD"), 2);
            // The Key HUD moves from y 0 in the hub to 170 in a platformer level, while the Button
            // HUD stays at 0.
            Assert.Equal(170f, Y("Key HUD"), 2);
            Assert.Equal(0f, wipe.localScale.x, 2);
            Assert.False(tm.GetComponent<Canvas>().enabled);
            Assert.False(tm.transitionActive);
            NoErrors();
        }

        [Fact]
        public void PauseMenuStopsTimeSwapsMapsMovesTabsAndSavesOnClose()
        {
            Start("W1 Level 1");
            PlayerInput pi = Player.GetComponent<PlayerInput>();
            Tap("Pause");
            // Pausing stops time and swaps the character's action map to the menu map. Unpausing
            // below restores both.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal("Menu Controls", pi.currentActionMap.name);
            Assert.True(Find("Pause Menu").activeSelf);
            Assert.True(Game.Click("Options"));
            // Options opens on the Controls tab, so one RightBumper reaches the Options page. The
            // tab being shown has its own button disabled.
            Tap("RightBumper");
            Assert.True(Find("Options Page").activeSelf);
            Assert.False(Find("Controls Page").activeSelf);
            Assert.False(Find<Button>("Options Tab").interactable);
            Assert.True(Find<Button>("Controls Tab").interactable);
            // Back closes only the options panel and returns to the pause menu. Nothing is written
            // to PlayerPrefs yet.
            Tap("Back");
            Assert.False(Find("Options Panel").activeSelf);
            Assert.True(Find("Pause Menu").activeSelf);
            Assert.False(PlayerPrefs.HasKey("ax_language"));
            Tap("UnPause");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Player Input", pi.currentActionMap.name);
            Assert.False(Find("Pause Menu").activeSelf);
            // Options and bindings are saved only when the menu closes with UnPause. The rebinding
            // is stored under the map, action and binding index.
            Assert.True(PlayerPrefs.HasKey("ax_language"));
            Assert.True(PlayerPrefs.HasKey("Player Input/Jump/1"));
            NoErrors();
        }

        // A character that wakes with no Manager counts as in a test level: Pause, or a completed Reset hold, reloads the scene.
        [Theory]
        [InlineData("Pause", 2)]
        [InlineData("Reset", 70)]
        public void PauseOrResetWithoutAManagerReloadsTheScene(string action, int frames)
        {
            Start("W1 Level 1");
            // Removing the Manager and the original character, then spawning a fresh one, leaves a
            // character that wakes with no Manager.
            Object.Destroy(GameObject.FindGameObjectWithTag("Manager"));
            Object.Destroy(Player);
            Engine.Frames(1);
            GameObject lone = Object.Instantiate(Example.Prefabs.Character, new Vector3(0f, 1f, 0f), Quaternion.identity);
            // Two frames let the new character wake before the action is tapped.
            Engine.Frames(2);
            Tap(action, frames);
            // The spawned character being destroyed while the scene name stays the same shows the
            // level was reloaded.
            Assert.True(lone == null);
            Assert.Equal("W1 Level 1", Scene);
            NoErrors();
        }

        [Fact]
        public void HoldingResetGrowsTheButtonAndReloadsThePlatformerLevel()
        {
            Start("W1 Hub");
            // Entering the level through a transition gives it the Manager's state, which a quick
            // reset needs.
            Find<transitionManager>().loadNewLevel("W1 Level 1", transitionManager.TransitionType.Magnet);
            Engine.Frames(200);
            GameObject before = Player;
            Transform button = Find("Reset Button").transform;
            Press("Reset");
            Engine.Frames(30);
            // Holding Reset grows the button, reaching about 1.5 after 30 frames.
            Assert.InRange(button.localScale.x, 1.4f, 1.6f);
            Engine.Frames(35);
            Release("Reset");
            // After 65 frames of holding, the reset transition is already running when the key is
            // released.
            Assert.True(Find<transitionManager>().transitionActive);
            Engine.Frames(80);
            // The old character is gone and a new one exists in the same level. The song is
            // unchanged and the button is back to scale 1.
            Assert.True(before == null);
            Assert.NotNull(Player);
            Assert.Equal("W1 Level 1", Scene);
            Assert.Equal("level song", Find<AudioSource>("Music").clip.name);
            Assert.Equal(1f, button.localScale.x);
            NoErrors();
        }

        [Fact]
        public void QuitLevelClosesTheMenuAndGoesToTheHubThenQuitGameQuits()
        {
            Start("W1 Level 1");
            Tap("Pause");
            Assert.True(Game.Click("Quit Level"));
            Assert.False(Find("Pause Menu").activeSelf);
            // Quit Level closes the menu and resumes time right away, then moves to the hub.
            Assert.Equal(1f, Time.timeScale);
            Engine.Frames(200);
            Assert.Equal("W1 Hub", Scene);
            Tap("Pause");
            Assert.False(Engine.QuitRequested);
            Assert.True(Game.Click("Quit Game"));
            // QuitRequested records the quit so the test process keeps running.
            Assert.True(Engine.QuitRequested);
            NoErrors();
        }

        [Fact]
        public void OptionsReachTheirReadersAndShowOnToggleAndSliders()
        {
            Start("W1 Level 1");
            TrailRenderer trail = Player.GetComponentInChildren<TrailRenderer>();
            Assert.True(trail.enabled);
            OpenOptions();
            Assert.True(Game.Click("Hold Longer"));
            Engine.Frames(1);
            // The default of 0.4, seen in the save test, rises to 0.5 and reaches the Input System
            // settings at once.
            Assert.Equal(0.5f, InputSystem.settings.defaultHoldTime);
            Assert.Equal("0.5", Label("Hold Length Value"));
            Tap("RightBumper");
            Assert.True(Find<Toggle>("Trails Toggle").isOn);
            // Turning trails off disables the character's TrailRenderer immediately, not only
            // after saving.
            Assert.True(Game.Click("Trails Option"));
            Engine.Frames(1);
            Assert.False(Find<Toggle>("Trails Toggle").isOn);
            Assert.False(trail.enabled);
            Assert.Equal("100", Label("Character Audio Value"));
            Tap("UnPause");
            // The default of 1 passed to GetInt means a missing key would fail this assert, not
            // pass it.
            Assert.Equal(0, PlayerPrefs.GetInt("ax_ShowTrails", 1));
            Assert.Equal(0.5f, PlayerPrefs.GetFloat("ax_defaultHold"));
            NoErrors();
        }

        [Fact]
        public void RebindIsShownSavedOnCloseAndAppliedOnTheNextStart()
        {
            Start("W1 Level 1");
            // Binding index 1 is the keyboard binding in these tests. The override is set
            // directly, not through the rebinding UI.
            Player.GetComponent<PlayerInput>().actions.FindActionMap("Player Input").FindAction("Jump").ApplyBindingOverride(1, "<Keyboard>/j");
            OpenOptions();
            // The revert button shows the control's display name rather than its path.
            Assert.Equal("J", Find<rebindRevertButton>().path);
            Tap("UnPause");
            Start("W1 Level 1");
            // The second Start reloads the level, and the override saved on unpause is applied
            // again.
            Assert.Equal("<Keyboard>/j", Example.Inputs.Find("Jump").bindings[1].effectivePath);
            NoErrors();
        }

        [Fact]
        public void PromptsFollowTheSchemeAndTutorialZones()
        {
            Start("W1 Level 1", 40); // the character starts inside the first tutorial zone
            // The Tutorial panel sits at y -400 inside the first zone and at -550 in the later
            // one.
            Assert.Equal(-400f, Y("Tutorial"), 1);
            Assert.Equal("Jump", Label("Tutorial Text"));
            Assert.Equal("A", Art("Tutorial Button"));
            Assert.Equal("Space", Art("Tutorial Keyboard"));
            // Space has its own key sprite, so no letter is drawn on it.
            Assert.Equal("", Label("Tutorial Key"));
            Assert.Equal("Y", Art("Reset Button"));
            Assert.Equal("X", Art("Magnet Button"));
            // Switching to the gamepad scheme hides every keyboard prompt and tells Throw a
            // gamepad is in use. Switching back reverses both.
            Device.SwitchScheme("Gamepad");
            Assert.False(Find("Tutorial Keyboard").activeSelf);
            Assert.False(Find("Reset Keyboard").activeSelf);
            Assert.False(Find("Magnet Keyboard").activeSelf);
            Assert.True(Player.GetComponent<Throw>().usingGamepad);
            Device.SwitchScheme("KBM");
            Assert.True(Find("Tutorial Keyboard").activeSelf);
            Assert.True(Find("Reset Keyboard").activeSelf);
            Assert.False(Player.GetComponent<Throw>().usingGamepad);
            Put(Player, 8f, 1f);
            Engine.Frames(40);
            Assert.Equal(-550f, Y("Tutorial"), 1);
            Assert.EndsWith(" to pick up and throw", Label("Tutorial Prompt Text"));
            // Leaving the zone clears the prompt text to null within 2 frames.
            Put(Player, -4f, 1f);
            Engine.Frames(2);
            Assert.Null(Label("Tutorial Prompt Text"));
            NoErrors();
        }

        [Fact]
        public void LanguageChangeRelabelsTheTitle()
        {
            Start("W1 Level 1");
            OpenOptions();
            // Two RightBumpers move from Controls to the Language tab.
            Tap("RightBumper");
            Tap("RightBumper");
            Assert.True(Game.Click("Language"));
            // Each click switches the language, so two clicks bring the title back to its first
            // text.
            Assert.Equal("Pause", Label("Title"));
            Assert.True(Game.Click("Language"));
            Assert.Equal("Paused", Label("Title"));
            NoErrors();
        }

        [Fact]
        public void FullScreenButtonFlipsTheModeAndNamesTheOther()
        {
            Start("W1 Level 1");
            Tap("Pause");
            bool before = Screen.fullScreen;
            Assert.True(Game.Click("Full Screen"));
            Assert.Equal(!before, Screen.fullScreen);
            // The label alternates between these two strings on each click.
            Assert.Equal("Windowed", Label("Full Screen Label"));
            Assert.True(Game.Click("Full Screen"));
            Assert.Equal(before, Screen.fullScreen);
            Assert.Equal("Full Screen", Label("Full Screen Label"));
            NoErrors();
        }

        [Fact]
        public void StartButtonKeepsTheManagerAndLoadsTheHub()
        {
            Start("Title Screen");
            GameObject manager = GameObject.FindGameObjectWithTag("Manager");
            Assert.True(Game.Click("Start"));
            Engine.Frames(200);
            Assert.Equal("W1 Hub", Scene);
            Assert.True(manager != null);
            // The tagged Manager is the same instance after the load, so it survives scene
            // changes.
            Assert.Same(manager, GameObject.FindGameObjectWithTag("Manager"));
            Assert.Equal(levelManager.Type.Hub, Find<levelManager>().currentLevelType);
            Assert.NotNull(Find<hubDoor>());
            NoErrors();
        }

        // Rules.

        [Fact]
        public void CollectedKeySurvivesARestartAndHidesKeyAndDoorScreen()
        {
            Start("W1 Level 1");
            // Turning off returnToHub keeps the level loaded after the pickup, so a restart can be
            // tested.
            Engine.Set(Find<keyScript>(), "returnToHub", false);
            TakeKey();
            Assert.Equal("W1 Level 1", Scene);
            Engine.Frames(30);
            Assert.Equal(0f, Y("Key HUD"), 2);
            Assert.Equal("1", Label("Key HUD Count"));
            Start("W1 Level 1");
            Assert.True(Find<progressManager>().keysCollected[1]);
            Assert.Equal(1, Find<progressManager>().totalKeysCollected);
            // After a restart, the saved key is still counted and the key object starts inactive.
            Assert.False(Find("Key").activeSelf);
            Start("W1 Hub");
            // With the key held, the hub hides the door screen and the next-hub panel turns on.
            Assert.False(Find("Screen").activeSelf);
            Assert.True(Find<PanelFunctions>("Next Hub Panel").panelIsOn);
            NoErrors();
        }

        [Fact]
        public void KeyAndDoorNumbersComeFromTheLastDigitOfTheSceneName()
        {
            Start("W1 Level 1");
            // Both IDs read 1 and the door loads W1 Level 1, so the key, the door screen and the
            // door all refer to the same level.
            Assert.Equal(1, Find<keyScript>().keyID);
            Start("W1 Hub");
            Assert.Equal(1, Find<hubDoorScreen>().levelKeyID);
            Assert.Equal("W1 Level 1", Find<hubDoor>().levelToLoad);
        }

        // Closing with UnPause saves options and rebinds; Quit Level closes without saving them.
        [Theory]
        [InlineData("UnPause", true)]
        [InlineData("Quit Level", false)]
        public void OptionsAndRebindsLastAcrossARestartOnlyWhenSaved(string close, bool kept)
        {
            Start("W1 Level 1");
            Example.Inputs.Find("Action").ApplyBindingOverride(1, "<Keyboard>/k");
            OpenOptions();
            Assert.True(Game.Click("Hold Longer"));
            Tap("RightBumper");
            Assert.True(Game.Click("Trails Option"));
            // UnPause is an input action, while Quit Level is a button, so the two closes are done
            // differently.
            if (close == "UnPause") Tap("UnPause");
            else Assert.True(Game.Click(close));
            Start("W1 Level 1");
            optionsManagement oms = Find<optionsManagement>();
            Assert.Equal(!kept, oms.ax_ShowTrails);
            // Without saving, the values return to their defaults after a restart: 0.4 hold time,
            // trails on, and left shift for Action.
            Assert.Equal(kept ? 0.5f : 0.4f, oms.ax_defaultHold);
            Assert.Equal(kept ? 0.5f : 0.4f, InputSystem.settings.defaultHoldTime);
            Assert.Equal(kept ? "<Keyboard>/k" : "<Keyboard>/leftShift", Example.Inputs.Find("Action").bindings[1].effectivePath);
            // The HUD's prompt is drawn with the saved key from the start.
            Assert.Equal(kept ? "K" : "", Label("Magnet Key"));
            NoErrors();
        }

        // The count shows as two digits; the panel turns on once the keys held reach it.
        [Theory]
        [InlineData(7, "number 0", "number 7", false)]
        [InlineData(12, "number 1", "number 2", false)]
        [InlineData(0, "number 0", "number 0", true)]
        public void NextHubDoorShowsKeysRequiredAsTwoDigits(int keys, string first, string second, bool panelOn)
        {
            Start("W1 Hub");
            nextHubDoor door = Find<nextHubDoor>();
            // openOnUpdate forces the door to refresh on the next frame. For example, 12 splits
            // into digits 1 and 2, and 7 shows as 0 and 7.
            Engine.Set(door, "keysRequired", keys);
            Engine.Set(door, "openOnUpdate", true);
            Engine.Frames(1);
            Assert.Equal(first, Art("First Number"));
            Assert.Equal(second, Art("Second Number"));
            // With 0 keys required, the 0 keys held already meet the count, so the panel turns on.
            Assert.Equal(panelOn, Find<PanelFunctions>("Next Hub Panel").panelIsOn);
        }

        // Aliases share an icon; an unknown name falls back to index 35.
        [Theory]
        [InlineData("LB", "LB")]
        [InlineData("Left Bumper", "LB")]
        [InlineData("Right Stick Press", "R3")]
        [InlineData("listening", "Listening")]
        [InlineData("empty", "Empty Key")]
        [InlineData("F13", "Unknown Key")]
        public void ButtonFinderNamesIcons(string display, string icon)
        {
            // One frame is enough for the finder to be ready. Only the name of the returned sprite
            // is compared.
            Start("W1 Hub", 1);
            Assert.Equal(icon, Find<uiButtonFinder>().getControllerIcon(display).name);
        }

        // A one-letter key is drawn as its letter on the empty key.
        [Fact]
        public void KeyboardPromptsUseTheEmptyKeyForOneLetter()
        {
            Start("W1 Level 1", 40);
            // Both actions are rebound to R, so the Reset and Tutorial prompts should show the
            // same letter.
            Example.Inputs.Find("Reset").ApplyBindingOverride(1, "<Keyboard>/r");
            Example.Inputs.Find("Jump").ApplyBindingOverride(1, "<Keyboard>/r");
            // Switching the scheme redraws the prompts using the new bindings.
            Device.SwitchScheme("KBM");
            Assert.Equal("Empty Key", Art("Reset Keyboard"));
            Assert.Equal("R", Label("Reset Key"));
            Assert.Equal("Empty Key", Art("Tutorial Keyboard"));
            Assert.Equal("R", Label("Tutorial Key"));
        }

        [Fact]
        public void TabsStopAtTheEndsAndTheSelectedTabsButtonIsDisabled()
        {
            Start("W1 Level 1");
            OpenOptions();
            uiTabScript tabs = Find<uiTabScript>();
            // LeftBumper on the first tab stays at 0, and three RightBumpers stop at tab 2. The
            // selected tab's button can't be clicked.
            Tap("LeftBumper");
            Assert.Equal(0, tabs.currentTab);
            Assert.True(Find("Controls Page").activeSelf);
            Assert.False(Game.Click("Controls Tab"));
            for (int i = 0; i < 3; i++) Tap("RightBumper");
            Assert.Equal(2, tabs.currentTab);
            Assert.True(Find("Language Page").activeSelf);
            Assert.False(Find("Options Page").activeSelf);
            Assert.False(Find<Button>("Language Tab").interactable);
            Assert.True(Game.Click("Controls Tab"));
            Assert.True(Find("Controls Page").activeSelf);
            Assert.False(Find<Button>("Controls Tab").interactable);
            Assert.True(Find<Button>("Language Tab").interactable);
        }

        [Fact]
        public void LoadRequestAndPauseDuringATransitionAreDropped()
        {
            Start("W1 Level 1");
            transitionManager tm = Find<transitionManager>();
            tm.loadNewLevel("W1 Hub", transitionManager.TransitionType.Magnet);
            Engine.Frames(5);
            // Five frames into the first wipe, a second load request and a pause are both ignored.
            // The first transition still ends in the hub.
            tm.loadNewLevel("Title Screen", transitionManager.TransitionType.Reset);
            Tap("Pause");
            Assert.False(Find("Pause Menu").activeSelf);
            Engine.Frames(200);
            Assert.Equal("W1 Hub", Scene);
            Assert.False(tm.transitionActive);
            // Once the transition has finished, a new load is accepted and starts at once.
            tm.loadNewLevel("W1 Level 1", transitionManager.TransitionType.Reset);
            Assert.True(tm.transitionActive);
        }

        // A hub is never reset; a hold released before its second resets nothing.
        [Theory]
        [InlineData(levelManager.Type.Hub, 70)]
        [InlineData(levelManager.Type.Platformer, 40)]
        public void QuickResetNeedsAPlatformerAndAFullHold(levelManager.Type type, int frames)
        {
            Start("W1 Level 1");
            // The level type is set directly so that only the reset rules are tested.
            Find<levelManager>().currentLevelType = type;
            GameObject before = Player;
            Press("Reset");
            // A 70-frame hold is enough to reset elsewhere, but a hub never resets. A 40-frame
            // hold in a platformer is too short. Either way, the same character remains and the
            // button returns to scale 1.
            Engine.Frames(frames);
            Release("Reset");
            Engine.Frames(60);
            Assert.False(Find<transitionManager>().transitionActive);
            Assert.Same(before, Player);
            Assert.Equal(1f, Find("Reset Button").transform.localScale.x);
        }
    }
}
