/*
 * Once a second, rolls a 1-in-30 chance and on success spawns one of eight colored balloon prefabs
 * from Resources at this object's position and rotation, renaming the clone by color.
 */
using UnityEngine;

public class BalloonEscape : MonoBehaviour {
	int m_Escape;
	int m_BalloonType;
	
	// Use this for initialization
	void Start () {
		// InvokeRepeating finds the method by its name string, first after 1 second and then every
		// second, so renaming Randomness silently stops spawning.
		InvokeRepeating("Randomness", 1, 1);
	}
	
	void Randomness () 
	{
		// Integer Random.Range excludes its upper bound, so this yields 1 to 30 and the check
		// below passes on about one tick in 30.
		m_Escape = Random.Range(1, 31);
		
		if(m_Escape == 30)
		{
			// Yields 1 to 8, so exactly one branch below runs, each color with a 1-in-8 chance.
			m_BalloonType = Random.Range(1, 9);	
			GameObject m_Ball;
			if(m_BalloonType == 1)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonBlue"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonBlue";
			}
			else if(m_BalloonType == 2)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonRed"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonRed";
			}
			else if(m_BalloonType == 3)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonGreen"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonGreen";
			}
			else if(m_BalloonType == 4)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonYellow"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonYellow";
			}
			else if(m_BalloonType == 5)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonPurple"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonPurple";
			}
			else if(m_BalloonType == 6)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonCyan"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonCyan";
			}
			else if(m_BalloonType == 7)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonPink"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonPink";
			}
			else if(m_BalloonType == 8)
			{
				m_Ball = Instantiate(Resources.Load("Carnival2/NewBalloonOrange"), gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				m_Ball.name = "EscapedBalloonOrange";
			}
		}
	}
}
