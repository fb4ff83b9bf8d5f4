/*
 * Maps game states to scene names. GUI scenes use the same name with "GUI_" in front. Collection
 * scenes are "C_" plus the ID padded with zeros to three digits, the same format as
 * CollectionUtility.getFileName.
 */
using UnityEngine;

public static class Scene
{
	public static string Proxy		= "Proxy";
	
	
	
		
	// Method
	// ========================================
	public static string getSceneName( GAME_STATE state ) {
		// Each listed state has a fixed scene name; any state not listed throws what
		// MyDebug.logError returns.
		switch( state ) {
		case GAME_STATE.COLLECTION:
			return "Game_Collection";
		case GAME_STATE.CREDITS:
			return "Game_Credits";
		case GAME_STATE.GAMEPLAY:
			return "Game_Gameplay";
		case GAME_STATE.LOGO:
			return "Game_LOGO";
		case GAME_STATE.LPS:
			return "Game_LPS";
		case GAME_STATE.MENU_COLLECTIONS:
			return "Menu_Collections";
		case GAME_STATE.MENU_LANGUAGES:
			return "Menu_Languages";
		case GAME_STATE.MENU_LEVELS:
			return "Menu_Levels";
		case GAME_STATE.MENU_MAIN:
			return "Menu_Main";
		case GAME_STATE.MENU_MODES:
			return "Menu_Modes";
		default:
			throw MyDebug.logError( "Error happens at Config.Scene.getSceneName()!" );
		}
	}
	
	
	public static string getGUISceneName( GAME_STATE state ) {
		// For example, GAMEPLAY gives "GUI_Game_Gameplay".
		return "GUI_" + getSceneName( state );
	}
	
	
	public static string getCollectionSceneName( int id ) {
		string left		= "C_";
		string right	= string.Empty;
		string idStr	= id.ToString();
		// For example, an ID of 12 gives "C_012".
		int a			= 3 - idStr.Length;
		
		for ( int i = 0 ; i < a ; ++ i ) {
			right		+= "0";
		}
		
		return left + right + idStr;
	}
}
