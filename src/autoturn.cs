/*
 * On the lookback button, adds the camera's local yaw to the body's local yaw in one step.
 */
using UnityEngine;
using System.Collections;

public class autoturn : MonoBehaviour {
    public Transform camera;
    public Transform body;
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("lookback")) {
            Debug.Log("lookback");
            StartCoroutine(turn());
        }
	}

    IEnumerator turn() {
        float newy = camera.localEulerAngles.y;
        
        float y;
        // Maps 0..360 to -180..180, e.g. 270 becomes -90, so looking left turns the body left.
        if (newy <= 180)
        {
            y = newy;
        }
        else
        {
            y = -(360 - newy);
        }

        // Signed offset plus the body's yaw; e.g. body 100 and look -90 gives 10.
        float finaly = (y + body.localEulerAngles.y) % 360;
        Debug.Log("center eye = " + newy + ". y = " + y + "transformy = " + body.localEulerAngles.y + " finaly = " + finaly);
        
        body.localRotation = Quaternion.Euler(0, finaly, 0);
        yield return null;
    }
}
