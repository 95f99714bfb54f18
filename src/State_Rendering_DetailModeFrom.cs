/*
 * Rendering state for leaving detail mode; its per-frame update and every transition method have
 * empty bodies. While it is current, only the pattern's fade and cursor steps run.
 */
using UnityEngine;
using UnityEngine.UI;

public class State_Rendering_DetailModeFrom : Statemachine_Rendering
{
    private readonly State_RenderingPattern statemachineRendering_pattern;

    /// <summary>
    /// Keeps the pattern passed in by State_RenderingPattern.Awake.
    /// </summary>
    public State_Rendering_DetailModeFrom(State_RenderingPattern statePatternRendering)
    {
        statemachineRendering_pattern = statePatternRendering;
    }

    public void VirtualLab_Rendering_Update()
    {

    }

    #region State Transitions  
    public void VirtualLab_Rendering_MoveMode()
    {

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
}
