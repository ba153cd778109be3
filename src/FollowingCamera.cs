/*
 * Turns this object each frame so its forward axis points opposite MainCamera's view, sharing its
 * up.
 */
using UnityEngine;

public class FollowingCamera : MonoBehaviour 
{
	public Camera MainCamera;
	
	void Update () 
	{
		transform.LookAt (transform.position + MainCamera.transform.rotation * Vector3.back,
		                  MainCamera.transform.rotation * Vector3.up);
	}
}
