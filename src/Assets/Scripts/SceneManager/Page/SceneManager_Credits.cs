/*
 * Drives the credits screen. Start loads the GUI scene additively. Once the GUI manager is set and
 * all seven CreditA–CreditG objects are found, Update turns each credit press reported by the GUI
 * into a press animation followed by a timed return to the default one. Every press also feeds two
 * sequence trackers: pressing A through G in order fires the first secret effect, and pressing G
 * back to A fires the second. A scene-change request from the GUI disables this component and the
 * GUI manager before GameManager is asked for the next scene.
 */
using UnityEngine;
using System;

public class SceneManager_Credits : MonoBehaviour {
	
	private GUIManager_Credits guiManager;
	public GUIManager_Credits GUIManager{
		private get{ return guiManager;}
		set{ guiManager = value;}
	}
		
	private GameObject Tai;
	private GameObject PJ;
	private GameObject Teng;
	private GameObject Freya;
	private GameObject Lash;
	private GameObject Zero;
	private GameObject Sophia;
	
	private bool isInit;
	
	//////////////////////////////////////////////////////////////////
	// override functions
	
	void Start () {
		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
	}
	
	/// <summary>
	/// Maps a credit object's name to its cached object; any other name gives null.
	/// </summary>
	GameObject getCredit(string name)
	{
		switch( name )
		{
		case "CreditA":
			return Tai;
		case "CreditB":
			return PJ;
		case "CreditC":
			return Teng;
		case "CreditD":
			return Freya;
		case "CreditE":
			return Lash;
		case "CreditF":
			return Zero;
		case "CreditG":
			return Sophia;
		}

		return null;		
	}
	
	bool init()
	{
		Tai = GameObject.Find("CreditA");
		PJ = GameObject.Find("CreditB");
		Teng = GameObject.Find("CreditC");
		Freya = GameObject.Find("CreditD");
		Lash = GameObject.Find("CreditE");
		Zero = GameObject.Find("CreditF");
		Sophia = GameObject.Find("CreditG");
		
		// init succeeds only when all seven objects exist, so Update keeps retrying while the GUI
		// scene loads.
		if( null!=Tai && null != PJ && null != Lash &&
			null != Zero && null != Sophia && null != Teng && null != Freya )
			return true;
		return false;
	}
	
	/// <summary>
	/// Step of the next expected press in A-to-G order, from 0 to 6.
	/// </summary>
	int stepForSecretTask1;
	void doSecretTask1(string name)
	{
		// A wrong press resets the step to 0 without counting as a new start: after A and B,
		// pressing A goes back to 0, so A must be pressed again to begin. Reaching G at step 6
		// calls go on the first SecretEffect_One_Credits found, if there is one, and also resets.
		switch( stepForSecretTask1 )
		{
		case 0:
			if( name == "CreditA" )
			{
				stepForSecretTask1++;
			}
			else
			{
				stepForSecretTask1 = 0;
			}
			break;
		case 1:
			if( name == "CreditB" )
			{
				stepForSecretTask1++;
			}
			else
			{
				stepForSecretTask1 = 0;
			}
			break;
		case 2:
			if( name == "CreditC" )
			{
				stepForSecretTask1++;
			}
			else
			{
				stepForSecretTask1 = 0;
			}
			break;
		case 3:
			if( name == "CreditD" )
			{
				stepForSecretTask1++;
			}
			else
			{
				stepForSecretTask1 = 0;
			}
			break;
		case 4:
			if( name == "CreditE" )
			{
				stepForSecretTask1++;
			}
			else
			{
				stepForSecretTask1 = 0;
			}
			break;
		case 5:
			if( name == "CreditF" )
			{
				stepForSecretTask1++;
			}
			else
			{
				stepForSecretTask1 = 0;
			}
			break;
		case 6:
			if( name == "CreditG" )
			{
				SecretEffect_One_Credits effect = 
					UnityEngine.Object.FindObjectOfType(typeof(SecretEffect_One_Credits)) as SecretEffect_One_Credits;
				if( effect != null )
				{
					effect.go();
				}
				stepForSecretTask1 = 0;
			}
			else
			{
				stepForSecretTask1 = 0;
			}
			break;
		}
	}

