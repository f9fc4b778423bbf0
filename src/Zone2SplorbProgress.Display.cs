/*
 * Shows four splorb counts as labels stacked in the bottom right corner. Start works out the label
 * positions and texts once, and OnGUI then draws only those stored strings at those stored
 * positions on each GUI pass.
 */
using UnityEngine;

public partial class Zone2SplorbProgress : MonoBehaviour
{
	// LABEL SIZE
	private const float TEXT_WIDTH = 200f;
	private const float TEXT_HEIGHT = 20f;
	
	private void Start(){
		SetPositionsAndText();
	}
	
	/// <summary>
	/// The four labels stand one under another in the bottom right corner, their texts rebuilt
	/// from SplorbData's counts.
	/// </summary>
	private void SetPositionsAndText(){
		float x = Screen.width - TEXT_WIDTH;
		// Each label is one TEXT_HEIGHT above the next, so the last ends at the screen's bottom
		// edge; on a 600 px tall screen the labels sit at y 520, 540, 560 and 580.
		m_PulleyTextPos = new Vector2(x, Screen.height - 4 * TEXT_HEIGHT);
		m_InclineTextPos = new Vector2(x, Screen.height - 3 * TEXT_HEIGHT);
		m_ScrewTextPos = new Vector2(x, Screen.height - 2 * TEXT_HEIGHT);
		m_WheelAxleTextPos = new Vector2(x, Screen.height - TEXT_HEIGHT);
		
		// Only the count comes from SplorbData, looked up by its list key; the total of 4 is fixed
		// text.
		m_PulleyText = "Pulley Splorb: "+ SplorbData.GetSplorbCount("PulleySplorbList") +" of 4";
		m_InclineText = "Incline Splorb: "+ SplorbData.GetSplorbCount("InclineSplorbList") +" of 4";
		m_ScrewText = "Screw Splorb: "+ SplorbData.GetSplorbCount("ScrewSplorbList") +" of 4";
		m_WheelAxleText = "Wheel & Axle Splorb: "+ SplorbData.GetSplorbCount("WheelAxleSplorbList") +" of 4";
	}
	
	private void OnGUI(){
		GUI.Label(new Rect(m_PulleyTextPos.x, m_PulleyTextPos.y, TEXT_WIDTH, TEXT_HEIGHT), m_PulleyText);
		GUI.Label(new Rect(m_InclineTextPos.x, m_InclineTextPos.y, TEXT_WIDTH, TEXT_HEIGHT), m_InclineText);
		GUI.Label(new Rect(m_ScrewTextPos.x, m_ScrewTextPos.y, TEXT_WIDTH, TEXT_HEIGHT), m_ScrewText);
		GUI.Label(new Rect(m_WheelAxleTextPos.x, m_WheelAxleTextPos.y, TEXT_WIDTH, TEXT_HEIGHT), m_WheelAxleText);
	}
}
