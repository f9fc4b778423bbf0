/*
 * Turns "RfidCardSwiped" messages, or Right Shift plus a number key from 1 to 5, into splorb
 * spawns. When the matching SplorbData list has all four slots set, it replaces any root object of
 * that name with a new instance from Resources placed in front of this object. Otherwise it sends
 * "SplorbFailed" with the splorb type. The listeners are added and removed as the component is
 * enabled and disabled, and are also removed on the scene-unload message.
 */
using UnityEngine;

public class SplorbItemInstantiator : MonoBehaviour
{
	#region Unity Defaults
	void OnEnable()
	{
		AddListeners();
	}
	
	void OnDisable()
	{
		RemoveListeners();
	}
	#endregion Unity Defaults


	#region Class Methods
	private void AddListeners()
	{
		Messenger<string, string>.AddListener( "RfidCardSwiped", OnSplorbCardSwipe );
		
		Messenger.AddListener( "P429SceneUnload", RemoveListeners );
	}
	
	private void RemoveListeners()
	{
		Messenger.RemoveListener( "P429SceneUnload", RemoveListeners );
		
		Messenger<string, string>.RemoveListener( "RfidCardSwiped", OnSplorbCardSwipe );
	}
	
	void Update()
	{
		// The keyboard path calls the same handler as a card swipe, with an empty tag. Right Shift
		// must be held and the digit pressed this frame, and only the first matching digit is
		// handled in a frame.
		if( Input.GetKeyDown( KeyCode.Alpha1 ) && Input.GetKey( KeyCode.RightShift ) )
			OnSplorbCardSwipe( "Splorb 1", "" );
		
		else if( Input.GetKeyDown( KeyCode.Alpha2 ) && Input.GetKey( KeyCode.RightShift ) )
			OnSplorbCardSwipe( "Splorb 2", "" );
		
		else if( Input.GetKeyDown( KeyCode.Alpha3 ) && Input.GetKey( KeyCode.RightShift ) )
			OnSplorbCardSwipe( "Splorb 3", "" );
		
		else if( Input.GetKeyDown( KeyCode.Alpha4 ) && Input.GetKey( KeyCode.RightShift ) )
			OnSplorbCardSwipe( "Splorb 4", "" );
		
		else if( Input.GetKeyDown( KeyCode.Alpha5 ) && Input.GetKey( KeyCode.RightShift ) )
			OnSplorbCardSwipe( "Splorb 5", "" );
	}

	
	private void OnSplorbCardSwipe( string pNameType, string pTag )
	{
		Debug.Log ( "OnSplorbCardSwipe() " + pNameType );	
		
		
		// The choice depends on the card name alone. Card 3 checks the pulley list and card 4 the
		// screw list, matching the PULLEY and SCREW failure types.
		switch( pNameType )
		{
		case "Splorb 1":
			// A count of 4 means every slot in the four-slot list is set.
			if( SplorbData.GetSplorbCount( SplorbData.LEVER_FULCRUM_LIST ) == 4 )
				CreateSplorb( "Fulcrum", 0.0f );
			else
				Messenger<SplorbTypes>.Invoke( "SplorbFailed", SplorbTypes.LEVER_FULCRUM );
				
			break;
				
		case "Splorb 2":
			if( SplorbData.GetSplorbCount( SplorbData.INCLINE_LIST ) == 4 )
				CreateSplorb( "Incline", 0.0f );
			else
				Messenger<SplorbTypes>.Invoke( "SplorbFailed", SplorbTypes.INCLINE );

			break;
				
		case "Splorb 3":
			// Example: "Splorb 3" with all four pulley slots set spawns Pulley 4 units above this
			// object; with three set, it sends SplorbFailed with PULLEY.
			if( SplorbData.GetSplorbCount( SplorbData.PULLEY_LIST ) == 4 )
				CreateSplorb( "Pulley", 4.0f );
			else
				Messenger<SplorbTypes>.Invoke( "SplorbFailed", SplorbTypes.PULLEY );

			break;
				
		case "Splorb 4":
			if( SplorbData.GetSplorbCount( SplorbData.SCREW_LIST ) == 4 )
				CreateSplorb( "Screw", 1.6f );
			else
				Messenger<SplorbTypes>.Invoke( "SplorbFailed", SplorbTypes.SCREW );

			break;
				
		case "Splorb 5":
			if( SplorbData.GetSplorbCount( SplorbData.WHEELAXLE_LIST ) == 4 )
				CreateSplorb( "WheelAxle", 0.0f );
			else
				Messenger<SplorbTypes>.Invoke( "SplorbFailed", SplorbTypes.WHEEL_AXLE );

			break;
			
		// An unknown card name sends NONE, for which the failure handler clears its clip.
		default:
			Messenger<SplorbTypes>.Invoke( "SplorbFailed", SplorbTypes.NONE );
			
			break;
		}
	}
		

	
	
	private void CreateSplorb( string pSplorbName, float pDistanceFromPlayer )
	{
		// Destroying the existing root object of the same name keeps at most one instance of each
		// splorb in the scene.
		Destroy( GameObject.Find( "/" + pSplorbName ) );
		
		GameObject splorb, particle;
		Transform tOrigin = transform;
		
		// pDistanceFromPlayer raises the spawn point along world Y only.
		Vector3 pos = tOrigin.position + new Vector3( 0.0f, pDistanceFromPlayer, 0.0f );
		splorb = Instantiate( Resources.Load( "GenericSplorbs/" + pSplorbName ), pos, tOrigin.rotation ) as GameObject;
		
		Transform tSplorb = splorb.transform;
		// Moves 3 units along the splorb's own forward axis, which matches this object's facing
		// because it was created with the same rotation. Example: Pulley ends up 4 units up and 3
		// units ahead.
		tSplorb.Translate( new Vector3( 0, 0, 3 ) );
		
		// Renaming to the plain prefab name drops Unity's "(Clone)" suffix, so the next Find by
		// that name locates this instance.
		splorb.name = pSplorbName;
		
		// The particle effect spawns at the splorb's final position with identity rotation.
		particle = Instantiate( Resources.Load( "RollWheel/SplorbParticle" ), splorb.transform.position, Quaternion.Euler( Vector3.zero ) ) as GameObject; 
	}
	#endregion Class Methods
}
