/*
 * Drives the Components example scene. The constructor loads it into the fresh world that GameTest
 * prepares. Each test then advances host time with Host.Frame or Host.Seconds, or feeds key, mouse
 * and call lines through Do. It then checks the live components it finds by type and object name.
 * Target and Crate are looked up again on every read, so they stay valid across a reload, and the
 * tests run one at a time.
 */
using System.Linq;
using CodeStage.AntiCheat.Examples;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;
using Xunit;

namespace Game.Tests
{
    public class ComponentsTests : GameTest
    {
        /// <summary>
        /// C# runs GameTest's constructor first, so the scene loads only after the world is reset
        /// and the log is being captured.
        /// </summary>
        public ComponentsTests() { Host.LoadScene("Components"); }

        /// <summary>
        /// Each read looks the object up again instead of caching it, because a reference kept
        /// across a reload would still point at the old scene's object.
        /// </summary>
        static Transform Target { get { return Find<PlaceTargetWithMouse>().transform; } }
        static Transform Crate { get { return GameObject.Find("Crate").transform; } }

        [Fact]
        public void CameraSwitchKeepsOneObjectActiveAndWraps()
        {
            // The switch holds three objects, and each NextCamera call moves the single active one
            // on: 0 → 1 → 2, then back to 0. The CameraName label follows it.
            CameraSwitch cameraSwitch = Find<CameraSwitch>();
            Assert.Equal("View0", Find<Text>("CameraName").text);
            Do("call CameraSwitch.NextCamera", "call CameraSwitch.NextCamera");
            Assert.Equal(new[] { false, false, true }, cameraSwitch.objects.Select(o => o.activeSelf));
            Assert.Equal("View2", Find<Text>("CameraName").text);
            Do("call CameraSwitch.NextCamera");
            Assert.Equal(new[] { true, false, false }, cameraSwitch.objects.Select(o => o.activeSelf));
            Assert.Equal("View0", Find<Text>("CameraName").text);
        }

        [Fact]
        public void FollowTargetCameraMovesOntoTheFallingTarget()
        {
            Transform follower = Find<FollowTargetCamera>().transform;
            // Two seconds let the target fall and settle. The height is checked to two decimals,
            // so y must round to 0.50, and the follower must end within 0.05 units of the target.
            Host.Seconds(2f);
            Assert.Equal(0.5f, Target.position.y, 2);
            Assert.True((follower.position - Target.position).magnitude < 0.05f, follower.position.ToString());
            // Two clicks: the second hits the placed target's side and sets it just into the ground, where it stands.
            Do("key Mouse0", "wait 1", "key Mouse0", "wait 1");
            Assert.Equal(0.5f, Target.position.y, 2);
        }

        [Fact]
        public void LookAtTargetControllerTurnsToTheFallingTarget()
        {
            Transform looker = Find<LookAtTargetController>().transform;
            Vector3 before = looker.forward;
            Host.Seconds(2f);
            Vector3 toTarget = (Target.position - looker.position).normalized;
            // These are dot products of unit vectors. Below 0.9 means the looker starts more than
            // about 25.8° off the final direction to the target, and above 0.999 means it ends
            // within about 2.6° of it.
            Assert.True(Vector3.Dot(before, toTarget) < 0.9f);
            Assert.True(Vector3.Dot(looker.forward, toTarget) > 0.999f, looker.forward.ToString());
        }

        [Fact]
        public void ClickPlacesTheTargetAboveTheHitPointAndSetsTheRigsTarget()
        {
            // 640, 360 is the middle of the 1280 × 720 screen, so ScreenPointToRay adds no
            // sideways offset and the ray runs straight along the camera's forward axis.
            Host.MousePosition(new Vector3(640f, 360f, 0f));
            Do("key Mouse0");
            Assert.True((Target.position - new Vector3(0f, 1.5f, 0f)).magnitude < 1e-3f, Target.position.ToString());
            Assert.Same(Target, Find<FreeLookCam>().Target);
            Assert.False(Logged("has no receiver"));
        }

        [Fact]
        public void LevelResetClickReloadsTheSceneWithOneMenu()
        {
            CameraSwitch before = Find<CameraSwitch>();
            // The camera is moved off View0 first, so seeing View0 after the reload shows the
            // scene really started over. NotSame confirms a new CameraSwitch, and Single confirms
            // that the menu was not copied a second time.
            Do("call CameraSwitch.NextCamera", "call LevelReset.OnPointerClick click");
            Host.Seconds(1f);
            Assert.Equal("Components", Host.ActiveScene);
            Assert.NotSame(before, Find<CameraSwitch>());
            Assert.Equal("View0", Find<Text>("CameraName").text);
            Assert.Single(Host.Live<SceneAndURLLoader>());
        }

        [Fact]
        public void MenuSceneLoaderMakesOneCopyOfTheMenu()
        {
            SceneAndURLLoader menu = Assert.Single(Host.Live<SceneAndURLLoader>());
            Assert.Equal("MenuUI(Clone)", menu.name);
            Assert.NotNull(menu.GetComponentInChildren<PauseMenu>());
        }

