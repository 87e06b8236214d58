// The game's Resources folder: builds every prefab and asset the scripts load with Resources.Load.
// Art is a blank placeholder (no meshes, no renderers, empty colour lists); only what the scripts
// look up, bind or collide with is built. Track pieces are laid out in slot units along +z from
// local z 0 (TrackBuilder stretches z by its scale factor), lane k (0..4) is centred at
// x = (k - 2) * 2 on a track x in [-5, 5], and ground tops are at local y 0.
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    private const int RampSteps = 20;

    public static void RegisterAll()
    {
        RegisterAudio();
        RegisterPlayer();
        RegisterSceneObjects();
        RegisterCanvases();
        RegisterTrackPieces();
    }

    private static void RegisterAudio()
    {
        foreach (string clip in new string[] { "menu-click", "explosion-player", "success", "teleporting", "music1", "music2", "music3" })
        {
            Host.RegisterResource("Audio/" + clip, new AudioClip { name = clip });
        }
        foreach (string icon in new string[] { "music-icon", "music-mute-icon", "sound-icon", "sound-mute-icon" })
        {
            Host.RegisterResource("Audio/" + icon, new Texture { name = icon });
        }
    }

    private static void RegisterPlayer()
    {
        Host.RegisterPrefab("Player", () =>
        {
            // The root's position is the player's foot.
            GameObject root = Tagged("Player", "Player");
            CharacterController cc = root.AddComponent<CharacterController>();
            cc.stepOffset = 0.5f;
            PlayerCharacterController controller = root.AddComponent<PlayerCharacterController>();
            controller.playerBodyContainer = Child(root, "Body", Vector3.zero).transform;

            // The side collider comes before PlayerFront, so a boundary crossing teleports the
            // player before PlayerFront (which dies on any non-portal trigger) is checked.
            GameObject side = Child(root, "PlayerSide", Vector3.zero);
            AddBox(side, new Vector3(0, 0.5f, 0), new Vector3(0.2f, 0.4f, 0.2f), true);
            PlayerCollisionTeleport teleport = side.AddComponent<PlayerCollisionTeleport>();

            GameObject front = Child(root, "PlayerFront", Vector3.zero);
            front.tag = "PlayerFront";
            AddBox(front, new Vector3(0, 0.5f, 0), new Vector3(0.16f, 0.4f, 0.2f), true);
            PlayerCollisionTrigger trigger = front.AddComponent<PlayerCollisionTrigger>();
            trigger.playerCharacterController = cc;

            PlayerLandingEffect landing = Child(root, "Landing", Vector3.zero).AddComponent<PlayerLandingEffect>();
            landing.cc = cc;

            trigger.playerExplosionParticle = Particle(root, "ExplosionParticle");
            trigger.spawnParticle = Particle(root, "SpawnParticle");
            teleport.teleportEffectParticle = Particle(root, "TeleportParticle");
            landing.landingParticle = Particle(root, "LandingParticle");
            return root;
        });
    }

    private static void RegisterSceneObjects()
    {
        Host.RegisterPrefab("WorldBoundariesSphere", () => Follower("WorldBoundariesSphere", "WorldBoundariesSphere", "Player"));

        Host.RegisterPrefab("PlayerBoundaries", () =>
        {
            GameObject root = Follower("PlayerBoundaries", "PlayerBoundaries", "Player");
            Boundary(root, "BoundaryLeft", -1);
            Boundary(root, "BoundaryRight", 1);
            return root;
        });

        Host.RegisterPrefab("CameraCenter", () =>
        {
            GameObject root = Follower("CameraCenter", "CameraCenter", "Player");
            root.AddComponent<CameraRotation>();
            GameObject camera = Child(root, "Main Camera", Vector3.zero);
            camera.tag = "MainCamera";
            camera.AddComponent<LookAt>().targetTag = "CameraCenter";
            camera.AddComponent<FollowOverXYZ>().targetTag = "CameraCenter";
            return root;
        });

        Host.RegisterPrefab("ActivateOnlyCloseObjects", () =>
        {
            GameObject root = new GameObject("ActivateOnlyCloseObjects");
            root.AddComponent<ActivateOnlyCloseObjects>();
            root.AddComponent<GlobalTransparencyCloseObstacles>();
            return root;
        });

        Host.RegisterPrefab("Lights", () => new GameObject("Lights"));

        Host.RegisterPrefab("SceneLoader", () =>
        {
            GameObject root = Tagged("SceneLoader", "SceneLoader");
            root.AddComponent<SceneLoader>();
            return root;
        });

        Host.RegisterPrefab("GameController", () =>
        {
            GameObject root = Tagged("GameController", "GameController");
            root.AddComponent<GameController>();
            return root;
        });

        Host.RegisterPrefab("Colors/ColorChangeWorld1", () =>
        {
            GameObject root = new GameObject("ColorChangeWorld1");
            ColorChange colors = root.AddComponent<ColorChange>();
            colors.currentColorA = new Material { name = "ColorA" };
            colors.currentColorB = new Material { name = "ColorB" };
            colors.currentColorC = new Material { name = "ColorC" };
            colors.currentColorD = new Material { name = "ColorD" };
            colors.colorAs = new Color[0];
            colors.colorBs = new Color[0];
            colors.colorCs = new Color[0];
            colors.colorDs = new Color[0];
            return root;
        });
    }

    private static void RegisterCanvases()
    {
        Host.RegisterPrefab("MessageCanvas", () => Canvas("MessageCanvas", false));
        Host.RegisterPrefab("MessageRedCanvas", () => Canvas("MessageRedCanvas", false));
        Host.RegisterPrefab("MessageCanvasWithBackButton", () => Canvas("MessageCanvasWithBackButton", true));
        Host.RegisterPrefab("MessageRedCanvasWithBackButton", () => Canvas("MessageRedCanvasWithBackButton", true));
    }

    private static void RegisterTrackPieces()
    {
        Host.RegisterPrefab("GroundSimple", () => Floor(new GameObject("GroundSimple"), 0, 1));

        // The pivot drops 2 after it.
        Host.RegisterPrefab("RampDown", () => Floor(new GameObject("RampDown"), 0, 2));

        // One lane wide, rising 2 over its 2 slots; Ramp moves each clone to its lane's x. Built
        // as thin steps, not one 2 high box: CharacterController.velocity counts a step-up, and
        // PlayerCharacterController feeds velocity.y into the next move, so a 2 unit step in one
        // frame would launch the player hundreds of units up. Steps no longer than one frame's
        // advance (0.1 slot at the slowest speed) give the slope's gentle rise and small jump.
        Host.RegisterPrefab("Ramp", () =>
        {
            GameObject root = new GameObject("Ramp");
            for (int i = 1; i <= RampSteps; i++)
            {
                float z = 2f * i / RampSteps;
                AddBounds(Child(root, "Step", Vector3.zero), -1, 1, 0, z, z - 2f / RampSteps, z, false);
            }
            return root;
        });

        // Open lanes 1 and 3.
        Host.RegisterPrefab("Diamond", () =>
        {
            GameObject root = Obstacle("Diamond", 6);
            Block(root, -5, -3, 0, 6);
            Block(root, -1, 1, 0, 6);
            Block(root, 3, 5, 0, 6);
            return root;
        });

        // Entry lane 2, exit lanes 0 and 4; the block is its own child so FollowPlayerOverXAction
        // can move it.
        Host.RegisterPrefab("Pyramid", () =>
        {
            GameObject root = Obstacle("Pyramid", 3);
            Block(root, -3, 3, 1.5f, 3);
            return root;
        });
        Host.RegisterPrefab("Triangle", () =>
        {
            GameObject root = Obstacle("Triangle", 3);
            Block(root, -3, 3, 1.5f, 3);
            return root;
        });

        // For x scale +1 (the script flips it): entry lanes 2-4, exit lanes 0-2.
        Host.RegisterPrefab("Slash", () =>
        {
            GameObject root = Obstacle("Slash", 6);
            Block(root, -5, -1, 0, 1.5f);
            Block(root, 1, 5, 4.5f, 6);
            return root;
        });

        // For x scale +1 (the script flips it): entry and exit lanes 3 and 4.
        Host.RegisterPrefab("ZigZag", () =>
        {
            GameObject root = Obstacle("ZigZag", 12);
            Block(root, -5, 1, 0, 1.5f);
            Block(root, -1, 5, 5.25f, 6.75f);
            Block(root, -5, 1, 10.5f, 12);
            return root;
        });

        // Child 0 covers one lane from the root's x - 5; WallSimple.Generate scales its x by the
        // run length and puts the root at the run's left edge + 5. No ground: a GroundSimple is
        // laid under it.
        Host.RegisterPrefab("WallSimple", () =>
        {
            GameObject root = new GameObject("WallSimple");
            AddBox(Child(root, "Wall", new Vector3(-5, 0, 0)), new Vector3(1, 1, 0.5f), new Vector3(2, 2, 1), true);
            return root;
        });

        // Decoration only: one rising arrow per lane.
        Host.RegisterPrefab("WallArrows", () =>
        {
            GameObject root = new GameObject("WallArrows");
            for (int lane = 0; lane < 5; lane++)
            {
                Child(root, "Arrow", new Vector3((lane - 2) * 2, 0, 0)).AddComponent<RisingAction>();
            }
            return root;
        });

        // Ground, the source in lane 0 (Portal.Generate shifts it), a gap with no floor, then the
        // destination above its platform. TrackBuilder divides PortalSource's y scale by the z
        // stretch, so its box starts at the child's origin. It is 6 high: after a ramp the player
        // leaps about 2.5 above the ground (velocity.y carries over), and a 2 high source let it
        // fly over the portal into the gap.
        Host.RegisterPrefab("Portal", () =>
        {
            GameObject root = new GameObject("Portal");
            Floor(Child(root, "Ground", Vector3.zero), 0, 3);
            AddBox(Child(root, "PortalSource", new Vector3(-4, 0, 2.5f)), new Vector3(0, 3, 0), new Vector3(2, 6, 1), true);
            Child(root, "PortalDestination", new Vector3(-4, 0.13f, 6.5f));
            Floor(Child(root, "PortalDestinationPlatform", Vector3.zero), 6, 9);
            return root;
        });
    }

    private static GameObject Canvas(string name, bool withBackButton)
    {
        GameObject root = new GameObject(name);
        MessageCanvas canvas = root.AddComponent<MessageCanvas>();
        canvas.textObj = Child(root, "Text", Vector3.zero).AddComponent<Text>();
        canvas.buttons = new GameObject[0];
        if (withBackButton)
        {
            GameObject back = Child(root, "back", Vector3.zero);
            // The loader is looked up at click time: the prefab is built before any scene has one,
            // and the delegate is shared by every clone.
            back.AddComponent<Button>().onClick = () =>
            {
                GameObject loader = GameObject.FindWithTag("SceneLoader");
                if (loader != null)
                {
                    loader.GetComponent<SceneLoader>().LoadMenu();
                }
            };
            canvas.buttons = new GameObject[] { back };
        }
        return root;
    }

    private static void Boundary(GameObject parent, string name, int side)
    {
        // side -1 is the left edge, +1 the right; the box lies just outside the track.
        GameObject boundary = Child(parent, name, new Vector3(side * 5, 0, 0));
        boundary.tag = name;
        AddBox(boundary, new Vector3(side * 0.5f, 0, 0), new Vector3(1, 20, 40), true);
    }

    private static GameObject Follower(string name, string tag, string targetTag)
    {
        GameObject go = Tagged(name, tag);
        go.AddComponent<FollowOverXYZ>().targetTag = targetTag;
        return go;
    }

    private static GameObject Particle(GameObject parent, string name)
    {
        GameObject go = Child(parent, name, Vector3.zero);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>A root with a solid "Ground" child flooring all of its slots.</summary>
    private static GameObject Obstacle(string name, float slots)
    {
        GameObject root = new GameObject(name);
        Floor(Child(root, "Ground", Vector3.zero), 0, slots);
        return root;
    }

    /// <summary>A 2 high trigger on its own child; the player dies on touching it.</summary>
    private static void Block(GameObject parent, float xMin, float xMax, float zMin, float zMax)
    {
        AddBounds(Child(parent, "Obstacle", Vector3.zero), xMin, xMax, 0, 2, zMin, zMax, true);
    }

    /// <summary>Solid floor across the track, top at y 0.</summary>
    private static GameObject Floor(GameObject go, float zMin, float zMax)
    {
        return AddBounds(go, -5, 5, -1, 0, zMin, zMax, false);
    }

    private static GameObject AddBounds(GameObject go, float xMin, float xMax, float yMin, float yMax, float zMin, float zMax, bool trigger)
    {
        Vector3 center = new Vector3((xMin + xMax) / 2, (yMin + yMax) / 2, (zMin + zMax) / 2);
        AddBox(go, center, new Vector3(xMax - xMin, yMax - yMin, zMax - zMin), trigger);
        return go;
    }

    private static BoxCollider AddBox(GameObject go, Vector3 center, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    private static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    private static GameObject Tagged(string name, string tag)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        return go;
    }
}
