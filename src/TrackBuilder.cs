/*
 * Abstract base for level generators. Awake adds the obstacle components to this GameObject,
 * creates the TrackGenerated root and the player, sets the player up from LevelProperties, and
 * instantiates the scene helpers. Start advances a pivot, a Z position and a height, from Z -5 by
 * calling the overridable GenerateNext until the pivot reaches endOfTrackZ. It then adds trailing
 * ground and sets the fall-death height from the lowest pivot. The obstacle components call
 * Generate, which instantiates at the pivot, stretches along Z, moves the pivot and records the
 * exit lanes that FillGroundForNextObstacleGap reads for the next obstacle.
 */
using UnityEngine;

public abstract class TrackBuilder : MonoBehaviour
{

    public int difficulty;

    private GameObject trackGenerated;

    protected GameObject player;

    /// <summary>
    /// Forward speed divided by horizontal speed; with speeds 10 and 5 it is 2, so each Z slot
    /// becomes 2 world units.
    /// </summary>
    private float scaleZFactor;

    private float pivotZ; //it is reset at the begining of each track
    private float pivotY;
    /// <summary>
    /// Lowest height the pivot has reached; it starts at 0, so rising pieces never change it.
    /// </summary>
    private float minPivotY;

    /// <summary>
    /// Exit lanes, numbered 0 to 4, of the last piece that recorded them; the centre lane at first.
    /// </summary>
    private int[] lastGap = { 2 };

    public virtual void Awake()
    {
        // AddComponent runs each component's Awake at once, and their GetComponent<TrackBuilder>()
        // finds this builder because it is already attached.
        gameObject.AddComponent<GroundSimple>();
        gameObject.AddComponent<Portal>();
        gameObject.AddComponent<Ramp>();
        gameObject.AddComponent<Diamond>();
        gameObject.AddComponent<WallSimple>();
        gameObject.AddComponent<RampDown>();
        gameObject.AddComponent<WallArrows>();
        gameObject.AddComponent<Slash>();
        gameObject.AddComponent<ZigZag>();
        gameObject.AddComponent<Pyramid>();
        gameObject.AddComponent<Triangle>();

        trackGenerated = new GameObject("TrackGenerated");
        trackGenerated.tag = "TrackGenerated";

        scaleZFactor = LevelProperties.playerForwardSpeed / LevelProperties.playerHorizontalSpeed;

        player = (GameObject)Instantiate(Resources.Load("Player"));
        player.transform.position = new Vector3(0.1f, 0.13f, 0f);
        PlayerCharacterController characterController = player.GetComponent<PlayerCharacterController>();
        characterController.forwardSpeed = LevelProperties.playerForwardSpeed;
        characterController.horizontalSpeed = LevelProperties.playerHorizontalSpeed;
        characterController.gravity = LevelProperties.gravity;
        characterController.tilt = (LevelProperties.playerHorizontalSpeed / LevelProperties.playerForwardSpeed) * 0.05f;
        characterController.SetSpeedIncreaseRate(LevelProperties.playerSpeedIncreaseRate);

        GameObject worldBoundariesSphere = Instantiate(Resources.Load("WorldBoundariesSphere")) as GameObject;
        worldBoundariesSphere.transform.localScale *= LevelProperties.viewDistance;

        Instantiate(Resources.Load("CameraCenter"));
        Instantiate(Resources.Load("ActivateOnlyCloseObjects"));
        Instantiate(Resources.Load("Lights"));
        Instantiate(Resources.Load("PlayerBoundaries"));
        Instantiate(Resources.Load("SceneLoader"));
        Instantiate(Resources.Load("GameController"));

        // Falls back to world 1 colours when no prefab exists for the current world number.
        Object colorChange = Resources.Load("Colors/ColorChangeWorld" + GlobalProperties.currentWorldNumber);
        if (colorChange != null)
        {
            Instantiate(colorChange);
        }
        else
        {
            Instantiate(Resources.Load("Colors/ColorChangeWorld1"));
        }

        DisplayLevelName();
    }


