/*
 * Records achievement m_Id of quest m_QuestId through AchievementSaver once, when this object's
 * Start runs.
 */
using UnityEngine;

public class OnZoneLoad : MonoBehaviour
{
  #region Public exposed variables

  public int m_Id;
  public int m_QuestId;

  #endregion

  #region Custom methods

  void Start ()
  {
    AchievementSaver save;
    save = AchievementSaver.Initialize();
    save.Write(m_QuestId, m_Id);
  }

  #endregion
}
