using UnityEngine;

public class waypointRotate : MonoBehaviour
{
    private IVirtualLabStatePattern stateRef;
    // Start is called before the first frame update
    void Start()
    {
        stateRef = GameObject.Find("CYBERO_logic").GetComponent<IVirtualLabStatePattern>();
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 20 degrees per second about local z, scaled by renderDeltaTime_now.
        transform.Rotate(0, 0, 20 * stateRef.renderDeltaTime_now);
    }
}
