/*
 * Records the camera's world yaw when the lookback button is pressed. On release, it turns this
 * object's local yaw back by however far the head turned in the meantime, using the shortest
 * signed angle.
 */
using UnityEngine;

public class lookback : MonoBehaviour {
    float time;
    public float lockedy;
    float y = 9999;
    public Transform camera;

    private void UpdateZ() {
        float currenty = camera.eulerAngles.y;
        Quaternion currentRotation = Quaternion.Euler(0, y, 0);
        Quaternion newRotation = Quaternion.Euler(0, currenty, 0);

        float angle = Quaternion.Angle(currentRotation, newRotation);
        Debug.Log("angle = " + angle);

        if (Mathf.Abs(angle) < 15)
        {
            if (Time.realtimeSinceStartup - time > .5f)
            {
                lockedy = y;
            }
        }
        else {
            y = currenty;
            time = Time.realtimeSinceStartup;
        }
    }

	// Update is called once per frame
	void Update () {

        if (Input.GetButtonDown("lookback")) {
            Debug.Log("lookback");
            // The press stores the reference yaw that the release compares against.
            y = camera.eulerAngles.y;
            Debug.Log("Locked in Y = " + y);
        }

        if (Input.GetButtonUp("lookback")) {
            Debug.Log("lookback rel");
            float currenty = camera.eulerAngles.y;
            Quaternion currentRotation = Quaternion.Euler(0, y, 0);
            Quaternion newRotation = Quaternion.Euler(0, currenty, 0);

            Vector3 offsetVector = currentRotation * Vector3.forward;
            Vector3 newOffsetVector = newRotation * Vector3.forward;

            // Atan2(x, z) turns each forward vector back into a yaw in -180..180, e.g. 270 gives
            // -90.
            float offsetRotation = Mathf.Atan2(offsetVector.x, offsetVector.z) * Mathf.Rad2Deg;
            float newOffsetRotation = Mathf.Atan2(newOffsetVector.x, newOffsetVector.z) * Mathf.Rad2Deg;
            // Shortest signed difference, e.g. from 350 to 10 is +20, not -340.
            float finalOffsetRotation = Mathf.DeltaAngle(offsetRotation, newOffsetRotation);

            Debug.Log("y was " + y + " - currenty " + currenty + " = " + finalOffsetRotation);

            // Subtracting the head's turn counter-rotates this object, e.g. local yaw 0 after a 20
            // degree turn becomes -20.
            transform.localRotation = Quaternion.Euler(0, -finalOffsetRotation + transform.localRotation.eulerAngles.y, 0);
            

        }
	}
}
