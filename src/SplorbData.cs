/*
 * Keeps five static lists of four flags each, one list per splorb name, that survive scene loads.
 * Initialize must run before any other call; it creates a container object kept alive with
 * DontDestroyOnLoad and fills each list with false. SetItemOnList marks a slot, GetSplorbCount
 * counts the marked slots, and DispatchSplorbCounts sends all five counts in one "SPLORB_EARNED"
 * message.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplorbData : MonoBehaviour 
{
	#region Constants
	public const string 	LEVER_FULCRUM_LIST = "LeverFulcrumSplorbList";
	public const string		INCLINE_LIST = "InclineSplorbList";
	public const string		SCREW_LIST = "ScrewSplorbList";
	public const string		PULLEY_LIST = "PulleySplorbList";
	public const string		WHEELAXLE_LIST = "WheelAxleSplorbList";
	
	public const string 	GAME_OBJECT_NAME = "SplorbData";
	
	private const int		SPLORB_FILL_SIZE = 4;
	#endregion Constants
	

	#region Attributes
	
	/// <summary>
	/// A non-null container marks the data as initialized.
	/// </summary>
	private static GameObject	m_Container;
	
	private static List<bool>	m_LeverFulcrumSplorbList;
	private static List<bool>	m_InclineSplorbList;
	private static List<bool>	m_ScrewSplorbList;
	private static List<bool>	m_PulleySplorbList;
	private static List<bool>	m_WheelAxleSplorbList;

	#endregion Attributes


	#region Class Methods
	public static void Initialize()
	{
		// Repeat calls return here, so flags set earlier are not reset.
		if( m_Container != null )
			return;
		
		m_Container = new GameObject( GAME_OBJECT_NAME );

		m_Container.AddComponent<SplorbData>();

		m_LeverFulcrumSplorbList = InitializeUnfilledSplorb();
		m_InclineSplorbList = InitializeUnfilledSplorb();
		m_ScrewSplorbList = InitializeUnfilledSplorb();
		m_PulleySplorbList = InitializeUnfilledSplorb();
		m_WheelAxleSplorbList = InitializeUnfilledSplorb();
		
		Object.DontDestroyOnLoad( m_Container );
	}
	
	private static List<bool> InitializeUnfilledSplorb()
	{
		// Capacity and count both equal SPLORB_FILL_SIZE, so the valid indexes are 0 to 3.
		List<bool> 	listToReturn = new List<bool>( SPLORB_FILL_SIZE );
		
		for( int i = 0; i < SPLORB_FILL_SIZE; ++i )
			listToReturn.Add( false );
		
		return listToReturn;
	}
	
	public static void SetItemOnList( string pListName, int pIndex )
	{
		Debug.Log ( pListName + " " + pIndex );
		List<bool> fillList = SplorbData.GetList( pListName );
		// Setting a slot that is already true changes nothing, so collecting the same index twice
		// does not raise the count; an index outside 0–3 throws ArgumentOutOfRangeException.
		fillList[ pIndex ] = true;
		
	}
	
	public static int[] GetAllSplorbsCount()
	{
		int lever = SplorbData.GetSplorbCount( LEVER_FULCRUM_LIST );
		int incline = SplorbData.GetSplorbCount( INCLINE_LIST );
		int pulley = SplorbData.GetSplorbCount( PULLEY_LIST );
		int screw = SplorbData.GetSplorbCount( SCREW_LIST );
		int wheelAxle = SplorbData.GetSplorbCount( WHEELAXLE_LIST );
		
		// The returned order is lever, incline, screw, pulley, wheel-axle, which differs from the
		// order the counts are read in; SPLORB_EARNED listeners receive the values in this
		// returned order.
		return new int[]{ lever, incline, screw, pulley, wheelAxle };
	}
	
	public static void DispatchSplorbCounts()
	{
		int[] splorbArray = SplorbData.GetAllSplorbsCount();
		
		// Example: with three lever slots and four screw slots set, listeners receive 3, 0, 4, 0,
		// 0.
		Messenger<int, int, int, int, int>.Invoke( "SPLORB_EARNED", splorbArray[ 0 ], splorbArray[ 1 ], splorbArray[ 2 ], splorbArray[ 3 ], splorbArray[ 4 ] );
	}
	
	public static int GetSplorbCount( string pListName )
	{
		List<bool> checkList = SplorbData.GetList( pListName );
		int	count = 0;
 
		foreach( bool checker in checkList )
		{
			// The count runs from 0 to 4, because each list holds four flags.
			if( checker.Equals( true ) )
				++count;
		}
		
		return count;
	}
	
	/// <summary>
	/// Repeats GetList's name mapping inline. A list is full when none of its slots is still false.
	/// </summary>
	public static bool IsSplorbFull( string pListName )
	{
		List<bool> 	SplorbList;
		
		switch( pListName )
		{
		case LEVER_FULCRUM_LIST:
			SplorbList = m_LeverFulcrumSplorbList;
			break;
			
		case INCLINE_LIST:
			SplorbList = m_InclineSplorbList;
			break;
			
		case SCREW_LIST:
			SplorbList = m_ScrewSplorbList;
			break;
			
		case PULLEY_LIST:
			SplorbList = m_PulleySplorbList;
			break;
			
		case WHEELAXLE_LIST:
			SplorbList = m_WheelAxleSplorbList;
			break;
			
		default:
			SplorbList = null;
			break;
		}
		
		return !SplorbList.Contains( false );
	}
	
	/// <summary>
	/// Maps a list-name constant to its static list; any other name gives null.
	/// </summary>
	private static List<bool> GetList( string pListName )
	{
		switch( pListName )
		{
		case LEVER_FULCRUM_LIST:
			return m_LeverFulcrumSplorbList;

		case INCLINE_LIST:
			return m_InclineSplorbList;

		case SCREW_LIST:
			return m_ScrewSplorbList;
			
		case PULLEY_LIST:
			return m_PulleySplorbList;

		case WHEELAXLE_LIST:
			return m_WheelAxleSplorbList;

		default:
			return null;
		}
	}
	#endregion Class Methods
}
