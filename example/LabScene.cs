/*
 * Builds a fixed object hierarchy in code, filling the public fields of the scripts it attaches
 * with prefabs, textures, materials and other objects of the same scene. The constructor first
 * sets host state on Player (resolution, layer names, webcams, data path), then creates the
 * inactive prefabs and the head rig. With stereo it stops after two render textures and an output
 * mesh. Otherwise it goes on to the waypoints, the logic object, the lab, the inactive detail
 * tree, the environment and six filter cameras. Small static helpers make a child at a local
 * position with a tag, give an object a renderer with a new named material, or add the sphere
 * collider that gaze targets need.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// Builds, in code, the scene that the scripts of src/ expect by name, as Unity would load it: the
/// Cardboard head rig with its prefabs, the logic object, the lab with its waypoints and explorable
/// objects, a detail-mode tree, the spotlights, and the cameras with the filters.
/// </summary>
public class LabScene
{
    public GameObject cardboardMain;
    public GameObject head;
    /// <summary>
    /// Stays null in Stereo mode, because the constructor returns before the logic object is made;
    /// Program.Status and the farclip, geometry and snap lines check for that.
    /// </summary>
    public GameObject logic;

    /// <summary>Host settings, then the scene. Stereo builds the head rig alone.</summary>
    public LabScene(bool stereo)
    {
        // Comes first because every GameObject constructed below adds itself to Player.objects.
        Player.Reset();
        Screen.SetResolution(1920, 1080, true);
        Player.layerNames[0] = "Default";
        // Layer 25 is the number that ChangeLayers gives the goggles further down.
        Player.layerNames[25] = "Shades";
        Player.layerNames[29] = "IGDstereo";
        Player.webcams = new[] { "Front Camera", "Back Camera" };
        Player.dataPath = FindDataPath();

        GameObject prefabs = new GameObject("Prefabs");
        // With Prefabs inactive, none of its children is activeInHierarchy, so Camera.main and
        // GameObject.Find skip the MainCamera-tagged prefab; Program.Find still reaches it through
        // Player.scene.
        prefabs.SetActive(false);
        GameObject mainCamPrefab = Make("PrefabMainCam", prefabs, Vector3.zero, "MainCamera");
        mainCamPrefab.AddComponent<Camera>();
        GameObject stereoCamPrefab = Make("PrefabStereoCam", prefabs, Vector3.zero);
        stereoCamPrefab.AddComponent<Camera>();
        GameObject monoCamPrefab = Make("PrefabMonoCamPass1", prefabs, Vector3.zero);
        monoCamPrefab.AddComponent<Camera>();

        cardboardMain = new GameObject("CardboardMain");
        head = Make("Head", cardboardMain, new Vector3(0, 1.6f, 0));
        // At construction this is the only active camera tagged MainCamera, so Camera.main returns
        // it.
        Make("Main Camera", head, Vector3.zero, "MainCamera").AddComponent<Camera>();
        CYBERO_StereoRig rig = head.AddComponent<CYBERO_StereoRig>();
        rig.MainCamPrefab = mainCamPrefab;
        rig.StereoCamPrefab = stereoCamPrefab;
        rig.MonoCamPrefab_pass1 = monoCamPrefab;
        rig.InterpupillaryDistance = 0.064f;
        if (stereo)
        {
            rig.selectedStereoMode = StereoMode.Stereo;
            rig.leftRT = new RenderTexture(1024, 2048, 16) { name = "leftRT" };
            rig.rightRT = new RenderTexture(1024, 2048, 16) { name = "rightRT" };
            // The return skips everything below, so the Stereo scene has no logic object,
            // waypoints, lab or filter cameras.
            Mesh(new GameObject("Stereo Render"), "stereo output");
            return;
        }
        // Added only on the non-stereo path; in Stereo mode the main camera prefab carries just
        // its Camera.
        mainCamPrefab.AddComponent<CYBERO_CamFinalLayering>();
        Make("Blob Shadow", head, Vector3.zero).AddComponent<SynchronizeWithCam>();

        GameObject lab = new GameObject("Obviro VirtualLab Setup");
        GameObject env = new GameObject("ENV");
        GameObject waypoints = new GameObject("Waypoints");
        GameObject start = Waypoint("Waypoint Start", waypoints, new Vector3(0, 0, 0));
        Make("Arrow CW", start, new Vector3(0.5f, 0, 0)).AddComponent<WaypointRotate_clockwise>();
        Make("Arrow CCW", start, new Vector3(-0.5f, 0, 0)).AddComponent<WaypointRotate_counterclockwise>();
        GameObject window = Waypoint("Waypoint Window", waypoints, new Vector3(0, 0, 5));
        Make("Arrow CW slow", window, new Vector3(0.5f, 0, 0)).AddComponent<WaypointRotate_clockwise_slow>();
        Make("Arrow CCW slow", window, new Vector3(-0.5f, 0, 0)).AddComponent<WaypointRotate_counterclockwise_slow>();
        // Child 0 is "waypointCameraPosition", because Waypoint makes it before the ring, and the
        // arrows are attached after Waypoint returns.
        window.AddComponent<ExitPointReferencer>().thisExitPoint = window.transform.GetChild(0).gameObject;

        logic = new GameObject("CYBERO_logic");
        GUI_startupPopup popup = logic.AddComponent<GUI_startupPopup>();
        popup.dummyTexture = Blank("popup");
        popup.textureWidth = 1024;
        popup.textureHeight = 512;
        popup.GUI_popupStyle = new GUIStyle();
        popup.GUI_infobuttonStyle = new GUIStyle();
        logic.AddComponent<CYBERO_CardboardRenderingRes>().selectedAspectRatio = RT_AspectRatio.Double;
        State_RenderingPattern rendering = logic.AddComponent<State_RenderingPattern>();
        // Indices 0 to 4 require both shades arrays to hold at least five slots once AddComponent
        // returns; a shorter array throws here.
        for (int i = 0; i < 5; i++)
        {
            rendering.fxShadesTextures_left[i] = Blank("shades left " + i);
            rendering.fxShadesTextures_right[i] = Blank("shades right " + i);
        }
        rendering.splashscreenTexture = Blank("splash");
        rendering.fadeTexture = Blank("fade");
        rendering.fadeIndependentTexture = Blank("fade independent");
        rendering.mat_layering_pass1 = new Material("layering pass1");
        rendering.mat_layering_pass3 = new Material("layering pass3");
        // Color.black has alpha 1, and Program.Status prints the alpha of one of these two
        // materials as fade.
        rendering.mat_fade = new Material("fade") { color = Color.black };
        rendering.fadeIndependentMat = new Material("fade independent") { color = Color.black };
        rendering.cursorMaterial = new Material("cursor");
        IVirtualLabStatePattern navigation = logic.AddComponent<IVirtualLabStatePattern>();
        navigation.waypoint_currentlyActive = start;

        // The tag is what tells these lab objects apart; the wall, shelf and hologram each get
        // another tag.
        GameObject table = Make("Lab Table", lab, new Vector3(2.5f, 0.5f, 3), "CYBERO_aogeometry_true");
        Mesh(table, "wood");
        // The lamp is the table's first child, which the Lamp Glow picks with GetChild(0).
        Mesh(Make("Table Lamp", table, new Vector3(0.4f, 0.5f, 0)), "brass");
        Mesh(Make("Lab Wall", lab, new Vector3(0, 1.5f, 8), "CYBERO_aogeometry_false"), "plaster");
        Mesh(Make("Lab Shelf", lab, new Vector3(-3, 1, 7), "IGDaogeometry"), "oak");
        Mesh(Make("Hologram", lab, new Vector3(-1, 1, 7), "Augmented3dModels_root"), "hologram");

        GameObject detail = new GameObject("Microscope Detail");
        // At x = 40 the tree sits away from the lab, whose objects lie within a few units of the
        // origin.
        detail.transform.position = new Vector3(40, 0, 0);
        Mesh(Make("Ring Animation", detail, new Vector3(0, 1.6f, 0)), "ring").gameObject.AddComponent<Detailmode_AnimationRing>();
        Make("Detail Center", detail, new Vector3(0, 0, -3));
        Mesh(Make("Hull", detail, new Vector3(0, 1.4f, 0)), "hull").gameObject.AddComponent<DetailMode_Object_Rotate>();
        GameObject exit = Target(Make("Exit Marker", detail, new Vector3(-1.2f, 1, 0), "CYBERO_VL_detailExit"), 0.3f);
        exit.AddComponent<Detailmode_Exitbutton_Rotation>();
        GameObject graphic = Target(Make("Info Graphic", detail, new Vector3(1.2f, 1.8f, 0), "CYBERO_DM_hoverGraphic"), 0.3f);
        Make("Info Graphic Target", detail, new Vector3(1.2f, 1.8f, 0.6f));
        graphic.AddComponent<DetailMode_Graphic_Hover>().hoverTargetObj = CYBERO_StereoRig.getChildGameObject(detail, "Info Graphic Target");
        // Deactivated only after all its children exist; from then on GameObject.Find no longer
        // sees them, so the microscope holds the root directly through Detailmode_Referencer.
        detail.SetActive(false);

        // With the lab root at the origin, the microscope is at world (2.5, 1.2, 3), and the move
        // target below it ends up at (2.5, 0, 1.8).
        GameObject microscope = Target(Make("Microscope", lab, new Vector3(2.5f, 1.2f, 3), "CYBERO_VL_explorableObject"), 0.4f);
        Make("VL_CameraMoveTarget", microscope, new Vector3(0, -1.2f, -1.2f));
        microscope.AddComponent<Detailmode_Referencer>().thisDetailmode_root = detail;
        microscope.AddComponent<TargetReferencer>().targetReference_parent = microscope;
        GameObject goggles = Target(Make("Shade Goggles", lab, new Vector3(-2.5f, 1.4f, 3), "CYBERO_VL_explorableObject"), 0.3f);
        Mesh(Make("Goggle Strap", goggles, new Vector3(0, 0.1f, 0)), "strap");
        CYBERO_StereoRig.ChangeLayers(goggles, 25);
        goggles.AddComponent<EffectsObject_Referencer>().renderingPatternObject = logic;

        Make("Spotlight(Kalt)", env, new Vector3(-2, 3, 4)).AddComponent<Light>();
        Make("Spotlight(Warm)", env, new Vector3(2, 3, 4)).AddComponent<Light>();
        GameObject probe = Make("Reflection Probe", env, Vector3.zero);
        probe.AddComponent<ReflectionProbe>();
        probe.AddComponent<RealtimeReflection>();
        Mesh(Make("Info Sign", env, new Vector3(-1, 2.5f, 6)), "sign").gameObject.AddComponent<FaceCamera>();
        Mesh(Make("Welcome Marker", env, new Vector3(0, 0.01f, 1)), "marker").gameObject.AddComponent<OnPlayDisable>();
        Make("Lamp Glow", env, Vector3.zero).AddComponent<OnPlayCenter>().centerOn = table.transform.GetChild(0).gameObject;
        Make("Editor Helper", env, Vector3.zero).AddComponent<OnStart_Deactivate>();

        GameObject cameras = new GameObject("Filter Cameras");
        // Each filter camera gets a depth from 1 to 6, above the default 0 of the head's Main
        // Camera.
        FilterCamera(cameras, "AO Cam DontRenderLayer", 1).AddComponent<CYBERO_CamDontRenderLayer>().renderMat = new Material("ao white");
        FilterCamera(cameras, "AO Cam RenderOnlySelected", 2).AddComponent<CYBERO_CamRenderOnlySelected>().replacementMat = new Material("ao replacement");
        FilterCamera(cameras, "AO Cam NoShadows", 3).AddComponent<CYBERO_CamRenderNoShadows>();
        DoNotRenderForegroundColor foreground = FilterCamera(cameras, "AR Cam Foreground", 4).AddComponent<DoNotRenderForegroundColor>();
        foreground.shadowCasterMat = new Material("shadow caster");
        BlendRendertexture blend = FilterCamera(cameras, "Blend Cam", 5).AddComponent<BlendRendertexture>();
        // A width of 960 is half the 1920 passed to Screen.SetResolution.
        blend.blendedTexture = new RenderTexture(960, 1080, 0) { name = "blend overlay" };
        blend.blendMaterial = new Material("blend");
        FilterCamera(cameras, "Screenshot Cam", 6).AddComponent<ScreenshotOfCam>();
    }

    /// <summary>The folder that plays Unity's Assets folder: src/ of this checkout.</summary>
    static string FindDataPath()
    {
        // Walks up from the build folder to the file system root and returns the first src that
        // contains a Resources folder. The fallback is the current directory's src, whether or not
        // that folder exists.
        for (DirectoryInfo dir = new DirectoryInfo(System.AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            if (Directory.Exists(Path.Combine(dir.FullName, "src", "Resources"))) return Path.Combine(dir.FullName, "src");
        }
        return Path.Combine(Directory.GetCurrentDirectory(), "src");
    }

    /// <summary>
    /// The parent must not be null. The position is set after the parent, because the parent setter
    /// keeps the world pose; set in the other order, the value would be taken as a world position.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 localPosition, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent.transform;
        g.transform.localPosition = localPosition;
        return g;
    }

    /// <summary>
    /// Each call makes a new Material, so no two renderers share one. The renderer is returned so
    /// that callers can reach its gameObject.
    /// </summary>
    static MeshRenderer Mesh(GameObject g, string material)
    {
        MeshRenderer r = g.AddComponent<MeshRenderer>();
        r.sharedMaterial = new Material(material);
        return r;
    }

    /// <summary>What the gaze must hit: a mesh and a sphere collider.</summary>
    static GameObject Target(GameObject g, float radius)
    {
        // The material is named after the object in lower case, so "Exit Marker" gets "exit
        // marker".
        Mesh(g, g.name.ToLowerInvariant());
        g.AddComponent<SphereCollider>().radius = radius;
        return g;
    }

    static GameObject Waypoint(string name, GameObject parent, Vector3 position)
    {
        // Child order matters: waypointCameraPosition becomes child 0 and the ring child 1, ahead
        // of any arrows that callers add.
        GameObject waypoint = Target(Make(name, parent, position, "CYBERO_VL_waypoint"), 0.4f);
        Make("waypointCameraPosition", waypoint, Vector3.zero);
        Mesh(Make(name + " Ring", waypoint, Vector3.zero), "ring glow").gameObject.AddComponent<waypointRotate>();
        return waypoint;
    }

    static GameObject FilterCamera(GameObject parent, string name, float depth)
    {
        // The 1.6 height matches the head's, but the cameras hang from their own root, so they do
        // not follow the head.
        GameObject g = Make(name, parent, new Vector3(0, 1.6f, 0));
        g.AddComponent<Camera>().depth = depth;
        return g;
    }

    static Texture2D Blank(string name) => new Texture2D(4, 4) { name = name };
}
