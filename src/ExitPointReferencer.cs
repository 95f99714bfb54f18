using UnityEngine;

/// <summary>
/// Holds an exit point object assigned in the inspector; it has no behaviour of its own.
/// </summary>
public class ExitPointReferencer : MonoBehaviour
{
    public GameObject thisExitPoint;

   

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
