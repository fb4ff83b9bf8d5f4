/*
 * Builds collection asset names by padding the ID with zeros to three digits, so 7 becomes
 * "C_007". The background path adds the folder and "Bg_" in front.
 */
using UnityEngine;

public static class CollectionUtility
{
	public static string getBackgroundPath( int collectionID ) {
		return "Textures/Backgrounds/Bg_Collection/Bg_" + getFileName( collectionID );
	}
	
	public static string getFileName( int collectionID ) {
		string left		= "C_";
		string right	= string.Empty;
		string idStr	= collectionID.ToString();
		// IDs with three or more digits get no padding, so 1234 becomes "C_1234".
		int a			= 3 - idStr.Length;
		
		for ( int i = 0 ; i < a ; ++ i ) {
			right		+= "0";
		}
		
		return left + right + idStr;
	}
}
