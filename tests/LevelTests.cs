/*
 * Checks the moving parts of the "W1 Level 1" scene: panels, buttons, lights, doors, movers, the
 * push wall and the pull switch. Each test starts that scene, places the robot or a magnet with
 * Put, and may call component methods directly. It then runs a fixed number of frames and asserts
 * on component state, often on fields fetched by name with Engine.Get. Count, Y, BoxY and
 * AllLightsBut are the helpers the tests share. The asserts read positions and states after fixed
 * frame counts, so a change to a tween's length or to a count can leave a reading taken mid-move.
 */
using DG.Tweening;
using Example;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.Tilemaps;
using Xunit;

namespace Tests
{
    // The level's machinery in "W1 Level 1" and the rules it rests on.
    public class LevelTests : World
    {
        // Counts the raises of a serialized event.
        static int[] Count(UnityEvent ev)
        {
            // A one-element array rather than an int, because the lambda captures the array. Later
            // raises are then visible to the caller through the returned reference, which a
            // returned int copy would never show.
            int[] n = { 0 };
            // Adds a listener alongside the event's existing targets, so those still run while the
            // count is taken.
            ev.AddListener(() => n[0]++);
            return n;
        }

        /// <summary>
        /// World-space height of the object Find gives for the name. Used for the bolt door leaves
        /// and the pull switch handle.
        /// </summary>
        static float Y(string name) { return Find(name).transform.position.y; }

        // A mover's box height.
        static float BoxY(string mover) { return ((GameObject)Engine.Get(Find<movingBox>(mover), "box")).transform.position.y; }

        /// <summary>
        /// Turns on "Light 1" to "Light 4" except the one numbered off. Because i runs from 1 to 4,
        /// off 0 turns all four on, and off 4 leaves Light 4 as it was.
        /// </summary>
        static void AllLightsBut(int off)
        {
            for (int i = 1; i <= 4; i++)
            {
                if (i != off) Find<ObjectLight>("Light " + i).turnLightOn();
            }
        }

        [Fact]
        public void PanelSwitchesColourTurnsOffAndOnAndLaysOutItsField()
        {
            Start("W1 Level 1");
            PanelFunctions panel = Find<PanelFunctions>("Blue Panel");
            PanelColour colour = panel.myColour;
            Light2D light = ((Light2D)Engine.Get(panel, "myLight"));
            GameObject field = colour.magneticField;
            GameObject magnet = Find("Magnet");
            // At (8, 3) the magnet is inside the blue panel's field. The 20 frames let it be
            // pulled up and connect before the colour switch.
            Put(magnet, 8f, 3f);
            Engine.Frames(20);
            Assert.True(magnet.GetComponent<MagnetAttraction>().currentlyConnected);

            // The switch takes effect at once: the asserts that follow run with no frame in
            // between. colliderMask is a layer bit field, so 1 << Layers.BluePoles means the mask
            // holds only the BluePoles bit after the switch to red.
            panel.togglePanelColour();
            Assert.Equal("Metallic Red", colour.tag);
            Assert.Equal("Red Buffer Zone", colour.magneticFieldR.tag);
            Assert.Equal(1 << Layers.BluePoles, field.GetComponent<AreaEffector2D>().colliderMask);
            Assert.Equal(Color.red, colour.GetComponent<SpriteRenderer>().color);

            // The 35 frames cover the switch-off. By then the magnet has let go, the light is at
            // 0, offPanel is 3 across, the field is inactive and the panel is untagged.
            panel.togglePanelOnOff();
            Engine.Frames(35);
            Assert.False(magnet.GetComponent<MagnetAttraction>().currentlyConnected);
            Assert.Equal(0f, light.intensity);
            Assert.Equal(3f, panel.offPanel.localScale.x);
            Assert.False(field.activeSelf);
            Assert.Equal("Untagged", colour.tag);

            // Switched back on, the panel gets back "Metallic Red", the colour it had before it
            // went off, not its starting blue.
            panel.togglePanelOnOff();
            Engine.Frames(35);
            Assert.Equal(1f, light.intensity);
            Assert.Equal(0f, panel.offPanel.localScale.x);
            Assert.True(field.activeSelf);
            Assert.Equal("Metallic Red", colour.tag);

            // For height 5 the left field is 5 tall with a y offset of -2.5, which is -5 / 2. It
            // therefore reaches from the panel down by its full height; its width is 1 at x offset
            // -1.
            panel.setPanelHeight(5);
            Engine.Frames(1);
            BoxCollider2D zone = colour.magneticFieldL.GetComponent<BoxCollider2D>();
            Assert.Equal(new Vector2(-1f, -2.5f), zone.offset);
            Assert.Equal(new Vector2(1f, 5f), zone.size);
            NoErrors();
        }

