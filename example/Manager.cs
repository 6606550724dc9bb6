// The engine's part: the Manager object the game's scenes hold, with every manager script wired as its scene data would be.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the Manager hierarchy in one call: each child holds one manager script, and the UI
    /// under one Canvas is wired through private-field sets and persistent listeners. Build needs
    /// Inputs.Build to have run first, because Inputs.Reference and Inputs.Find walk Inputs.Asset.
    /// </summary>
    public static class Managers
    {
        // The 39 button sprites, named after what they show, in the order uiButtonFinder indexes them.
        static readonly string[] Icons =
        {
            "Triangle", "Square", "Circle", "Cross", "L1", "R1", "L2", "R2", "L3", "Y", "X", "B", "A", "LB", "RB", "LT", "RT",
            "R3", "Spare 18", "Spare 19", "Spare 20", "Spare 21", "L", "R", "ZR", "ZL", "Spare 26", "Shift", "Control", "System",
            "Space", "Spare 31", "Enter", "Tab", "Alt", "Unknown Key", "Listening", "Touchpad", "Empty Key"
        };

        // The tutorials a tutorialZone can show, by index: the action whose buttons are shown, and the text.
        public static readonly string[] TutorialActions = { "Jump", "Throw", "Action", "Reset", "ToggleAim" };
        /// <summary>
        /// Parallel to TutorialActions: entry i is the text for action i, so both arrays must grow
        /// together, since tutorialPopup gets the action references and these strings as two lists
        /// in the same order.
        /// </summary>
        static readonly string[] TutorialTexts = { "Jump", "Hold to aim, let go to throw", "Switch the magnet's colour", "Hold to restart the level", "Aim without holding" };

        // Builds the Manager, tagged "Manager"; metaManager keeps it across loads once it starts.
        public static GameObject Build()
        {
            GameObject root = Make.Obj("Manager", null, 0f, 0f, "Manager");
            // The level ID goes in through Make.Add's field setter, so a private field is set the
            // same way as a public one.
            Make.Add<metaManager>(root, "levelID", "W1 Hub");
            Make.Obj("EventSystem", root).AddComponent<EventSystem>();

            GameObject options = Make.Obj("Options Management", root);
            // One options script and one options save script on one object; oms is later handed to
            // the magnet button, every toggle and slider updater and the aim-mode text.
            optionsManagement oms = options.AddComponent<optionsManagement>();
            optionsSaveLoad optionsSave = options.AddComponent<optionsSaveLoad>();
            rebindSaveLoad rebinds = Make.Obj("Rebinds", root).AddComponent<rebindSaveLoad>();
            GameObject progress = Make.Obj("Progress", root);
            progress.AddComponent<progressManager>();
            progress.AddComponent<progressSaveLoad>();
            Make.Obj("Levels", root).AddComponent<levelManager>();
            GameObject music = Make.Obj("Music", root);
            // The AudioSource is created inline and passed as the music script's player, so the
            // two share the Music object.
            Make.Add<musicManager>(music, "myAudioPlayer", music.AddComponent<AudioSource>(), "fadeOutDuration", 0.5f);
            quitLevel quit = Make.Obj("Quit", root).AddComponent<quitLevel>();

            List<Sprite> sprites = new List<Sprite>();
            // One sprite per name, in Icons order, so a sprite's list index equals its position in
            // Icons.
            foreach (string icon in Icons) sprites.Add(new Sprite(icon));
            uiButtonFinder finder = Make.Add<uiButtonFinder>(Make.Obj("Button Finder", root), "buttonSprites", sprites);

            GameObject languages = Make.Obj("Languages", root);
            localiseLanguageList list = languages.AddComponent<localiseLanguageList>();
            // The array position is the language index that oms.ax_language steps through. Item 0
            // of each list is the pause title, which matches the title's localisedTextID of 0.
            list.languages = new[]
            {
                Language(languages, "English", "Paused", "Options", "Controls", "Language"),
                Language(languages, "French", "Pause", "Options", "Commandes", "Langue")
            };

            GameObject canvas = Make.UI("Canvas", root);
            canvas.AddComponent<Canvas>();

            // Transitions: a canvas that is on only while one runs, each wipe with its black overlay (scale x 0 is open).
            GameObject transitions = Make.UI("Transitions", canvas);
            // The transitions Canvas component starts disabled.
            transitions.AddComponent<Canvas>().enabled = false;
            transitionManager tm = transitions.AddComponent<transitionManager>();
            GameObject keyWipe = Make.UI("Key Transition", transitions);
            // The icon and count start fully transparent (Color.clear), so only the black overlay
            // shows at first.
            transitionKey key = Make.Add<transitionKey>(keyWipe, "transitonManagerScript", tm, "blackOverlay", Overlay(keyWipe),
                "keyIcon", Img("Key Icon", keyWipe, "key", Color.clear), "keyCountText", Txt("Key Count", keyWipe, "0", Color.clear));
            GameObject magnetWipe = Make.UI("Magnet Transition", transitions);
            transitionMagnet magnet = Make.Add<transitionMagnet>(magnetWipe, "transitonManagerScript", tm, "blackOverlay", Overlay(magnetWipe),
                "magnetIcon", Img("Magnet Icon", magnetWipe, "magnet", Color.clear));
            GameObject resetWipe = Make.UI("Reset Transition", transitions);
            transitionReset reset = Make.Add<transitionReset>(resetWipe, "transitonManagerScript", tm, "blackOverlay", Overlay(resetWipe));
            // The manager gets each wipe back after the wipes have been given the manager, so each
            // side holds the other.
            Make.Set(tm, "keyTransition", key, "magnetTransition", magnet, "resetTransition", reset);

            // The hub's key HUD, out of view (y 170) until a hub loads.
            GameObject keyHud = Make.UI("Key HUD", canvas);
            Anchor(keyHud, 170f);
            Make.Add<hudKeyInventory>(keyHud, "rect", keyHud.transform, "keyCountText", Txt("Key HUD Count", keyHud, "0", Color.white));

            // The platformer's button HUD (reset and magnet), out of view until a platformer level loads.
            GameObject buttonHud = Make.UI("Button HUD", canvas);
            Anchor(buttonHud, 170f);
            // The art names Y and X match the gamepad bindings of Reset and Action in Inputs.
            Image resetImage = Img("Reset Button", buttonHud, "Y", Color.white);
            GameObject resetKeys = Make.UI("Reset Keyboard", resetImage.gameObject);
            Image magnetImage = Img("Magnet Button", buttonHud, "X", Color.white);
            GameObject magnetKeys = Make.UI("Magnet Keyboard", magnetImage.gameObject);
            GameObject magnetInput = Make.UI("Magnet Input", magnetImage.gameObject);
            magnetInput.SetActive(false);
            // offColour is mid grey; inputOverlay is the inactive Magnet Input child made just
            // above.
            Make.Add<uiMagnetButton>(magnetImage.gameObject, "magnetButtonSprite", magnetImage, "optionsScript", oms,
                "offColour", new Color(0.5f, 0.5f, 0.5f), "inputOverlay", magnetInput);
            // Buttons lists Reset then Action, in the same order as the reset and magnet images
            // and overlays that follow.
            Make.Add<UIButtonManager>(buttonHud, "rect", buttonHud.transform, "popInSpeed", 0.5f,
                "Buttons", new List<InputActionReference> { Inputs.Reference("Reset"), Inputs.Reference("Action") },
                "resetButton", resetImage, "magnetButton", magnetImage, "resetKeyboardOverlay", resetKeys, "magnetKeyboardOverlay", magnetKeys,
                "resetKey", Txt("Reset Key", resetKeys, "", Color.white), "magnetKey", Txt("Magnet Key", magnetKeys, "", Color.white),
                "resetButtonKey", resetKeys.AddComponent<Image>(), "magnetButtonKey", magnetKeys.AddComponent<Image>(), "buttonFinderScript", finder);
            resetLevel levelReset = Make.Add<resetLevel>(Make.Obj("Level Reset", root), "resetButton", resetImage.transform);

            // The tutorial popup, out of view (y -550) until a tutorial zone shows it.
            GameObject tutorial = Make.UI("Tutorial", canvas);
            Anchor(tutorial, -550f);
            GameObject tutorialKeys = Make.UI("Tutorial Keyboard", tutorial);
            List<InputActionReference> tutorialButtons = new List<InputActionReference>();
            // One reference per tutorial action, in TutorialActions order, so index i lines up
            // with TutorialTexts[i].
            foreach (string action in TutorialActions) tutorialButtons.Add(Inputs.Reference(action));
            Make.Add<tutorialPopup>(tutorial, "rect", tutorial.transform, "popInSpeed", 0.5f, "Buttons", tutorialButtons,
                "keyboardOverlay", tutorialKeys, "keyText", Txt("Tutorial Key", tutorialKeys, "", Color.white), "keyImage", tutorialKeys.AddComponent<Image>(),
                "controllerImage", Img("Tutorial Button", tutorial, "A", Color.white), "tutorialStrings", new List<string>(TutorialTexts),
                "tutorialText", Txt("Tutorial Text", tutorial, "", Color.white), "buttonFinderScript", finder);

            // The pause menu (inactive until onPause) and the tab script, which stays on an active object.
            GameObject uiObject = Make.UI("UI Management", canvas);
            uiManagement ui = Make.Add<uiManagement>(uiObject, "saveLoadScript", optionsSave, "inputScript", rebinds);
            uiTabScript tabs = Make.UI("Tabs", uiObject).AddComponent<uiTabScript>();
            GameObject menu = Make.UI("Pause Menu", uiObject);
            // pauseMenu is assigned directly rather than through Make.Set.
            ui.pauseMenu = menu;
            // The title starts as "Paused" and takes localised text ID 0.
            localiseTextFinder title = Make.Add<localiseTextFinder>(Txt("Title", menu, "Paused", Color.white).gameObject, "localisedTextID", 0);
            Button resume = Btn("Resume", menu, ui, "shutPauseMenu");
            // Options gets no listener here; its four listeners are added further down.
            Button open = Btn("Options", menu);
            Btn("Reset", menu, levelReset, "Reset");
            Btn("Quit Level", menu, quit, "QuitLevel");
            Btn("Quit Game", menu, quit, "QuitToTitle");
            Button full = Btn("Full Screen", menu);
            Txt("Full Screen Label", full.gameObject, "Full Screen", Color.white);
            // The systemSettings script sits on the button itself, and its fullScreen method is
            // the click target.
            Make.On(full.onClick, full.gameObject.AddComponent<systemSettings>(), "fullScreen");

            // The options panel: tab buttons and their pages, matched by index.
            GameObject panel = Make.UI("Options Panel", menu);
            // Position in this array is the tab index: page 0 is Controls, 1 is Options and 2 is
            // Language, which the code below indexes directly.
            string[] tabNames = { "Controls", "Options", "Language" };
            tabs.tabs = new GameObject[tabNames.Length];
            tabs.buttons = new Button[tabNames.Length];
            for (int i = 0; i < tabNames.Length; i++)
            {
                // Each tab button calls selectTab(i), and the next line adds setTab(i). For i = 0
                // the boxed 0 is not null, so Btn still adds the listener with its argument.
                tabs.buttons[i] = Btn(tabNames[i] + " Tab", panel, tabs, "selectTab", i);
                Make.On(tabs.buttons[i].onClick, tabs, "setTab", i);
                tabs.tabs[i] = Make.UI(tabNames[i] + " Page", panel);
                // Only the first page starts visible. Its button is the only one that is not
                // interactable, because it is the selected tab.
                tabs.tabs[i].SetActive(i == 0);
                tabs.buttons[i].interactable = i != 0;
            }
            Btn("Close Options", panel, ui, "closeOptions");

            // Pressing Options shows the panel, enables the tabs, and selects and shows tab 0, in
            // that order of listeners.
            Make.On(open.onClick, panel, "SetActive", true);
            Make.On(open.onClick, ui, "allowTabs", true);
            Make.On(open.onClick, tabs, "selectTab", 0);
            Make.On(open.onClick, tabs, "setTab", 0);
            // On pause the menu is shown and the Resume button is passed to setFirstElement.
            Make.On(ui.onPause, menu, "SetActive", true);
            Make.On(ui.onPause, tabs, "setFirstElement", resume.gameObject);
            // Closing options refreshes the title, which may need relabelling after a language
            // change, then turns the tabs off, hides the panel and passes the Options button to
            // setFirstElement.
            Make.On(ui.onCloseOptions, title, "updateText");
            Make.On(ui.onCloseOptions, ui, "allowTabs", false);
            Make.On(ui.onCloseOptions, panel, "SetActive", false);
            Make.On(ui.onCloseOptions, tabs, "setFirstElement", open.gameObject);
            // Unpausing also turns the tabs off and hides the panel, so the options panel is
            // hidden on the next pause.
            Make.On(ui.onUnpause, ui, "allowTabs", false);
            Make.On(ui.onUnpause, panel, "SetActive", false);

            // Controls page: aiming toggles, hold length, the aim mode text and a rebind row.
            GameObject controls = tabs.tabs[0];
            // Each option's kind is its uiToggleUpdater enum index, and the field names the bool
            // on oms that its button flips. Kinds 0–3 are here and 4–8 are on the Options page.
            AddOption(controls, oms, "Toggle", 0, "ax_ControlTypeToggle");
            AddOption(controls, oms, "Stay", 1, "ax_ControlTypeStay");
            AddOption(controls, oms, "Snap", 2, "ax_ControlTypeSnap");
            AddOption(controls, oms, "Quick Arrow", 3, "ax_showQuickArrow");
            AddSlider(controls, oms, "Hold Length", 0);
            // Each press moves the hold length one tenth of a second through Hold.
            Btn("Hold Longer", controls).onClick.AddListener(() => Hold(oms, 1f));
            Btn("Hold Shorter", controls).onClick.AddListener(() => Hold(oms, -1f));
            Text aimMode = Txt("Aim Mode", controls, "", Color.white);
            Make.Add<remapTextUpdate>(aimMode.gameObject, "myTextBox", aimMode, "optionsScript", oms, "stringOne", "Hold to aim", "stringTwo", "Press to aim");
            GameObject row = Make.UI("Jump Rebind", controls);
            // Binding index 1 is the keyboard binding, because Inputs.Action adds the gamepad
            // binding first and the keyboard one second.
            Make.Add<rebindControl>(row, "actionToBind", Inputs.Reference("Jump"), "bindingIndex", 1);
            Make.Add<rebindRevertButton>(Make.UI("Jump Revert", row), "defaults", Inputs.Asset);

            // Options page: effects, colours and audio.
            GameObject effects = tabs.tabs[1];
            AddOption(effects, oms, "Trails", 4, "ax_ShowTrails");
            AddOption(effects, oms, "Particles", 5, "ax_ShowParticles");
            AddOption(effects, oms, "Match Colour", 6, "ax_matchColours");
            AddOption(effects, oms, "Screen Shake", 7, "ax_screenShakeOn");
            AddOption(effects, oms, "Symbols", 8, "ax_showSymbols");
            AddSlider(effects, oms, "Character Audio", 1);

            // Language page: the button steps through the languages and relabels the title.
            Btn("Language", tabs.tabs[2]).onClick.AddListener(() =>
            {
                // The modulo wraps back to the first language: with two languages, index 1 goes to
                // (1 + 1) % 2 = 0.
                oms.ax_language = (oms.ax_language + 1) % list.languages.Length;
                title.updateText();
            });

            // The panel and menu are switched off only after all their children and listeners
            // exist. The menu stays off until the onPause listener shows it.
            panel.SetActive(false);
            menu.SetActive(false);
            return root;
        }

        static localiseMenuStrings Language(GameObject parent, string name, params string[] items)
        {
            // The strings go in as the menuItems array, in the order passed by Build.
            return Make.Add<localiseMenuStrings>(Make.Obj(name, parent), "menuItems", items);
        }

        // An option toggle that shows the option, and beside it a button that flips it.
        static void AddOption(GameObject page, optionsManagement oms, string name, int kind, string field)
        {
            GameObject toggle = Make.UI(name + " Toggle", page);
            toggle.AddComponent<Toggle>();
            Kind(Make.Add<uiToggleUpdater>(toggle, "oms", oms), "thisToggle", kind);
            // The listener reads the named field, negates it and writes it back. The (bool) cast
            // requires that field to hold a bool.
            Btn(name + " Option", page).onClick.AddListener(() => Engine.Set(oms, field, !(bool)Engine.Get(oms, field)));
        }

        static void AddSlider(GameObject page, optionsManagement oms, string name, int kind)
        {
            GameObject slider = Make.UI(name, page);
            slider.AddComponent<Slider>();
            // The value text is a child of the slider, and the kind is set as thisSlider's enum
            // index.
            Kind(Make.Add<uiSliderUpdater>(slider, "oms", oms, "numberText", Txt(name + " Value", slider, "", Color.white)), "thisSlider", kind);
        }

        // Sets a private enum field by its index.
        static void Kind(Component c, string field, int kind)
        {
            // The field's current value is read only to learn its enum type, then the int is
            // converted to that type. Enum.ToObject does not reject an index past the enum's
            // members; it yields an unnamed value.
            Engine.Set(c, field, System.Enum.ToObject(Engine.Get(c, field).GetType(), kind));
        }

        // Steps the hold length by a tenth of a second, not below a tenth.
        static void Hold(optionsManagement oms, float tenths)
        {
            // The value is worked in tenths and rounded, which also removes float drift. For
            // example, 0.5 plus one gives round(6) / 10 = 0.6, and 0.1 minus one gives max(1, 0) /
            // 10 = 0.1.
            oms.ax_defaultHold = Mathf.Max(1f, Mathf.Round(oms.ax_defaultHold * 10f + tenths)) / 10f;
        }

        static Button Btn(string name, GameObject parent, Object target = null, string method = null, object argument = null)
        {
            Button button = Make.UI(name, parent).AddComponent<Button>();
            // With an argument the listener is added with that fixed argument, with only a target
            // it is added without one, and with no target no listener is added.
            if (target != null && argument != null) Make.On(button.onClick, target, method, argument);
            else if (target != null) Make.On(button.onClick, target, method);
            return button;
        }

        static Text Txt(string name, GameObject parent, string text, Color colour)
        {
            // The colour is set on the Text component along with its string.
            Text label = Make.UI(name, parent).AddComponent<Text>();
            label.text = text;
            label.color = colour;
            return label;
        }

        static Image Img(string name, GameObject parent, string art, Color colour)
        {
            Image image = Make.UI(name, parent).AddComponent<Image>();
            // Each image gets a new Sprite made from the art name.
            image.sprite = new Sprite(art);
            image.color = colour;
            return image;
        }

        static RectTransform Overlay(GameObject parent)
        {
            GameObject overlay = Make.UI("Black Overlay", parent);
            overlay.AddComponent<Image>().color = Color.black;
            overlay.transform.localScale = new Vector3(0f, 1f, 1f);
            // The cast holds because Make.UI always creates the object with a RectTransform.
            return (RectTransform)overlay.transform;
        }

        /// <summary>
        /// Anchor casts to RectTransform, so it only works on objects made by Make.UI. It sets x to
        /// 0 and y to the given offset from the anchor.
        /// </summary>
        static void Anchor(GameObject go, float y)
        {
            ((RectTransform)go.transform).anchoredPosition = new Vector2(0f, y);
        }
    }
}
