/*
 * Builds walls across a five-lane track and attaches movement behaviours to them to form obstacle
 * patterns. Every wall goes through Generate(int[]), which can fill ground for the gap lanes,
 * spawns one scaled segment per run of blocked lanes under an empty parent at the pivot, adds
 * simple ground and records the gaps with SetLastGap. Pattern methods then attach StrafeAction,
 * ThrustAgainstPlayerAction or RotateAction and often replace the recorded gap with one derived
 * from the pattern. Awake must run first to cache the TrackBuilder and the prefab.
 */
using UnityEngine;
using System;

public class WallSimple : MonoBehaviour
{
	private GameObject wallSimple;
	private TrackBuilder trackBuilder;
	/// <summary>
	/// Last gap passed to Generate(int), which the random Generate() avoids repeating; starting at
	/// 2 keeps the first random wall off the middle lane.
	/// </summary>
	private int lastWallSimpleSingleGap;

	private void Awake()
	{
		trackBuilder = GetComponent<TrackBuilder>();
		wallSimple = (GameObject)Resources.Load("WallSimple");
		lastWallSimpleSingleGap = 2;
	}

	public void patternStrafe(float distanceFromPlayer, TrackBuilder trackBuilder)
	{
		// Int Range excludes 3, so the gap is lane 1 or 2 and the direction is -1 or 1; their sum
		// stays in 0..3, so no wrap happens.
		patternStrafe(UnityEngine.Random.Range(1,3), Utils.RandomSignal(), distanceFromPlayer, trackBuilder);
	}

	public void patternStrafe(int gap, int lanes, float distanceFromPlayer, TrackBuilder trackBuilder)
	{	
		// A single step of 5 brings sums from -5 to 9 back into 0..4; for example gap 4 and lanes
		// 1 give 5, stored as 0.
		int correspondingGap = gap + lanes;

		if(correspondingGap <0)
		{
			correspondingGap += 5;
		} 
		else if(correspondingGap > 4)
		{
			correspondingGap -= 5;
		}

		// Ground is filled for correspondingGap rather than the wall's own gap, so Generate below
		// skips its fill; this call and SetLastGap use the parameter, while Generate uses the
		// field.
		trackBuilder.FillGroundForNextObstacleGap(new int[]{correspondingGap});
		GameObject strafeWall = Generate(gap, true);
		StrafeAction strafeAction = strafeWall.AddComponent<StrafeAction>();
		strafeAction.SetProperties(lanes, distanceFromPlayer, 0.05f);
		// Replaces the gap that Generate just recorded for the wall's starting lane.
		trackBuilder.SetLastGap(new int[]{correspondingGap});
	}	

	//0 gap until player reaches distanceFromPlayer
	//4 gap thereafter
	//4 gap until distanceFromPlayer+5
	//0 gap thereafter
	//0 gap until distanceFromPlayer+10
	//4 gap thereafter
	public void patternStrafeAlternate3(float distanceFromPlayer, TrackBuilder trackBuilder)
	{
		// The two branches mirror each other: walls alternate between gap 0 and gap 4 with
		// opposite strafe directions, triggered 5 units apart.
		if(Utils.RandomBool())
		{
			//right
			trackBuilder.FillGroundForNextObstacleGap(new int[]{4});
			StrafeAction strafeAction1 = Generate(0, true).AddComponent<StrafeAction>();
			strafeAction1.SetProperties(-1, distanceFromPlayer, 0.05f);
			
			// Later walls pass false, so Generate fills ground for their own gaps; only the first
			// wall relies on the fill above.
			StrafeAction strafeAction2 = Generate(4, false).AddComponent<StrafeAction>();
			strafeAction2.SetProperties(1, distanceFromPlayer+5, 0.05f);
			
			StrafeAction strafeAction3 = Generate(0, false).AddComponent<StrafeAction>();
			strafeAction3.SetProperties(-1, distanceFromPlayer+10, 0.05f);
			trackBuilder.SetLastGap(new int[]{4});
		} else
		{
			//left
			trackBuilder.FillGroundForNextObstacleGap(new int[]{0});
			StrafeAction strafeAction1 = Generate(4, true).AddComponent<StrafeAction>();
			strafeAction1.SetProperties(1, distanceFromPlayer, 0.05f);
			
			StrafeAction strafeAction2 = Generate(0, false).AddComponent<StrafeAction>();
			strafeAction2.SetProperties(-1, distanceFromPlayer+5, 0.05f);
			
			StrafeAction strafeAction3 = Generate(4, false).AddComponent<StrafeAction>();
			strafeAction3.SetProperties(1, distanceFromPlayer+10, 0.05f);
			trackBuilder.SetLastGap(new int[]{0});
		}
	}

