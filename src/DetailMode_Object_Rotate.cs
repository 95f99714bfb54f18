using UnityEngine;

public class DetailMode_Object_Rotate : MonoBehaviour
{

    //state instance reference--
    IVirtualLabStatePattern stateRef;
    //-------------------------

	// Use this for initialization
	void Start () {
        // A scene object named CYBERO_logic must carry IVirtualLabStatePattern.
        stateRef = GameObject.Find("CYBERO_logic").GetComponent<IVirtualLabStatePattern>();
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.Rotate(0, 25f * stateRef.renderDeltaTime_now, 0);
	}
}
