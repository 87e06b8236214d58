/*
 * Sways the camera back and forth about one world axis, chosen by
 * LevelProperties.cameraRotationType: 0 turns about Y and any other value about Z. Start flips the
 * sign of both shared speeds at random, then starts one coroutine that keeps inverting the chosen
 * axis's speed, first after 2 seconds and then after random whole-second waits. Update reads that
 * same static speed each frame, so the coroutine only sets the direction. The rotate methods stop
 * motion once the angle passes the limit on the side being turned toward.
 */
using UnityEngine;
using System.Collections;

public class CameraRotation : MonoBehaviour 
{

	void Start() 
	{

		// Integer Random.Range excludes its upper bound, so this yields 0 or 1 and the sign flips
		// with even odds.
		if (Random.Range(0, 2) % 2 == 0) 
		{
			LevelProperties.cameraRotationSpeedVerticalAxis = LevelProperties.cameraRotationSpeedVerticalAxis * -1;
		}
		
		if (Random.Range(0, 2) % 2 == 0) 
		{
			LevelProperties.cameraRotationSpeedHorizontalAxis = LevelProperties.cameraRotationSpeedHorizontalAxis * -1;
		}
		
		if (LevelProperties.cameraRotationType == 0) 
		{
			StartCoroutine(ChangeVerticalRotation());
		} 
		else 
		{
			StartCoroutine(ChangeHorizontalRotation());
		}
	}
	
	void Update () 
	{
		if (LevelProperties.cameraRotationType == 0) 
		{
			RotateVertical();
		}
		else 
		{
			RotateHorizontal();
		}
	}
	
	/// <summary>
	/// eulerAngles.z is reported in 0..360, so a tilt past 180 is a negative angle on the other
	/// side. A positive speed rotates by minus speed and lowers z, wrapping 0 to 359, and it halts
	/// once z is between 180 and the right limit; with a limit of 330 the turn stops near 329. A
	/// negative speed raises z and halts once z is above the left limit and at most 180.
	/// </summary>
	void RotateHorizontal()
	{
		if (LevelProperties.cameraRotationSpeedHorizontalAxis > 0 
			&& transform.eulerAngles.z < LevelProperties.cameraRotationHorizontalRightMaxAngle
			&& transform.eulerAngles.z > 180)
		{
			return;
		}
		
		if (LevelProperties.cameraRotationSpeedHorizontalAxis < 0 
			&& transform.eulerAngles.z > LevelProperties.cameraRotationHorizontalLeftMaxAngle
			&& transform.eulerAngles.z <= 180)
		{
			return;
		}
		
		transform.Rotate(0, 0, - Time.deltaTime * LevelProperties.cameraRotationSpeedHorizontalAxis, Space.World);
	}
	
	/// <summary>
	/// Same stopping rules as RotateHorizontal, applied to the y angle with the vertical speed and
	/// limits.
	/// </summary>
	void RotateVertical()
	{
		
		if (LevelProperties.cameraRotationSpeedVerticalAxis > 0 
			&& transform.eulerAngles.y < LevelProperties.cameraRotationVerticalRightMaxAngle
			&& transform.eulerAngles.y > 180)
		{
			return;
		}
		
		if (LevelProperties.cameraRotationSpeedVerticalAxis < 0 
			&& transform.eulerAngles.y > LevelProperties.cameraRotationVerticalLeftMaxAngle
			&& transform.eulerAngles.y <= 180)
		{
			return;
		}
		
		transform.Rotate(0, - Time.deltaTime * LevelProperties.cameraRotationSpeedVerticalAxis,0, Space.World);
	}

	IEnumerator ChangeVerticalRotation() 
	{
		bool firstRun = true;
		while (true) 
		{
			// The wait is drawn from min to max minus one seconds, but the first pass forces it to
			// 2.
			int waitSeconds = Random.Range(LevelProperties.cameraRotationChangeMinSeconds, LevelProperties.cameraRotationChangeMaxSeconds);
			if (firstRun) 
			{
				firstRun = false;
				waitSeconds = 2;
			}
			yield return new WaitForSeconds(waitSeconds);
			LevelProperties.cameraRotationSpeedVerticalAxis = LevelProperties.cameraRotationSpeedVerticalAxis * -1;
		}
	}

	IEnumerator ChangeHorizontalRotation() 
	{
		bool firstRun = true;
		while (true) 
		{
			int waitSeconds = Random.Range(LevelProperties.cameraRotationChangeMinSeconds, LevelProperties.cameraRotationChangeMaxSeconds);
			if (firstRun) 
			{
				firstRun = false;
				waitSeconds = 2;
			}
			yield return new WaitForSeconds(waitSeconds);
			LevelProperties.cameraRotationSpeedHorizontalAxis = LevelProperties.cameraRotationSpeedHorizontalAxis * -1;
		}
	}

}