	//4 gap until player reaches distanceFromPlayer + 5
	//0 gap thereafter
	public void patternStrafeAlternate2(float distanceFromPlayer, TrackBuilder trackBuilder)
	{
		//added a little distance here
		distanceFromPlayer += 2;
		
		// Two-wall form of the pattern above, with both triggers moved 2 units later by the line
		// above.
		if(Utils.RandomBool())
		{
			//right
			trackBuilder.FillGroundForNextObstacleGap(new int[]{4});
			StrafeAction strafeAction1 = Generate(0, true).AddComponent<StrafeAction>();
			strafeAction1.SetProperties(-1, distanceFromPlayer, 0.05f);
			
			StrafeAction strafeAction2 = Generate(4, false).AddComponent<StrafeAction>();
			strafeAction2.SetProperties(1, distanceFromPlayer+5, 0.05f);
			trackBuilder.SetLastGap(new int[]{0});
		} else
		{
			//left
			trackBuilder.FillGroundForNextObstacleGap(new int[]{0});
			StrafeAction strafeAction1 = Generate(4, true).AddComponent<StrafeAction>();
			strafeAction1.SetProperties(1, distanceFromPlayer, 0.05f);
			
			StrafeAction strafeAction2 = Generate(0, false).AddComponent<StrafeAction>();
			strafeAction2.SetProperties(-1, distanceFromPlayer+5, 0.05f);
			trackBuilder.SetLastGap(new int[]{4});
		}
	}

	public void patternThrustThenOneStill(int wallThrustCount, int thrustGap, int endGap, float distanceFromPlayer, float distanceFromTarget, float thrustSpeed, TrackBuilder trackBuilder)
	{
		// A count of zero builds only the still wall; every wall here runs Generate's own ground
		// fill.
		for(int i = 0; i < wallThrustCount; i++)
		{
			GameObject thrustWall = Generate(thrustGap, false);
			ThrustAgainstPlayerAction thrustAction = thrustWall.AddComponent<ThrustAgainstPlayerAction>();
			thrustAction.SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
		}

		//simple wall of 1 gap at the end
		Generate(endGap, false);
	}

	public void patternFullWallStrafe(float distanceFromPlayer, int lanes, TrackBuilder trackBuilder)
	{
		// Turns a strafe amount into a gap lane: lanes 2 gives gap 1, lanes -1 gives 5 - 1 = 4.
		int correspondingGap = lanes > 0 ? lanes - 1 : 5 + lanes;
		trackBuilder.FillGroundForNextObstacleGap(new int[]{correspondingGap});
		
		// An empty gap list makes Generate build one segment covering all five lanes, at x 0 and
		// scaled by 5.
		GameObject strafeWall = Generate(new int[]{}, true);
		StrafeAction strafeAction = strafeWall.AddComponent<StrafeAction>();
		strafeAction.SetProperties(lanes, distanceFromPlayer, 0.05f);
		trackBuilder.SetLastGap(new int[]{correspondingGap});
	}

	public void patternThrust(float distanceFromPlayer, float distanceFromTarget, float thrustSpeed)
	{
		patternThrust(UnityEngine.Random.Range(1, 3), distanceFromPlayer, distanceFromTarget, thrustSpeed);
	}

	public void patternThrust(int gap, float distanceFromPlayer, float distanceFromTarget, float thrustSpeed)
	{
		GameObject thrustWall = Generate(gap, false);
		ThrustAgainstPlayerAction thrustAction = thrustWall.AddComponent<ThrustAgainstPlayerAction>();
		thrustAction.SetProperties(distanceFromPlayer, distanceFromTarget, thrustSpeed);
	}

	public void patternThrustAndStrafe(int lanes, float distanceFromPlayer, float distanceFromTarget, float thrustSpeed, TrackBuilder trackBuilder)
	{
		patternThrustAndStrafe(UnityEngine.Random.Range(1, 3), lanes, distanceFromPlayer, distanceFromTarget, thrustSpeed, trackBuilder);
	}

