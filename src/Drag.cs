/*
 * While the primary button or touch is held, moves this object to the pointer, 10 world units in
 * front of the main camera.
 */
using UnityEngine;

public class Drag : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButton (0)) 
		{
			Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
			Vector3 objPos = Camera.main.ScreenToWorldPoint(mousePos);
			
			transform.position = objPos;
		}
	}
}
