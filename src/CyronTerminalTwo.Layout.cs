using UnityEngine;

public partial class CyronTerminalTwo : MonoBehaviour
{
	/// <summary>
	/// Puts each 49x74 arrow just above what it points at: the look and walk arrows above the
	/// main GUI's 99x89 buttons along the bottom left (walk first, then look), the star arrow above
	/// the middle of the screen, where the scan circle sits.
	/// </summary>
	private void SetButtonPositions()
	{
		m_WalkArrowPos = new Vector2((99 - 49) / 2, Screen.height - 89 - 74);
		m_LookArrowPos = new Vector2(99 + (99 - 49) / 2, Screen.height - 89 - 74);
		m_StarArrowPos = new Vector2((Screen.width - 49) / 2, Screen.height / 2 - 74);
	}
}
