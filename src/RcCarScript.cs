/*
 * Drives an RC car along local X. Each physics step it pins local Z, and while thrust is active it
 * pushes the car toward negative X. It asks for the car's removal through the "RcCarDestroyCar"
 * message. Thrust starts with ApplyThrust and ends when the car enters EndThrustTrigger, which
 * schedules removal after five seconds. A car moving toward positive X beyond local X -0.4 gets a
 * 2.5-second grace period and is removed only if it is still moving that way.
 */
using UnityEngine;
using System.Collections;

public class RcCarScript : MonoBehaviour
{
    private bool m_RemovingCar = false;
    private bool m_ThrustActive = false;

    public void Awake()
    {
        m_RemovingCar = false;
        m_ThrustActive = false;
    }

    public void FixedUpdate()
    {
        float localSpeed = rigidbody.velocity.x;
        float currentLocalPosX = transform.localPosition.x;
        float currentLocalPosY = transform.localPosition.y;

        // Local Z is overwritten every fixed step, which keeps the car on a single track line
        // whatever the physics does to it.
        transform.localPosition = new Vector3(currentLocalPosX, currentLocalPosY, -1.335485f);

        if (m_ThrustActive)
        {
            rigidbody.AddForce(-15.0f, 0.0f, 0.0f);
        }

        // m_RemovingCar stops a new check coroutine from starting on every fixed step while one is
        // already waiting.
        if (localSpeed > 0.01 && (m_RemovingCar == false))
        {
            if (transform.localPosition.x > -0.4f)
            {
                StartCoroutine(RemoveBackwardsMovingCar(2.5f));
            }
        }
    }

    public void ApplyThrust()
    {
        m_ThrustActive = true;
    }

    IEnumerator RemoveBackwardsMovingCar(float pWaitTime)
    {
        Debug.Log("removing because Moving backwards!");

        m_RemovingCar = true;
        yield return new WaitForSeconds(pWaitTime);
        // Clearing the flag lets a later backward movement start a fresh check if this one does
        // not remove the car.
        m_RemovingCar = false;

        if (rigidbody.velocity.x > 0.01)
        {
            Messenger.Invoke("RcCarDestroyCar");
        }
    }
    private void OnTriggerEnter(Collider pCollider)
    {
        Debug.Log("RcCarScript.OnTriggerEnter() " + pCollider.name);

        if (pCollider.name == "EndThrustTrigger")
        {
            Debug.Log("EndThrustTrigger collision!");
            m_ThrustActive = false;
            
            if (m_RemovingCar == false)
                StartCoroutine(DestroyCar());
        }
    }

    IEnumerator DestroyCar()
    {
       
        m_RemovingCar = true;
        yield return new WaitForSeconds(5f);
        Debug.Log("Removing car.");
        Messenger.Invoke("RcCarDestroyCar");
    }
}
