/*
 * First rendering state of State_RenderingPattern. It waits splashscreenDuration real seconds on
 * its own stopwatch, then arms the pattern's fade from opacity 1 toward 0 and makes the move-mode
 * state current.
 */
using UnityEngine;
using UnityEngine.UI;

public class State_Rendering_Splashscreen : Statemachine_Rendering
{
    private readonly State_RenderingPattern statemachineRendering_pattern;

    #region Private VALUES    
    private float stopwatchTime;
    private float stopwatchStartTime;
    public float stopwatchTreshold;
    #endregion
    public State_Rendering_Splashscreen(State_RenderingPattern statePatternRendering)
    {
        statemachineRendering_pattern = statePatternRendering;
    }

    public void VirtualLab_Rendering_Update()
    {
        // The first update only records the start time, so the switch comes on the first frame
        // that is at least splashscreenDuration after that.
        IncreaseTimer();

        if(stopwatchTime >= statemachineRendering_pattern.splashscreenDuration)
        {
            statemachineRendering_pattern.fadeIndependentTrigger = true;                                                 //Render texture onto pass2 and arm fade timer
            statemachineRendering_pattern.fadeIndependentOpacityStart = 0;
            statemachineRendering_pattern.fadeIndependentOpacityEnd = 1;
            // Resetting lets the stopwatch start fresh if this state is made current again.
            ResetTimers();

            VirtualLab_Rendering_MoveMode();
        }
    }

    #region State Transitions  
    public void VirtualLab_Rendering_MoveMode()
    {
        // The pattern's fade step runs after this in the same Update and recomputes the opacity.
        // While the fade timer is still at zero, that gives fadeIndependentOpacityEnd, here 1.
        statemachineRendering_pattern.fadeIndependentOpacityNow = 0;
        statemachineRendering_pattern.currentState = statemachineRendering_pattern.stateMoveMode;
    }
    public void VirtualLab_Rendering_DetailModeTo()
    {

    }
    public void VirtualLab_Rendering_DetailModeFrom()
    {

    }
    public void VirtualLab_Rendering_DetailMode()
    {

    }

    #endregion

    #region Timer Functions
    void IncreaseTimer()
    {
        if (stopwatchStartTime == 0)
        {
            stopwatchStartTime = Time.realtimeSinceStartup;
        }
        else
        {
            stopwatchTime = Time.realtimeSinceStartup - stopwatchStartTime;
        }
    }
    void ResetTimers()
    {
        stopwatchTime = 0;
        stopwatchStartTime = 0;
    }
    #endregion
}
