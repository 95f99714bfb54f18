using UnityEngine;

public class EffectsObject_Referencer : MonoBehaviour
{

    State_RenderingPattern renderingPatternRef;

    public GameObject renderingPatternObject;

    // Use this for initialization
    void Start()
    {
        // renderingPatternObject must be assigned and must carry State_RenderingPattern. The
        // reference is fetched once.
        renderingPatternRef = renderingPatternObject.GetComponent<State_RenderingPattern>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
