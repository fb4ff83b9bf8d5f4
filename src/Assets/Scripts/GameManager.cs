/*
 * Runs the scene flow as a state machine over GAME_STATE. Requests only set DesiredState, and
 * Update promotes it to CurrentState. LateUpdate in the same frame does the entry work for the new
 * state (loading overlay, music, ads) and arms a 0.2 s timer. When the timer runs out, Update
 * starts an asynchronous load of the scene for that state. One instance persists across scene
 * loads.
 */
using UnityEngine;
using System;

/// <summary>
/// The last four names reuse existing values, so they behave exactly like COLLECTION, GAMEPLAY,
/// MENU_LEVELS and MENU_MAIN in every switch and comparison.
/// </summary>
public enum GAME_STATE{
	UNDEFINED = -1,
	LOGO = 0,
	LPS = 1,
	MENU_LANGUAGES = 2,
	MENU_MAIN = 3,
	CREDITS = 4,
	MENU_MODES = 5,
	MENU_LEVELS = 6,
	GAMEPLAY = 7,	
	MENU_COLLECTIONS = 8,
	COLLECTION = 9,
	DEMO_IN_INTERLUDE = COLLECTION,
	TUTORIAL_END_OR_START_MENU = GAMEPLAY,
	TUTORIAL_INTERLUDE = MENU_LEVELS,
	NEW_COLLECTION_ANIMATION = MENU_MAIN
}

public class GameManager : MonoBehaviour {
	// Singleton //
	private static GameManager instance;

	public static GameManager Instance
	{
		get
		{
			return instance;
		}
		
		private set
		{
			//If it does not already exist, this instance is set as the singleton.
			if(null == instance)
			{
				instance = value;
				DontDestroyOnLoad(value.gameObject);
			}
			
			//If it does already exist, this instance is immediately destroyed.
			else
			{
				DestroyImmediate(value.gameObject);
			}
		}
	}
	// - //

	// --// STATE //-- //
	// 
	private GAME_STATE previousState;
	private GAME_STATE PreviousState{
		get{return previousState; }
		set{previousState = value;}
	}

	private GAME_STATE currentState;
	public GAME_STATE CurrentState {
		get { return currentState; }
		private set { currentState = value; }
	}

	private GAME_STATE desiredState;
	private GAME_STATE DesiredState{
		get{return desiredState; }
		set{desiredState = value;}
	}
	// . //

	// Load Scene Delay Time //
	float delayTimeToloadScene = 0.2f;
	float tempDelayTimeToloadScene;
	GAME_STATE delayloadState;

	private void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	private void Start () {
		// With UNDEFINED current and LOGO desired, the first Update switches to LOGO. The first
		// scene load therefore follows the same path as every later change.
		PreviousState = GAME_STATE.UNDEFINED;
		CurrentState = GAME_STATE.UNDEFINED;
		DesiredState = GAME_STATE.LOGO;
	}

	// Garbage Collect //
	private void OnApplicationQuit(){
		System.GC.Collect ();
	}
	
	// Update is called once per frame
	private void Update () {
		if(DesiredState != CurrentState){
			switchState();
		}

		// Counts down the delay set on state entry or by a replay request, then loads the scene
		// for delayloadState. A value of zero or below means no load is pending.
		if(tempDelayTimeToloadScene > 0){
			tempDelayTimeToloadScene -= Time.deltaTime;
			if(tempDelayTimeToloadScene <= 0){
				loadScene(delayloadState);
			}
		}
	}
	
	private void LateUpdate(){
		// PreviousState differs from CurrentState only between switchState and the end of
		// lateSwitchState, so the entry work runs once per change.
		if(PreviousState != CurrentState){
			lateSwitchState();		
		}
	}
	
	// Actions //
	private void switchState(){
		PreviousState = CurrentState;
		CurrentState = DesiredState;
	}
	
	private void lateSwitchState(){
		
		switch(CurrentState){
		case GAME_STATE.LOGO:
			tempDelayTimeToloadScene = delayTimeToloadScene;

			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.LPS:
			tempDelayTimeToloadScene = delayTimeToloadScene;

			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.CREDITS:
			LoadingManager.Instance.beginLoading();			
			tempDelayTimeToloadScene = delayTimeToloadScene;
			AudioManager.Instance.autoPlayMusic(true);
			
			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.GAMEPLAY:
			LoadingManager.Instance.beginLoading();			
			tempDelayTimeToloadScene = delayTimeToloadScene;
			AudioManager.Instance.autoPlayMusic(true);

			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.COLLECTION:
			LoadingManager.Instance.beginLoading();			
			tempDelayTimeToloadScene = delayTimeToloadScene;

			// Music restarts only when arriving from outside the collection screens, so moving
			// between the collection menu and a collection keeps the track playing.
			if(!isCollection(PreviousState)){//Not Collection Menu
				AudioManager.Instance.autoPlayMusic(true);
			}

			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.MENU_MAIN:
			// The loading overlay is skipped when arriving from LPS. Moving among the main, modes
			// and levels menus keeps the current music.
			if(!PreviousState.Equals(GAME_STATE.LPS)){
				LoadingManager.Instance.beginLoading();			
			}
			tempDelayTimeToloadScene = delayTimeToloadScene;

			if(!isMenu(PreviousState)){//Not Menu
				AudioManager.Instance.autoPlayMusic(true);
			}

			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.MENU_MODES:
			LoadingManager.Instance.beginLoading();
			tempDelayTimeToloadScene = delayTimeToloadScene;
			if(!isMenu(PreviousState)){//Not Menu
				AudioManager.Instance.autoPlayMusic(true);
			}

			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.MENU_COLLECTIONS:
			LoadingManager.Instance.beginLoading();
			tempDelayTimeToloadScene = delayTimeToloadScene;
			if(!isCollection(PreviousState)){//Not Collection
				AudioManager.Instance.autoPlayMusic(true);
			}

			AdManager.Instance.autoAd ();
			break;
		case GAME_STATE.MENU_LEVELS:
			LoadingManager.Instance.beginLoading();
			tempDelayTimeToloadScene = delayTimeToloadScene;
			if(!isMenu(PreviousState)){//Not Menu
				AudioManager.Instance.autoPlayMusic(true);
			}

			AdManager.Instance.autoAd ();
			break;
		default:
			// States with no entry work here, such as UNDEFINED and MENU_LANGUAGES, throw the
			// exception returned by MyDebug.logError.
			throw MyDebug.logError("Error happens at GameManager.lateSwitchState()!");
		}
		
		delayloadState = CurrentState;
		PreviousState = CurrentState;
	}

