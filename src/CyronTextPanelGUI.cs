using UnityEngine;
using System.Collections;

public class CyronTextPanelGUI : MonoBehaviour {
	
	private const int BG_WIDTH 			= 498;
	private const int BG_HEIGHT 		= 156;
	
	private const int TEXT_WIDTH		= 378;
	private const int TEXT_HEIGHT		= 186;
	
	// Below the 105 px splorb bar that station 4 shows along the top left.
	private const int TOP_MARGIN		= 110;
	
	public GUIStyle m_RacuBGStyle;
	private Vector2 m_BgPos;
	
	public GUIStyle m_TextStyle;
	private Vector2 m_TextPos;
	
	private string m_Text;

	public GUIStyle m_ButtonStyle;
	private bool 	m_DisplayDialog;
	private AudioSource m_ReplayAudioSource;
	private int		m_ReplayCount;
	
	void OnGUI() 
	{
		//background box
		Rect BgRect = new Rect(m_BgPos.x, m_BgPos.y, BG_WIDTH, BG_HEIGHT);
		GUI.Box(BgRect,"", m_RacuBGStyle);
		
		//text box
		Rect TextRect = new Rect(m_TextPos.x, m_TextPos.y, TEXT_WIDTH, TEXT_HEIGHT);
		GUI.Box(TextRect,m_Text, m_TextStyle);
		
		if(m_ReplayAudioSource != null)
		{
			// The replay button is placed relative to the background box: 107 px in from its right
			// edge and 108 px down from its top.
			Rect BtnRect = new Rect(m_BgPos.x + BG_WIDTH - 107
					, m_BgPos.y + 108, 77, 47);		// replay button
			
			if(GUI.Button(BtnRect,"", m_ButtonStyle))
			{
				// Every click starts a new coroutine; only the latest one sends "CyronRacuIdle".
				StartCoroutine(OnReplayAudioBtnClick());
			}
		}
	}
	
	public void DisplayDialog(string pText)
	{
		DisplayDialog(pText, null);
	}
	
	// Shows the text in the panel, centred near the top of the screen, below the splorb bar. The
	// audio source is kept for the replay button; with null the button is not drawn.
	public void DisplayDialog(string pText, AudioSource pAudioSource)
	{
		m_Text = pText;
		m_ReplayAudioSource = pAudioSource;
		
		m_BgPos = new Vector2((Screen.width - BG_WIDTH) / 2, TOP_MARGIN);
		// The text is centred across the background and starts at its top.
		m_TextPos = new Vector2(m_BgPos.x + (BG_WIDTH - TEXT_WIDTH) / 2, m_BgPos.y);
		
		m_DisplayDialog = true;
		// The stations hide the panel by disabling it, so every new dialog shows it again.
		enabled = true;
	}
	
	IEnumerator OnReplayAudioBtnClick()
	{
		Debug.Log("OnReplayAudioBtnClick()");
		
		int replay = ++m_ReplayCount;
		m_ReplayAudioSource.Play();
		Messenger.Invoke("CyronRacuTalk");
		
		// The talk animation lasts a fixed 6 s and is not tied to the length of the clip.
		yield return new WaitForSeconds(6.0f);
		
		if(replay == m_ReplayCount)
			Messenger.Invoke("CyronRacuIdle");
	}
}
