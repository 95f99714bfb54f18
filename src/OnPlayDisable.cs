using UnityEngine;

public class OnPlayDisable : MonoBehaviour {

	// Use this for initialization
	void Start () {

        
        // Only the mesh is hidden; the object, its colliders and its scripts stay active.
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;

  
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	


	
}
