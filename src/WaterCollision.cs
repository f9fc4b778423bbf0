/*
 * Spawns one splash particle effect at the RC car's position the first time the car's rigidbody
 * enters this water trigger. The collision flag then blocks any further splash until
 * SetCollisionAlreadyOccurred(false) resets it.
 */
using UnityEngine;

public class WaterCollision : MonoBehaviour
{
    private bool m_CollisionAlreadyOccurred;
    private Collider m_Collider;
	private bool m_DelayCompleted = true;

    public void OnTriggerEnter(Collider pCollider)
	{
        Debug.Log("WaterCollision.OnTriggerEnter() " + pCollider.name + " " + pCollider.gameObject.name);
        // The car is matched by its attached rigidbody's name, so any collider belonging to the
        // car counts. m_DelayCompleted starts true, and nothing in this class changes it.
        if (!m_CollisionAlreadyOccurred && m_DelayCompleted &&
            pCollider.attachedRigidbody.name == "RC_Car")
		{
            m_CollisionAlreadyOccurred = true;
            m_Collider = pCollider;

            Transform carTransform = pCollider.transform;
            GameObject splash;
            
			splash = Instantiate(Resources.Load("RcCarGame/RcCar Splash Particles"),
							carTransform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
			
			splash.name = "SplashParticles";
        }
    }

    public void SetCollisionAlreadyOccurred(bool pOccurred)
    {
        m_CollisionAlreadyOccurred = pOccurred;
    }
}
