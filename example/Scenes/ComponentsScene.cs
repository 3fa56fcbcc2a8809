using System.Globalization;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.Examples;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.SceneUtils;

namespace Example
{
    // "Components": the sample components that belong to no game scene, with only the objects they reference.
    public static class ComponentsScene
    {
        static bool s_Shown;

        public static void Build()
        {
            BoxCollider ground = Make.Add<BoxCollider>("Ground");
            ground.size = new Vector3(40f, 1f, 40f);
            ground.transform.position = new Vector3(0f, -0.5f, 0f);

            // The main camera looks straight down on the ground; a click (mouse at 0,0 unless set) casts from it.
            Camera main = Make.Add<Camera>("Main Camera");
            main.tag = "MainCamera";
            main.transform.position = new Vector3(0f, 10f, 0f);
            main.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

            // The target falls through the checkpoint onto the ground; a click places it, the followers follow it.
            PlaceTargetWithMouse target = Make.Add<PlaceTargetWithMouse>("Target");
            target.transform.position = new Vector3(0f, 5f, 5f);
            target.gameObject.AddComponent<Rigidbody>();
            target.gameObject.AddComponent<BoxCollider>();
            Checkpoint checkpoint = Make.Add<Checkpoint>("Checkpoint");
            checkpoint.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            checkpoint.transform.position = new Vector3(0f, 2f, 5f);

            // SetTarget's receiver: a free-look rig (AbstractTargetFollower) with its pivot and camera.
            FreeLookCam rig = Make.Add<FreeLookCam>("TargetRig");
            rig.m_AutoTargetPlayer = false;
            Make.Add<Camera>("RigCamera", Make.Go("Pivot", rig.transform).transform);
            target.setTargetOn = rig.gameObject;

            FollowTargetCamera follow = Make.Add<FollowTargetCamera>("FollowCamera");
            follow.gameObject.AddComponent<Camera>();
            follow.transform.position = new Vector3(0f, 2f, -5f);
            follow.Target = target.transform;
            LookAtTargetController look = Make.Add<LookAtTargetController>("LookAtCamera");
            look.gameObject.AddComponent<Camera>();
            look.transform.position = new Vector3(6f, 2f, 0f);
            look.Target = target.transform;

            CameraSwitch cameraSwitch = Make.Add<CameraSwitch>("CameraSwitch");
            cameraSwitch.objects = Make.Many<Camera>("View", cameraSwitch.transform, 3).Select(c => c.gameObject).ToArray();
            cameraSwitch.objects[1].SetActive(false);
            cameraSwitch.objects[2].SetActive(false);
            cameraSwitch.text = Make.Text("CameraName", cameraSwitch.transform);

            Make.Add<MenuSceneLoader>("MenuSceneLoader").menuUI = Host.Prefab("MenuUI") ?? Host.RegisterPrefab("MenuUI", MenuUI);
            Make.Add<ActRotatorExample>("Rotator").speed = 45f;

            // The grab tool looks along +z at an Item-layer crate 5 units ahead.
            WeaponFunction grab = Make.Wire(Make.Add<WeaponFunction>("GrabTool"), "m_Camera");
            grab.m_Camera = Make.Add<Camera>("GrabCamera", grab.transform);
            grab.transform.position = new Vector3(0f, 0.5f, -19f);
            GameObject crate = Make.Go("Crate");
            crate.layer = LayerMask.NameToLayer("Item");
            crate.AddComponent<Rigidbody>();
            crate.AddComponent<BoxCollider>();
            crate.transform.position = new Vector3(0f, 0.5f, -14f);

            if (s_Shown) return;
            s_Shown = true;
            Commands.ShowSections.Add(Show);
        }

        // The menu UI prefab of the sample scenes: the scene loader with its pause menu, and the reset button.
        static GameObject MenuUI()
        {
            GameObject menu = Make.Add<SceneAndURLLoader>("MenuUI").gameObject;
            Make.Add<PauseMenu>("PauseMenu", menu.transform);
            Make.Add<LevelReset>("LevelReset", menu.transform);
            return menu;
        }

        static string Show()
        {
            if (Host.ActiveScene != "Components") return null;
            GameObject target = GameObject.Find("Target"), crate = GameObject.Find("Crate"), rotator = GameObject.Find("Rotator");
            FreeLookCam rig = Object.FindObjectOfType<FreeLookCam>();
            WeaponFunction grab = Object.FindObjectOfType<WeaponFunction>();
            if (target == null || crate == null || rotator == null || rig == null || grab == null) return null;
            var held = typeof(WeaponFunction).GetField("m_objecGet", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(grab) as GameObject;
            return "  menu UI copies " + Host.Live<SceneAndURLLoader>().Count() + "\n  target at " + target.transform.position + ", rig target " + (rig.Target != null ? rig.Target.name : "none")
                + "\n  rotator angle " + rotator.transform.eulerAngles.y.ToString("0.0", CultureInfo.InvariantCulture)
                + "\n  crate at " + crate.transform.position + " velocity " + crate.GetComponent<Rigidbody>().velocity
                + "\n  grab tool holds " + (held != null ? held.name : "nothing") + " at distance " + grab.m_distObject.ToString("0.00", CultureInfo.InvariantCulture)
                + ", force slider " + grab.m_ForgeSlider.value.ToString("0.0", CultureInfo.InvariantCulture);
        }
    }
}
