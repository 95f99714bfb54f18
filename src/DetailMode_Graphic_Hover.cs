/*
 * Moves this object toward a target object's position while something points at it, and eases it
 * back to its starting position once the pointing stops. A caller reports pointing by calling
 * HoverNow each frame. LateUpdate acts on that flag, restarts the idle stopwatch and clears the
 * flag. When no report arrives, Update runs the stopwatch in real time and, after the 0.1 s
 * buffer, switches to idling.
 */
using UnityEngine;

public class DetailMode_Graphic_Hover : MonoBehaviour
{

    float hoverSpeed_increase = 50f;
    float hoverSpeed_decrease = 6f;
    
    //hovering direction
    public HoverDirectionEnum selectedHoverDirection;
    Vector3 hoverDirection;

    //hovering amount
    float hoverAmount = 0.025f;

    //hover positions
    Vector3 position_hovered;
    Vector3 position_original;

    //booleans
    bool hovering_Delta;
    bool hoveringFinished;
    bool ReceivedRay;
    bool initialised;
    bool idling;


    float hoverTimer_bufferNow = 2f;
    float hoverTimer_bufferOriginal = .1f;

    float stopwatchTime = 0;
    float stopwatchStartTime = 0;
    public float stopwatchTreshold;

    public GameObject hoverTargetObj;

    void Awake()
    {
        // Both positions are captured here, so hoverTargetObj must be assigned before Awake and
        // the object must start in its resting place.
        InitialisePositions();
    }

    // Use this for initialization
    void Start()
    {
        hoverTimer_bufferNow = hoverTimer_bufferOriginal;
    }

    // Update is called once per frame
    void Update()
    {
       
        //Check if last enter event was longer ago than the buffer time
        if (!ReceivedRay)
        {
            IncreaseTimer();
        }

        if (hoverTimer_bufferNow - stopwatchTime <= 0)
        {
            idling = true;
            ResetTimers();
        }

        if (idling && this.gameObject.transform.position != position_original)
        {
            // The lerp fraction is speed times frame time. At 60 fps, 6/60 closes 10% of the
            // remaining gap per frame, while the hover speed of 50 closes about 83%. Lerp clamps
            // the fraction to 1, so below 50 fps the hover move snaps in one step.
            this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, position_original,
                                                                   hoverSpeed_decrease * Time.deltaTime);
        }

    }

    void LateUpdate()
    {
        if (ReceivedRay)
        {
            idling = false;
            if (this.gameObject.transform.position != position_hovered)
            {
                this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, position_hovered,
                                                                       hoverSpeed_increase * Time.deltaTime);
            }
            ResetTimers();
        }

        ReceivedRay = false;

    }

    void IncreaseTimer() {

        // A start time of 0 marks the stopwatch as stopped, so the first call after a reset only
        // records the start and the elapsed time stays 0.
        if (stopwatchStartTime == 0)
        {
            stopwatchStartTime = Time.realtimeSinceStartup;
            return;
        }

        stopwatchTime = Time.realtimeSinceStartup - stopwatchStartTime;
    }

    void ResetTimers() {
        stopwatchTime = 0;
        stopwatchStartTime = 0;
    }

    public void InitialisePositions() {
        position_original = this.gameObject.transform.position;
        position_hovered = hoverTargetObj.transform.position;

        Debug.Log("hovering: initialised");
        initialised = true;
    }

    public void HoverNow() {
        ReceivedRay = true;
    }

}
