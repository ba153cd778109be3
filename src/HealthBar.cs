using UnityEngine;

public class HealthBar : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Copying the camera's forward keeps the bar parallel to the view plane instead of
		// pointing it at the camera's position.
		transform.forward = Camera.main.transform.forward;
	}
}
