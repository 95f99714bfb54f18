/*
 * Fills a gaze meter while the user keeps looking at a waypoint, a detail exit or a nearby
 * explorable object, and triggers the matching action once the meter reaches gazingTopupLimit.
 * Each frame SendRaycast first adjusts the level or leaves for the declining or idle state, then
 * CheckGazeLevel tests the limit, so an action fires in the same frame the limit is crossed. Gaze
 * target, move target, gaze level and cursor frame all live on the shared state pattern, where the
 * next state reads them.
 */
using UnityEngine;

/*
 * This script manages the user state "state_userGazingActive". (Raycast, User Input). */

public class State_userGazingActive : IVirtualLabState
{
    private readonly IVirtualLabStatePattern VL_navigationStatePattern;

    public State_userGazingActive(IVirtualLabStatePattern statePatternVL)
    {
        VL_navigationStatePattern = statePatternVL;
    }

    #region main methods 
    public void StateVL_updateState()
    {
        SendRaycast();
        CheckGazeLevel();
    }

    #endregion

    #region state transitions

    public void StateVL_toIdle()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateIdle;
    }

    public void StateVL_toMoving()
    {
        // Clears the stored user-to-object distance before movement begins.
        VL_navigationStatePattern.moving_distanceUserToObject = 0;

        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateMoving;
    }

    public void StateVL_toGazingActive()
    {
        Debug.Log("Statemachine: Cannot transition to same state.");
    }

    public void StateVL_toGazingDeclining()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateGazingDecl;
    }

    public void StateVL_Explore_To()
    {
        // The start distance is measured to the gazed object itself, before movingMoveTarget is
        // replaced below by its named camera-target child. Targets with neither tag keep the gazed
        // object as the move target.
        VL_navigationStatePattern.stateRenderingRef.fadingPhase = true;
        VL_navigationStatePattern.movingMoveTarget = VL_navigationStatePattern.gazingGazeTarget;
        VL_navigationStatePattern.moving_distanceUserToObjectStart = Vector3.Distance(VL_navigationStatePattern.movingMoveTarget.transform.position, VL_navigationStatePattern.myCamObjRoot.transform.position);

        // Decide target position.
        if (VL_navigationStatePattern.gazingGazeTarget.tag == VL_navigationStatePattern.tag_waypoint)
        {
            VL_navigationStatePattern.movingMoveTarget = VL_navigationStatePattern.gazingGazeTarget.transform.Find("waypointCameraPosition").gameObject;
        }

        else if (VL_navigationStatePattern.gazingGazeTarget.tag == VL_navigationStatePattern.tag_explorableObject)
        {
            // The detail script is captured here because State_Explore_To reads it when the camera
            // arrives.
            VL_navigationStatePattern.detailMode_currentlyActive_Script = VL_navigationStatePattern.gazingGazeTarget.GetComponent<Detailmode_Referencer>();
            VL_navigationStatePattern.movingMoveTarget = VL_navigationStatePattern.gazingGazeTarget.transform.Find("VL_CameraMoveTarget").gameObject;
        }

        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploreTo;
    }

    public void StateVL_Explore_From()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploreFrom;
    }

    public void StateVL_Exploring()
    {
        VL_navigationStatePattern.currentState = VL_navigationStatePattern.stateExploring;
    }

    #endregion

    #region user methods
    #region raycast 

    private void SendRaycast()
    {
        // If is raycasting current target: (see if waypoint is present) if not increase gaze, if yes transition.  
        // If is raycasting waypoint: (see if waypoint is current goal) if yes resets gazing, if not transition. 
        // If is raycast nothing: start declining.

        RaycastHit hit;
        Ray ray = new Ray(VL_navigationStatePattern.myCam.transform.position, VL_navigationStatePattern.myCam.transform.forward);
        if (Physics.Raycast(ray, out hit, VL_navigationStatePattern.raycastRange))
        {
            // On raycast hit something. 
            VL_navigationStatePattern.movingMoveTarget = VL_navigationStatePattern.gazingGazeTarget;
            VL_navigationStatePattern.gazingGazeTarget = hit.collider.gameObject;
            if (hit.collider.gameObject == null)
            {
                StateVL_toGazingDeclining();
            }

            // If raycast hits waypoint.
            if (hit.collider.CompareTag(VL_navigationStatePattern.tag_waypoint))
            {
                // Each matching frame adds speed times renderDeltaTime_now: with
                // gazingIncreaseSpeed_waypoint 0.5 and a 0.02 s frame the level rises 0.01,
                // reaching a limit of 1 after 100 frames.
                VL_navigationStatePattern.gazingCurrentGazeLevel += VL_navigationStatePattern.gazingIncreaseSpeed_waypoint * VL_navigationStatePattern.renderDeltaTime_now;
            }
            // Exit to waypoint.
            else if (hit.collider.CompareTag(VL_navigationStatePattern.tag_detailExit))
            {
                VL_navigationStatePattern.gazingCurrentGazeLevel += VL_navigationStatePattern.gazingIncreaseSpeed_object * VL_navigationStatePattern.renderDeltaTime_now;
            }
            // If raycast hits explorable object.
            else if (hit.collider.CompareTag(VL_navigationStatePattern.tag_explorableObject) && Vector3.Distance(hit.collider.gameObject.transform.position, VL_navigationStatePattern.myCamObjRoot.transform.position) <= VL_navigationStatePattern.raycastRange_DetailObjectsDistanceLimit && hit.collider.gameObject == VL_navigationStatePattern.movingMoveTarget)
            {
                VL_navigationStatePattern.gazingCurrentGazeLevel += VL_navigationStatePattern.gazingIncreaseSpeed_object * VL_navigationStatePattern.renderDeltaTime_now;
            }
            else if (hit.collider.CompareTag(VL_navigationStatePattern.tag_explorableObject) && Vector3.Distance(hit.collider.gameObject.transform.position, VL_navigationStatePattern.myCamObjRoot.transform.position) <= VL_navigationStatePattern.raycastRange_DetailObjectsDistanceLimit && hit.collider.gameObject != VL_navigationStatePattern.movingMoveTarget)
            {
                // A different explorable object within range restarts the meter, then adds this
                // frame's increment so the new target starts counting at once.
                VL_navigationStatePattern.gazingCurrentGazeLevel = 0;
                VL_navigationStatePattern.gazingCurrentGazeLevel += VL_navigationStatePattern.gazingIncreaseSpeed_object * VL_navigationStatePattern.renderDeltaTime_now;
            }
            else if (hit.collider.gameObject.layer == 0)
            {
                // Hits on layer 0 that match none of the branches above start the decline;
                // unmatched hits on other layers leave the level unchanged.
                StateVL_toGazingDeclining();
            }
        }

        else
        {
            // On a miss the level picks the next state: zero or below returns to idle, and
            // anything above zero goes to the declining state.
            if (VL_navigationStatePattern.gazingCurrentGazeLevel <= 0)
            {
                StateVL_toIdle();
            }
            else if (VL_navigationStatePattern.gazingCurrentGazeLevel >= 0)
            {
                StateVL_toGazingDeclining();
            }
        }
    }

    #endregion

    #region gazelevel
    private void CheckGazeLevel()
    {
        // Clamps the level to the limit and jumps the cursor animation to its last frame before
        // acting on the target's tag.
        if (VL_navigationStatePattern.gazingCurrentGazeLevel >= VL_navigationStatePattern.gazingTopupLimit)
        {
            VL_navigationStatePattern.gazingCurrentGazeLevel = VL_navigationStatePattern.gazingTopupLimit;
            VL_navigationStatePattern.stateRenderingRef.cursorAnimationFrameNow = VL_navigationStatePattern.stateRenderingRef.cursorAnimationFrameEnd;

            switch (VL_navigationStatePattern.gazingGazeTarget.tag)
            {
                case "CYBERO_VL_explorableObject":
                    {
                        // Explorable objects on layer 25 do not open a detail view. They swap the
                        // shade texture, toggle effects_shadesActive, zero the meter, set the gaze
                        // lock with a threshold of 1 and return to idle.
                        if (VL_navigationStatePattern.gazingGazeTarget.layer == 25)
                        {
                            VL_navigationStatePattern.stateRenderingRef.SetNewFxShadeTexture();

                            VL_navigationStatePattern.stateRenderingRef.effects_shadesActive = !VL_navigationStatePattern.stateRenderingRef.effects_shadesActive;

                            VL_navigationStatePattern.gazingCurrentGazeLevel = 0;
                            VL_navigationStatePattern.stateRenderingRef.cursorAnimationFrameNow = 0;
                            VL_navigationStatePattern.gazeLockActive = true;
                            VL_navigationStatePattern.gazeLockWatch_stopwatchTreshold = 1;

                            StateVL_toIdle();
                        }
                        else
                        {
                            // StateVL_Explore_To sets movingMoveTarget again from the same child
                            // name, and also sets the detail script and start distance.
                            VL_navigationStatePattern.movingMoveTarget = VL_navigationStatePattern.gazingGazeTarget.transform.Find("VL_CameraMoveTarget").gameObject;

                            StateVL_Explore_To();
                            break;
                        }
                        break;
                    }
                case "CYBERO_VL_waypoint":
                    {
                        // Waypoints use their first child as the camera destination and are
                        // recorded as the active waypoint before moving.
                        VL_navigationStatePattern.movingMoveTarget = VL_navigationStatePattern.gazingGazeTarget.transform.GetChild(0).transform.gameObject;

                        VL_navigationStatePattern.waypoint_currentlyActive = VL_navigationStatePattern.gazingGazeTarget;

                        StateVL_toMoving();
                        break;
                    }
                case "CYBERO_VL_detailExit":
                    {
                        StateVL_Explore_From();
                        break;
                    }
                default:
                    {
                        Debug.Log("Shouldnt have gotten here...");
                        break;
                    }
            }
        }
    }
    #endregion
    #endregion
}
