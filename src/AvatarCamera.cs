using UnityEngine;

//-----------------------------------------------------------------------------
// DESCRIPTION: The player's camera. In walk mode it follows the player; in look
// mode (the look button) it sits at the player's head, turns with the mouse and
// scans what lies under the centre of the screen when the space bar is pressed.
//-----------------------------------------------------------------------------

public class AvatarCamera : MonoBehaviour
{
	// Degrees turned per unit of mouse axis
	private const float LOOK_SPEED = 2.0f;
	// Look mode can't tip further up or down than this
	private const float MAX_PITCH = 80.0f;
	// Only objects this close can be scanned
	private const float SCAN_DISTANCE = 100.0f;
	// Unity's default button for the space bar
	private const string SCAN_BUTTON = "Jump";

	// Walk mode: distance behind the player and height above it
	public float followDistance = 5.0f;
	public float cameraHeight = 1.0f;

	// The player
	private Transform m_Player;
	// True in look mode
	private bool m_Zoomed;
	// Look mode angles: x is pitch, y is yaw
	private Vector3 m_LookAngles;
	// False while a station has taken the walk and look buttons
	private bool m_ButtonsEnabled;

	void Awake()
	{
		m_Zoomed = false;
		m_ButtonsEnabled = true;

		Messenger.AddListener("MainGuiLookClicked", OnLookClicked);
		Messenger.AddListener("MainGuiWalkClicked", OnWalkClicked);
		Messenger.AddListener("MainGuiDisableButtons", OnDisableAllButtons);
		Messenger.AddListener("MainGuiEnableButtons", EnableAllButtons);
		Messenger<string, bool>.AddListener("MainGuiEnableButton", OnEnableButton);
	}

	void OnDestroy()
	{
		Messenger.RemoveListener("MainGuiLookClicked", OnLookClicked);
		Messenger.RemoveListener("MainGuiWalkClicked", OnWalkClicked);
		Messenger.RemoveListener("MainGuiDisableButtons", OnDisableAllButtons);
		Messenger.RemoveListener("MainGuiEnableButtons", EnableAllButtons);
		Messenger<string, bool>.RemoveListener("MainGuiEnableButton", OnEnableButton);
	}

	void LateUpdate()
	{
		if (m_Zoomed)
		{
			float pitch = m_LookAngles.x > 180 ? m_LookAngles.x - 360 : m_LookAngles.x;
			pitch = Mathf.Clamp(pitch - InputManager.GetAxis("Mouse Y") * LOOK_SPEED, -MAX_PITCH, MAX_PITCH);
			float yaw = m_LookAngles.y + InputManager.GetAxis("Mouse X") * LOOK_SPEED;
			m_LookAngles = new Vector3(pitch, yaw, 0);
			PlaceLookView();

			if (InputManager.GetButtonDown(SCAN_BUTTON))
			{
				Scan();
			}
		}
		else if (FindPlayer())
		{
			transform.position = m_Player.position - m_Player.forward * followDistance + Vector3.up * cameraHeight;
			transform.LookAt(m_Player);
		}
	}

	/// <summary>
	/// Enters look mode facing the given angles. The camera is disabled so the view holds still
	/// until the station enables it again for the player to steer.
	/// </summary>
	public void ForceLookView(Vector3 pEulerAngles)
	{
		m_Zoomed = true;
		m_LookAngles = pEulerAngles;
		PlaceLookView();
		enabled = false;
	}

	/// <summary>
	/// Lets the walk and look buttons act on the camera again after a station took them.
	/// </summary>
	public void EnableAllButtons()
	{
		m_ButtonsEnabled = true;
	}

	public bool IsZoomed()
	{
		return m_Zoomed;
	}

	private void OnLookClicked()
	{
		if (!m_ButtonsEnabled || m_Zoomed)
		{
			return;
		}
		m_Zoomed = true;
		// Look mode starts level, facing the way the player faces.
		float yaw = FindPlayer() ? m_Player.eulerAngles.y : transform.eulerAngles.y;
		m_LookAngles = new Vector3(0, yaw, 0);
	}

	private void OnWalkClicked()
	{
		if (!m_ButtonsEnabled)
		{
			return;
		}
		m_Zoomed = false;
		// Walking gives the player back the controller that a station took.
		if (FindPlayer())
		{
			m_Player.GetComponent<ThirdPersonController>().enabled = true;
		}
	}

	private void OnDisableAllButtons()
	{
		m_ButtonsEnabled = false;
	}

	private void OnEnableButton(string pButton, bool pEnabled)
	{
		// A station gives back the walk or look button one at a time.
		if (pEnabled && (pButton == "MainGuiWalkButton" || pButton == "MainGuiLookButton"))
		{
			m_ButtonsEnabled = true;
		}
	}

	/// <summary>
	/// Scans the collider under the centre of the screen: the scan is saved as an achievement and
	/// announced by its collider name.
	/// </summary>
	private void Scan()
	{
		Vector3 point = new Vector3(camera.pixelWidth / 2, camera.pixelHeight / 2, 0);
		Ray ray = camera.ScreenPointToRay(point);
		RaycastHit hit;

		if (!Physics.Raycast(ray, out hit, SCAN_DISTANCE))
		{
			return;
		}

		string objectName = hit.collider.name;
		Debug.Log("Scanned " + objectName);

		AchievementUtil.SaveScannedObject(objectName);
		Messenger<string>.Invoke("SplorbItemScanned", objectName);

		if (objectName == "Flibutar")
		{
			Messenger.Invoke(CyronTerminalTwo.FLIBUTAR_SCANNED);
		}
	}

	// The camera sits at the player, cameraHeight up, and faces the look angles.
	private void PlaceLookView()
	{
		if (FindPlayer())
		{
			transform.position = m_Player.position + Vector3.up * cameraHeight;
		}
		transform.eulerAngles = m_LookAngles;
	}

	// The player may be spawned after the camera, so it is looked up until found.
	private bool FindPlayer()
	{
		if (m_Player == null)
		{
			GameObject player = GameObject.Find("/Player");
			if (player != null)
			{
				m_Player = player.transform;
			}
		}
		return m_Player != null;
	}
}