	public void patternThrustAndStrafe(int gap, int lanes, float distanceFromPlayer, float distanceFromTarget, float thrustSpeed, TrackBuilder trackBuilder)
	{
		// Subtracts lanes so that correspondingGap + lanes wraps back to gap; for example gap 1
		// and lanes 2 give -1, then 4, and 4 + 2 = 6 wraps to 1.
		int correspondingGap = gap - lanes;
		if(correspondingGap < 0)
		{
			correspondingGap += 5;
		} 
		else if(correspondingGap > 4)
		{
			correspondingGap -= 5;
		}

		GameObject thrustWall = Generate(gap, false);
		ThrustAgainstPlayerAction thrustAction = thrustWall.AddComponent<ThrustAgainstPlayerAction>();
		// The thrust wall triggers one unit later than the strafe wall.
		thrustAction.SetProperties(distanceFromPlayer+1, distanceFromTarget, thrustSpeed);		

		GameObject strafeWall = Generate(correspondingGap, true);
		StrafeAction strafeAction = strafeWall.AddComponent<StrafeAction>();
		strafeAction.SetProperties(lanes, distanceFromPlayer, 0.05f);
		// Records the thrust wall's gap in place of the one Generate stored for the strafe wall.
		trackBuilder.SetLastGap(new int[]{gap});
	}

	public void patternFullWallSpin(float speed, float distanceFromPlayer = 20f)
	{
		// A full wall with a ground fill for an empty gap list; RotateAction gets 0 as its last
		// argument where the combined pattern passes strafeLanes.
		GameObject rotWall = Generate(new int[]{}, false);
		RotateAction rotateAction = rotWall.AddComponent<RotateAction>();
		rotateAction.SetProperties(distanceFromPlayer, speed, 0);
		
		trackBuilder.GenerateGroundSimple(4);
	}

	public void patternFullWallStrafeAndSpin(int strafeLanes, float rotationDistanceFromPlayer, float strafeDistanceFromPlayer, float rotationSpeed, bool skipPostGroundFilling = false)
	{
		GameObject rotWall = Generate(new int[]{}, false);
		RotateAction rotateAction = rotWall.AddComponent<RotateAction>();
		rotateAction.SetProperties(rotationDistanceFromPlayer, rotationSpeed, strafeLanes);
		
		// Both actions sit on the same wall object, each with its own trigger distance.
		StrafeAction strafeAction = rotWall.AddComponent<StrafeAction>();
		strafeAction.SetProperties(strafeLanes, strafeDistanceFromPlayer, 0.05f);

		// Callers that stack walls skip this so that they add ground once after all of them.
		if(!skipPostGroundFilling)
		{
			trackBuilder.GenerateGroundSimple(4);
		}
	}

	//both wall rotate at the same speed
	public void patternDoubleFullWallStrafeAndSpin(int strafeLanes, float rotationDistanceFromPlayer, float speed, TrackBuilder trackBuilder)
	{
		patternDoubleFullWallStrafeAndSpin(strafeLanes, rotationDistanceFromPlayer, rotationDistanceFromPlayer + 20f,  speed, trackBuilder);
	}

	public void patternDoubleFullWallStrafeAndSpin(int strafeLanes, float rotationDistanceFromPlayer, float strafeDistanceFromPlayer, float speed, TrackBuilder trackBuilder)
	{
		// Neighbouring walls get opposite strafe lanes and opposite spin signs; the branch picks
		// which comes first and which gap is recorded.
		if(Utils.RandomBool())
		{
			patternFullWallStrafeAndSpin(-strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, speed, true);
			patternFullWallStrafeAndSpin(strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, -speed, true);
			//gap at the left
			trackBuilder.SetLastGap(new int[]{1});
		} else {
			patternFullWallStrafeAndSpin(strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, -speed, true);
			patternFullWallStrafeAndSpin(-strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, speed, true);
			//gap at the right
			trackBuilder.SetLastGap(new int[]{3});
		}
		// Ground is added once here because each wall skipped its own.
		trackBuilder.GenerateGroundSimple(3);
	}

	public void patternTripleFullWallStrafeAndSpin(int strafeLanes, float rotationDistanceFromPlayer, float strafeDistanceFromPlayer, float speed, TrackBuilder trackBuilder)
	{
		// Adds a third wall that repeats the first; the recorded gaps are the reverse of the
		// double pattern's branches.
		if(Utils.RandomBool())
		{
			patternFullWallStrafeAndSpin(-strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, speed, true);
			patternFullWallStrafeAndSpin(strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, -speed, true);
			patternFullWallStrafeAndSpin(-strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, speed, true);
			//gap at the right
			trackBuilder.SetLastGap(new int[]{3});
		} else {
			patternFullWallStrafeAndSpin(strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, -speed, true);
			patternFullWallStrafeAndSpin(-strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, speed, true);
			patternFullWallStrafeAndSpin(strafeLanes, rotationDistanceFromPlayer, strafeDistanceFromPlayer, -speed, true);
			//gap at the left
			trackBuilder.SetLastGap(new int[]{1});
		}
		trackBuilder.GenerateGroundSimple(3);
	}