        [Fact]
        public void FloorButtonPressesThenRisesOnceLeft()
        {
            Start("W1 Level 1");
            buttonScript button = Find<buttonScript>("Floor Button");
            Transform cap = ((Transform)Engine.Get(button, "buttonTransform"));
            int[] resets = Count(((UnityEvent)Engine.Get(button, "onButtonReset")));
            Put(Player, 16f, 0.8f);
            // The press counter is attached after the robot is placed but before any frame runs,
            // so the press that placement causes is still counted.
            int[] presses = Count(((UnityEvent)Engine.Get(button, "onButtonPressed")));
            Engine.Frames(2);
            // The magnet comes in while the press is under way: still one press.
            Put(Find("Magnet"), 15.4f, 0.4f);
            // 40 frames in all let the press finish. The count stays 1 although two bodies
            // arrived, and the cap is down 0.15, green and lit.
            Engine.Frames(38);
            Assert.Equal(1, presses[0]);
            Assert.Equal(-0.15f, cap.localPosition.y, 3);
            Assert.Equal(Color.green, ((SpriteRenderer)Engine.Get(button, "buttonSprite")).color);
            Assert.True(((Light2D)Engine.Get(button, "myLight")).enabled);
            Assert.True(button.buttonIsOn);
            // onButtonPressed pauses the platform.
            Assert.Equal(0f, ((Sequence)Engine.Get(Find<movingBox>("Moving Platform"), "sequence")).timeScale);

            // Both bodies move off to x 10. After 15 frames the cap is back at 0 and the reset
            // event has fired exactly once.
            Put(Player, 10f, 0.8f);
            Put(Find("Magnet"), 10f, 0.4f);
            Engine.Frames(15);
            Assert.True(button.buttonIsUp);
            Assert.Equal(0f, cap.localPosition.y, 3);
            Assert.Equal(1, resets[0]);
            NoErrors();
        }

        [Fact]
        public void RockerButtonTurnsOnThenOff()
        {
            Start("W1 Level 1");
            rockerButton rocker = Find<rockerButton>("Rocker Button");
            SpriteRenderer sprite = rocker.GetComponent<SpriteRenderer>();
            Light2D light = ((Light2D)Engine.Get(rocker, "myLight"));
            // Standing on the rocker at x 30 switches it on within 3 frames, and Light 3 follows
            // it.
            Put(Player, 30f, 0.8f);
            Engine.Frames(3);
            Assert.True(rocker.buttonIsOn);
            Assert.Equal("rocker on", sprite.sprite.name);
            Assert.Equal(Color.green, sprite.color);
            Assert.True(light.enabled);
            Assert.True(Find<ObjectLight>("Light 3").lightIsOn);

            // Stepping off to x 27 and back on is a second press, which switches it off.
            // RockerButtonRearmsOnlyWhenTheAreaIsClear shows that stepping only to x 31.1 does not
            // allow this.
            Put(Player, 27f, 0.8f);
            Engine.Frames(3);
            Put(Player, 30f, 0.8f);
            Engine.Frames(3);
            Assert.False(rocker.buttonIsOn);
            Assert.Equal("rocker off", sprite.sprite.name);
            Assert.Equal(Color.red, sprite.color);
            Assert.False(light.enabled);
            Assert.False(Find<ObjectLight>("Light 3").lightIsOn);
            NoErrors();
        }

