/*
 * On each enable it steps through five textures, 0.5 s apart, at a fixed 72 by 72 spot. After
 * about two seconds it swaps the picture for a clickable button that broadcasts
 * FLIB_BUTTON_PRESSED through Messenger. m_AnimComplete is reset only in Awake, so a later
 * re-enable shows the button at once.
 */
using UnityEngine;
using System.Collections;

public class FlibSplorbGui : MonoBehaviour {
	
	public GUIStyle m_FlibuitarStyle;
	private Vector2 m_FlibuitarPos;

	private bool m_DisplayButton;
	private bool m_AnimComplete;
	private Texture2D m_CurrentTexture;
	
	/// <summary>
	/// The flibuitar textures array where 
	/// 
	/// [0] is off
	/// [1] is partially on
	/// [2] is 50%
	/// [3] is 75%	
	/// [4] is on
	/// </summary>
	public Texture2D[] 		m_FlibuitarTextures;

   
	void Awake()
	{
		m_AnimComplete = false;	
	}
	
	public void SetDisplayButton(bool pDisplay)
	{
		m_DisplayButton = pDisplay;
	}
	
	void OnEnable()
	{
		SetDisplayButton(true);
		StartCoroutine(StartAnimation());
	}

	IEnumerator StartAnimation()
	{
		// m_FlibuitarTextures must hold at least five entries, indexes 0 to 4.
		m_CurrentTexture = m_FlibuitarTextures[0];

		yield return new WaitForSeconds(0.5f);

		m_CurrentTexture = m_FlibuitarTextures[1];
		
		yield return new WaitForSeconds(0.5f);

		m_CurrentTexture = m_FlibuitarTextures[2];
		
		yield return new WaitForSeconds(0.5f);

		m_CurrentTexture = m_FlibuitarTextures[3];
		
		yield return new WaitForSeconds(0.5f);
		
		m_CurrentTexture = m_FlibuitarTextures[4];
		
		m_AnimComplete = true;
	}	
	
	void OnGUI()
	{
		if(m_DisplayButton)
		{
			// Until the last frame is set, the current texture is drawn without taking clicks.
			if(m_AnimComplete)
			{
				Rect FlibRect = new Rect(268, 3, 72, 72); 	// guitar
				if( GUI.Button(FlibRect,"", this.m_FlibuitarStyle))
				{
					OnFlibuitarClick();
				}	
			}
			else
			{	
				Rect FlibRect = new Rect(268, 3, 72, 72);
				GUI.DrawTexture(FlibRect, this.m_CurrentTexture);
			}
		}
	}
	
	void OnFlibuitarClick()
	{
		Messenger.Invoke("FLIB_BUTTON_PRESSED");
	}
}
