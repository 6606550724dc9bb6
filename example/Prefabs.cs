// The engine's part: the prefabs the scenes spawn (character, magnet, trajectory point, pickup indicator), wired as their
// scripts' fields need. Sizes: the robot is 1 x 1.6 with its pivot at its centre, the magnet 0.8 x 0.8.
using System.Collections.Generic;
using Character;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Example
{
    public static class Prefabs
    {
        public static GameObject Character, Magnet, Point, Indicator;

        // Called inside Engine.Build: no Awake runs until every field is set.
        public static void BuildAll()
        {
            Point = Make.Obj("Trajectory Point", null, 0f, 0f, "Untagged");
            Make.Sprite(Point, "point");
            Engine.MakePrefab(Point);

            Indicator = Make.Obj("Pickup Indicator");
            Make.Sprite(Indicator, "indicator");
            Engine.MakePrefab(Indicator);

            Character = BuildCharacter();
            Engine.MakePrefab(Character);

            Magnet = BuildMagnet();
            Engine.MakePrefab(Magnet);
        }

        public static ParticleSystem Particles(string name, GameObject parent)
        {
            return Make.Obj(name, parent).AddComponent<ParticleSystem>();
        }

        public static AudioSource Sound(GameObject go, string clip)
        {
            return Make.Add<AudioSource>(go, "clip", new AudioClip(clip), "playOnAwake", false);
        }

        static GameObject BuildCharacter()
        {
            GameObject root = Make.Obj("Character", null, 0f, 0f, "Player", Layers.Character);
            int ground = Make.Mask(Layers.Ground, Layers.MagnetPlatform);
            int groundAndMoving = Make.Mask(Layers.Ground, Layers.MovingPlatform, Layers.MagnetPlatform);

            PhysicsMaterial2D slippy = new PhysicsMaterial2D { name = "No Friction", friction = 0f };
            Make.Add<Rigidbody2D>(root, "freezeRotation", true, "gravityScale", 1f, "sharedMaterial", slippy);
            Make.Box(root, 1f, 1.6f);
            // The pickup reach, on a child on a layer nothing else listens to: Carry.OnTriggerStay2D
            // hears the layer-9 pickup triggers that overlap it through the body.
            Make.Box(Make.Obj("Reach", root, 0f, 0f, null, Layers.IgnoreRaycast), 2.2f, 2f, true);
            // The hand: in front of the robot at hand height, on until a pickup.
            HingeJoint2D hinge = root.AddComponent<HingeJoint2D>();
            hinge.anchor = new Vector2(0.8f, 0.1f);
            hinge.enabled = false;

            // The sprite, with its animation, trail, sounds; particles beside it.
            GameObject sprite = Make.Obj("Sprite", root);
            Make.Sprite(sprite, "robot");
            Animator anim = sprite.AddComponent<Animator>();
            TrailRenderer trail = sprite.AddComponent<TrailRenderer>();
            GameObject particles = Make.Obj("Particles", root, 0f, -0.8f);
            Make.Add<Juice>(sprite, "anim", anim, "mySprite", sprite, "particleParent", particles,
                "moveParticles", Particles("Move Particles", particles), "jumpParticles", Particles("Jump Particles", particles),
                "landParticles", Particles("Land Particles", particles), "smallLandParticles", Particles("Small Land Particles", particles),
                "myTrail", trail, "jumpSFX", Sound(sprite, "jump"), "landSFX", Sound(sprite, "land"),
                "throwSFX", Sound(sprite, "throw"), "grabSFX", Sound(sprite, "grab"), "aimSFX", Sound(sprite, "aim"));
            ParticleSystem death = Particles("Death Particles", root);

            // The arms: one line from the front hand through both shoulders to the back hand.
            GameObject arms = Make.Obj("Arms", root);
            LineRenderer line = arms.AddComponent<LineRenderer>();
            line.startWidth = line.endWidth = 0.1f;
            GameObject normalHands = Make.Obj("Normal Hands", arms);
            GameObject holdingHands = Make.Obj("Holding Hands", arms);
            holdingHands.SetActive(false);
            Arms armScript = Make.Add<Arms>(arms, "robotArm", line,
                "frontShoulder", Make.Obj("Front Shoulder", arms, 0.3f, 0.1f).transform,
                "backShoulder", Make.Obj("Back Shoulder", arms, -0.3f, 0.1f).transform,
                "frontHand", Make.Obj("Front Hand", normalHands, 0.45f, -0.2f).transform,
                "backHand", Make.Obj("Back Hand", normalHands, -0.45f, -0.2f).transform,
                "frontHandHolding", Make.Obj("Front Hand Holding", holdingHands, 0.8f, -0.2f).transform,
                "backHandHolding", Make.Obj("Back Hand Holding", holdingHands, 0.8f, 0.4f).transform,
                "normalHands", normalHands, "holdingHands", holdingHands, "theCharacter", root.transform,
                "hand1holdingOffset", new Vector3(-0.4f, -0.2f, 0f), "hand2holdingOffset", new Vector3(0.4f, -0.2f, 0f));

            GameObject eye = Make.Obj("Eye", root, 0.2f, 0.4f);

            // The throw's start, with the trajectory points: blocked by solid ground, faint inside active fields.
            GameObject start = Make.Obj("Trajectory Start", root, 0.9f, 0.3f);
            Points points = Make.Add<Points>(start, "pointPrefab", Point, "pointsLayerMask", groundAndMoving,
                "magneticLayerMask", Make.Mask(Layers.ActiveField));

            // The aiming arrow: the aimer turns toward the aim, its sprite slides out with the stick.
            GameObject aimer = Make.Obj("Aimer", root, 0f, 0.2f);
            GameObject arrow = Make.Obj("Aimer Sprite", aimer);
            SpriteRenderer arrowSprite = Make.Sprite(arrow, "arrow");

            Make.Add<Move>(root);
            Make.Add<Jump>(root, "jumpHeightWithMagnet", 12f);
            Make.Add<Ground>(root, "colliderOffset", new Vector3(0.45f, 0f, 0f), "groundLength", 0.85f,
                "groundLayer", groundAndMoving, "groundLayerWithoutMoving", ground,
                "movingLayer", Make.Mask(Layers.MovingPlatform), "slopeLayer", 0);
            Carry carry = Make.Add<Carry>(root, "eye", eye.transform, "indicatorPrefab", Indicator, "armScript", armScript,
                "angleLimits", new Vector2(20f, 20f), "aimLimits", new Vector2(60f, 60f), "bufferLimits", new Vector2(90f, 90f),
                "nearbyPickups", new List<GameObject>());
            Throw throwScript = Make.Add<Throw>(root, "pointsScript", points, "armScript", armScript,
                "aimer", aimer, "aimerSpriteR", arrowSprite, "aimerSprite", arrow.transform,
                "trajectoryStartingPoint", start.transform, "dir_Default", new Vector2(0.7f, 0.7f),
                "cancelZone", 0.2f, "weakZone", 0.4f, "wibbleFilter", 0.05f, "collisionCheck", ground, "sensitivity", 1000f);
            Make.Add<Hurt>(root, "downCheck", 0.85f, "upCheck", 0.85f, "squishLayer", groundAndMoving,
                "timeUntilReload", 1f, "spriteLayer", sprite, "deathParticles", death);
            Pause pause = Make.Add<Pause>(root, "canUsePause", true);
            UseMagnet useMagnet = Make.Add<UseMagnet>(root);
            Move move = root.GetComponent<Move>();

            // The device's input, bound to the character's own handlers.
            PlayerInput input = Make.Add<PlayerInput>(root);
            input.actions = Inputs.Asset;
            input.defaultActionMap = "Player Input";
            input.defaultControlScheme = "KBM";
            var events = new List<PlayerInput.ActionEvent>();
            void Bind(string action, params object[] handlers)
            {
                var ev = new PlayerInput.ActionEvent(Inputs.Find(action));
                for (int i = 0; i < handlers.Length; i += 2) Make.On(ev, (Object)handlers[i], (string)handlers[i + 1]);
                events.Add(ev);
            }
            Bind("Movement", move, "OnMovement");
            Bind("Aim", throwScript, "OnMovement");
            Bind("Mouse", throwScript, "OnMouseMovement");
            Bind("Jump", root.GetComponent<Jump>(), "OnJump");
            Bind("Throw", throwScript, "OnThrow", carry, "OnPickup");
            Bind("ToggleAim", throwScript, "OnToggleAim");
            Bind("Action", useMagnet, "OnAction");
            Bind("Pause", pause, "uiPassThroughPause");
            Bind("Reset", pause, "quickResetHold");
            Bind("UnPause", pause, "uiPassThroughUnPause");
            Bind("Back", pause, "uiPassThroughBack");
            Bind("LeftBumper", pause, "uiPassThroughLeftBumper");
            Bind("RightBumper", pause, "uiPassThroughRightBumper");
            input.actionEvents = events.ToArray();
            Make.On(input.controlsChangedEvent, throwScript, "OnControlsChange");
            Make.On(input.controlsChangedEvent, pause, "updateUI");
            return root;
        }

        static GameObject BuildMagnet()
        {
            GameObject root = Make.Obj("Magnet", null, 0f, 0f, null, Layers.Magnet);
            Make.Add<Rigidbody2D>(root, "gravityScale", 2f);
            Make.Box(root, 0.8f, 0.8f);
            root.AddComponent<FixedJoint2D>().enabled = false;

            // The look: a holder that squeezes, with the frame, both colours, the symbols and the flash.
            GameObject juice = Make.Obj("Juice", root);
            GameObject holder = Make.Obj("Holder", juice);
            SpriteRenderer frame = Make.Sprite(Make.Obj("Frame", holder), "magnet frame");
            SpriteRenderer red = Make.Sprite(Make.Obj("Red", holder), "magnet red");
            SpriteRenderer blue = Make.Sprite(Make.Obj("Blue", holder), "magnet blue");
            red.color = Color.red;
            blue.color = Color.blue;
            foreach (SpriteRenderer sr in new[] { frame, red, blue }) sr.sortingLayerName = "Magnet";
            GameObject plus = Make.Obj("Plus", holder, 0f, 0.2f);
            Make.Sprite(plus, "plus");
            GameObject minus = Make.Obj("Minus", holder, 0f, -0.2f);
            Make.Sprite(minus, "minus");
            SpriteRenderer flash = Make.Sprite(Make.Obj("Flash", holder), "magnet flash");
            flash.enabled = false;
            GameObject trails = Make.Obj("Trails", juice);
            ParticleSystem trail = Particles("Trail Particles", trails);
            trail.gameObject.AddComponent<ParticleSystemRenderer>();
            GameObject effects = Make.Obj("Particles", juice);
            ParticleSystem changeState = Particles("Change State Particles", effects);
            Animator anim = juice.AddComponent<Animator>();
            Make.Add<JuiceBlink>(juice, "spriteRenderer", flash, "duration", 0.1f);
            Make.Add<MagnetJuice>(juice, "trailParticles", trail, "redTrail", Color.red, "blueTrail", Color.blue,
                "plusTrail", new Material("plus trail"), "minusTrail", new Material("minus trail"), "blankTrail", new Material("blank trail"),
                "redSprite", red, "blueSprite", blue, "plusAX", plus, "minusAX", minus, "characterHolder", holder,
                "changeStateParticles", changeState.gameObject, "impactParticles", Particles("Impact Particles", effects),
                "anim", anim, "trailParent", trails, "particlesParent", effects);

            // The poles: the panels' field effectors push the body of colliders on the red or blue poles layer. Turned
            // half round so that they point down, where MagnetAttraction steers them, while the magnet stands upright.
            GameObject poles = Make.Obj("Poles", root, 0f, 0f, null, Layers.RedPoles);
            poles.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
            Make.Box(poles, 0.8f, 0.8f, true);

            // The reach the character's Carry looks for, and the top it stands on when a panel makes it a platform: on the
            // magnet's local bottom, which is on top once a floor panel has turned it over, and on a layer of its own that
            // the character reads as ground and the magnet's squish check does not.
            GameObject pickUp = Make.Obj("Pick Up", root, 0f, 0f, null, Layers.Pickup);
            Make.Box(pickUp, 1.2f, 1.2f, true);
            GameObject platform = Make.Obj("Platform", root, 0f, 0f, null, Layers.MagnetPlatform);
            Make.Box(platform, 0.8f, 0.1f, false, 0f, -0.35f);
            platform.SetActive(false);
            ParticleSystem death = Particles("Death Particles", root);

            int squish = Make.Mask(Layers.Ground, Layers.MovingPlatform);
            var carryMaterial = new PhysicsMaterial2D { name = "magnet carry", friction = 0f };
            Make.Add<MagnetAttraction>(root, "poles", poles.transform, "blueSpriteRenderer", blue, "redSpriteRenderer", red,
                "frameRenderer", frame, "carryMaterial", carryMaterial, "carryMass", 0.5f, "carryDrag", 0f,
                "carryAngularDrag", 0.05f, "connectedMass", 10f);
            Make.Add<MagnetConnection>(root, "myPlatform", platform, "myPickUp", pickUp, "myPoles", poles,
                "checkRadius", 0.6f, "panelSurfaces", Make.Mask(Layers.Ground), "disconnectCooldown", 0f);
            Make.Add<MagnetState>(root, "magnetType", MagnetState.Type.Switcher, "currentState", MagnetState.States.Red,
                "poles", poles);
            Make.Add<MagnetDestroy>(root, "downCheck", 0.5f, "upCheck", 0.5f, "squishLayer", squish, "timeUntilReload", 1f,
                "deathTimerMax", 0.5f, "deathParticles", death, "spriteLayer", juice, "pickUpLayer", pickUp);
            root.AddComponent<MagnetEditor>();
            return root;
        }
    }
}
