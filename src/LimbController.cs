using UnityEngine;

public class LimbController : MonoBehaviour {

	public GameObject arm;
	public GameObject leg;

	public bool extended = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
