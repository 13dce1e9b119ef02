/*
 * Each frame, while the first touch is moving, a zero-length 2D ray is cast at its world point.
 * Any Crow-tagged object it hits gets FlyAway, which is how flicks reach the birds.
 */
using UnityEngine;

public class RayDetector : MonoBehaviour
{
    private ClimberController climberController;

	void Start ()
    {
        GameObject climber = GameObject.Find("climber_base");
        this.climberController = climber.GetComponent<ClimberController>();
	}
	
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position), Vector2.zero);
    
                if (hit.collider != null && hit.transform.gameObject.tag.Equals("Crow"))
                {
                    // One swipe can hit the same bird on several frames, but FlyAway ignores a
                    // bird that is no longer in a dive.
                    hit.transform.gameObject.GetComponent<BirdController>().FlyAway();
                }
            }
        }
	}
}
