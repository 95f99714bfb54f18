using UnityEngine;

public class OnStart_Deactivate : MonoBehaviour {

	// Use this for initialization
	void Start () {


        // Start runs only once, so reactivating the object later does not hide it again.
        this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	


	
}
