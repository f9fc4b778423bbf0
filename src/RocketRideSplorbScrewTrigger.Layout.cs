using UnityEngine;

public partial class RocketRideSplorbScrewTrigger : MonoBehaviour
{
	/// <summary>
	/// Puts the exit button in the top right corner of the screen.
	/// </summary>
	private void SetButtonPositions()
	{
		m_ExitButtonPos = new Vector2(Screen.width - EXIT_BUTTON_WIDTH, 0);
	}
}
