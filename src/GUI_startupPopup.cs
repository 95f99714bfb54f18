/*
 * Draws a startup popup and a small info button with IMGUI, sized from screen dimensions read once
 * in Start. Only one of the two is shown at a time, and each is a clickable button. Clicking the
 * popup hides it and brings up the info button; clicking the info button shows the popup again.
 * Nothing is drawn while the State_RenderingPattern's currentState equals its splashscreenMode.
 */
using UnityEngine;

/// <summary>
/// Script for adjusting the UI elements for different screen proportions.
/// This script accomodates nearly all screen proportions.
/// </summary>
public class GUI_startupPopup : MonoBehaviour
{

    //Texture reference
    public Texture dummyTexture;
    public Material popupMaterial;
    
    //------------Current and target texture scaling-------------
    //current size of texture                                  --
    public int textureWidth;                                   
    public int textureHeight;                                  
    
    //current half size of texture                             --
    public int textureWidthHalf;                               
    public int textureHeightHalf;                              
    
    //current width/height of screen                           --
    public int currentScreenWidth;                             
    public int currentScreenHeight;                            
    
    //half width/height of screen                              --
    public int currentScreenWidthHalf;                         
    public int currentScreenHeightHalf;                        

    //quarter width/height of scren                            --
    public int currentScreenWidthQuarter;                      
    public int currentScreenHeightQuarter;                     
    //-----------------------------------------------------------

    //Ratios
    float popupSizeRatio_width;
    float popupSizeRatio_height;

    float infobuttonSizeRatio_width;
    float infobuttonSizeRatio_height;

    State_RenderingPattern statemachineRendering;

    //display GUI flag
    public bool GUI_popupActive = true;

    //GUI style
    public GUIStyle GUI_popupStyle;
    public GUIStyle GUI_infobuttonStyle;


    // Use this for initialization
    void Start()
    {
        // The rendering state machine must sit on the same GameObject, because OnGUI reads its
        // state on every pass.
        statemachineRendering = this.gameObject.GetComponent<State_RenderingPattern>();

        currentScreenWidth = Screen.width;
        currentScreenHeight = Screen.height;

        currentScreenWidthHalf = currentScreenWidth / 2;
        currentScreenHeightHalf = currentScreenHeight / 2;

        currentScreenWidthQuarter = currentScreenWidthHalf / 2;
        currentScreenHeightQuarter = currentScreenHeightHalf / 2;

        textureWidthHalf = textureWidth / 2;
        textureHeightHalf = textureHeight / 2;

        // The popup covers three quarters of each screen side. On 1920×1080 that is 1440×810,
        // placed at (240, 135) by the centring rectangle in OnGUI.
        popupSizeRatio_width = (currentScreenWidth * 0.75f);
        popupSizeRatio_height = (currentScreenHeight * 0.75f);

        // The info button is a square whose side is 7% of the screen width, which is 134.4 px on a
        // 1920-wide screen.
        infobuttonSizeRatio_width = (currentScreenWidth * .07f);
        infobuttonSizeRatio_height =  infobuttonSizeRatio_width;

    }

    void OnGUI()
    {

        if (this.statemachineRendering.currentState != this.statemachineRendering.splashscreenMode)
        {

                // The flag is tested first so that GUI.Button, which both draws and reports the
                // click, runs only for the element currently shown. The button is centred
                // horizontally, with its bottom edge half a button height above the screen bottom
                // (y = 1080 − 201.6 = 878.4).
                if (!GUI_popupActive && (GUI.Button(new Rect(currentScreenWidthHalf - (infobuttonSizeRatio_width * .5f),
                                                                currentScreenHeight - (infobuttonSizeRatio_height * 1.5f),
                                                                infobuttonSizeRatio_width,
                                                                infobuttonSizeRatio_height), dummyTexture, GUI_infobuttonStyle)))
                {
                    GUI_popupActive = true;
                }

                // A click on the info button above sets the flag within the same pass, so the
                // popup is drawn immediately rather than a frame later.
                if (GUI_popupActive && (GUI.Button(new Rect((currentScreenWidth - popupSizeRatio_width) * 0.5f,
                                                                (currentScreenHeight - popupSizeRatio_height) * 0.5f,
                                                                popupSizeRatio_width,
                                                                popupSizeRatio_height), dummyTexture, GUI_popupStyle)))
                {
                    GUI_popupActive = false;
                }

        }
    }
}
