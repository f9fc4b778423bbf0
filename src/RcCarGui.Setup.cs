using UnityEngine;

public partial class RcCarGui : MonoBehaviour
{
	private void Awake()
	{
		SetReferences();
		AddListeners();
		
		// A new car appears where the first one stands.
		m_SpawnPosition = m_RcCar.transform.position;
	}
	
	//-------------------------------------------------
	// Button Positions
	//-------------------------------------------------
	
	/// <summary>
	/// The panel stands at the left edge, centred vertically, as the points box holds the top
	/// right. Inside it the two slider plates and then play beside exit share the spare space
	/// evenly; each slider is centred in its plate and the lock over the vertical one.
	/// </summary>
	private void SetButtonPositions()
	{
		m_BackgroundPos = new Vector2(0f, (Screen.height - BG_HEIGHT) / 2f);
		float lGapY = (BG_HEIGHT - BG_HSLIDER_HEIGHT - BG_VSLIDER_HEIGHT - EXIT_BUTTON_HEIGHT) / 4f;
		
		m_BgHSliderPos = new Vector2(m_BackgroundPos.x + (BG_WIDTH - BG_HSLIDER_WIDTH) / 2f, m_BackgroundPos.y + lGapY);
		m_HSliderPos = new Vector2(m_BgHSliderPos.x + (BG_HSLIDER_WIDTH - HORIZ_SLIDER_WIDTH) / 2f, m_BgHSliderPos.y + (BG_HSLIDER_HEIGHT - HORIZ_SLIDER_HEIGHT) / 2f);
		
		m_BgVSliderPos = new Vector2(m_BackgroundPos.x + (BG_WIDTH - BG_VSLIDER_WIDTH) / 2f, m_BgHSliderPos.y + BG_HSLIDER_HEIGHT + lGapY);
		m_VerticalSliderPos = new Vector2(m_BgVSliderPos.x + (BG_VSLIDER_WIDTH - VERT_SLIDER_WIDTH) / 2f, m_BgVSliderPos.y + (BG_VSLIDER_HEIGHT - VERT_SLIDER_HEIGHT) / 2f);
		m_LockPos = new Vector2(m_BgVSliderPos.x + (BG_VSLIDER_WIDTH - LOCK_WIDTH) / 2f, m_BgVSliderPos.y + (BG_VSLIDER_HEIGHT - LOCK_HEIGHT) / 2f);
		
		float lButtonY = m_BgVSliderPos.y + BG_VSLIDER_HEIGHT + lGapY;
		float lGapX = (BG_WIDTH - PLAY_BUTTON_WIDTH - EXIT_BUTTON_WIDTH) / 3f;
		m_PlayButtonPos = new Vector2(m_BackgroundPos.x + lGapX, lButtonY);
		m_ExitButtonPos = new Vector2(m_PlayButtonPos.x + PLAY_BUTTON_WIDTH + lGapX, lButtonY);
	}
}
