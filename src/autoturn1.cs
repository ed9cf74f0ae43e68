/*
 * On the lookback button, turn computes a target world yaw from the camera's local yaw plus the
 * body's world yaw, then Update eases the body there over targetTime seconds. turn only stores the
 * target and start rotation; the easing runs in Update while set is true. Every frame,
 * UpdateTransform also copies the head's yaw onto player while keeping root's pose.
 */
using UnityEngine;
using System.Collections;

public class autoturn1 : MonoBehaviour {
    public Transform camera;
    public Transform body;
    public Transform player;
    public OVRCameraRig rig;
    bool set;
    /// <summary>
    /// Length of the eased turn in seconds.
    /// </summary>
    float targetTime = 1;
    float targety;
    float tm;
    Quaternion startRotation;
    public Transform root;
	// Update is called once per frame
	void Update () {
        if (Input.GetButtonDown("lookback")) {
            Debug.Log("lookback");
            StartCoroutine(turn());
        }
        if (set) {
            Quaternion rot = Quaternion.Euler(0, targety, 0);
            // tm / targetTime goes from 0 towards 1, and Lerp clamps it, so the body lands on rot.
            body.rotation = Quaternion.Lerp(startRotation, rot, tm / targetTime);
            tm += Time.deltaTime;
            if (tm >= targetTime) {
                set = false;
                body.rotation = rot;
            }
            
        }
        UpdateTransform();
	}

    public void UpdateTransform()
    {
        Transform headTransform = rig.centerEyeAnchor;
        // Saved before rotating player and written back after, so root keeps its world pose even
        // if it moves with player.
        Vector3 rootPos = root.position;
        Quaternion rootRot = root.rotation;
        player.rotation = Quaternion.Euler(0, headTransform.rotation.eulerAngles.y, 0);
        root.position = rootPos;
        root.rotation = rootRot;
    }


    IEnumerator turn() {
        float newy = camera.localEulerAngles.y;
        
        float y;
        if (newy <= 180)
        {
            y = newy;
        }
        else
        {
            y = -(360 - newy);
        }

        float finaly = (y + body.eulerAngles.y) % 360;
        Debug.Log("center eye = " + newy + ". y = " + y + "transformy = " + body.eulerAngles.y + " finaly = " + finaly);
        
        targety = finaly;
        set = true;
        tm = 0;
        // Taken from the current pose, so a new press restarts the ease from wherever the body is.
        startRotation = body.rotation;
        yield return null;
    }
}
