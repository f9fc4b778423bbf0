/*
 * A balloon target in the RC car game: when the RC car touches it, it pops. It spawns a particle,
 * pushes the car and reports its m_PointValue through RcCarBalloonPop.
 */
using UnityEngine;

public class PopBalloon : MonoBehaviour {
	
	private bool m_AlreadyPopped;
	
	public int m_PointValue;
	
	public void Awake()
	{
		m_AlreadyPopped = false;
		// Once that achievement is saved, balloons are removed at load, so none can be popped
		// again.
		if (PlayerData.HasAchievement((int)CharacterEnum.Synapse, 4))
		{
			Destroy(gameObject); 
		}
	}
	
	private void OnTriggerEnter(Collider pCollider)
	{
		Debug.Log("Pop Balloon");
		// Only a rigidbody named RC_Car counts, the name CreateCar gives the spawned car. The flag
		// stops a second contact in the same frame from scoring twice, because Destroy takes
		// effect later.
		if (pCollider.attachedRigidbody.name == "RC_Car" && !m_AlreadyPopped)
		{
			AddPoppedBalloon();
			pCollider.attachedRigidbody.AddExplosionForce(5f, transform.position, 0.3f);
			Destroy(gameObject);
		}
	}
	
	private void AddPoppedBalloon()
	{
		m_AlreadyPopped = true;
		GameObject lBalloonParticle = Instantiate(Resources.Load("RcCarGame/PoppedBalloon"), transform.position, Quaternion.Euler(Vector3.zero)) as GameObject;
		lBalloonParticle.transform.localScale = new Vector3(82f, 82f, 82f);
		lBalloonParticle.name = "PoppedBalloon";
		lBalloonParticle.transform.parent = transform.parent;
		Messenger<int>.Invoke("RcCarBalloonPop", m_PointValue);
	}
}
