/*
 * Drives the ball props and two animations of a scene. Awake hides ball one's renderer and
 * deactivates ball three. The private helpers reveal ball one, hide ball three again, swap ball
 * two for ball three, or reveal ball one while starting the wheel-and-axle and rope clips
 * together.
 */
using UnityEngine;

public class RocketRideAnimeManipulator : MonoBehaviour
{
    // references
    public GameObject m_BallOne;
    public GameObject m_BallTwo;
    public GameObject m_BallThree;

    public Animation m_WheelAndAxle;
    public Animation m_RopeFix;

    /********************************
     * Unity functions
     */

    // Use this for initialization
    void Awake()
    {
        if (m_BallOne == null)
        {
            Debug.Log("BallOne is null!");
        }

        if (m_BallTwo == null)
        {
            Debug.Log("BallTwo is null!");
        }

        if (m_BallThree == null)
        {
            Debug.Log("BallThree is null!");
        }

        if (m_WheelAndAxle == null)
        {
            Debug.Log("WheelAndAxle is null!");
        }

        if (m_RopeFix == null)
        {
            Debug.Log("RopeFix is null!");
        }

        // Set the initial state of the scene
        m_BallOne.renderer.enabled = false;
        m_BallThree.active = false;
    }

    private void EnableBallOne()
    {
        // Only the renderer is toggled, so ball one stays active in the scene while it is hidden.
        m_BallOne.renderer.enabled = true;
    }

    private void DisableBallThree()
    {
        m_BallThree.active = false;
    }

    private void SwapBalls()
    {
        m_BallTwo.active = false;
        m_BallThree.active = true;
    }

    private void ActivateWheelAndAxle()
    {
        EnableBallOne();

        m_WheelAndAxle.Play("Take 001");
        m_RopeFix.Play("Rope001");
    }
}
