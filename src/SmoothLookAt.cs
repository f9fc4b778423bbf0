using UnityEngine;
 
/**
 * Put this script on something you want to rotate to look at a target.
 */
public class SmoothLookAt : MonoBehaviour 
{	
	public Transform 	m_Target;
	public float 		m_Damping = 6.0f;
	public bool			m_Smooth = true;
 
	// Use this for initialization
	void Start() 
	{
		// Freezing physics rotation keeps the rigidbody from fighting the rotation set here.
		if(rigidbody!=null)
			rigidbody.freezeRotation = true;
	}
	
	/// <summary>
	/// LateUpdate runs after all Update calls, so the aim uses the target's final position for the
	/// frame.
	/// </summary>
	void LateUpdate() 
	{
		if(m_Target!=null)
		{
			if(m_Smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(m_Target.position - transform.position);
				// The slerp fraction is deltaTime times damping; at 60 fps with damping 6 it
				// covers about 10% of the remaining angle per frame.
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * m_Damping);
			}
			else
			{
				// Just lookat
				transform.LookAt(m_Target);
			}
		}
	}
}