	public GameObject Generate()
	{
		// Int Range(0, 5) yields 0..4; it redraws until the value differs from
		// lastWallSimpleSingleGap.
		int randGap = UnityEngine.Random.Range(0, 5);
		
		while(randGap == lastWallSimpleSingleGap)
		{
			randGap = UnityEngine.Random.Range(0, 5);
		}

		lastWallSimpleSingleGap = randGap;
		return Generate(randGap);
	}

	public GameObject Generate(int gap, bool skipGroundFill = false)
	{
		// Only single-gap calls update this; multi-gap and full walls leave it unchanged.
		lastWallSimpleSingleGap = gap;
		return Generate(new int[]{gap}, skipGroundFill);
	}

	public GameObject Generate(int[] gaps, bool skipGroundFill = false)
	{
		// Callers that already filled ground, often for another lane, pass true to avoid a second
		// fill.
		if(!skipGroundFill)
		{
			trackBuilder.FillGroundForNextObstacleGap(gaps);
		}

		// A lane is wall unless it appears in gaps; duplicate gap values change nothing.
		bool[] lanesToFillWithWall = new bool[5];

		for(int i = 0; i < 5; i++)
		{
			lanesToFillWithWall[i] = false;
			bool isGap = false;
			for(int j = 0; j < gaps.Length; j++)
			{
				if(i == gaps[j])
				{
					isGap = true;
				}
			}

			if(!isGap)
			{
				lanesToFillWithWall[i] = true;
			}

		}

		GameObject wallSimpleParent = trackBuilder.GenerateEmptyObjectAtPivot("WallSimpleParent");

		int currentWallSize = 0;

		// Scans from lane 4 down, counting a run of wall lanes; a gap or lane 0 ends the run,
		// placing it at twice its lowest lane. Gaps {2} give a width-2 segment at x 6 and another
		// at x 0.
		for(int i = 4; i >= 0; i--)
		{
			if(lanesToFillWithWall[i])
			{
				currentWallSize++;
				if(i == 0)
				{
					GameObject item = Generate(wallSimple, 0.0f, currentWallSize);
					item.transform.parent = wallSimpleParent.transform;
				}
			} else if(currentWallSize > 0)
			{
				GameObject item = Generate(wallSimple, (i+1)*2.0f, currentWallSize);
				item.transform.parent = wallSimpleParent.transform;
				currentWallSize = 0;
			}
		}

		// Pattern methods may overwrite the gaps recorded here afterwards.
		trackBuilder.GetComponent<GroundSimple>().Generate();
		trackBuilder.SetLastGap(gaps);

		return wallSimpleParent;
	}

	public void GenerateZigZag()
	{
		// Only the first wall fills ground itself; gaps move outer, inner, middle and back, with
		// three ground pieces between walls.
		Generate(new int[]{0,4}, false);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{1,3}, true);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{2}, true);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{1,3}, true);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{0,4}, true);
	}

	public void GenerateZigZagInverted()
	{
		Generate(new int[]{2}, false);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{1,3}, true);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{0,4}, true);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{1,3}, true);
		trackBuilder.GenerateGroundSimple(3);
		Generate(new int[]{2}, true);
	}

	public void GenerateZigZagSideTeleport()
	{
		GenerateZigZagSideTeleport(Utils.RandomBool());
	}

	public void GenerateZigZagSideTeleport(bool startLeft)
	{
		if(startLeft)
		{
			Generate(new int[]{0}, false);
			// The spacing between the two side walls grows with
			// LevelProperties.difficultyDecrease.
			trackBuilder.GenerateGroundSimple(2 + LevelProperties.difficultyDecrease);
			Generate(new int[]{4}, true);
		} else {
			Generate(new int[]{4}, false);
			trackBuilder.GenerateGroundSimple(2 + LevelProperties.difficultyDecrease);
			Generate(new int[]{0}, true);
		}	
	}

	private GameObject Generate(GameObject obj, float shiftXRight, int totalLanesToFill)
	{
		// Widens the first child along x by the run's lane count and places the wall at the given
		// x on the pivot's y and z, leaving the pivot where it is.
		GameObject item = trackBuilder.GenerateWithoutMovingPivot(obj);
		Transform firstChild = item.transform.GetChild(0);
		firstChild.localScale = new Vector3(firstChild.localScale.x * totalLanesToFill, firstChild.localScale.y, firstChild.localScale.z);
		item.transform.position = new Vector3 (shiftXRight, trackBuilder.GetPivotY(), trackBuilder.GetPivotZ());
		return item;

	}

	
	
}
