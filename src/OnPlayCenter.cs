using UnityEngine;

public class OnPlayCenter : MonoBehaviour {

    public GameObject centerOn;

	// Use this for initialization
	void Start () {


        // Lerp clamps t to 1, so each pass places the object exactly on centerOn.
        for (int i = 0; i < 30; i++) {
            this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, centerOn.transform.position,
                                                                   1000000f);
        }


        this.gameObject.transform.position = centerOn.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	


	
}