    public virtual void Start()
    {
        // Only Z is reset here; the height and its minimum keep their values.
        pivotZ = -5;

        PreTrackGeneration();
        
        // Each GenerateNext has to advance pivotZ for this loop to end, and the last piece may go
        // past endOfTrackZ.
        while (pivotZ < LevelProperties.endOfTrackZ)
        {
            GenerateNext();
        }
        PostTrackGeneration();
        // Runs after the trailing ground, so that ground can never lower the death height.
        CalculateDropDeathHeight();
    }

    protected virtual void GenerateNext()
    {
        GetComponent<WallSimple>().Generate();
    }

    protected virtual void PreTrackGeneration()
    {
        // With trackStartLengthEmpty 10, this loop lays five pieces, the arrows take no slot, and
        // the next loop runs i from 6 to 9 for four more, nine in total.
        for (int i = 0; i < LevelProperties.trackStartLengthEmpty / 2f; i++)
        {
            GetComponent<GroundSimple>().Generate();
        }

        WallArrows wallArrows = GetComponent<WallArrows>();
        if (wallArrows != null)
        {
            wallArrows.Generate();
        }
        for (int i = (int)(LevelProperties.trackStartLengthEmpty / 2f + 1); i < LevelProperties.trackStartLengthEmpty; i++)
        {
            GetComponent<GroundSimple>().Generate();
        }
    }

    protected virtual void PostTrackGeneration()
    {
        // The end marker records the real pivot before the trailing ground, which is four times
        // the start length.
        SetEndOfTrack();

        for (int i = 0; i < LevelProperties.trackStartLengthEmpty * 4; i++)
        {
            GetComponent<GroundSimple>().Generate();
        }
    }

    public void FillGroundForNextObstacleGap(int[] entranceGap)
    {
        // Each lane of sideways distance gets two ground slots: last gap {2} with entrance {0}
        // gives 2, so four pieces are laid, plus difficultyDecrease more.
        int missingDistance = CalculateBiggestGapDistanceOverX(entranceGap);

        for (int i = 0; i < missingDistance * 2; i++)
        {
            GetComponent<GroundSimple>().Generate();
        }

        // Decrease generation until next obstacle
        // This will try to avoid consecutive obstacles
        for (int i = 0; i < LevelProperties.difficultyDecrease; i++)
        {
            GetComponent<GroundSimple>().Generate();
        }
    }

    public void MovePivot(float zSlotsUsed, float ySlotsUsed)
    {
        // Z slots become world Z through scaleZFactor, while Y slots are used as world units
        // directly.
        pivotZ += zSlotsUsed * scaleZFactor;
        pivotY += ySlotsUsed;

        if (pivotY < minPivotY) { 
            minPivotY = pivotY;
        }
    }

