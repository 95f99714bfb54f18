/*
 * Each frame, copies the parent's x and z, sets y to zero, then moves 0.075 units along its own up
 * axis.
 */
using UnityEngine;

public class SynchronizeWithCam : MonoBehaviour
{
    private GameObject headPosition;

    void Awake()
    {
       headPosition = transform.parent.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(headPosition.transform.position.x, 0, headPosition.transform.position.z);
        transform.Translate(new Vector3(0, 0.075f, 0));
    }
}
