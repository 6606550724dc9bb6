using Character;
using Example;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // The robot and the magnet in "W1 Level 1": spawn x 0, magnet x 4, blue panel at x 8 y 5 with its field down to y 2,
    // red floor panel at x 12, sticky magnet x 13, the doors pair at x 33.
    public class CharacterTests : World
    {
        static GameObject Magnet { get { return Find("Magnet"); } }

        // Runs frames until a physics step has run.
        static void Step()
        {
            float t = Time.fixedTime;
            while (Time.fixedTime == t) Engine.Frames(1);
        }

        // A press of Throw short of the hold time, beside the magnet: it is taken and the next release throws.
        static void PickUpMagnet()
        {
            Put(Player, 3f, 0.8f);
            Engine.Frames(3);
            Tap("Throw");
        }

        // The magnet pulled up by the blue field sticks under the panel's left end (x 7, y 4.1); the robot grabs it and
        // hangs from it.
        static void HoldConnectedMagnet()
        {
            Put(Magnet, 7f, 3.5f);
            Engine.Frames(20);
            Put(Player, 6.2f, 3.6f);
            Engine.Frames(1);
            Tap("Throw");
        }

        // The top door of the doors pair, a mover, put down to touch the top of something standing on the floor.
        static void CrushFromAbove(float x, float height)
        {
            Put(Find("Doors Top").transform.GetChild(0).gameObject, x, height + 1.25f);
        }

        // Starts aiming with the gamepad: Throw held past the hold time, then the stick pushed.
        static void Aim(float x, float y)
        {
            Device.SwitchScheme("Gamepad");
            Press("Throw");
            Engine.Frames(30);
            Press("Aim", x, y);
            Engine.Frames(12);
        }

        [Fact]
        public void Walk_AcceleratesToMaxSpeedFacingItsWay()
        {
            Start("W1 Level 1");
            Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
            Animator anim = Player.GetComponentInChildren<Animator>();
            Press("Movement", -1f);
            Engine.Frames(1);
            float v = body.velocity.x;
            Engine.Frames(6);
            // Five steps of maxAcceleration 52 x 0.02 s on the ground.
            Assert.Equal(v - 5.2f, body.velocity.x, 3);
            Assert.Equal(-1f, Player.transform.localScale.x);
            Assert.Equal(2f, anim.GetFloat("Running"));
            Engine.Frames(30);
            Assert.Equal(-10f, body.velocity.x, 3);

            // In the air the change is maxAirAcceleration 50 x 0.02 s a step.
            Put(Player, 0f, 8f);
            Press("Movement", 1f);
            Engine.Frames(1);
            v = body.velocity.x;
            Engine.Frames(6);
            Assert.Equal(v + 5f, body.velocity.x, 3);
            Assert.Equal(1f, Player.transform.localScale.x);
            NoErrors();
        }

        [Fact]
        public void Jump_RisesAtTheJumpSpeedAndLands()
        {
            Start("W1 Level 1");
            Jump jump = Player.GetComponent<Jump>();
            Animator anim = Player.GetComponentInChildren<Animator>();
            Juice juice = Player.GetComponentInChildren<Juice>();
            ParticleSystem small = (ParticleSystem)Engine.Get(juice, "smallLandParticles"), big = (ParticleSystem)Engine.Get(juice, "landParticles");
            small.Stop();
            big.Stop();
            Press("Jump");
            Step();
            Assert.Equal(Mathf.Sqrt(2f * 9.81f * 7.3f), jump.velocity.y, 3);
            Assert.True(anim.GetBool("Jump"));
            Assert.False(anim.GetBool("Landed"));
            Engine.Frames(3);
            Assert.Equal(3f, jump.body.gravityScale);
            // Let go while rising: the heavier gravity.
            Release("Jump");
            Engine.Frames(2);
            Assert.True(jump.body.velocity.y > 0f);
            Assert.Equal(6.17f, jump.body.gravityScale);
            Engine.Frames(60);
            Assert.Equal(0.8f, Player.transform.position.y, 2);
            Assert.True(anim.GetBool("Landed"));
            Assert.True(small.isPlaying || big.isPlaying);
            NoErrors();
        }

        [Fact]
        public void PickUp_TakesTheMagnetInReach()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            Carry carry = Player.GetComponent<Carry>();
            Put(Player, 3f, 0.8f);
            Engine.Frames(3);
            Assert.True(Find("Pickup Indicator").activeSelf);
            Assert.Equal(magnet.transform.position, Find("Pickup Indicator").transform.position);
            Press("Throw");
            Engine.Frames(2);
            HingeJoint2D joint = Player.GetComponent<HingeJoint2D>();
            Assert.Same(magnet, carry.theObject);
            Assert.True(joint.enabled);
            Assert.Same(magnet.GetComponent<Rigidbody2D>(), joint.connectedBody);
            Assert.True(Find("Holding Hands").activeSelf);
            Assert.False(Find("Normal Hands").activeSelf);
            Assert.Equal("Character", Find("Frame").GetComponent<SpriteRenderer>().sortingLayerName);
            uiMagnetButton hud = Find<uiMagnetButton>();
            Assert.Same(magnet, hud.currentMagnet);
            Assert.Equal((Color)Engine.Get(hud, "redColour"), ((Image)Engine.Get(hud, "magnetButtonSprite")).color);
            NoErrors();
        }

        [Fact]
        public void AimAndThrow_FliesAlongTheDrawnTrajectory()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            PickUpMagnet();
            Aim(1f, 0f);
            Throw thrower = Player.GetComponent<Throw>();
            Assert.True(thrower.currentlyAiming);
            Assert.Equal(new Vector2(1f, 0f), thrower.dir_Actual);
            // p0 + v t + g t^2 / 2, a point every 0.05 s, with the magnet's own gravity (scale 2); from 0.3 s the
            // points reach into the floor and stop.
            GameObject[] points = (GameObject[])Engine.Get(Player.GetComponentInChildren<Points>(), "points");
            Vector3 start = thrower.trajectoryStartingPoint.position;
            Vector3 p4 = points[4].transform.position;
            Assert.Equal(start.x + 20f * 0.2f, p4.x, 3);
            Assert.Equal(start.y - 0.5f * 19.62f * 0.04f, p4.y, 3);
            Assert.True(points[5].activeSelf);
            Assert.False(points[6].activeSelf);
            Assert.False(points[9].activeSelf);

            Release("Throw");
            Step();
            Assert.Equal(20f, magnet.GetComponent<Rigidbody2D>().velocity.x, 3);
            Carry carry = Player.GetComponent<Carry>();
            Assert.Null(carry.theObject);
            Assert.False(carry.carryingAnObject);
            Assert.False(Player.GetComponent<HingeJoint2D>().enabled);
            Assert.True(Find("Normal Hands").activeSelf);

            // Taken again, a release short of the hold time throws at quickThrowForce, the stick's y at least 0.4.
            Engine.Frames(10);
            Release("Aim");
            Put(magnet, 4f, 0.4f);
            PickUpMagnet();
            Press("Aim", 1f, 0f);
            Press("Throw");
            Engine.Frames(2);
            Release("Throw");
            Step();
            Assert.Equal(10f, magnet.GetComponent<Rigidbody2D>().velocity.x, 3);
            Assert.Equal(4f - 2f * 9.81f * 0.02f, magnet.GetComponent<Rigidbody2D>().velocity.y, 3);
            NoErrors();
        }

        [Fact]
        public void Drop_JumpLetsGoOfAConnectedMagnet()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            HoldConnectedMagnet();
            Carry carry = Player.GetComponent<Carry>();
            Assert.True(carry.holdingAConnectedMagnet);
            Press("Jump");
            Step();
            Assert.False(carry.carryingAnObject);
            Assert.False(Player.GetComponent<HingeJoint2D>().enabled);
            Assert.True(magnet.GetComponent<MagnetConnection>().connected);
            Assert.Equal(Vector2.zero, magnet.GetComponent<Rigidbody2D>().velocity);
            // No jump either: the press went to the drop.
            Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y <= 0f);
            NoErrors();
        }

        [Fact]
        public void SwitchColour_LetsGoOfThePanelAndTurnsBlue()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            HoldConnectedMagnet();
            linePower line = Find<linePower>();
            Assert.True(line.powerIsOn);
            Tap("Action");
            MagnetAttraction attraction = magnet.GetComponent<MagnetAttraction>();
            MagnetConnection connection = magnet.GetComponent<MagnetConnection>();
            Assert.False(attraction.magnetIsRed);
            Assert.Equal("Red Buffer Zone", attraction.attractTo);
            Assert.Equal("Metallic Red", connection.attatchTo);
            Assert.Equal(Layers.BluePoles, Find("Poles").layer);
            Assert.True(Find("Flash").GetComponent<SpriteRenderer>().enabled);
            Assert.True(Find("Change State Particles").GetComponent<ParticleSystem>().isPlaying);
            uiMagnetButton hud = Find<uiMagnetButton>();
            Assert.Equal((Color)Engine.Get(hud, "blueColour"), ((Image)Engine.Get(hud, "magnetButtonSprite")).color);
            // Off the panel, which has said so: the power line is off.
            Assert.False(connection.connected);
            Assert.False(magnet.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Null(magnet.transform.parent);
            Assert.Equal(Layers.Magnet, magnet.layer);
            Assert.False(line.powerIsOn);
            NoErrors();
        }

        [Fact]
        public void SquashedCharacter_DiesAndTheLevelResets()
        {
            Start("W1 Level 1");
            GameObject robot = Player;
            Put(robot, 28f, 0.8f);
            Engine.Frames(2);
            CrushFromAbove(28f, 1.6f);
            Engine.Frames(2);
            Hurt hurt = robot.GetComponent<Hurt>();
            Assert.True(hurt.dead);
            Assert.False(hurt.myInput.enabled);
            Assert.False(((GameObject)Engine.Get(hurt, "spriteLayer")).activeSelf);
            Assert.True(((ParticleSystem)Engine.Get(hurt, "deathParticles")).isPlaying);
            Engine.Frames(55);
            Assert.Same(robot, Player);
            Engine.Frames(10);
            transitionManager transitions = Find<transitionManager>();
            Assert.True(transitions.transitionActive);
            Assert.Equal(transitionManager.TransitionType.Reset, Engine.Get(transitions, "currentTransitionType"));
            Engine.Frames(40);
            Assert.NotSame(robot, Player);
            Assert.Equal("W1 Level 1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            NoErrors();
        }

        [Fact]
        public void MagnetInField_IsAttractedWhileHeldAndLeavingClearsIt()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            PickUpMagnet();
            // Held at the hand, inside the blue field that hangs from y 5 to y 2.
            Put(Player, 8f, 3.2f);
            Engine.Frames(5);
            Carry carry = Player.GetComponent<Carry>();
            Assert.True(magnet.GetComponent<MagnetAttraction>().beingAttracted);
            Assert.True(carry.holdingAnAttractedMagnet);
            Assert.Equal(90f, Player.GetComponent<HingeJoint2D>().limits.min);
            Assert.Equal(2f, Engine.Get(Player.GetComponent<Move>(), "airAccelToUse"));
            // The field's pull on the magnet holds the robot up through the joint.
            Engine.Frames(30);
            Assert.True(Player.transform.position.y > 3f);

            // Held in the red floor field at x 12: the other colour doesn't attract it.
            Put(Player, 11.2f, 0.8f);
            Engine.Frames(5);
            Assert.False(carry.holdingAnAttractedMagnet);
            Assert.False(magnet.GetComponent<MagnetAttraction>().beingAttracted);
            Assert.Equal(20f, Player.GetComponent<HingeJoint2D>().limits.min);
            Assert.Equal(50f, Engine.Get(Player.GetComponent<Move>(), "airAccelToUse"));
            NoErrors();
        }

        [Fact]
        public void MagnetTouchingPanel_SticksToIt()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            Put(magnet, 8.5f, 3.5f);
            Engine.Frames(20);
            MagnetConnection connection = magnet.GetComponent<MagnetConnection>();
            Rigidbody2D body = magnet.GetComponent<Rigidbody2D>();
            Assert.True(connection.connected);
            Assert.True(body.isKinematic);
            Assert.Same(Find("Blue Panel").transform.GetChild(0), magnet.transform.parent);
            Assert.Equal(15, magnet.layer);
            Assert.Equal(1, Find("Poles").layer);
            Assert.Equal(10f, body.mass);
            Assert.True(body.freezeRotation);
            // Snapped 0.9 below the panel, x kept within its range.
            Assert.Equal(0.5f, magnet.transform.localPosition.x, 3);
            Assert.Equal(-0.9f, magnet.transform.localPosition.y, 3);
            Assert.True(Find<linePower>().powerIsOn);
            NoErrors();
        }

        [Fact]
        public void StickyMagnet_SticksToTheRedPanelItFallsOn()
        {
            Start("W1 Level 1", 30);
            GameObject sticky = Find("Sticky Magnet");
            Assert.True(sticky.GetComponent<Rigidbody2D>().isKinematic);
            Assert.Same(Find("Red Panel").transform.GetChild(0), sticky.transform.parent);
            NoErrors();
        }

        [Fact]
        public void SquashedMagnet_IsDestroyedAndRespawns()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            PickUpMagnet();
            Tap("Throw");
            Engine.Frames(10);
            uiMagnetButton hud = Find<uiMagnetButton>();
            Assert.True(hud.magnetIsAwake);
            Put(Player, 0f, 0.8f);
            Put(magnet, 28f, 0.4f);
            Engine.Frames(2);
            CrushFromAbove(28f, 0.8f);
            Engine.Frames(25);
            MagnetDestroy destroy = magnet.GetComponent<MagnetDestroy>();
            Assert.False(destroy.dead);
            Engine.Frames(10);
            Assert.True(destroy.dead);
            Assert.False(((GameObject)Engine.Get(destroy, "spriteLayer")).activeSelf);
            Assert.False(hud.magnetIsAwake);
            Assert.Equal((Color)Engine.Get(hud, "offColour"), ((Image)Engine.Get(hud, "magnetButtonSprite")).color);
            Assert.True(((ParticleSystem)Engine.Get(destroy, "deathParticles")).isPlaying);
            // The Manager gone, the new magnet has no HUD button and dies and respawns all the same.
            Object.Destroy(GameObject.FindGameObjectWithTag("Manager"));
            Engine.Frames(65);
            Assert.True(magnet == null);
            Assert.Equal(new Vector3(4f, 1f, 0f), Find("Magnet Spawn").transform.position);
            GameObject second = Magnet;
            Assert.NotNull(second);
            Put(second, 28f, 0.4f);
            Engine.Frames(100);
            Assert.True(second == null);
            Assert.NotNull(Magnet);
            NoErrors();
        }

        [Theory]
        [InlineData(4, true)]
        [InlineData(14, false)]
        public void Jump_PressBeforeLandingIsBufferedForJumpBuffer(int framesEarly, bool jumps)
        {
            Start("W1 Level 1");
            // Dropped from y 8, the robot lands 30 frames later, long after its coyote time.
            Put(Player, 0f, 8f);
            Engine.Frames(30 - framesEarly);
            Tap("Jump", 1);
            Engine.Frames(framesEarly + 6);
            Assert.Equal(jumps, Player.transform.position.y > 1.2f);
        }

        [Theory]
        [InlineData(2, true)]
        [InlineData(12, false)]
        public void Jump_JustAfterLeavingAnEdgeIsCoyoteTime(int framesLate, bool jumps)
        {
            Start("W1 Level 1");
            // Off the right edge of the bolt doors' top leaf (x 50.5, y 6).
            Put(Player, 50f, 6.8f);
            Engine.Frames(5);
            Press("Movement", 1f);
            Ground ground = Player.GetComponent<Ground>();
            for (int i = 0; i < 60 && ground.GetOnGround(); i++) Engine.Frames(1);
            Engine.Frames(framesLate);
            Tap("Jump", 1);
            Engine.Frames(3);
            Assert.Equal(jumps, Player.GetComponent<Rigidbody2D>().velocity.y > 5f);
        }

        [Theory]
        [InlineData(0.1f, false, 20f)]
        [InlineData(0.3f, true, 20f)]
        [InlineData(1f, true, 60f)]
        public void Aim_CancelZoneKeepsTheMagnetAndWeakZoneKeepsTheArmLoose(float stick, bool thrown, float limit)
        {
            Start("W1 Level 1");
            PickUpMagnet();
            Aim(stick, 0f);
            Throw thrower = Player.GetComponent<Throw>();
            Assert.Equal(stick < 0.4f, thrower.tooWeak);
            Assert.Equal(limit, Player.GetComponent<HingeJoint2D>().limits.min);
            float z = Magnet.transform.eulerAngles.z;
            Assert.True(z <= limit + 0.01f || z >= 360f - limit - 0.01f);
            Release("Throw");
            Step();
            Assert.Equal(!thrown, Player.GetComponent<Carry>().carryingAnObject);
            Assert.Equal(thrown, Magnet.GetComponent<Rigidbody2D>().velocity.x > 1f);
        }

        [Theory]
        [InlineData(8f, 3f, true)]
        [InlineData(12f, 1f, false)]
        public void Attraction_OnlyByAFieldTaggedAsTheMagnetsAttractTo(float x, float y, bool attracted)
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            // Red: attracted by the blue field at x 8, not by the red one at x 12.
            Put(magnet, x, y);
            Engine.Frames(3);
            Assert.Equal(attracted, magnet.GetComponent<MagnetAttraction>().beingAttracted);
            Assert.Equal(attracted, magnet.GetComponent<Rigidbody2D>().velocity.y > 0f);
        }

        [Fact]
        public void Connection_NoReconnectRightAfterADisconnect()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            HoldConnectedMagnet();
            // The press's start disconnects and turns the magnet blue, its perform turns it red again (UseMagnet.OnAction
            // takes every phase), still touching the blue panel.
            Press("Action");
            Step();
            Assert.False(magnet.GetComponent<MagnetConnection>().connected);
        }

        [Fact]
        public void Jump_WhileCarryingUsesTheJumpHeightWithAMagnet()
        {
            Start("W1 Level 1");
            PickUpMagnet();
            Engine.Frames(30);
            Press("Jump");
            Step();
            Assert.Equal(Mathf.Sqrt(2f * 9.81f * 12f), Player.GetComponent<Jump>().velocity.y, 3);
        }

        // The joint holds the magnet before the contacts, so the left wall keeps it out while the robot walks on.
        [Fact]
        public void Joint_AWallHoldsTheCarriedMagnetOut()
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            PickUpMagnet();
            Press("Movement", -1f);
            Engine.Frames(150);
            Assert.True(magnet.transform.position.x > -7.61f);
            Assert.True(Player.GetComponent<Carry>().carryingAnObject);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Arms_OverStretchedDropsOrThrowsWhileAiming(bool aiming)
        {
            Start("W1 Level 1");
            GameObject magnet = Magnet;
            PickUpMagnet();
            if (aiming)
            {
                Press("Throw");
                Engine.Frames(30);
            }
            // Pulled 3 units from the hand in a frame without a physics step, so the joint doesn't bring it back.
            Time.timeScale = 0f;
            Put(magnet, 0.5f, 3f);
            Engine.Frames(1);
            Time.timeScale = 1f;
            Step();
            Assert.False(Player.GetComponent<Carry>().carryingAnObject);
            // Dropped: no throw speed; aiming: thrown along the default aim (0.7, 0.7) at aimThrowForce.
            Assert.Equal(aiming ? 14f : 0f, magnet.GetComponent<Rigidbody2D>().velocity.x, 3);
        }
    }
}
