/*
 * Camera follow that runs each physics step from the target's HopperMovement component, easing
 * position, look-at point and field of view toward the values that component supplies. Position
 * closes a fraction of the remaining gap each step: 1/16 when the look-at target's x is 0, 1/6
 * when the desired x is past 20, else 1/8. A look-at target with x below 1 is approached at 1/116
 * per step; otherwise the camera snaps to it.
 */
using UnityEngine;

public class Kamerakontroll : MonoBehaviour
{
	public static bool annakvar = true;
    public Transform target;
    private Vector3 currentLookAt;

    void Start()
    {
        // Starting look-at point, kept between steps so the slow 1/116 blend continues from where
        // it left off.
        currentLookAt = new Vector3(2, 1, 1);
    }

    void FixedUpdate()
    {
        // Middeltreghet og toleranse for kameraposisjon
        HopperMovement hm = target.GetComponent<HopperMovement>();
        Vector3 cameraPos = hm.CameraPosition();
        Vector3 smoothfiedPosition;
        Vector3 cameraLookatTarget = hm.CameraLookatTarget();
        if (cameraLookatTarget.x == 0)
        {
            // Example: at x 0 with a desired x of 32, one step moves to 2 and the next to 3.875,
            // closing the gap geometrically without overshoot.
            smoothfiedPosition = new Vector3(transform.position.x + (cameraPos.x - transform.position.x) / 16f, transform.position.y + (cameraPos.y - transform.position.y) / 16f, transform.position.z + (cameraPos.z - transform.position.z) / 16f);
        }
        else if (cameraPos.x > 20)
        {
            smoothfiedPosition = new Vector3(transform.position.x + (cameraPos.x - transform.position.x) / 6f, transform.position.y + (cameraPos.y - transform.position.y) / 6f, transform.position.z + (cameraPos.z - transform.position.z) / 6f);
        }
        else
        {
            smoothfiedPosition = new Vector3(transform.position.x + (cameraPos.x - transform.position.x) / 8f, transform.position.y + (cameraPos.y - transform.position.y) / 8f, transform.position.z + (cameraPos.z - transform.position.z) / 8f);
        }
        transform.position = smoothfiedPosition;

        // Middeltreghet og toleranse for kameravinkel
        if (cameraLookatTarget.x < 1)
        {
            currentLookAt = new Vector3(currentLookAt.x + (cameraLookatTarget.x - currentLookAt.x) / 116f, currentLookAt.y + (cameraLookatTarget.y - currentLookAt.y) / 116f, currentLookAt.z + (cameraLookatTarget.z - currentLookAt.z) / 116f);
            transform.LookAt(currentLookAt);
        }
        else
        {
            currentLookAt = cameraLookatTarget;
        }
        transform.LookAt(currentLookAt);

        // Field of view closes one sixth of its gap to hm.FOV() each step.
        camera.fieldOfView += (hm.FOV() - camera.fieldOfView) / 6f;

    }
}
