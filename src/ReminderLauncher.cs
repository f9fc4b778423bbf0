/*
 * Opens the reminder with an "openOsit" Flash event that carries "palMessage". OnTriggerEnter
 * sends it for any collider that enters the trigger, while CompleteObjective checks that the
 * collider is named Player.
 */
using UnityEngine;

public class ReminderLauncher : MonoBehaviour
{
    string m_TmpEvtToCall;
    string m_TmpParameters;

    void OnTriggerEnter(Collider pCollider)
    {
        Debug.Log("Launching PAL Reminder");

        m_TmpEvtToCall = "openOsit";
        m_TmpParameters = "palMessage";

        // Splitting a string with no comma yields a single-element parameter array.
        ExternalInterface.DispatchFlashEvent(m_TmpEvtToCall, m_TmpParameters.Split(','));
    }

    void CompleteObjective(Collider pCollider)
    {
        if (pCollider.name == "Player")
        {
            Debug.Log("Launching PAL Reminder");

            m_TmpEvtToCall = "openOsit";
            m_TmpParameters = "palMessage";

            ExternalInterface.DispatchFlashEvent(m_TmpEvtToCall, m_TmpParameters.Split(','));
        }
    }
}