        [Fact]
        public void SceneLoadTurnsThePauseMenuOffThenLoads()
        {
            // Time is stopped first, so a timeScale of 1 afterwards can only come from SceneLoad
            // itself.
            Time.timeScale = 0f;
            Do("call SceneAndURLLoader.SceneLoad Splash");
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal("Splash", Host.ActiveScene);
        }

        [Fact]
        public void LoadURLOpensTheURL()
        {
            Do("call SceneAndURLLoader.LoadURL https://example.com/more");
            Assert.True(Logged("OpenURL: https://example.com/more"));
        }

        [Fact]
        public void ActRotatorTurnsSpeedDegreesPerSecond()
        {
            Transform rotator = Find<ActRotatorExample>().transform;
            // One frame runs before the starting yaw is read. Over the next second the yaw must
            // grow by 45, which at one decimal means a difference that rounds to 45.0.
            Host.Frame();
            float start = rotator.eulerAngles.y;
            Host.Seconds(1f);
            Assert.Equal(45f, rotator.eulerAngles.y - start, 1);
        }

        [Fact]
        public void CheckpointRaisesItsEventWhenTheTargetFallsThrough()
        {
            int raised = 0;
            Find<Checkpoint>().CheckpointActivated += () => raised++;
            Host.Seconds(1.5f);
            Assert.Equal(1, raised);
            Assert.True(Logged("Activate"));
        }

        [Fact]
        public void WeaponFunctionGrabsAnItemWithinTenAndXZMoveIt()
        {
            WeaponFunction grab = Find<WeaponFunction>();
            Do("key Mouse0");
            // The held distance starts at 5, and the crate's z tracks -19 plus that distance: 5
            // puts it at -14, the spot the throw tests below return the crate to.
            Assert.Equal(5f, grab.m_distObject, 2);
            // Holding X for 0.2 s pushes the distance out by about 2 to 2.5 units; holding Z for
            // 0.4 s then pulls it in by about 4 to 5.
            Do("hold X", "wait 0.2", "release X", "wait 1");
            Assert.InRange(grab.m_distObject, 7f, 7.5f);
            Assert.Equal(-19f + grab.m_distObject, Crate.position.z, 1);
            Do("hold Z", "wait 0.4", "release Z", "wait 1");
            Assert.InRange(grab.m_distObject, 2.5f, 3.1f);
            Assert.Equal(-19f + grab.m_distObject, Crate.position.z, 1);

            // The second Mouse0 lets the crate go. Moved to z -8, the crate is 11 units on from
            // -19, past the reach of ten, so the next click grabs nothing and X leaves the
            // distance as it was.
            Do("key Mouse0");
            float dropped = grab.m_distObject;
            Crate.position = new Vector3(0f, 0.5f, -8f);
            Do("key Mouse0", "hold X", "wait 0.2");
            Assert.Equal(dropped, grab.m_distObject);
        }

        [Fact]
        public void WeaponFunctionChargesWithTheRightMouseAndThrows()
        {
            Rigidbody crate = Crate.GetComponent<Rigidbody>();
            Do("key Mouse0", "hold Mouse1", "wait 0.25", "release Mouse1");
            Assert.InRange(crate.velocity.z, 19f, 21f);
            Assert.Equal(crate.velocity.z, Find<Slider>("m_ForgeSlider").value, 1);

            crate.position = new Vector3(0f, 0.5f, -14f);
            crate.velocity = Vector3.zero;
            // Held for a full second, still pressed, the crate is already moving at 30. Mouse1
            // stays down after this line, which is why the next sequence begins by releasing it.
            Do("key Mouse0", "hold Mouse1", "wait 1");
            Assert.Equal(30f, crate.velocity.z, 1);

            crate.position = new Vector3(0f, 0.5f, -14f);
            crate.velocity = Vector3.zero;
            // The crate is grabbed and charged for 0.1 s, then let go with Mouse0 before Mouse1 is
            // released. The late release must not throw it, so after a second and a fresh grab it
            // is nearly still.
            Do("release Mouse1", "key Mouse0", "hold Mouse1", "wait 0.1", "key Mouse0", "release Mouse1", "wait 1", "key Mouse0", "wait 0.1");
            Assert.InRange(crate.velocity.z, -1f, 1f);
        }

        // 4 units beyond the hold point both terms of the 2e + e² shaping pull back: 2·(8 + 16) = 48.
        [Fact]
        public void WeaponFunctionPullsBackAnItemHeldFarBeyondItsDistance()
        {
            Do("key Mouse0");
            Crate.position = new Vector3(0f, 0.5f, -10f);
            // z -10 is 9 units on from -19 while the held distance is 5. A single frame of the
            // pull is read straight from the velocity.
            Host.Frame();
            Assert.Equal(-48f, Crate.GetComponent<Rigidbody>().velocity.z, 1);
        }
    }
}
