using UnityEngine;

public partial class SplorbsGui : MonoBehaviour
{
	/*** RENDERING ***/
	
	/// <summary>
	/// The bar sits in the top left corner and its five buttons share its width evenly, 3 px from
	/// its top, where FlibSplorbGui draws its guitar (the middle slot, x 268).
	/// </summary>
	private void SetButtonPositions(){
		float gap = (BG_WIDTH - 5 * BTN_WIDTH) / 6;
		
		m_BackgroundPos = new Vector2(0f, 0f);
		m_LeverFulcrumPos = new Vector2(gap, 3f);
		m_InclinePos = new Vector2(m_LeverFulcrumPos.x + BTN_WIDTH + gap, 3f);
		m_ScrewPos = new Vector2(m_InclinePos.x + BTN_WIDTH + gap, 3f);
		m_PulleyPos = new Vector2(m_ScrewPos.x + BTN_WIDTH + gap, 3f);
		m_WheelAxlePos = new Vector2(m_PulleyPos.x + BTN_WIDTH + gap, 3f);
	}
	
	/*** END RENDERING ***/
}
