using UnityEngine;
using System.Collections.Generic;

/**
 * This script is used to share the players identity through out the game.
 * 
 * A few things to note, since PlayerData was orginally intended to be attached to the 
 * player it is now a very strange class being attached to the root of the
 * game. This was done to grant play the ability to play scenes straight into the editor.
 */
public class PlayerData : MonoBehaviour
{
	#region Message Headers
	public const string ACHIEVEMENT_LIST_UPDATE = "PlayerDataAchievementListUpdate";
	#endregion

	#region Singleton
	/// <summary>
	/// A non-null container marks the static data as set up; it lives on the root-level object kept
	/// across scene loads.
	/// </summary>
	private static GameObject m_Container;
	/**
	 * Allows game data to be initialized before the game proper is loaded.
	 */
	public static void Initialize()
	{
		// Repeated calls return here, so saved colour, gender and achievements are not reset by
		// later scenes.
		if(m_Container != null)
			return;

		m_Container = new GameObject("PlayerData");
		m_Container.AddComponent("PlayerData");
		// The default colour has all channels zero, including alpha, until a real colour is set.
		m_Color = new Color();
		// Gender defaults to male until a value is set.
		m_IsMale = true;
		m_AchievementList = new List<AchievementResponse>();
		SplorbData.Initialize();

		// Set message listeners.
		Messenger<AchievementRequest>.AddListener("achievement_complete", OnAchievementComplete);

		// Keep the container alive...
		Object.DontDestroyOnLoad(m_Container);
	}
	
	/**
	 * Clean up message listeners when this gets destroyed.
	 */
	static void OnDisable()
	{
		Messenger<AchievementRequest>.RemoveListener("achievement_complete", OnAchievementComplete);
	}
	#endregion

	#region Member Variables
	private static Color m_Color;
	private static bool m_IsMale;
	private static List<AchievementResponse> m_AchievementList;
	private static string m_SpawnLocation;
	#endregion

	#region Mutators
	public static bool IsMale
	{
		get {return m_IsMale;}
		set {m_IsMale = value;}
	}

	public static Color PlayerColor
	{
		get {return m_Color;}
		set {m_Color = value;}
	}

	public static string SpawnLocation
	{
		get {return m_SpawnLocation;}
		set {m_SpawnLocation = value;}
	}
	#endregion

	#region Achievement Methods
	/**
	 * This takes a pAchievement and adds it to the list.
	 */
	public static void AddAchievement(AchievementResponse pAchievement)
	{
		// Duplicates are kept; nothing here checks whether the achievement is already listed.
		m_AchievementList.Add(pAchievement);
	}

	/**
	 * Whole sale replaces the m_AchievementList with pList.
	 */
	public static void SetAchievementList(List<AchievementResponse> pList)
	{
		// The caller's list is stored itself, not a copy, so later additions also change that
		// list.
		m_AchievementList = pList;
	}

	/**
	 * Determines if the achievement pQuestId / pId is in the achievement list.
	 * This might change if players are at risk of gaining
	 * two of the same achievements that differ in quest_id.
	 */
	public static bool HasAchievement(int pQuestId, int pId)
	{
		// This relies on List.Contains, so a match depends on how AchievementResponse defines
		// equality.
		return m_AchievementList.Contains(new AchievementResponse(pQuestId, pId));
	}

	/**
	 * This determines if the user has the Achievement pAchievement in their list.
	 */
	public static bool HasAchievement(AchievementResponse pAchievement)
	{
		return m_AchievementList.Contains(pAchievement);
	}

	/**
	 * This returns a read-only version of m_AchievementList that can be displayed
	 * to other parts of the game.
	 */
	public static System.Collections.ObjectModel.ReadOnlyCollection<AchievementResponse> GetAchievementList()
	{
		// The wrapper is a live view: later additions show through it, but a list swapped in by
		// SetAchievementList does not.
		return m_AchievementList.AsReadOnly();
	}

	/**
	 * Capturing a message to our single method to add achievements. It then broadcasts
	 * that the list has been updated.
	 * @param pAchievement - AchievementRequest
	 */
	private static void OnAchievementComplete(AchievementRequest pAchievement)
	{
		// Add this achievement.
		AddAchievement(new AchievementResponse(pAchievement.QuestId, pAchievement.Id));

		// Let interested scripts know that their data is obsolete.
		Messenger.Invoke(ACHIEVEMENT_LIST_UPDATE);
	}
	#endregion

	/**
	 * These methods are saved for testing purposes in service of others that need
	 * this file to be compiled without all the data being sent from the backend.
	 */
	public static void TestingOnly()
	{
		// Initialize does nothing if data already exists, so these test achievements are added on
		// top of any current list.
		Initialize();
		PlayerColor = Color.black;
		IsMale = true;
        AddAchievement(new AchievementResponse(0, 3));
        AddAchievement(new AchievementResponse(0, 4));
        AddAchievement(new AchievementResponse(0, 5));
        AddAchievement(new AchievementResponse(0, 6));
        AddAchievement(new AchievementResponse(0, 7));
        AddAchievement(new AchievementResponse(0, 8));
        AddAchievement(new AchievementResponse(0, 2));
        AddAchievement(new AchievementResponse(1, 1));
        AddAchievement(new AchievementResponse(1, 16));
        AddAchievement(new AchievementResponse(1, 4));
        AddAchievement(new AchievementResponse(1, 7));
        AddAchievement(new AchievementResponse(1, 8));
        AddAchievement(new AchievementResponse(1, 9));
        AddAchievement(new AchievementResponse(1, 6));
        AddAchievement(new AchievementResponse(1, 14));
        AddAchievement(new AchievementResponse(1, 15));
        AddAchievement(new AchievementResponse(2, 1));
        AddAchievement(new AchievementResponse(2, 18));
        AddAchievement(new AchievementResponse(6, 6));
        AddAchievement(new AchievementResponse(2, 11));
        AddAchievement(new AchievementResponse(2, 10));
        AddAchievement(new AchievementResponse(3, 1));
        AddAchievement(new AchievementResponse(3, 6));
        AddAchievement(new AchievementResponse(3, 3));
        AddAchievement(new AchievementResponse(2, 14));
        AddAchievement(new AchievementResponse(2, 13));
        AddAchievement(new AchievementResponse(2, 7));

		AchievementUtil.StockTheVutron(m_AchievementList);
	}
}
