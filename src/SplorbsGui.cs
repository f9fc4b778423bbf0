/*
 * Draws a background strip with five simple-machine buttons (lever, incline, screw, pulley, wheel
 * & axle), each textured by how many splorbs of that kind are earned. Awake subscribes to the
 * messenger and builds the styles from SplorbData counts, and later SPLORB_EARNED messages restyle
 * the buttons. OnEnable places the buttons and starts a slide-in animation that OnGUI applies as a
 * vertical offset. Clicking a button sends an RfidCardSwiped message naming a splorb number.
 */
using UnityEngine;
using System.Collections;

public partial class SplorbsGui : MonoBehaviour
{
	// CONSTANTS
	const float BG_WIDTH = 607f;
	const float BG_HEIGHT = 105f;
	const float BTN_WIDTH = 72f;
	const float BTN_HEIGHT = 72f;
	
	// INSPECTOR ASSIGNMENTS
	public Texture m_BackgroundTexture;
	
	// CLASSWIDE VARIABLES
	private Vector2 m_BackgroundPos;
	/// <summary>
	/// When false, OnGUI draws only the background.
	/// </summary>
	private bool m_DisplayButtons;
	/// <summary>
	/// Vertical offset added to every button's y; AnimateButtons moves it from -100 toward 0.
	/// </summary>
	private float m_PositionLerp;
	private float m_sizeLerp;
	private float m_widthLerp;
	private float normalWidth;
	
	// LEVER FULCRUM
	public Texture2D[] m_LeverFulcrumTextures;
	private GUIStyle m_LeverFulcrumStyle;
	private Vector2 m_LeverFulcrumPos;

	// INCLINE
	public Texture2D[] m_InclineTextures;
	private GUIStyle m_InclineStyle;
	private Vector2 m_InclinePos;

	// SCREW
	public Texture2D[] m_ScrewTextures;
	private GUIStyle m_ScrewStyle;
	private Vector2 m_ScrewPos;
	
	// PULLEY
	public Texture2D[] m_PulleyTextures;
	private GUIStyle m_PulleyStyle;
	private Vector2 m_PulleyPos;

	// WHEEL & AXLE
	public Texture2D[] m_WheelAxleTextures;
	private GUIStyle m_WheelAxleStyle;
	private Vector2 m_WheelAxlePos;
	
	/*** LISTENERS ***/
	
	private void Awake(){
		// InitializeStyles calls OnSplorbEarned directly, so the buttons have textures before any
		// SPLORB_EARNED message arrives.
		AddListeners();
		InitializeStyles();
	}
	
	private void AddListeners(){
		// RemoveListeners unsubscribes itself as well, so one scene unload detaches both handlers
		// from the messenger.
		Messenger.AddListener("P429SceneUnload", RemoveListeners);
		Messenger<int, int, int, int, int>.AddListener("SPLORB_EARNED", OnSplorbEarned);
	}
	
	private void RemoveListeners(){
		Messenger.RemoveListener("P429SceneUnload", RemoveListeners);
		Messenger<int, int, int, int, int>.RemoveListener("SPLORB_EARNED", OnSplorbEarned);
	}
	
	/*** END LISTENERS ***/

	
	
	/*** RENDERING ***/
	
	private void OnGUI(){
		// BACKGROUND
		Rect bgRect = new Rect(m_BackgroundPos.x, m_BackgroundPos.y, BG_WIDTH, BG_HEIGHT);
		// The background is drawn every GUI pass, whether or not the buttons are shown.
		GUI.DrawTexture(bgRect, m_BackgroundTexture);
		
		if(m_DisplayButtons){
			// LEVER BUTTON
			Rect leverButtonRect = new Rect(m_LeverFulcrumPos.x, m_LeverFulcrumPos.y + m_PositionLerp, BTN_WIDTH, BTN_HEIGHT);
			// GUI.Button returns true on the pass where the click completes, so the handler runs
			// from inside OnGUI.
			if(GUI.Button(leverButtonRect,"", m_LeverFulcrumStyle)){
				OnLeverFulcrumClick();
			}
			
			// INCLINE BUTTON
			Rect inclineButtonRect = new Rect(m_InclinePos.x, m_InclinePos.y + m_PositionLerp, BTN_WIDTH, BTN_HEIGHT);
			if(GUI.Button(inclineButtonRect,"", m_InclineStyle)){
				OnInclineClick();
			}
			
			// SCREW BUTTON
			Rect screwButtonRect = new Rect(m_ScrewPos.x, m_ScrewPos.y + m_PositionLerp, BTN_WIDTH, BTN_HEIGHT);
			if(GUI.Button(screwButtonRect, "", m_ScrewStyle)){
				OnScrewClick();
			}
			
			// PULLEY BUTTON
			Rect pulleyButtonRect = new Rect(m_PulleyPos.x, m_PulleyPos.y + m_PositionLerp, BTN_WIDTH, BTN_HEIGHT);
			if(GUI.Button(pulleyButtonRect, "", m_PulleyStyle)){
				OnPulleyClick();
			}
			
			// WHEEL & AXLE BUTTON
			Rect wheelAxleButtonRect = new Rect(m_WheelAxlePos.x, m_WheelAxlePos.y + m_PositionLerp, BTN_WIDTH, BTN_HEIGHT);
			if(GUI.Button(wheelAxleButtonRect, "", m_WheelAxleStyle)){
				OnWheelAxleClick();
			}
		}
	}
	
