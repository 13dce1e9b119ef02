/*
 * When no camera sees the renderer any longer, shifts the object by twice width and height and
 * sets z to 0.
 */
using UnityEngine;

public class BackgroundFollow : MonoBehaviour {

	private float x;
	private float y;

	public float width = 0f;
	public float height = 5f;

	void OnBecameInvisible() {
		x = gameObject.transform.position.x + width * 2f;
		y = gameObject.transform.position.y + height * 2f;
		gameObject.transform.position = new Vector3(x, y, 0);
	}
}
