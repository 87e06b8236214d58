/*
 * Turns this object toward a tagged target with a slerp damped by lookAtDamping. Even type values
 * use a plain look rotation, while odd values pass the object's own position as the up vector,
 * which rolls the view. Type 2 starts on a random style, and the coroutine adds 1 every 7 seconds,
 * so the parity alternates.
 */
using UnityEngine;
using System.Collections;

public class LookAt : MonoBehaviour 
{
	public float 	lookAtDamping = 1;
	public string	targetTag;
	
	private Transform target;
	private int type;

	void Start () 
	{
		type = LevelProperties.cameraLookAtType;
		target = GameObject.FindWithTag(targetTag).transform;
		if (type == 2) 
		{
			StartCoroutine(ChangeRotationType());
			type = Random.Range(0, 2);
		}
	}
	
	void Update () 
	{
		if (type %2 == 0) 
		{
			Rotate();
		} 
		else 
		{
			Lean();
		}
	}

	public void ChangeTarget(Transform newTarget) 
	{
		// Swaps the target at runtime; the tag is updated only to stay in step with it.
		targetTag = newTarget.tag;
		target = newTarget;
	}
	
	void Rotate() 
	{
		Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
		// t is frame time times damping, so at damping 1 and 60 fps each frame turns about 1.7% of
		// the remaining angle.
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * lookAtDamping);
	}
	
	void Lean() 
	{
		Quaternion rotation = Quaternion.LookRotation(target.position - transform.position, transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * lookAtDamping);
	}
	
	IEnumerator ChangeRotationType() 
	{
		while (true) 
		{
			yield return new WaitForSeconds(7.0f);
			type++;
		}
	}
}