        [Fact]
        public void PlatformCarriesTheCharacterAndDoorsMove()
        {
            Start("W1 Level 1");
            movingBox platform = Find<movingBox>("Moving Platform");
            GameObject box = ((GameObject)Engine.Get(platform, "box"));
            // The robot is put on the box at its rest x of 19.5. After 80 frames the box is
            // between 21 and 25 and the robot within 0.3 of it, so the robot has been carried.
            Put(Player, 19.5f, 1.8f);
            Engine.Frames(80);
            float x = box.transform.position.x;
            Assert.InRange(x, 21f, 25f);
            Assert.InRange(Player.transform.position.x - x, -0.3f, 0.3f);
            Assert.Equal("moving", box.GetComponent<Collider2D>().sharedMaterial.name);
            Assert.True(((AudioSource)Engine.Get(platform, "sfx_Moving")).isPlaying);
            // Out 2.5 s, wait 1 s, back 2.5 s, wait 1 s: the loop starts again.
            Engine.Frames(300);
            // The box is back at 19.5 with the "static" material. 60 frames later it has just set
            // out again, between 19.55 and 20.
            Assert.Equal(19.5f, box.transform.position.x, 2);
            Assert.Equal("static", box.GetComponent<Collider2D>().sharedMaterial.name);
            Engine.Frames(60);
            Assert.InRange(box.transform.position.x, 19.55f, 20f);

            // The doors pair's top box rises to 6.75, 3 above the 3.75 where it ends when the pair
            // closes in the red floor panel test.
            Find<Doors>("Doors").toggleDoors();
            Engine.Frames(65);
            Assert.Equal(6.75f, BoxY("Doors Top"), 2);
            NoErrors();
        }

