/*
 * Holds the chosen collection ID, the state the collection screen was entered from, and a demo ID
 * as static values. The ID and the origin can only be written through setCollectionInfo.
 */
using UnityEngine;

public static class CollectionInfo
{
	// Variable
	// ========================================
	static int		id		= 0;
	public static int CollectionID {
		get{
			return id;
		}
		
		private set{
			id				= value;
		}
	}
	


	static GAME_STATE origin	= GAME_STATE.MENU_MODES;
	public static GAME_STATE Origin {
		get{
			return origin;
		}
		
		private set{
			// Only MENU_COLLECTIONS or GAMEPLAY are accepted; any other value throws what
			// MyDebug.logError returns and leaves origin unchanged.
			if ( GAME_STATE.MENU_COLLECTIONS == value || GAME_STATE.GAMEPLAY == value ) {
				origin		= value;
			}
			else{
				throw MyDebug.logError( "Error happens at setting CollectionInfo.Origin!" );
			}
		}
	}
	
	
	static int demoId		= 0;
	public static int DemoID {
		get{
			return demoId;
		}
		
		set{
			demoId			= value;
		}
	}
	
	
	
	
	
	
	// Method
	// ========================================
	public static void setCollectionInfo( GAME_STATE origin , int id ) {
		// The ID is set before Origin, so it still changes when the origin check throws.
		CollectionID			= id;
		
		Origin					= origin;
	}
}
