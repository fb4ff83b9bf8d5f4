/*
 * Builds a collection gallery screen. Start loads the collection's scene and its GUI scene
 * additively, and Update calls init each frame until the TOPIC-tagged placeholders and the back
 * button exist. init replaces each placeholder with a lock block or a topic prefab, depending on
 * whether the level has a saved score, and keeps the unlocked ones as auto-play candidates. After
 * that, releasing Fire1 either brings the topic under the pointer to a fixed viewing pose with a
 * looping animation and an effect, or returns the shown topic to where it was. On frames without
 * that release, a random timer sometimes plays one unlocked topic's animation once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SceneManager_Collection : MonoBehaviour {
	/// <summary>
	/// Assigned from outside; while it is null, Update skips the scene-change check.
	/// </summary>
	private GUIManager_Collection guiManager;
	public GUIManager_Collection GUIManager{
		private get{ return guiManager;}
		set{ guiManager = value;}
	}
			
	/// <summary>
	/// The origin pair holds the pose of the topic being shown so the return branch can restore it;
	/// the target pair is the fixed viewing pose set in Awake.
	/// </summary>
	private Vector3 originPosition;
	private Vector3 originRotation;
	private Vector3 targetPosition;
	private Vector3 targetRotation;
	
	private GameObject demo;
	private GameObject demoEffect;
	private bool isDemo;
	
	private GameObject[] autoPlayers;
	
	private float timeToAutoPlay;
	
	/// <summary>
	/// Main-camera position used on iPad-sized screens, applied in Awake and again for each topic
	/// in init.
	/// </summary>
	private static Vector3 offsetForIPad = new Vector3(0,21.66199f,47.19276f);

	//////////////////////////////////////////////////////////////////
	// override functions
	
	void Start () {				
		Application.LoadLevelAdditiveAsync(Scene.getCollectionSceneName(CollectionInfo.CollectionID));
		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
	}
	
	bool isInit;
	GameObject onWin;
	bool init()
	{
		var topics = GameObject.FindGameObjectsWithTag("TOPIC");
		var btn_back = GameObject.Find("Btn_Back");
		
		if( topics.Length != 0 && btn_back != null )
		{
			List<GameObject> players = new List<GameObject>();
			foreach( var t in topics )
			{
				// The level ID follows two leading characters in the placeholder name, so a name
				// like "xx12" gives level 12; int.Parse throws if the rest is not a number.
				string orgName = t.name.Substring(2);
				int levID = int.Parse(orgName);
				
				string prefabPath = null;
				// A level without a saved score shows a lock block, which gets a random Y spin
				// below and is left out of the auto-play list.
				if( !RecordManager.Instance.hasLevelScore(levID) )
				{
					prefabPath = "Prefab/Block/B_Lock";
				}
				else
				{
					prefabPath = "Prefab/Topic/" + LevelUtility.getFileName(levID);
				}
				
				var originObj = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
				string name = originObj.name;
				var newObj = Instantiate(originObj) as GameObject;
				newObj.name = name;				

				newObj.transform.position = t.transform.position;
				newObj.transform.rotation = t.transform.rotation;
				Destroy(t);
				
				if( ResolutionUtility.isTheSameWithIpad() ||
					ResolutionUtility.isTheSameWithIpad2() ||
					ResolutionUtility.isTheSameWithNewIpad() )
				{
					Camera.mainCamera.transform.position = offsetForIPad;
				}
				if( !RecordManager.Instance.hasLevelScore(levID) )
				{
					var selfRot = newObj.AddComponent<SelfRotation>();
					selfRot.XPaused = true;
					selfRot.YAngle = UnityEngine.Random.Range(30,60);
					selfRot.ZPaused = true;
				}
				else
				{
					players.Add(newObj);
				}
			}
			autoPlayers = players.ToArray();
			timeToAutoPlay = getRandomlyInterval();
			
			demoEffect = GameObject.Find("Vfx_GameCollection");
			if( demoEffect != null )
			{
				// The effect starts hidden and is shown only while a topic is being demonstrated.
				demoEffect.active = false;
			}
			
			return true;
		}
		return false;
	}
		
	void Awake()
	{
		targetPosition = new Vector3(0,3,-10);
		targetRotation = new Vector3(0,0,0);

		if( ResolutionUtility.isTheSameWithIpad() ||
			ResolutionUtility.isTheSameWithIpad2() ||
			ResolutionUtility.isTheSameWithNewIpad() )
		{
			Camera.mainCamera.transform.position = offsetForIPad;
		}
	}

	void Update () {
		if(!isInit)
		{
			// The additive scenes load asynchronously, so init is retried every frame, and nothing
			// else in Update runs until it succeeds.
			isInit = init();
			if( isInit )
			{
				// When coming from gameplay, a CollectionOnWin object receives the effect, and
				// Update stops at the onWin check below for as long as that object exists.
				if( CollectionInfo.Origin == GAME_STATE.GAMEPLAY )
				{
					onWin = new GameObject("CollectionOnWin");
					onWin.AddComponent<CollectionOnWin>().demoEffect = demoEffect;
				}
			}
			return;
		}
		
		if( null != onWin ) return;
		
		// This branch does not return, so input is still handled later in the same frame.
		if( GUIManager != null && GUIManager.NeedChangeScene )
		{
			enabled = false;
			GUIManager.enabled = false;
			
			GameManager.Instance.requestChangeScene(GUIManager.NextScene);
		}
		
		if( Input.GetButtonUp("Fire1") )
		{
			if( isDemo ) // return from demo
			{
				// Returning sets the animation to play once, removes any SelfRotation and restores
				// the saved pose.
				if( demo != null )
				{
					if( demo.animation != null )
					{
						demo.transform.animation.wrapMode = WrapMode.Once;
					}
					var selfRot = demo.GetComponent<SelfRotation>();
					if( selfRot != null ) 
					{
						UnityEngine.Object.DestroyImmediate(selfRot);
					}
					demo.transform.rotation = Quaternion.Euler(originRotation);
					demo.transform.position = originPosition;
					
					if( demoEffect != null )
					{
						demoEffect.active = false;
					}
				}
				isDemo = false;
			}
			else // do demo to pieces
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				// Only a hit on an object tagged TOPIC starts a demo; its pose is saved before it
				// is moved to the viewing spot.
				if( Physics.Raycast( ray, out hit ) && hit.transform.tag == "TOPIC" )
				{
					demo = hit.transform.gameObject;
					
					if( demo.animation != null )
					{
						demo.animation.wrapMode = WrapMode.Loop;
					}
					DemoUtility.autoDemo(demo);
					
					originPosition = demo.transform.position;
					originRotation = demo.transform.rotation.eulerAngles;
					
					demo.transform.position = targetPosition;
					demo.transform.rotation = Quaternion.Euler(targetRotation);
					
					if( demoEffect != null )
					{
						demoEffect.active = true;
					}
					
					isDemo = true;
				}
			}
		}
		else
		{
			// demo players which already past the gameplay randomly 
			timeToAutoPlay -= Time.deltaTime;
			// needPlay starts false, so the first expiry only draws a new interval; later expiries
			// use the value set by setupNeedPlay.
			if( timeToAutoPlay <= 0 )
			{
				if(needPlay)
				{
					// The search starts at a random index and wraps around: with 5 players and
					// rand 3, indexes 3 and 4 are tried, then 0, 1 and 2. The first one with an
					// Animation plays once. An empty list gives rand 0 and plays nothing.
					var rand = UnityEngine.Random.Range(0, autoPlayers.Length);
					bool done = false;
					for( int i=rand; i<autoPlayers.Length; i++ )
					{
						if( autoPlayers[i].animation!=null && !isDemo )
						{
							autoPlayers[i].animation.Play();
							autoPlayers[i].animation.wrapMode = WrapMode.Once;
							done = true;
							break;
						}
					}
					
					if(!done)
					{
						for( int i=0; i<rand; i++ )
						{
							if( autoPlayers[i].animation!=null && !isDemo )
							{
								autoPlayers[i].animation.Play();
								autoPlayers[i].animation.wrapMode = WrapMode.Once;
								break;
							}
						}
					}
				}
				timeToAutoPlay = getRandomlyInterval();
				setupNeedPlay(timeToAutoPlay);
			}
		}
	}
	
	float getRandomlyInterval()
	{
		float intv = UnityEngine.Random.Range(5.0f,10.0f);
		return intv;
	}
	
	int randomArg;
	bool needPlay;
	void setupNeedPlay(float arg)
	{
		// Integer Random.Range excludes its upper bound, so with arg 7.4 and randomArg 0 the draw
		// is 0 to 6, and playback is skipped only on 0, a one-in-seven chance.
		int tmpArg = UnityEngine.Random.Range(0,(int)arg+randomArg);
		if( tmpArg <= 0 ) needPlay = false;
		else needPlay = true;
	}
		
}
