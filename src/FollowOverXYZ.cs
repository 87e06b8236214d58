/*
 * Moves this object toward a tagged target with per-axis damping. Start finds the target by
 * targetTag, then the object's own tag picks which axes follow along with their damping and
 * offsets, replacing inspector values; unrecognised tags follow on all axes at damping 5. The
 * height and front offsets are also written once into the local position. Update then eases each
 * enabled axis toward the target plus its offset and leaves disabled axes as they are.
 */
using UnityEngine;

public class FollowOverXYZ : MonoBehaviour 
{
	public string	targetTag;
	public	bool	xFollowEnable,
					yFollowEnable,
					zFollowEnable;
	public	float	xDamping,
					yDamping,
					yHeightDistance,
					zDamping,
					zFrontDistance;
	
	private Transform target;
	
	void Start () 
	{
		target = GameObject.FindWithTag(targetTag).transform;
		// MainCamera sets zFrontDistance but follows on y only, so that distance takes effect only
		// through the local position written at the end of Start.
		if (tag == "CameraCenter") 
		{
			xFollowEnable = true;
			yFollowEnable = true;
			zFollowEnable = true;
			
			xDamping = LevelProperties.cameraCenterXDamping;
			yDamping = LevelProperties.cameraCenterYDamping;
			zDamping = LevelProperties.cameraCenterZDamping;
			zFrontDistance = LevelProperties.cameraCenterZDistanceAheadOfPlayer;
			
		} 
		else if (tag == "MainCamera")
		{
			xFollowEnable = false;
			yFollowEnable = true;
			zFollowEnable = false;
			
			yDamping = LevelProperties.mainCameraYDamping;
			yHeightDistance = LevelProperties.mainCameraHeightDistance;
			zFrontDistance = LevelProperties.mainCameraDistanceFromCenter;
		}
		else if (tag == "PlayerBoundaries") 
		{
			xFollowEnable = false;
			yFollowEnable = true;
			zFollowEnable = true;
			
			// Mathf.Lerp clamps t to 1, and 500 times a typical frame time exceeds that, so these
			// axes snap to the target every frame.
			yDamping = 500;
			yHeightDistance = 0;
			
			zDamping = 500;
			zFrontDistance = 0;
		}
		else if (tag == "WorldBoundariesSphere") 
		{
			xFollowEnable = false;
			yFollowEnable = true;
			zFollowEnable = true;
			
			yDamping = 1;
			yHeightDistance = 0;
			
			zDamping = 3;
			zFrontDistance = 0;
		}
		else 
		{
			xFollowEnable = true;
			yFollowEnable = true;
			zFollowEnable = true;
			
			xDamping = 5.0f;
			yDamping = 5.0f;
			yHeightDistance = 0;
			zDamping = 5.0f;
			zFrontDistance = 0;
		}
		// x is kept, while y and z become the offsets relative to the parent.
		transform.localPosition = new Vector3(transform.localPosition.x, yHeightDistance, zFrontDistance);
	}
	
	void Update () 
	{
		float x, y, z;
		if (xFollowEnable) 
		{
			// t is damping times frame time; with damping 5 at 60 fps each frame covers about 8%
			// of the remaining gap.
			x = Mathf.Lerp(transform.position.x, target.position.x, xDamping * Time.deltaTime);
		}
		else 
		{
			x = transform.position.x;
		}
		
		if (yFollowEnable) 
		{
			y = Mathf.Lerp(transform.position.y, target.position.y + yHeightDistance, yDamping * Time.deltaTime);
		}
		else 
		{
			y = transform.position.y;
		}
		
		if (zFollowEnable) 
		{
			z = Mathf.Lerp(transform.position.z, target.position.z + zFrontDistance,  zDamping * Time.deltaTime);
		}
		else 
		{
			z = transform.position.z;
		}
		
		transform.position = new Vector3(x, y, z);

	}

}
