// The engine's part: the scenes, built by name when SceneManager.sceneLoaded is raised, as the game's scene data would hold
// them. The floor's top is at y 0 and the character spawns at x 0; everything else but the hub's button at x -3 stands
// to its right.
using System.Collections.Generic;
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
            SceneManager.sceneLoaded += Loaded;
        }

        // Runs inside a build: nothing wakes until it returns.
        static void Loaded(Scene scene, LoadSceneMode mode)
        {
            if (GameObject.FindGameObjectWithTag("Manager") == null) Managers.Build();
            switch (scene.name)
            {
                case "Title Screen":
                    Title();
                    break;
                case "W1 Hub":
                    Hub();
                    break;
                case "W1 Level 1":
                    Level();
                    break;
            }
        }

        static void Title()
        {
            Common(levelManager.Type.Platformer, "title song", -6f, 6f);
            GameObject canvas = Make.UI("Canvas", null);
            canvas.AddComponent<Canvas>();
            GameObject start = Make.UI("Start", canvas, 0f, -100f);
            Make.Add<Text>(Make.UI("Label", start), "text", "Start");
            metaManager meta = GameObject.FindGameObjectWithTag("Manager").GetComponent<metaManager>();
            Make.On(start.AddComponent<Button>().onClick, meta, "loadLevel");
        }

        static void Hub()
        {
            Common(levelManager.Type.Hub, "hub song", -6f, 20f);

            // The door to level 1: shutters over the doorway, which opens once they are up, and the screen above.
            GameObject set = Make.Obj("Hub Door", null, 9f, 0f);
            Make.Add<hubDoorSettings>(set, "sceneToLoad", "W1 Level 1");
            GameObject doorObj = Make.Obj("Door", set);
            BoxCollider2D doorway = Make.Box(doorObj, 2f, 3f, true, 0f, 1.5f);
            doorway.enabled = false;
            GameObject shutters = Make.Obj("Shutters", doorObj, 0f, 1.5f);
            Make.Sprite(shutters, "shutters");
            hubDoor door = Make.Add<hubDoor>(doorObj, "shutters", shutters.transform, "distanceToLift", 3f, "durationToLift", 1f,
                "easeForLift", Ease.InOutQuart, "myDoorTrigger", doorway);
            GameObject screenHolder = Make.Obj("Door Screen", set, 0f, 3.5f);
            GameObject screen = Make.Obj("Screen", screenHolder);
            Make.Sprite(screen, "door screen");
            Make.Add<hubDoorScreen>(screenHolder, "screen", screen);

            buttonScript button = FloorButton(4f);
            Make.On(Ev(button, "onButtonPressed"), door, "openDoor");

            // The door to the next hub: the keys it needs in two digits and its panel, off until enough keys are held.
            GameObject next = Make.Obj("Next Hub Door", null, 15f, 0f);
            Sprite[] digits = new Sprite[10];
            for (int i = 0; i < 10; i++) digits[i] = new Sprite("number " + i);
            SpriteRenderer first = Make.Sprite(Make.Obj("First Number", next, -0.4f, 3.5f), "number");
            SpriteRenderer second = Make.Sprite(Make.Obj("Second Number", next, 0.4f, 3.5f), "number");
            PanelFunctions panel = Panel("Next Hub Panel", next, 0f, 5.5f, 0f, false, false, 3, 3);
            Make.Add<nextHubDoor>(next, "numberSprites", digits, "firstNumber", first, "secondNumber", second,
                "keysRequired", 1, "myPanel", panel);

            // The door's button, rising again, switches the next-hub panel's colour; the button at x -3 closes the door.
            Make.On(Ev(button, "onButtonReset"), panel, "togglePanelColour");
            Make.On(Ev(FloorButton(-3f), "onButtonPressed"), door, "closeDoor");
        }

        static void Level()
        {
            GameObject cam = Common(levelManager.Type.Platformer, "level song", -8f, 74f);
            int pressers = Make.Mask(Layers.Character, Layers.Magnet);

            // x 2-5: the first tutorial, the magnet, a control prompt and the binding debug text.
            Make.Box(Make.Obj("Tutorial Zone", null, 2f, 2f), 4f, 4f, true).gameObject.AddComponent<tutorialZone>();
            GameObject spawn = Make.Obj("Magnet Spawn", null, 4f, 1f, "Magnet Spawn");
            Make.Add<spawnMagnet>(spawn, "magnetPrefab", Prefabs.Magnet);
            GameObject prompt = Make.Obj("Control Prompt", null, 5f, 3.5f);
            prompt.AddComponent<SpriteRenderer>();
            Make.Add<tutorialControlPrompt>(prompt, "actionToUse", Inputs.Reference("Throw"));
            GameObject debug = Make.Obj("Debug Binding", null, 5f, 4.5f);
            Make.Add<debugXbox>(debug, "actionToDebug", Inputs.Reference("Jump"), "myTextBox", debug.AddComponent<Text>());

            // x 8: the blue panel hangs with its field down to y 2, pulling the red magnet up; the text tutorial under it;
            // the power lines light while a magnet is stuck to it.
            PanelFunctions blue = Panel("Blue Panel", null, 8f, 5f, 0f, false, true, 3, 3);
            GameObject textObj = Make.Obj("Tutorial Prompt Text", null, 8f, 3.5f);
            tutorialTextScript text = Make.Add<tutorialTextScript>(textObj, "Buttons",
                new List<UnityEngine.InputSystem.InputActionReference> { Inputs.Reference("Throw"), Inputs.Reference("Action") },
                "TextPrompts", new List<string> { " to pick up and throw", " to switch colour" });
            textObj.AddComponent<Text>();
            GameObject zone = Make.Obj("Tutorial Text Zone", null, 8f, 2f);
            Make.Box(zone, 4f, 4f, true);
            Make.Add<zoneManager>(zone, "textScript", text, "tutorialNumber", 0);
            GameObject tiles = Make.Obj("Power Line", null, 8f, 7.5f);
            tiles.AddComponent<TilemapRenderer>();
            // Both lines start off, in the off colour their OnValidate would save with the scene.
            linePower line = Make.Add<linePower>(tiles, "myLine", Make.Add<Tilemap>(tiles, "color", Color.black), "onColour", Color.yellow, "offColour", Color.black);
            GameObject cable = Make.Obj("Power Cable", null, 8f, 6.5f);
            lineNoTile cableLine = Make.Add<lineNoTile>(cable, "topPlug", Make.Obj("Plug", cable, 0f, 1.5f).transform, "theObject", blue.transform,
                "lineSprite", Make.Set(Make.Sprite(cable, "cable"), "color", Color.black), "onColour", Color.yellow, "offColour", Color.black);
            foreach (Object target in new Object[] { line, cableLine })
            {
                Make.On(blue.onMagnetConnect, target, "powerOn");
                Make.On(blue.onMagnetDisconnect, target, "powerOff");
            }

            // x 12: a red panel set in the floor with its field up to y 3, and the sticky magnet dropping onto it. A blue
            // magnet touching it is taken from the hands and made a step; while one is stuck there the doors pair is open.
            PanelFunctions redPanel = Panel("Red Panel", null, 12f, -0.5f, 180f, true, true, 3, 3);
            redPanel.myConnectionData.stealMagnet = redPanel.myConnectionData.makePlatform = true;
            GameObject sticky = Make.Obj("Sticky Magnet", null, 13f, 2f, null, Layers.Ground);
            Make.Add<Rigidbody2D>(sticky, "gravityScale", 2f);
            Make.Box(sticky, 0.8f, 0.8f);
            Make.Sprite(sticky, "sticky magnet");
            Make.Add<MagnetConnection2>(sticky, "attatchTo", "Metallic Red");

            // x 16-25: the floor button pauses and resumes the platform, which goes back and forth over x 19.5-25.5 at
            // a step's height and stops where a magnet gets in its way; rising again, the button turns the red panel off
            // or on and toggles the bolt doors' first light.
            movingBox platform = Mover("Moving Platform", 19.5f, 0.75f, 25.5f, 0.75f, 3f, 0.5f, 2.5f, true);
            Make.On(Ev(platform, "onSceneStart"), platform, "startSequence");
            buttonScript floorButton = FloorButton(16f);
            Make.On(Ev(floorButton, "onButtonPressed"), platform, "togglePause", false);

            // x 30-33: the rocker opens the doors pair and lights two of the bolt doors' lights; again: the reverse. The
            // doors close at half their opening speed.
            GameObject doorsObj = Make.Obj("Doors", null, 33f, 0f);
            movingBox top = Mover("Doors Top", 33f, 3.75f, 33f, 6.75f, 1f, 2.5f, 3f, false);
            movingBox bottom = Mover("Doors Bottom", 33f, 1.25f, 33f, -1.75f, 1f, 2.5f, 3f, false);
            top.speedToMoveBack = bottom.speedToMoveBack = 1.5f;
            Doors doors = Make.Add<Doors>(doorsObj, "topDoor", top, "bottomDoor", bottom, "speedToMove", 3f, "easeType", Ease.InOutQuart);
            GameObject rocker = Make.Obj("Rocker Button", null, 30f, 0.25f);
            SpriteRenderer rockerSprite = Make.Sprite(rocker, "rocker off");
            GameObject rockerCollider = Make.Obj("Collider", rocker);
            Make.Box(rockerCollider, 1f, 0.5f, true);
            rockerCollider.AddComponent<buttonColliderPass>();
            rockerButton rockerScript = Make.Add<rockerButton>(rocker, "onColour", Color.green, "offColour", Color.red,
                "onSprite", new Sprite("rocker on"), "offSprite", new Sprite("rocker off"), "canTrigger", pressers,
                "myCollider", rockerCollider, "myLight", Glow(rocker, false), "buttonSprite", rockerSprite, "resetRadius", 0.8f);

            // x 37: the push wall hangs from a pivot at y 4.5; pushed from the left it swings up to lie along x 37-41.5.
            // Each turn switches the power lines at x 8.
            GameObject wallRoot = Make.Obj("Push Wall", null, 37f, 4.5f);
            GameObject wall = Make.Obj("Wall", wallRoot, 0f, 0f, null, Layers.Ground);
            Make.Sprite(wall, "push wall");
            Make.Box(wall, 0.5f, 4.5f, false, 0f, -2.25f);
            PolygonCollider2D magnetic = wall.AddComponent<PolygonCollider2D>();
            magnetic.enabled = false;
            PolygonCollider2D plain = wall.AddComponent<PolygonCollider2D>();
            GameObject sideTrigger = Make.Obj("Side Trigger", wall, -0.5f, -2.25f);
            GameObject topTrigger = Make.Obj("Top Trigger", wall, 0.5f, -2.25f);
            PanelFunctions topPanel = Panel("Top Panel", wall, 0.75f, -2.25f, 90f, false, true, 3, 2);
            PanelFunctions sidePanel = Panel("Side Panel", wall, -0.75f, -2.25f, -90f, true, true, 3, 2);
            topPanel.gameObject.SetActive(false);
            sidePanel.gameObject.SetActive(false);
            objPushWall wallScript = Make.Add<objPushWall>(wall, "nonMagnetic", true, "howLongToTake", 0.5f, "spinDownEase", Ease.InOutQuart,
                "spinUpEase", Ease.InOutQuart, "topTrigger", topTrigger, "sideTrigger", sideTrigger, "topPanel", topPanel, "sidePanel", sidePanel);
            foreach (GameObject trigger in new[] { sideTrigger, topTrigger })
            {
                Make.Box(trigger, 0.5f, 4.5f, true);
                Make.Add<objPushWallTrigger>(trigger, "myWall", wallScript);
            }
            pushWallManager wallManager = Make.Add<pushWallManager>(wallRoot, "isMagnetic", false, "topMagnet", topPanel.gameObject,
                "sideMagnet", sidePanel.gameObject, "myWallScript", wallScript, "magneticColider", magnetic, "nonMagneticColider", plain);

            // x 45-52: the pull switch's handle rests at y 2.2, in reach; pulled down it lights the other two lights, and
            // the bolt doors open once all four are on. Let go, it makes the push wall magnetic (or plain again) and turns
            // it.
            GameObject bolt = Make.Obj("Bolt Doors", null, 50f, 0f);
            ObjectLight[] lights = new ObjectLight[4];
            for (int i = 0; i < 4; i++) lights[i] = Lamp("Light " + (i + 1), bolt, -1.5f + i, 7f);
            GameObject topLeaf = Make.Obj("Top Leaf", bolt, 0f, 4.25f, null, Layers.Ground);
            Make.Box(topLeaf, 1f, 3.5f);
            Make.Sprite(topLeaf, "bolt door");
            GameObject bottomLeaf = Make.Obj("Bottom Leaf", bolt, 0f, 1.25f, null, Layers.Ground);
            Make.Box(bottomLeaf, 1f, 2.5f);
            Make.Sprite(bottomLeaf, "bolt door");
            Make.Add<objBoltDoors>(bolt, "openAmount", 3f, "openDuration", 1f, "topDoor", topLeaf, "bottomDoor", bottomLeaf);
            Make.Add<doorBrain>(bolt, "light1", lights[0], "light2", lights[1], "light3", lights[2], "light4", lights[3]);

            GameObject pull = Make.Obj("Pull Switch", null, 45f, 2.2f);
            Make.Sprite(pull, "switch base");
            GameObject handle = Make.Obj("Handle", pull);
            SpriteRenderer handleSprite = Make.Sprite(handle, "switch handle");
            Make.Add<Rigidbody2D>(handle, "isKinematic", true);
            Make.Box(Make.Obj("Pick Up", handle, 0f, 0f, null, Layers.Pickup), 1.2f, 1.2f, true);
            otherPickupScript pickup = Make.Add<otherPickupScript>(handle, "carryable", true, "poles", pull.transform);
            pullswitchScript pullScript = Make.Add<pullswitchScript>(pull, "mySR", handleSprite, "distanceToDrop", 0.8f,
                "speedToDrop", 0.3f, "speedToRise", 0.3f, "outEaseType", Ease.InOutQuart, "inEaseType", Ease.InOutQuart);
            Make.On(pickup.onGrabbed, pullScript, "onGrabbed");
            Make.On(pickup.onDropped, pullScript, "onReleased");
            Make.On(pullScript.onSwitchTurnedOn, lights[0], "turnLightOn");
            Make.On(pullScript.onSwitchTurnedOn, lights[1], "turnLightOn");
            Make.On(pullScript.onSwitchTurnedOff, wallManager, "toggleMagnetic");
            Make.On(pullScript.onSwitchTurnedOff, wallScript, "rotate");
            Make.On(Ev(floorButton, "onButtonReset"), redPanel, "togglePanelOnOff");
            Make.On(Ev(floorButton, "onButtonReset"), lights[0], "toggleLight");

            UnityEvent on = Ev(rockerScript, "onButtonTurnedOn"), off = Ev(rockerScript, "onButtonTurnedOff");
            Make.On(on, doors, "toggleDoors");
            Make.On(off, doors, "toggleDoors");
            for (int i = 2; i < 4; i++)
            {
                Make.On(on, lights[i], "turnLightOn");
                Make.On(off, lights[i], "turnLightOff");
            }
            foreach (movingBox door in new[] { top, bottom })
            {
                Make.On(redPanel.onMagnetConnect, door, "moveToPositionTwo");
                Make.On(redPanel.onMagnetDisconnect, door, "moveToPositionOne");
            }
            foreach (Object target in new Object[] { line, cableLine })
            {
                Make.On(Ev(wallScript, "onFinshedSpinningDown"), target, "togglePower");
            }

            // Dressing, overhead from x 56: background, pulley, cog, tiles with their shadow, a one-way platform.
            GameObject back = Make.Obj("Background", null, 0f, 9f);
            Make.Sprite(back, "background");
            Make.Add<Parallax>(back, "cam", cam, "parallaxAmount", 0.5f);
            GameObject pulley = Make.Obj("Pulley", null, 56f, 7f);
            LineRenderer chain = pulley.AddComponent<LineRenderer>();
            chain.positionCount = 4;
            Make.Add<PulleySystem>(pulley, "leftMover", Make.Obj("Left Mover", pulley, -1f, -2f).transform,
                "leftPulley", Make.Obj("Left Pulley", pulley, -1f, 1f).transform, "rightPulley", Make.Obj("Right Pulley", pulley, 1f, 1f).transform,
                "rightMover", Make.Obj("Right Mover", pulley, 1f, -1f).transform, "theChain", chain);
            GameObject cog = Make.Obj("Cog", null, 60f, 6f);
            Make.Sprite(cog, "cog");
            Make.Add<spinTest>(cog, "rot", new Vector3(0f, 0f, 90f));
            GameObject tilemap = Make.Obj("Tilemap", null, 63f, 7f, null, Layers.Ground);
            tilemap.AddComponent<Tilemap>();
            tilemap.AddComponent<TilemapRenderer>();
            Make.Add<Rigidbody2D>(tilemap, "isKinematic", true);
            tilemap.AddComponent<TilemapCollider2D>();
            tilemap.AddComponent<CompositeCollider2D>();
            Make.Add<tilemapShadows>(Make.Obj("Tilemap Shadows", null, 63f, 7f), "tileMapToClone", tilemap, "shadowColour", new Color(0f, 0f, 0f, 0.5f));
            GameObject oneWay = Make.Obj("One Way Platform", null, 64f, 4f);
            Make.Add<oneWaySettings>(oneWay, "mySR", Make.Sprite(oneWay, "one way"), "rightHolder", Make.Obj("Right Holder", oneWay, 4f, 0f).transform);

            // x 70: the key, which rises, punches and takes the character back to the hub.
            GameObject key = Make.Obj("Key", null, 70f, 1f);
            Make.Box(key, 1f, 1f, true);
            Make.Sprite(key, "key");
            ParticleSystem sparkle = Prefabs.Particles("Sparkle Particles", key);
            sparkle.Play();
            Make.Add<keyScript>(key, "returnToHub", true, "riseHeight", 1f, "riseDuration", 0.5f, "easeType", Ease.InOutQuart,
                "punchVector", new Vector3(0.3f, 0.3f, 0f), "punchDuration", 0.5f, "punchVibration", 10,
                "collectParticles", Prefabs.Particles("Collect Particles", key), "sparkleParticles", sparkle);
        }

        // Every scene's level info, floor between left and right with walls at both ends, camera and character spawn.
        static GameObject Common(levelManager.Type type, string song, float left, float right)
        {
            Make.Add<levelInfo>(Make.Obj("Level Info", null, 0f, 0f, "Level Manager"), "levelType", type, "levelBackgroundMusic", new AudioClip(song));
            Block("Floor", (left + right) / 2f, -0.5f, right - left, 1f);
            Block("Left Wall", left - 0.5f, 5f, 1f, 12f);
            Block("Right Wall", right + 0.5f, 5f, 1f, 12f);
            GameObject cam = Make.Obj("Main Camera", null, 0f, 2f, "MainCamera");
            cam.transform.localPosition = new Vector3(0f, 2f, -10f);
            cam.AddComponent<Camera>().orthographicSize = 7f;
            cam.AddComponent<CinemachineVirtualCamera>();
            cam.AddComponent<cameraFindPlayer>();
            Make.Add<spawnCharacter>(Make.Obj("Character Spawn", null, 0f, 1f), "theCharacter", Prefabs.Character);
            return cam;
        }

        static void Block(string name, float x, float y, float width, float height)
        {
            GameObject go = Make.Obj(name, null, x, y, null, Layers.Ground);
            Make.Box(go, width, height);
            Make.Sprite(go, "ground").size = new Vector2(width, height);
        }

        // A serialized event that its script keeps private.
        static UnityEvent Ev(object script, string field)
        {
            return (UnityEvent)Engine.Get(script, field);
        }

        static Light2D Glow(GameObject parent, bool on)
        {
            Light2D light = Make.Obj("Light", parent).AddComponent<Light2D>();
            light.enabled = on;
            return light;
        }

        // A floor button pressed by the character or a magnet.
        static buttonScript FloorButton(float x)
        {
            GameObject go = Make.Obj("Floor Button", null, x, 0f);
            Make.Box(go, 1.5f, 0.4f, true, 0f, 0.2f);
            GameObject cap = Make.Obj("Button", go);
            SpriteRenderer sprite = Make.Sprite(cap, "button");
            sprite.color = Color.red;
            return Make.Add<buttonScript>(go, "onColour", Color.green, "offColour", Color.red,
                "canTrigger", Make.Mask(Layers.Character, Layers.Magnet), "myLight", Glow(go, false), "buttonTransform", cap.transform,
                "buttonSprite", sprite, "pressDistance", 0.15f, "pressSpeed", 0.1f, "pressEase", Ease.Linear, "resetRadius", 0.8f);
        }

        // A light with its sprite and its glow object, off.
        static ObjectLight Lamp(string name, GameObject parent, float x, float y)
        {
            GameObject go = Make.Obj(name, parent, x, y);
            Make.Sprite(go, "light off");
            GameObject glow = Make.Obj("Glow", go);
            glow.AddComponent<Light2D>();
            glow.SetActive(false);
            return Make.Add<ObjectLight>(go, "lightOn", new Sprite("light on"), "lightOff", new Sprite("light off"), "myLight", glow);
        }

        // A mover: a kinematic solid box going between two points, with its sounds and chain; a platform also gets the
        // trigger Move rides on (layer 7) and a collision child that stops it on hitting the ground or a magnet.
        static movingBox Mover(string name, float x1, float y1, float x2, float y2, float width, float height, float speed, bool platform)
        {
            GameObject root = Make.Obj(name);
            GameObject box = Make.Obj("Box", root, x1, y1, null, Layers.MovingPlatform);
            Make.Add<Rigidbody2D>(box, "isKinematic", true);
            Make.Box(box, width, height);
            Make.Sprite(box, "mover").size = new Vector2(width, height);
            if (platform)
            {
                Make.Box(Make.Obj("Ride Trigger", box, 0f, 0f, null, Layers.MovingTrigger), width, 0.3f, true, 0f, height / 2f + 0.1f);
                GameObject hit = Make.Obj("Mover Collision", box);
                Make.Box(hit, width + 0.2f, height + 0.2f, true);
                Make.Add<moverCollision>(hit, "useTrigger", true);
            }
            LineRenderer chain = root.AddComponent<LineRenderer>();
            chain.positionCount = 2;
            return Make.Add<movingBox>(root, "box", box, "position1", Make.Obj("Position 1", root, x1, y1).transform,
                "position2", Make.Obj("Position 2", root, x2, y2).transform, "debugSize", new Vector2(width, height),
                "speedToMove", speed, "howLongToWait", 1f, "easeType", Ease.InOutQuart,
                "canStopMover", Make.Mask(Layers.Ground, Layers.Magnet),
                "staticMaterial", new PhysicsMaterial2D { name = "static", friction = 0.4f },
                "movingMaterial", new PhysicsMaterial2D { name = "moving", friction = 0f }, "showChain", true, "theChain", chain,
                "sfx_Start", Prefabs.Sound(root, "mover start"), "sfx_Stop", Prefabs.Sound(root, "mover stop"),
                "sfx_Moving", Prefabs.Sound(root, "mover moving"));
        }

        // A panel as its prefab holds it: the root (PanelFunctions, PanelSettings, sorting group) turned by angle; the
        // surface (tagged, solid ground, PanelColour, PanelConnectionData) with the three field effectors under it,
        // reaching height units from the panel and pushing the other colour's poles toward it; light, particles,
        // off overlay, mask and sounds.
        static PanelFunctions Panel(string name, GameObject parent, float x, float y, float angle, bool red, bool on, int width, int height)
        {
            GameObject root = Make.Obj(name, parent, x, y);
            root.transform.localEulerAngles = new Vector3(0f, 0f, angle);
            string colour = red ? "Red" : "Blue";
            Color tint = red ? Color.red : Color.blue;
            GameObject surface = Make.Obj("Panel", root, 0f, 0f, on ? "Metallic " + colour : "Untagged", Layers.Ground);
            Make.Box(surface, width, 1f);
            SpriteRenderer sprite = Make.Sprite(surface, "panel");
            sprite.size = new Vector2(width, 1f);
            sprite.color = tint;
            PanelConnectionData data = Make.Add<PanelConnectionData>(surface, "connectedMagnets", new List<MagnetConnection>(),
                "constrainPositionInRange", true, "positionRange", new Vector2(-(width / 2f - 0.5f), width / 2f - 0.5f),
                "forceDistanceFromPanel", true, "connectionPointDistance", -0.9f, "forceRotation", true);

            GameObject fieldParent = Make.Obj("Field", surface);
            GameObject[] fields = new GameObject[3];
            BoxCollider2D[] zones = new BoxCollider2D[3];
            float side = width / 2f - 0.5f;
            float[] xs = { 0f, -side, side };
            string[] names = { "Main Field", "Left Field", "Right Field" };
            for (int i = 0; i < 3; i++)
            {
                fields[i] = Make.Obj(names[i], fieldParent, 0f, 0f, colour + " Buffer Zone", Layers.IgnoreRaycast);
                zones[i] = Make.Box(fields[i], i == 0 ? width - 2f : 1f, height, true, xs[i], -height / 2f);
                Make.Add<AreaEffector2D>(fields[i], "colliderMask", Make.Mask(red ? Layers.BluePoles : Layers.RedPoles),
                    "forceAngle", angle + 90f, "forceMagnitude", 40f);
                fields[i].SetActive(on);
            }
            PanelFieldManager fieldManager = Make.Add<PanelFieldManager>(fieldParent, "mainEffectorObj", fields[0],
                "leftEffectorObj", fields[1], "rightEffectorObj", fields[2]);

            GameObject lightObj = Make.Obj("Light", root);
            Light2D light = Make.Add<Light2D>(lightObj, "m_ShapeLightFalloffOffset", new Vector2(0f, -height));
            light.color = tint;
            light.intensity = on ? 1f : 0f;
            ParticleSystem chevrons = Prefabs.Particles("Chevrons", root);
            ParticleSystem symbols = Prefabs.Particles("Symbols", root);
            ParticleSystem trail = Prefabs.Particles("Trail", root);
            Material plus = new Material("plus"), minus = new Material("minus");
            Make.Add<ParticleSystemRenderer>(symbols.gameObject, "material", red ? minus : plus);
            PanelColour panelColour = Make.Add<PanelColour>(surface, "iAmRed", red, "electroPanel", true,
                "axSymbol", Make.Sprite(Make.Obj("Symbol", surface), red ? "plus" : "minus"), "spritePlus", new Sprite("plus"),
                "spriteMinus", new Sprite("minus"), "myLight", light, "myChevrons", chevrons, "mySymbols", symbols,
                "magneticField", fields[0], "magneticFieldL", fields[1], "magneticFieldR", fields[2]);

            GameObject off = Make.Obj("Off Panel", root);
            Make.Sprite(off, "panel off");
            off.transform.localScale = new Vector3(on ? 0f : width, 1f, 1f);
            GameObject sounds = Make.Obj("Sounds", root);
            AudioSource hum = Prefabs.Sound(sounds, "panel hum");
            hum.playOnAwake = on;

            PanelFunctions panel = Make.Add<PanelFunctions>(root, "panelWidth", width, "panelHeight", height, "panelObject", surface,
                "panelSprite", sprite, "myColour", panelColour, "myConnectionData", data, "myLight", light, "offPanel", off.transform,
                "offSize", on ? 0f : width, "myAreaEffectorObject", fields[0], "myFieldManager", fieldManager,
                "redPoles", Make.Mask(Layers.RedPoles), "bluePoles", Make.Mask(Layers.BluePoles), "plusMaterial", plus,
                "minusMaterial", minus, "myChevronParticles", chevrons, "myDustParticles", symbols, "fadeColour", on ? 1f : 0f,
                "panelIsOn", on, "panelIsRed", red, "sfx_onSound", Prefabs.Sound(sounds, "panel on"), "sfx_offSound", Prefabs.Sound(sounds, "panel off"),
                "sfx_humSound", hum);
            root.AddComponent<SortingGroup>();
            Make.Add<PanelSettings>(root, "bottomPoint", Make.Obj("Bottom Point", root, 0f, -height).transform,
                "magneticFieldCollider", zones[0], "LeftCollider", zones[1], "RightCollider", zones[2], "spriteRenderer", sprite,
                "lightObject", lightObj.transform, "myLight", light, "maskObject", Make.Obj("Mask", root).transform,
                "myChevronParticles", chevrons.transform, "myTrailParticles", trail.transform, "myTrailParticleSystem", trail,
                "myConnectionData", data, "topLevelScript", panel);
            return panel;
        }
    }
}
