using UnityEngine;

public class MessengerTestBtn : MonoBehaviour
{
    const string m_BtnLabel = "Listeners";
    static GameObject m_Container;
    static Rect m_Button;

    void OnGUI()
    {
        // Prints the currently registered message listeners each time it is clicked.
        if (GUI.Button(m_Button, m_BtnLabel))
        {
            Messenger.ListListeners();
        }
    }
}
