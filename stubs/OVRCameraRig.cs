// Stand-in for the Oculus SDK's camera rig: the host sets the headset's pose on centerEyeAnchor.
using UnityEngine;

public class OVRCameraRig : MonoBehaviour
{
    public Transform centerEyeAnchor;
}