        [Fact]
        public void BoltDoorsOpenWithAllFourLightsAndCloseWithout()
        {
            Start("W1 Level 1");
            objBoltDoors doors = Find<objBoltDoors>("Bolt Doors");
            ObjectLight first = Find<ObjectLight>("Light 1");
            // AllLightsBut(0) turns on all four lights, and 65 frames let the doors open.
            AllLightsBut(0);
            Engine.Frames(65);
            Assert.Equal("light on", first.GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(first.myLight.activeSelf);
            Assert.Equal(objBoltDoors.doorStates.open, doors.doorState);
            // Open, the top leaf is at 7.25 and the bottom at -1.75. Closed they are at 4.25 and
            // 1.25, so each leaf travels 3.
            Assert.Equal(7.25f, Y("Top Leaf"), 2);
            Assert.Equal(-1.75f, Y("Bottom Leaf"), 2);

            // One light off is enough to close the doors again.
            first.turnLightOff();
            Engine.Frames(65);
            Assert.False(first.myLight.activeSelf);
            Assert.Equal(objBoltDoors.doorStates.closed, doors.doorState);
            Assert.Equal(4.25f, Y("Top Leaf"), 2);
            Assert.Equal(1.25f, Y("Bottom Leaf"), 2);
            NoErrors();
        }

        [Fact]
        public void PushWallTurnsDownFromTheSideAndBackFromTheTop()
        {
            Start("W1 Level 1");
            objPushWall wall = Find<objPushWall>("Wall");
            // One event counts both turns: once after turning down from the side, and again after
            // turning back up from the top.
            int[] done = Count(((UnityEvent)Engine.Get(wall, "onFinshedSpinningDown")));
            // Walking in at x 36 meets the side trigger, and 40 frames bring the wall to 90
            // degrees.
            Put(Player, 36f, 0.8f);
            Engine.Frames(40);
            Assert.Equal(90f, wall.transform.eulerAngles.z, 1);
            Assert.Equal(1, done[0]);

            Vector3 top = Find("Top Trigger").transform.position;
            // The robot is put straight onto the top trigger's position.
            Put(Player, top.x, top.y);
            Engine.Frames(40);
            Assert.Equal(0f, wall.transform.eulerAngles.z, 1);
            Assert.Equal(2, done[0]);
            NoErrors();
        }

        [Fact]
        public void PullSwitchGoesDownWhenTakenAndUpWhenLetGo()
        {
            Start("W1 Level 1");
            pullswitchScript pull = Find<pullswitchScript>("Pull Switch");
            int[] on = Count(pull.onSwitchTurnedOn), off = Count(pull.onSwitchTurnedOff);
            // A Tap of Throw beside the switch at x 45 takes the handle. Over 25 frames it moves
            // from 2.2 down to 1.4, raising on once and lighting Light 1.
            Put(Player, 45f, 0.8f);
            Engine.Frames(3);
            Tap("Throw");
            Engine.Frames(25);
            Assert.Equal(1.4f, Y("Handle"), 2);
            Assert.Equal(1, on[0]);
            Assert.True(Find<ObjectLight>("Light 1").lightIsOn);

            // A second Tap lets go: the handle returns to 2.2 and off is raised once.
            Tap("Throw");
            Engine.Frames(25);
            Assert.Equal(2.2f, Y("Handle"), 2);
            Assert.Equal(1, off[0]);

            // Taken and let go again before it is down: it goes back up, and the on event doesn't come late.
            Put(Player, 45f, 0.8f);
            // Letting go 3 frames after taking leaves 25 frames for the return. The counts then
            // show off raised a second time and on not raised at all for this take.
            Engine.Frames(3);
            Tap("Throw");
            Engine.Frames(3);
            Tap("Throw");
            Engine.Frames(25);
            Assert.Equal(2.2f, Y("Handle"), 2);
            Assert.Equal(1, on[0]);
            Assert.Equal(2, off[0]);
            NoErrors();
        }

        [Fact]
        public void PowerLinesAndLightsSwitch()
        {
            Start("W1 Level 1");
            linePower line = Find<linePower>("Power Line");
            lineNoTile cable = Find<lineNoTile>("Power Cable");
            SpriteRenderer cableSprite = ((SpriteRenderer)Engine.Get(cable, "lineSprite"));
            ObjectLight lamp = Find<ObjectLight>("Light 1");
            // After one call each, the line and cable are yellow and the lamp is lit, so all three
            // began off.
            line.togglePower();
            cable.powerOn();
            lamp.toggleLight();
            Engine.Frames(10);
            Assert.Equal(Color.yellow, line.GetComponent<Tilemap>().color);
            Assert.Equal(Color.yellow, cableSprite.color);
            Assert.Equal("light on", lamp.GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(lamp.myLight.activeSelf);
            // With the panel where the scene puts it, the cable sprite is 3 tall.
            Assert.Equal(3f, cableSprite.size.y, 3);

            // The cable is turned off with togglePower this time. Moving the blue panel to (8, 4)
            // makes the cable 4 tall after 10 frames, so its length follows the panel's position.
            line.togglePower();
            cable.togglePower();
            lamp.toggleLight();
            Find("Blue Panel").transform.position = new Vector3(8f, 4f, 0f);
            Engine.Frames(10);
            Assert.Equal(Color.black, line.GetComponent<Tilemap>().color);
            Assert.Equal(Color.black, cableSprite.color);
            Assert.Equal("light off", lamp.GetComponent<SpriteRenderer>().sprite.name);
            Assert.False(lamp.myLight.activeSelf);
            Assert.Equal(4f, cableSprite.size.y, 3);
            NoErrors();
        }

        [Fact]
        public void SceneDressingFollowsCameraChainSpinsAndShadows()
        {
            Start("W1 Level 1");
            // Over 60 frames the camera reaches the robot's x of 10, and the background sits at
            // half the camera's x.
            Put(Player, 10f, 0.8f);
            Transform cog = Find("Cog").transform;
            float z = cog.eulerAngles.z;
            Engine.Frames(60);
            Assert.Equal(10f, Find("Main Camera").transform.position.x, 1);
            Assert.Equal(Find("Main Camera").transform.position.x * 0.5f, Find("Background").transform.position.x, 3);
            // The cog turns 90 degrees in those 60 frames. The % 360 wraps the expected angle, so
            // a start of 300 expects 30.
            Assert.Equal((z + 90f) % 360f, cog.eulerAngles.z, 1);

            Transform mover = Find("Left Mover").transform;
            // Moving the left mover down 1 shows up in the pulley line's first point after one
            // frame.
            mover.position += new Vector3(0f, -1f, 0f);
            Engine.Frames(1);
            Assert.Equal(mover.position, Find<PulleySystem>("Pulley").GetComponent<LineRenderer>().GetPosition(0));

            // The shadow tilemap is a child of "Tilemap Shadows", 0.8 below it, black at half
            // alpha, and has no collider, composite collider or rigidbody.
            GameObject shadow = Find("Tilemap Shadow");
            Assert.Equal(Find("Tilemap Shadows").transform, shadow.transform.parent);
            Assert.Equal(new Vector3(0f, -0.8f, 0f), shadow.transform.localPosition);
            Assert.Equal(new Color(0f, 0f, 0f, 0.5f), shadow.GetComponent<Tilemap>().color);
            Assert.Null(shadow.GetComponent<TilemapCollider2D>());
            Assert.Null(shadow.GetComponent<CompositeCollider2D>());
            Assert.Null(shadow.GetComponent<Rigidbody2D>());
            NoErrors();
        }

        // The field turns to layer 11 (seen by the trajectory) only while a magnet of the other colour is carried.
        [Theory]
        [InlineData("", 2, 2)]
        [InlineData("Throw", 11, 2)]
        [InlineData("Throw Action", 2, 11)]
        [InlineData("Throw Throw", 2, 2)]
        public void PanelFieldLayerFollowsTheCarriedMagnet(string taps, int blueLayer, int redLayer)
        {
            // At x 3 the robot is beside the red magnet. Each word of taps is one Tap(action, 4),
            // and RemoveEmptyEntries makes the empty case tap nothing. "Throw" picks the magnet up
            // and the blue field goes to 11. "Throw Action" also turns it blue, so the red panel's
            // field goes to 11 instead. "Throw Throw" throws it and both stay at 2.
            Start("W1 Level 1");
            Put(Player, 3f, 0.8f);
            Engine.Frames(20);
            foreach (string action in taps.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) Tap(action, 4);
            Engine.Frames(2);
            Assert.Equal(blueLayer, Find<PanelFunctions>("Blue Panel").myColour.magneticFieldL.layer);
            Assert.Equal(redLayer, Find<PanelFunctions>("Red Panel").myColour.magneticField.layer);
        }

        // Colours and symbol come from the options; matching colours shows the colour of the magnets it pulls.
        [Theory]
        [InlineData(false, "plus")]
        [InlineData(true, "minus")]
        public void PanelColoursComeFromTheOptions(bool match, string symbol)
        {
            Start("W1 Level 1");
            optionsManagement options = Find<optionsManagement>();
            // The options are set before togglePanelColour, which turns the blue panel red and
            // shows their colours. Unmatched, the panel shows the red magnet colour and "plus".
            // Matched, it shows the blue magnet colour, the colour it pulls, and "minus".
            options.ax_matchColours = match;
            options.ax_redMagnetColour = new Color(1f, 0.5f, 0f);
            options.ax_blueMagnetColour = new Color(0f, 0.5f, 1f);
            PanelFunctions panel = Find<PanelFunctions>("Blue Panel");
            panel.togglePanelColour();
            Color shown = match ? options.ax_blueMagnetColour : options.ax_redMagnetColour;
            Assert.Equal(shown, panel.myColour.GetComponent<SpriteRenderer>().color);
            Assert.Equal(shown, ((Light2D)Engine.Get(panel, "myLight")).color);
            Assert.Equal(symbol, ((SpriteRenderer)Engine.Get(panel.myColour, "axSymbol")).sprite.name);
        }

        // A pressed floor button stays down while something is within resetRadius, off its trigger.
        [Fact]
        public void FloorButtonStaysDownWhileSomethingIsNear()
        {
            Start("W1 Level 1");
            buttonScript button = Find<buttonScript>("Floor Button");
            // 20 frames at x 16 press the button. At x 16.9 the robot is off the trigger but near
            // enough, and 30 frames later the cap is still at -0.15.
            Put(Player, 16f, 0.8f);
            Engine.Frames(20);
            Put(Player, 16.9f, 0.8f);
            Engine.Frames(30);
            Assert.False(button.buttonIsUp);
            Assert.Equal(-0.15f, ((Transform)Engine.Get(button, "buttonTransform")).localPosition.y, 3);
        }

        // Objects on layers outside canTrigger don't press the rocker.
        [Fact]
        public void RockerButtonIgnoresOthers()
        {
            Start("W1 Level 1");
            // The sticky magnet put on the rocker at x 30 leaves the rocker and Light 3 off after
            // 10 frames.
            Put(Find("Sticky Magnet"), 30f, 0.6f);
            Engine.Frames(10);
            Assert.False(Find<rockerButton>("Rocker Button").buttonIsOn);
            Assert.False(Find<ObjectLight>("Light 3").lightIsOn);
        }

        // After a press the rocker takes the next one only once nothing is within resetRadius.
        [Fact]
        public void RockerButtonRearmsOnlyWhenTheAreaIsClear()
        {
            Start("W1 Level 1");
            rockerButton rocker = Find<rockerButton>("Rocker Button");
            // A first press at x 30, then x 31.1, which is still within resetRadius, then back at
            // 30. The rocker has not rearmed, so it stays on instead of switching off.
            Put(Player, 30f, 0.8f);
            Engine.Frames(3);
            Put(Player, 31.1f, 0.8f);
            Engine.Frames(3);
            Put(Player, 30f, 0.8f);
            Engine.Frames(3);
            Assert.True(rocker.buttonIsOn);
        }

        // A toggle while the leaves move is dropped; the next one after they stop is taken.
        [Fact]
        public void BoltDoorsDropTogglesWhileChanging()
        {
            Start("W1 Level 1");
            objBoltDoors doors = Find<objBoltDoors>("Bolt Doors");
            // doorBrain is disabled for this test, and the doors are driven by direct ToggleDoors
            // calls.
            doors.GetComponent<doorBrain>().enabled = false;
            doors.ToggleDoors();
            // After 30 frames the leaves are still changing, so the next toggle is dropped. At 65
            // frames in all they are open, and only the toggle after that, at rest, closes them.
            Engine.Frames(30);
            Assert.Equal(objBoltDoors.doorStates.changing, doors.doorState);
            doors.ToggleDoors();
            Engine.Frames(35);
            Assert.Equal(objBoltDoors.doorStates.open, doors.doorState);
            Assert.Equal(7.25f, Y("Top Leaf"), 2);
            doors.ToggleDoors();
            Engine.Frames(65);
            Assert.Equal(objBoltDoors.doorStates.closed, doors.doorState);
            Assert.Equal(4.25f, Y("Top Leaf"), 2);
        }

        // With overrideChanging the state is set at once, so a toggle while the leaves move is taken.
        [Fact]
        public void BoltDoorsWithOverrideTakeTogglesWhileMoving()
        {
            Start("W1 Level 1");
            // Engine.Set hands back the component, so the override is set and the doors fetched in
            // one step. The state reads open right after ToggleDoors with no frame run, and a
            // toggle 30 frames later, mid-move, reads closed at once.
            objBoltDoors doors = Engine.Set(Find<objBoltDoors>("Bolt Doors"), "overrideChanging", true);
            doors.GetComponent<doorBrain>().enabled = false;
            doors.ToggleDoors();
            Assert.Equal(objBoltDoors.doorStates.open, doors.doorState);
            Engine.Frames(30);
            doors.ToggleDoors();
            Assert.Equal(objBoltDoors.doorStates.closed, doors.doorState);
        }

        // Any one of the four lights off keeps the bolt doors shut.
        [Fact]
        public void BoltDoorsStayShutWithALightOff()
        {
            Start("W1 Level 1");
            // Lights 1 to 3 are on and Light 4 is left off, so after 10 frames the doors are
            // closed with the top leaf at 4.25.
            AllLightsBut(4);
            Engine.Frames(10);
            Assert.Equal(objBoltDoors.doorStates.closed, Find<objBoltDoors>("Bolt Doors").doorState);
            Assert.Equal(4.25f, Y("Top Leaf"), 2);
        }

        // A blue magnet dropped on the red floor panel is stolen and made a step; the panel's connect event opens the doors
        // pair, and its disconnect, when the magnet switches colour, closes them at the slower speedToMoveBack.
        [Fact]
        public void RedFloorPanelStealsAMagnetAndMovesTheDoorsPair()
        {
            Start("W1 Level 1");
            MagnetConnection connection = Find<MagnetConnection>("Magnet");
            // Throw beside the magnet takes it and Action turns it blue. Then 30 frames carrying
            // it at x 11.2 bring it over the red floor panel before the next Tap lets it go.
            Put(Player, 3f, 0.8f);
            Engine.Frames(3);
            Tap("Throw");
            Tap("Action");
            Put(Player, 11.2f, 0.8f);
            Engine.Frames(30);
            Tap("Throw");
            Engine.Frames(20);
            // Once connected, the magnet's pickup object is off and its platform object on. 65
            // frames later the top door box has risen to 6.75.
            Assert.True(connection.connected);
            Assert.False(((GameObject)Engine.Get(connection, "myPickUp")).activeSelf);
            Assert.True(((GameObject)Engine.Get(connection, "myPlatform")).activeSelf);
            Engine.Frames(65);
            Assert.Equal(6.75f, BoxY("Doors Top"), 2);
            // The step is ground to the robot standing on it, a Jump lifts it from there, and the magnet is not squashed.
            Put(Player, connection.transform.position.x - 0.4f, 1.65f);
            Engine.Frames(10);
            Assert.True(Player.GetComponent<Character.Ground>().GetOnGround());
            Tap("Jump", 1);
            Engine.Frames(10);
            Assert.True(Player.transform.position.y > 2.4f);
            Engine.Frames(60);
            Assert.False(connection.GetComponent<MagnetDestroy>().dead);

            // Action switches the magnet's colour and it disconnects. After 65 frames, the time
            // the way up took, the box is only between 4.5 and 6; 60 more frames bring it to 3.75.
            Tap("Action");
            Engine.Frames(65);
            Assert.False(connection.connected);
            Assert.InRange(BoxY("Doors Top"), 4.5f, 6f);
            Engine.Frames(60);
            Assert.Equal(3.75f, BoxY("Doors Top"), 2);
            NoErrors();
        }

        // With speedToMoveBack 0 the way back goes at the way out's speed.
        [Fact]
        public void MoverGoesBackAtItsOwnSpeedWithoutAReturnSpeed()
        {
            Start("W1 Level 1");
            // Both legs fit in 65 frames: up to 6.75 and back to 3.75.
            Find<movingBox>("Doors Top").speedToMoveBack = 0f;
            Doors doors = Find<Doors>("Doors");
            doors.toggleDoors();
            Engine.Frames(65);
            Assert.Equal(6.75f, BoxY("Doors Top"), 2);
            doors.toggleDoors();
            Engine.Frames(65);
            Assert.Equal(3.75f, BoxY("Doors Top"), 2);
        }

        // Ground in the platform's way stops it where it is.
        [Fact]
        public void MovingPlatformStopsOnAHit()
        {
            Start("W1 Level 1");
            movingBox platform = Find<movingBox>("Moving Platform");
            Transform box = ((GameObject)Engine.Get(platform, "box")).transform;
            // The right wall is moved to (24, 5), in the box's path. After 90 frames the box has
            // stopped between 20 and 22.5, stays there for 60 frames more, and its moving sound is
            // off.
            Put(Find("Right Wall"), 24f, 5f);
            Engine.Frames(90);
            float x = box.position.x;
            Engine.Frames(60);
            Assert.InRange(x, 20f, 22.5f);
            Assert.Equal(x, box.position.x, 3);
            Assert.False(((AudioSource)Engine.Get(platform, "sfx_Moving")).isPlaying);
        }

        // Once turned down only the top trigger turns the wall: entering the side trigger again does nothing.
        [Fact]
        public void PushWallSideTriggerIsOffOnceTurned()
        {
            Start("W1 Level 1");
            objPushWall wall = Find<objPushWall>("Wall");
            // The wall is first turned from the side at x 36. The robot then steps away to x 34
            // and is put back on the side trigger, and the wall stays at 90.
            Put(Player, 36f, 0.8f);
            Engine.Frames(40);
            Put(Player, 34f, 0.8f);
            Engine.Frames(3);
            Vector3 side = Find("Side Trigger").transform.position;
            Put(Player, side.x, side.y);
            Engine.Frames(40);
            Assert.Equal(90f, wall.transform.eulerAngles.z, 1);
        }

        // A magnetic wall ignores pushes and toggles both its panels after a turn.
        [Fact]
        public void MagneticPushWallTogglesItsPanels()
        {
            Start("W1 Level 1");
            objPushWall wall = Find<objPushWall>("Wall");
            pushWallManager manager = Find<pushWallManager>("Push Wall");
            // toggleMagnetic leaves both panels active and the magnetic collider enabled in place
            // of the non-magnetic one.
            manager.toggleMagnetic();
            // The side panel covers the side trigger but for its top end, where the character stands.
            Put(Player, 36.5f, 4.6f);
            Engine.Frames(40);
            Assert.Equal(0f, wall.transform.eulerAngles.z, 1);
            Assert.True(Find("Top Panel").activeSelf && Find("Side Panel").activeSelf);
            Assert.True(manager.magneticColider.enabled && !manager.nonMagneticColider.enabled);
            // Called directly, rotate still turns the wall to 90, and afterwards both panels
            // report off.
            wall.rotate();
            Engine.Frames(40);
            Assert.Equal(90f, wall.transform.eulerAngles.z, 1);
            Assert.False(Find<PanelFunctions>("Top Panel").panelIsOn);
            Assert.False(Find<PanelFunctions>("Side Panel").panelIsOn);
        }
    }
}
