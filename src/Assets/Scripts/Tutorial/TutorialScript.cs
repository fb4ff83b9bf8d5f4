using UnityEngine;

public class TutorialScript : TutorialElement {

	public string[] scripts;

	private GameObject elementGameplay;

	// Property Area.
	public GameObject ElementGameplay {get {
			return elementGameplay;
		}
		set{
			elementGameplay = value;
		}
	}

	// Public Method Area.
	public override void copyElementSetting(TutorialElement another){
		copyElementSetting(another as TutorialScript);
	}
	
	private void copyElementSetting(TutorialScript another){
		// A shared identifier keeps the same Gameplay object, so its scripts keep running across
		// pages.
		ElementGameplay = another.ElementGameplay;
	}
	
	// load Method, for ITutorial.
	public override void load() {
		if (scripts != null){

			GameObject g = new GameObject("Gameplay");
			foreach (string script in scripts){
				// Each entry names a component type, added by name to one new "Gameplay" object.
				g.AddComponent(script);
			}
			ElementGameplay = g;

		}
	}
	
	// final Method, for ITutorial.
	public override void final() {
		// Destroying the object removes every script added to it in load.
		DestroyImmediate(ElementGameplay);
	}

	// open Method, for ITutorial.
	public override void open() {
		// DO NOTHING..
	}
	
	// close Method, for ITutorial.
	public override void close() {
		// DO NOTHING..
	}
}
