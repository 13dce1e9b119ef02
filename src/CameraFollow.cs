/*
 * Each frame, the camera eases toward a point `height` above and `distance` behind the target in
 * the target's local space, then turns to face the target, either smoothly or at once;
 * lockRotation then resets the local rotation to zero.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
    public Transform target;
    public bool lockRotation;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;
    public bool smoothRotation = true;
    public float rotationDamping = 10.0f;

    void Start()
    {
    }

    void Update()
    {
        Vector3 newPos = target.TransformPoint(0, height, -distance);
        // The lerp factor is deltaTime × damping; at 60 fps with damping 5 that is about 0.083, so
        // each frame closes roughly 8% of the gap.
        transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * damping);

        if (smoothRotation)
        {
            Quaternion rotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
        }
        else
        {
            transform.LookAt(target, target.up);
        }

        if (lockRotation)
        {
            transform.localRotation = Quaternion.EulerAngles(0, 0, 0);
        }
    }
}
