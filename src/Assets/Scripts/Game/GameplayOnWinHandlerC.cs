/*
 * Runs the third win stage: after creating the score vfx it acts once every
 * GameplayOnWin.IntervalOnShowScore seconds. The first three ticks each light the left, center and
 * right star, with a sound, if enough mistake chances remain. The fourth tick adds a Facebook
 * button wired to GUIManager_Gameplay.tryPostImage, moves the play texture onto its marker and
 * disables the component.
 */
using UnityEngine;

public class GameplayOnWinHandlerC : MonoBehaviour
{
	// Variable
	// ========================================
	float time				= 0;
	int index				= 0;
	
	string[] path			= null;
	
	int score				= 0;
	
	
	
	// Run Cycle
	// ========================================
	void Awake() {
		// Create Vfx
		GameplayOnWin.createVfx( GameplayOnWin.VfxAtShowScore );
		
		// Setup Path
		path					= new string[ 3 ];
		path[ 0 ]				= "Prefab/Vfx/Star/Vfx_StarOn_L";
		path[ 1 ]				= "Prefab/Vfx/Star/Vfx_StarOn_C";
		path[ 2 ]				= "Prefab/Vfx/Star/Vfx_StarOn_R";
			
		// The score is the number of remaining mistake chances; a score of 2 lights L and C and
		// skips R, and a score of 3 or more lights all three.
		score					= GameplayOnWin.gameplay.RemainingMistakeChances;
	}
	
	
	
	// Run Cycle
	// ========================================
	void Update() {
		time					+= Time.deltaTime;
		
		if ( time >= GameplayOnWin.IntervalOnShowScore ) {
			GameObject o		= null;
			
			// Stars
			if ( index < 3 ) {
				// index advances even when no star is shown, so unlit slots still use up one
				// interval each.
				if ( score > index ) {
					o			= Resources.Load( path[ index ] , typeof( GameObject ) ) as GameObject;
					o			= Instantiate( o ) as GameObject;
					
					// Make Sound
					AudioManager.Instance.makeSoundNoise( SoundsMap.Instance.SoundEffectWhenGettingStarsOnGameplayIsWin );
				}
				
				++ index;
				
			// Button
			} else {
				// Facebook
				o						= Resources.Load( "Prefab/GUI/Btn_Facebook_Gameplay" , typeof( GameObject ) ) as GameObject;
				Vector3 p				= new Vector3( 406.0f , -246.0f , -201.0f );
				
				o						= Instantiate( o ) as GameObject;
				UIButton b				= o.GetComponent<UIButton>();
				b.scriptWithMethodToInvoke	= GameObject.Find( "GUIManager" ).GetComponent<GUIManager_Gameplay>();
				b.methodToInvoke		= "tryPostImage";
				o.transform.position	= p;
				
				// Play
				Transform target		= GameObject.Find( "Tex_Play_Gameplay_Position" ).transform;
				// The rest of this Update still runs after disabling, so the Play texture is still
				// moved.
				enabled					= false;
				o						= GameObject.Find( "Tex_Play_Gameplay" );
				o.transform.position	= target.position;
			}
			
			
			
			// Any time past the interval is discarded rather than carried over.
			time = 0;
		}
	}
}
