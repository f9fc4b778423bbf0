/*
 * Grows this balloon uniformly while Expand(true) is in effect. Once it passes scale 15, it raises
 * Green_Ballon_Popped, collapses to zero scale, stops growing and spawns a confetti effect named
 * PopParticles.
 */
using UnityEngine;

public class GreenBalloon : MonoBehaviour {
    
	private bool m_ExpandingBalloon;

	public void Start () {
        
        m_ExpandingBalloon = false;
	}

    public void Expand(bool pExpand)
    {
        m_ExpandingBalloon = pExpand;
    }
	
	void Update () {

        if (m_ExpandingBalloon)
        {
            // Growth is 0.1 per rendered frame and is read from the x scale; from a scale of 1 it
            // passes 15 on about the 141st frame.
            float scale = transform.localScale.x + 0.1f;
            transform.localScale = new Vector3(scale, scale, scale);

            if (scale > 15)
            {
                Messenger.Invoke("Green_Ballon_Popped");
                transform.localScale = new Vector3(0, 0, 0);
                m_ExpandingBalloon = false;
                GameObject particles = Instantiate(Resources.Load("ClownSquirtGame/Confetti"), 
                                                                      new Vector3(-31.66237f, 10.20008f, -41.99581f), 
                                                                      Quaternion.Euler(Vector3.zero)) as GameObject;
                particles.name = "PopParticles";
            }
        }
	}
}
