/*
 * Keeps this object turned toward the object named Head. Each frame it first snaps to look at it,
 * then blends its local rotation toward a heading that ignores the height difference, covering 3 ×
 * frame time of the remaining gap.
 */
using UnityEngine;

public class Detailmode_Exitbutton_Rotation : MonoBehaviour
{
    GameObject maincamRoot;
    GameObject maincamRootParent;
    GameObject thisDetailModeCenter;

    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        maincamRoot = GameObject.Find("Head");
        maincamRootParent = GameObject.Find("CardboardMain");

        // The parent must have at least two children, because the second one is taken here.
        thisDetailModeCenter = this.transform.parent.transform.GetChild(1).transform.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.LookAt(maincamRoot.transform.position);

        Vector3 lookingAtTarget = new Vector3(maincamRoot.transform.position.x, this.transform.position.y, maincamRoot.transform.position.z);
        Vector3 targetToLookAtvector = (lookingAtTarget - this.gameObject.transform.position).normalized;
        Quaternion lookRotation = Quaternion.LookRotation(targetToLookAtvector, this.transform.up);
        this.transform.localRotation = Quaternion.Lerp(this.transform.localRotation, lookRotation, Time.deltaTime * 3f);

    }
}
