using UnityEngine;

/*
 * Class is added to every gameobject, it allows for referencing it since the raycast for the cursor hits not the gameobject itself, but the collider attached to it.
 */
public class TargetReferencer : MonoBehaviour
{

    /// <summary>
    /// Raycasts hit the collider, so the hit object's referencer points here to reach the intended
    /// target.
    /// </summary>
    public GameObject targetReference_parent;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
  
    }
}
