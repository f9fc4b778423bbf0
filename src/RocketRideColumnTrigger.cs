/*
 * When an object named "ball" enters this trigger, the column animation plays, an achievement pair
 * is written through AchievementSaver and the win clip plays through an audio source that Start
 * adds to the player; "ball" is the name RocketRideIncredibleGuiTrigger gives the ball it spawns.
 */
using UnityEngine;

public class RocketRideColumnTrigger : MonoBehaviour
{

    private Animation m_ColumnAnimation;
    private AudioSource m_FeedbackAudioSource;

    public AudioClip m_WinAudio;

    /********************************
     * Unity Functions
     */

    // Use this for initialization
    void Start()
    {
        //get the member references
        m_FeedbackAudioSource = GameObject.Find("/Player").AddComponent<AudioSource>();
        m_ColumnAnimation = GameObject.Find("/CenterColumn/Center_Column_Faster").animation;

        if (m_ColumnAnimation == null)
        {
            Debug.Log("ColumnAnimation is null!");
        }
    }
    private void OnTriggerEnter(Collider pCollider)
    {
        if (pCollider.name == "ball")
        {
            m_ColumnAnimation.Play("ColumnTake001Duplicate");
            AchievementSaver saver = AchievementSaver.Initialize();
            saver.Write(6, 7);

            m_FeedbackAudioSource.clip = m_WinAudio;
            m_FeedbackAudioSource.Play();
        }
    }
}