    public void GenerateGroundSimple(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            GetComponent<GroundSimple>().Generate();
        }
    }

    public GameObject Generate(GameObject obj, float zSlotsUsed, float ySlotsUsed)
    {
        // Keeps the current exit lanes, which is how plain ground passes the previous exit on.
        return Generate(obj, zSlotsUsed, ySlotsUsed, lastGap);
    }

    public GameObject Generate(GameObject obj, float zSlotsUsed, float ySlotsUsed, int[] lastGap)
    {
        // The object is placed before the pivot moves, so it sits at the start of the slots it
        // uses.
        GameObject created = GenerateWithoutMovingPivot(obj);
        MovePivot(zSlotsUsed, ySlotsUsed);
        this.lastGap = lastGap;
        return created;
    }

    public GameObject GenerateWithoutMovingPivot(GameObject obj)
    {
        GameObject created = (GameObject)Instantiate(obj, new Vector3(0, pivotY, pivotZ), Quaternion.identity);
        ScaleToPlayerSpeed(created);
        AddToTrackGenerated(created);
        return created;
    }

	public GameObject GenerateEmptyObjectAtPivot(string name)
	{
		// Not scaled or parented under TrackGenerated, and the pivot does not move.
		GameObject emptyObject = new GameObject(name);
		emptyObject.transform.position = new Vector3(0f, pivotY, pivotZ);
		return emptyObject;
	}

    public float GetPivotZ()
    {
        return pivotZ;
    }

    public float GetPivotY()
    {
        return pivotY;
    }

    public float GetMinPivotY()
    {
        return minPivotY;
    }

    public float GetScaleZFactor()
    {
        return scaleZFactor;
    }

    public void SetLastGap(int[] lastGap)
    {
        this.lastGap = lastGap;
    }

    /// <summary>
    /// For each lane in lastGap, finds the nearest entrance lane and returns the largest of those
    /// distances. Example: lastGap {0, 4} with entrance {2} gives 2. With the lateral teleport, {0}
    /// to {4} gives 5 - 4 = 1. An empty lastGap returns 0.
    /// </summary>
    public int CalculateBiggestGapDistanceOverX(int[] entranceGap)
    {
        int biggestGap = 0;
        for (int gap = 0; gap < lastGap.Length; gap++)
        {
            int smallestDistance = 4; // 5 lanes, so difference between first and last is 4
            for (int i = 0; i < entranceGap.Length; i++)
            {
                int distance = Mathf.Abs(lastGap[gap] - entranceGap[i]);

                if (LevelProperties.difficultyIncludeLateralTeleport)
                {
                    // special case: 1 and 5 are actually the same point because of the teleport
					smallestDistance = Mathf.Min(new int[] { smallestDistance, distance, 5 - distance });
                }
                else
                {
                    smallestDistance = Mathf.Min(smallestDistance, distance);
                }
            }

            biggestGap = Mathf.Max(biggestGap, smallestDistance);
        }

        return biggestGap;
    }

    protected void SetEndOfTrack()
    {
        LevelProperties.endOfTrackZ = GetPivotZ();
    }

    private void AddToTrackGenerated(GameObject created)
    {
        created.transform.parent = trackGenerated.transform;
    }
    private void ScaleToPlayerSpeed(GameObject created)
    {
        KeepParticlesInTheOriginalScale(created);
        // Only Z is stretched; x and y keep the prefab's scale.
        created.transform.localScale = new Vector3(created.transform.localScale.x, created.transform.localScale.y, created.transform.localScale.z * scaleZFactor);
    }

    private void KeepParticlesInTheOriginalScale(GameObject created)
    {
        // Instantiated copies are named like "Portal(Clone)", so the prefix match catches them.
        // The source's local Y scale is divided by the factor before the parent's Z stretch is
        // applied.
        if (created.name.StartsWith("Portal"))
        {
            Transform portalSource = Utils.GetChildWithName(created.transform, "PortalSource");

            portalSource.localScale = new Vector3(portalSource.localScale.x, portalSource.localScale.y / scaleZFactor, portalSource.localScale.z);
        }
    }

    private void CalculateDropDeathHeight()
    {
        GameObject playerFront = GameObject.FindWithTag("PlayerFront");
        // Falling more than five units below the lowest pivot counts as death.
        playerFront.GetComponent<PlayerCollisionTrigger>().SetDeathMinY(minPivotY - 5);
    }

    private void DisplayLevelName()
    {
        // Only scenes whose names start with "world" show the level name, and worlds 6 and above
        // use the red style.
        if (GlobalProperties.currentSceneName.StartsWith("world"))
        {
            if (GlobalProperties.currentWorldNumber >= 6)
            {
                MessageCanvas.DisplayRedMessage(GlobalProperties.currentWorldName + " " + GlobalProperties.currentLevelNumber, 1.6f);
            }
            else
            {
                MessageCanvas.DisplayMessage(GlobalProperties.currentWorldName + " " + GlobalProperties.currentLevelNumber, 1.6f);
            }
        }
    }
}
