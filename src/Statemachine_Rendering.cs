/// <summary>
/// A rendering state of State_RenderingPattern: the update it runs each frame and the
/// transitions to the other states.
/// </summary>
public interface Statemachine_Rendering
{
    void VirtualLab_Rendering_Update();
    void VirtualLab_Rendering_MoveMode();
    void VirtualLab_Rendering_DetailModeTo();
    void VirtualLab_Rendering_DetailModeFrom();
    void VirtualLab_Rendering_DetailMode();
}