	// Util function //
	private bool isMenu(GAME_STATE gameState){
		switch(gameState){
		case GAME_STATE.MENU_MAIN:
		case GAME_STATE.MENU_MODES:
		case GAME_STATE.MENU_LEVELS:
			return true;
		default:
			return false;
		}
	}
	
	private bool isCollection(GAME_STATE gameState){
		switch(gameState){
		case GAME_STATE.MENU_COLLECTIONS:
		case GAME_STATE.COLLECTION:
			return true;
		default:
			return false;
		}
	}
	
	private void loadScene(GAME_STATE state){
		Application.LoadLevelAsync(Scene.getSceneName(state));
	}

	// Auto Switch //
	public void requestChangeScene(){
		// Advances screens that move on by themselves: LOGO leads to the main menu, and LPS
		// changes nothing. Any other state throws.
		switch(CurrentState){
		case GAME_STATE.UNDEFINED:
			DesiredState = GAME_STATE.LOGO;
			break;
		case GAME_STATE.LOGO:
			DesiredState = GAME_STATE.MENU_MAIN;
			break;
		case GAME_STATE.LPS:
			//do nothing., let LOGO to handle.
			break;
		case GAME_STATE.MENU_LANGUAGES:
		case GAME_STATE.CREDITS:
			DesiredState = GAME_STATE.MENU_MAIN;
			break;
		default:
			throw MyDebug.logError("Error happens at GameManager.requestChangeScene()!");
		}
	}
	
	// Manual Switch //
	public void requestChangeScene(GAME_STATE request){
		// Only the listed moves out of each state are accepted. Any other request throws and
		// leaves DesiredState unchanged.
		bool isRightRequest = false;
		switch(CurrentState){
		case GAME_STATE.MENU_MAIN:
			if(request == GAME_STATE.CREDITS || request == GAME_STATE.MENU_COLLECTIONS || 
			   request == GAME_STATE.MENU_MODES || request == GAME_STATE.MENU_LEVELS){
				isRightRequest = true;
			}
			break;
		case GAME_STATE.MENU_MODES:
			if(request == GAME_STATE.MENU_MAIN || request == GAME_STATE.MENU_LEVELS){
				isRightRequest = true;
			}
			break;
		case GAME_STATE.MENU_COLLECTIONS:
			if(request == GAME_STATE.MENU_MAIN || request == GAME_STATE.COLLECTION){
				isRightRequest = true;
			}
			break;
		case GAME_STATE.MENU_LEVELS:
			if(request == GAME_STATE.MENU_MODES || request == GAME_STATE.GAMEPLAY || 
			   request == GAME_STATE.MENU_MAIN){
				isRightRequest = true;
			}
			break;
		case GAME_STATE.COLLECTION:
			if(request == GAME_STATE.MENU_COLLECTIONS || request == GAME_STATE.MENU_LEVELS){
				isRightRequest = true;
			}
			break;
		case GAME_STATE.GAMEPLAY:
			// A replay requests the state that is already current, so Update sees no change and no
			// entry work runs. For that reason the overlay, music, ad and delayed load are started
			// here directly.
			if(request == GAME_STATE.GAMEPLAY){ // Replay Current Level
				LoadingManager.Instance.beginLoading();			
				AudioManager.Instance.autoPlayMusic(true);
				
				AdManager.Instance.autoAd();
				tempDelayTimeToloadScene = delayTimeToloadScene;
				delayloadState = request;

				isRightRequest = true;
			}else if(request == GAME_STATE.MENU_LEVELS || request == GAME_STATE.COLLECTION || 
			   request == GAME_STATE.MENU_MAIN){ //PRESS UI TO BACK
				isRightRequest = true;
			}
			break;
		}
		
		if(isRightRequest) {
			DesiredState = request;
		}else {
			throw MyDebug.logError("Error happens at GameManager.requestChangeScene(GAME_STATE desired)!");
		}
	}
}
