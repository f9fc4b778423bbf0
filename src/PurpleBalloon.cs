/*
 * Grows this object uniformly while Expand(true) is in effect, then pops it past scale 15: it
 * broadcasts a pop message, collapses to zero scale, stops growing and spawns confetti.
 */
using UnityEngine;

public class PurpleBalloon : MonoBehaviour
{
  private bool m_ExpandingBalloon;
  
  //---------------------------------------
  // MonoBehaviour Functions
  //---------------------------------------
  public void Awake()
  {
    m_ExpandingBalloon = false;
  }
  
  public void Expand(bool pExpand)
  {
    m_ExpandingBalloon = pExpand;
  }
  
  private void Update()
  {
    if(m_ExpandingBalloon)
    {
      // Growth is 0.1 per frame, not per second, so from scale 1 the pop comes on frame 141; only
      // the x scale is read.
      float temp = transform.localScale.x + 0.1f;
      transform.localScale = new Vector3(temp, temp, temp);
      
      if(temp > 15)
      {
        Messenger.Invoke("Purple_Ballon_Popped");
        transform.localScale = new Vector3(0, 0, 0);
        m_ExpandingBalloon = false;
        
        GameObject confetti = (GameObject)Instantiate(Resources.Load("ClownSquirtGame/Confetti"), new Vector3(-7.829878f, 10.60839f, -55.04536f), Quaternion.Euler(Vector3.zero));
        confetti.name = "PopParticles";
      }
    }
  }
}
