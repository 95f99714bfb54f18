using UnityEngine;

public class FaceCamera : MonoBehaviour
{
    public Camera VRCamera;
    // Start is called before the first frame update
    void Start()
    {
        VRCamera = Camera.main;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LateUpdate runs after the camera has moved, so facing uses this frame's position.
        transform.LookAt(VRCamera.transform.position, Vector3.up);
    }
}
