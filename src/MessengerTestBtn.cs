using UnityEngine;

public class MessengerTestBtn : MonoBehaviour
{
    const string m_BtnLabel = "Listeners";
    static GameObject m_Container;
    // Top left, clear of the main GUI's row at the bottom and the quality menu at the top right.
    static Rect m_Button = new Rect(10, 10, 100, 30);

    void OnGUI()
    {
        // Prints the currently registered message listeners each time it is clicked.
        if (GUI.Button(m_Button, m_BtnLabel))
        {
            Messenger.ListListeners();
        }
    }
}