	private void OnEnable(){
		// Positions are set before the buttons are shown, because OnGUI reads them as soon as
		// m_DisplayButtons is true.
		SetButtonPositions();
		SetDisplayButtons(true);
	}

	private IEnumerator AnimateButtons(){
		float totalTime = 3f;
		float currentTime = 0f;
		
		// slide buttons down
		while(currentTime < totalTime){
			currentTime += Time.deltaTime;
			
			float t = 0.7f;
			// Lerp clamps t at 1, so at 0.7 per second the offset reaches 0 after about 1.43 s and
			// stays there for the rest of the 3 s loop. At 0.5 s it is -100 + 0.35 × 100 = -65.
			m_PositionLerp = Mathf.Lerp(-100f, 0f, currentTime * t);
			
			yield return true;
		}
	}
	
	public void SetDisplayButtons(bool pDisplay){
		m_DisplayButtons = pDisplay;
		// The slide-in restarts on every call, whether showing or hiding.
		StartCoroutine(AnimateButtons());
	}
	
	/*** END RENDERING ***/
	
	/*** BUTTON CLICKS ***/
	
	private void OnLeverFulcrumClick(){
		Messenger<string,string>.Invoke("RfidCardSwiped", "Splorb 1", "");
	}
	
	private void OnInclineClick(){
		Messenger<string,string>.Invoke("RfidCardSwiped", "Splorb 2", "");
	}
	
	private void OnScrewClick(){
		// Screw sends "Splorb 4" and pulley sends "Splorb 3", so the numbers do not follow the
		// order in which the buttons are drawn.
		Messenger<string,string>.Invoke("RfidCardSwiped", "Splorb 4", "");
	}
	
	private void OnPulleyClick(){
		Messenger<string,string>.Invoke("RfidCardSwiped", "Splorb 3", "");
	}
	
	private void OnWheelAxleClick(){
		Messenger<string,string>.Invoke("RfidCardSwiped", "Splorb 5", "");
	}
	
	/*** END BUTTON CLICKS ***/
	
	/*** MEAT AND POTATOES ***/
	
	private void OnSplorbEarned(int pLevers, int pInclines,int pScrew, int pPulley, int pWheels){
		// Each count indexes its texture array directly. Every array therefore needs an entry for
		// each count passed in, plus index 5, which becomes the hover image when a count equals 4.
		GUIStyleState styleState = new GUIStyleState();
		
		// LEVERS
		styleState.background = m_LeverFulcrumTextures[pLevers];
		m_LeverFulcrumStyle.normal = styleState;
		
		if(pLevers == 4){
			styleState.background = m_LeverFulcrumTextures[5];
			m_LeverFulcrumStyle.hover  = styleState;
		}
		
		// INCLINES
		styleState.background = m_InclineTextures[pInclines];
		m_InclineStyle.normal = styleState;
		
		if(pInclines == 4){
			styleState.background = m_InclineTextures[5];
			m_InclineStyle.hover  = styleState;
		}
		
		// SCREW
		styleState.background = m_ScrewTextures[pScrew];
		m_ScrewStyle.normal = styleState;
		
		if(pScrew == 4){
			styleState.background = m_ScrewTextures[5];
			m_ScrewStyle.hover  = styleState;
		}
		
		// PULLEY
		styleState.background = m_PulleyTextures[pPulley];
		m_PulleyStyle.normal = styleState;
		
		if(pPulley == 4){
			styleState.background = m_PulleyTextures[5];
			m_PulleyStyle.hover  = styleState;
		}
		
		// WHEEL & AXLE
		styleState.background = m_WheelAxleTextures[pWheels];
		m_WheelAxleStyle.normal = styleState;
		
		if(pWheels == 4){
			styleState.background = m_WheelAxleTextures[5];
			m_WheelAxleStyle.hover  = styleState;
		}
		
	}
	
	private void InitializeStyles(){
		// SplorbData is initialized before its counts are read. The array is taken in the order
		// lever, incline, screw, pulley, wheel & axle, which matches OnSplorbEarned's parameters.
		SplorbData.Initialize();
		int[] splorbArray = SplorbData.GetAllSplorbsCount();
		
		// CLASS INSTANTIATION
		m_LeverFulcrumStyle = new GUIStyle();
		m_InclineStyle = new GUIStyle();
		m_ScrewStyle = new GUIStyle();
		m_PulleyStyle = new GUIStyle();
		m_WheelAxleStyle = new GUIStyle();

		
		// The styles must exist before this call, since it assigns their normal and hover states.
		OnSplorbEarned(splorbArray[0], splorbArray[1], splorbArray[2], splorbArray[3], splorbArray[4]);
	}

}
