/*
 * Plays the feedback for a wrong move on one cube as a step machine, advancing one step per
 * Update. Step 0 plays the sound and miss animation, blocks input with the GUI collider and stops
 * camera control. Step 1 waits 0.25 s and jumps to step 6 when no chances remain. Step 2 swaps the
 * matching chance icon for an empty slot plus an animated effect, and steps 3 and 5 each wait 0.5
 * s. Step 4 marks the cube broken and uses one chance. Step 6 restores the collider and camera and
 * destroys this object.
 */
using UnityEngine;

public class MistakeEffectHandler : MonoBehaviour
{
	// Variable
	// ========================================
	public GameplayOnPlaying	gameplay;
	public Transform 			cube;
	
	float time;
	int step;
	
	GameObject GUICollider;
	CameraManager_Gameplay cameraManager;
	
	
	// Run Cycle
	// ========================================
	void Start() {
		// If either reference is missing the object is destroyed at once, so no step ever runs.
		if ( null == gameplay || null == cube ) {
			DestroyImmediate( gameObject );
		} else {
			time		= 0.0f;
			step		= 0;
			
			GUICollider	= GameObject.Find( "Obj_Collider" );
			cameraManager= FindObjectOfType( typeof( CameraManager_Gameplay ) ) as CameraManager_Gameplay;
		}
	}
	
	void Update() {
		switch ( step ) {
		case 0:
			// Make Sound
			AudioManager.Instance.makeSoundNoise( SoundsMap.Instance.SoundEffectOfMakingMistakeWithBlock );
			
			cube.animation.Play( "Block_Miss" );
			
			GUICollider.collider.enabled				= true;
			cameraManager.enabled						= false;
			time										= 0.0f;
			++ step;
			break;
			
		case 1:
			if ( time >= 0.25f ) {
				time									= 0.0f;
				
				// Game Over
				if ( 0 == gameplay.RemainingMistakeChances ) {
					step								= 6;
					// On game over the counter goes from 0 to -1.
					-- gameplay.RemainingMistakeChances;
				// Continue
				} else {
					++ step;
				}
				
			} else {
				time									+= Time.deltaTime;
			}
			break;
			
		case 2:
			// Mistake Chance
			GameObject o								= GameObject.Find( "MistakeChance" );
			if ( o != null ) {
				foreach ( Transform t in o.transform ) {
					string name							= t.name;
					
					// This is the y of the icon that stands for the current count. With 3 as the
					// maximum, 3 remaining gives 80*(3-2)-40 = 40 and 1 remaining gives
					// 80*(1-2)-40 = -120; it is compared to the icon's world y truncated to int.
					int target							= 80 * ( gameplay.RemainingMistakeChances - ( LevelConfig.getMaxMistakeChances() - 1 ) ) - 40;
					if ( target == (int)t.position.y ) {
						GameObject emptyBlock			= Instantiate( Resources.Load( "Prefab/GUI/GUI_B_Empty" , typeof( GameObject ) ) ) as GameObject;
						// Substring throws if the icon's name is shorter than eight characters.
						emptyBlock.name					= name.Substring( 0 , 8 );
						emptyBlock.transform.position	= t.position;
						emptyBlock.transform.parent		= t.parent;
						
						// The effect prefab is loaded under Prefab/GUI/ by the icon's full name.
						GameObject effect				= Instantiate( Resources.Load( "Prefab/GUI/" + name , typeof( GameObject ) ) ) as GameObject;
						effect.transform.position		= t.position;
						effect.animation.Play();
						gameplay.playMistakeEffectWithMistakeChanceBoard( effect.transform );
						
						TimeToDestroy dtd				= effect.AddComponent<TimeToDestroy>();
						// The effect lives as long as the original icon's animation clip.
						dtd.aliveSeconds				= t.animation.clip.length;
						dtd.enabled						= false;
						dtd.enabled						= true;
						
						// The loop stops after the first match because the icon's children are
						// being changed.
						DestroyImmediate( t.gameObject );
						break;
					}
				}
			}
				
			// The step advances even when no "MistakeChance" object or matching icon is found.
			++ step;
			break;
			
		case 3:
			if ( time >= 0.5f ) {
				time									= 0.0f;
				++ step;
			} else {
				time									+= Time.deltaTime;
			}
			break;
			
		case 4:
			cube.animation.Play( "Block_Mark" );
			
			// Change Cube's Mark
			CubeUtility.changeBodyOfTheCube( cube.gameObject , LevelConfig.getCubeMarkedColor() , CUBE_TYPE.BROKEN );
			// The Body was just replaced, so the effect is played on the cube after the new body
			// exists.
			gameplay.playMistakeEffect( cube );
			
			CUBE_STATE state						= gameplay.getStateOfTheCube( cube );
			// Both bits are ORed in, so any other state bits on the cube are kept.
			state									= (CUBE_STATE)Flag.setFlag( (int)state , (int)CUBE_STATE.MARKED , Flag.To.On );
			state									= (CUBE_STATE)Flag.setFlag( (int)state , (int)CUBE_STATE.BROKEN , Flag.To.On );
			gameplay.setStateOfTheCube( cube , state );
			// The count drops here, after step 2 has already replaced the icon for the count
			// before this mistake.
			-- gameplay.RemainingMistakeChances;
			++ step;
			break;
			
		case 5:
			if ( time >= 0.5f ) {
				time									= 0.0f;
				++ step;
			} else {
				time									+= Time.deltaTime;
			}
			break;
			
		case 6:
			GUICollider.collider.enabled				= false;
			cameraManager.enabled						= true;
			
			DestroyImmediate( gameObject );
			break;
		}
	}
}
