using UnityEngine;

/**
 * GUIManager at Credits scene.
 */
public class GUIManager_Credits : MonoBehaviour {
	private bool needChangeScene;
	private string invokedCredit;
	private bool isCreditInvoked;


    void Start() {
        // Hands this instance to the scene manager; a scene without SceneManager_Credits throws on
        // the next line.
        SceneManager_Credits sm = (SceneManager_Credits)FindObjectOfType (typeof(SceneManager_Credits));
        sm.GUIManager = this;

        CamerManager_GUI cm = GameObject.Find ("GUICamera").GetComponent<CamerManager_GUI> ();
        cm.initUIManagerCamera (true);
        cm.setCameraClearFlags (CameraClearFlags.SolidColor);

		init ();
		LoadingManager.Instance.stopLoading();

		// Free builds append " Free" to the text of the object named "00Oh!Cube".
		if(VersionManager.Instance.BuildingVersion.Equals(BuildingVesrion.Free))
			GameObject.Find("00Oh!Cube").GetComponent<SpriteText>().Text += " Free";
    }

	void Update() {
		// GetKey is true on every frame the key is held; changeScene only sets a flag, so holding
		// it just keeps NeedChangeScene true.
		if (Input.GetKey (KeyCode.Escape)) {
			changeScene ();
		}
	}

	private void init() {
		this.NeedChangeScene = false;
	}

	public bool NeedChangeScene {
		get {
			return needChangeScene;
		}
		private set {
			needChangeScene = value;
		}
	}

	private void changeScene() {
		this.NeedChangeScene = true;
	}


	/**
	 * cheat code function, completed all levels in normal mode.
	 */
	private void completeAllLevels() {
		RecordManager.Instance.completeMode (GAME_MODE.NORMAL, 3);
	}


	private void completeEasyMode() {
		RecordManager.Instance.completeMode (GAME_MODE.EASY, 3);
	}


	/**
	 * cheat code function, completed all levels in normal mode
	 */
	private void completeNormalMode() {
		RecordManager.Instance.completeMode (GAME_MODE.NORMAL, 3);
	}


	private void completeHardMode() {
		RecordManager.Instance.completeMode (GAME_MODE.HARD, 3);
	}


	private void openIAPs() {
	}


	private void clearIAPs() {
		RecordManager.Instance.clearIAPs ();
	}


	/**
	 * cheat code function, clear all the gameplay scores
	 */
	private void clearLevelScores() {
		RecordManager.Instance.clearLevelScore ();
	}

	/**
	 * cheat code function, clear all the laguage settings
	 */
	private void clearLanguageSetting() {
		RecordManager.Instance.clearLanguage ();
	}


	/**
	 * cheat code function, clear the record of time to remind player use hint
	 */
	private void clearHelperHintTime() {
		RecordManager.Instance.clearHelperHintTime ();
	}

	/**
	 * cheat code function, switch the debug helper on or off
	 */
	private void switchHelper() {
		DebugUtility.isDebugHelper = !DebugUtility.isDebugHelper;
	}

	// clear everything
	private void clearEverything() {
		RecordManager.Instance.clearEverything ();
	}


	/**
	 * if user logined in facebook, cheat code will logout the current user
	 */
	private void logoutFacebook() {
		SocialNetworkingManager.Instance.logOut ();
	} 


	public string InvokedCredit {
		get {
			return invokedCredit;
		}
		private set {
			invokedCredit = value;
		}
	}

	/// <summary>
	/// Reading this consumes it: the first read after an invoke returns true and clears the flag,
	/// so only one reader sees each invocation.
	/// </summary>
	public bool IsCreditInvoked {
		get {
			if (isCreditInvoked) {
				isCreditInvoked = false;
				return true;
			} else {
				return false;
			}
		}
		private set {
			isCreditInvoked = value;
		}
	}

	private void invokeACredit(string name) {
		// The name is stored before the flag is raised; a second invoke before the flag is read
		// replaces the name, so only the latest credit is reported.
		this.InvokedCredit = name;
		this.IsCreditInvoked = true;
	}

	private void invokeTai() {
		invokeACredit ("CreditA");
	}

	private void invokePJ() {
		invokeACredit ("CreditB");
	}

	private void invokeTeng() {
		invokeACredit ("CreditC");
	}

	private void invokeFreya() {
		invokeACredit ("CreditD");
	}

	private void invokeLash() {
		invokeACredit ("CreditE");
	}

	private void invokeZero() {
		invokeACredit ("CreditF");
	}

	private void invokeSophia() {
		invokeACredit ("CreditG");
	}
}
