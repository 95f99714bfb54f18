/*
 * Holds references into one detail mode. In Start it takes the centre point from the root's child
 * named Hull and the look-around animation from the root's first child, overwriting any inspector
 * values.
 */
using UnityEngine;

public class Detailmode_Referencer : MonoBehaviour
{
    public GameObject thisDetailmode_centerpoint;

    public Vector3 thisDetailmode_exitpoint;

    public GameObject thisDetailmode_root;
    [HideInInspector]
    public GameObject thisDetailmode_lookAroundAnimation;
    GameObject arrowAnimationObj;

    // Use this for initialization
    void Start()
    {
        this.thisDetailmode_centerpoint = this.thisDetailmode_root.transform.FindChild("Hull").gameObject;
        this.thisDetailmode_lookAroundAnimation = this.thisDetailmode_root.transform.GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ThisDetailmode_Activate() {
     
    }
}
