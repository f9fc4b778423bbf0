using UnityEngine;

public partial class RocketRideSplorbPulleyTrigger : MonoBehaviour
{
    /*****************************************************************************
    * 
    *  Method Name: SetButtonPositions
    * 
    *  Description: Puts the exit button in the top right corner of the screen.
    *  
    *  Inputs: None
    *  Return: Nothing
    * 
    *  Error Handling: None
    * 
    *****************************************************************************/
    void SetButtonPositions()
    {
        m_ExitButtonPos = new Vector2(Screen.width - EXIT_BUTTON_WIDTH, 0);
    }
}
