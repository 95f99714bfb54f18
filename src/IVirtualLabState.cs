/// <summary>
/// A navigation state of IVirtualLabStatePattern: the update it runs each frame and the
/// transitions to the other states.
/// </summary>
public interface IVirtualLabState
{
    void StateVL_updateState();
    void StateVL_toIdle();
    void StateVL_toMoving();
    void StateVL_toGazingActive();
    void StateVL_toGazingDeclining();
    void StateVL_Explore_To();
    void StateVL_Explore_From();
    void StateVL_Exploring();
}
