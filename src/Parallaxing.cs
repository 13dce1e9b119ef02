/*
 * Each frame, every background moves vertically by the camera's y change since the last frame
 * multiplied by that layer's scale, eased with Lerp. Scales are computed once at Start from each
 * layer's z.
 */
using UnityEngine;

public class Parallaxing : MonoBehaviour
{
    public Transform[] backgrounds;
    public float smoothing = 1f;

    private float[] parallaxScales;
    private Transform cam;
    private Vector3 previousCamPos;

    void Awake()
    {
        this.cam = Camera.main.transform;
    }

	// Use this for initialization
	void Start ()
    {
        this.previousCamPos = this.cam.position;
        this.parallaxScales = new float[this.backgrounds.Length];

        for (int i = 0; i < this.backgrounds.Length; i++)
        {
            // The scale is the negated z, so a layer at z = 0 never moves.
            this.parallaxScales[i] = this.backgrounds[i].position.z * -1;
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        for (int i = 0; i < this.backgrounds.Length; i++)
        {
            // Example: at z = 2 the scale is -2, so a camera rise of 0.5 gives (-0.5) × (-2) = 1,
            // and the target y is 1 higher.
            float parallax = (this.previousCamPos.y - this.cam.position.y) * this.parallaxScales[i];
            float backgroundYPos = this.backgrounds[i].position.y + parallax;

            Vector3 targetPos = new Vector3(this.backgrounds[i].position.x, backgroundYPos, this.backgrounds[i].position.z);
            this.backgrounds[i].position = Vector3.Lerp(this.backgrounds[i].position, targetPos, this.smoothing * Time.deltaTime);
        }

        this.previousCamPos = this.cam.position;
	}
}