	/// <summary>
	/// Same tracker in reverse order, G down to A, ending in SecretEffect_Two_Credits; it runs
	/// independently of the first tracker on every press.
	/// </summary>
	int stepForSecretTask2;
	void doSecretTask2(string name)
	{
		switch( stepForSecretTask2 )
		{
		case 0:
			if( name == "CreditG" )
			{
				stepForSecretTask2++;
			}
			else
			{
				stepForSecretTask2 = 0;
			}
			break;
		case 1:
			if( name == "CreditF" )
			{
				stepForSecretTask2++;
			}
			else
			{
				stepForSecretTask2 = 0;
			}
			break;
		case 2:
			if( name == "CreditE" )
			{
				stepForSecretTask2++;
			}
			else
			{
				stepForSecretTask2 = 0;
			}
			break;
		case 3:
			if( name == "CreditD" )
			{
				stepForSecretTask2++;
			}
			else
			{
				stepForSecretTask2 = 0;
			}
			break;
		case 4:
			if( name == "CreditC" )
			{
				stepForSecretTask2++;
			}
			else
			{
				stepForSecretTask2 = 0;
			}
			break;
		case 5:
			if( name == "CreditB" )
			{
				stepForSecretTask2++;
			}
			else
			{
				stepForSecretTask2 = 0;
			}
			break;
		case 6:
			if( name == "CreditA" )
			{
				SecretEffect_Two_Credits effect = 
					UnityEngine.Object.FindObjectOfType(typeof(SecretEffect_Two_Credits)) as SecretEffect_Two_Credits;
				if( effect != null )
				{
					effect.go();
				}
				stepForSecretTask2 = 0;
			}
			else
			{
				stepForSecretTask2 = 0;
			}
			break;
		}
	}
	
	void Update () {
		if( null != GUIManager )
		{
			if( !isInit )
			{
				isInit = init();
			}
			else
			{
				if( GUIManager.NeedChangeScene )
				{
					enabled = false;
					GUIManager.enabled = false;
					
					GameManager.Instance.requestChangeScene();					
				}
				else if( GUIManager.IsCreditInvoked )
				{					
					// InvokedCredit must be one of the seven names, and that object needs an
					// Animation with a "<name>_Press" clip and a collider.
					var credit = getCredit(GUIManager.InvokedCredit);
					credit.animation.CrossFade(GUIManager.InvokedCredit + "_Press", 0.6f);
					// The collider stays off until the press clip has run its length, so the
					// credit cannot be pressed again mid-animation.
					credit.collider.enabled = false;
					
					var ttds = gameObject.AddComponent<TimeToDoSomething>();
					// The fade back is set 0.6 s before the clip ends so that the 0.6 s cross-fade
					// finishes with it; a 2.0 s clip gives 1.4 s here and 2.0 s for re-enabling
					// the collider.
					ttds.time = credit.animation.GetClip(GUIManager.InvokedCredit + "_Press").length - 0.6f;
					ttds.action = new actionCrossFadingToDefault() { credit = credit };
					
					var ttds2 = gameObject.AddComponent<TimeToDoSomething>();
					ttds2.time = credit.animation.GetClip(GUIManager.InvokedCredit + "_Press").length;
					ttds2.action = new actionEnablingCollider() { credit = credit };
					
					doSecretTask1(GUIManager.InvokedCredit);
					doSecretTask2(GUIManager.InvokedCredit);
				}
			}
		}
	}
	
	/// <summary>
	/// IAct actions given to TimeToDoSomething; each holds the credit it acts on.
	/// </summary>
	class actionCrossFadingToDefault : IAct
	{
		public GameObject credit;
		public void act()
		{
			credit.animation.CrossFade(credit.name + "_Default", 0.6f);
		}
	}
	class actionEnablingCollider : IAct
	{
		public GameObject credit;
		public void act()
		{
			credit.collider.enabled = true;
		}
	}
	
}
