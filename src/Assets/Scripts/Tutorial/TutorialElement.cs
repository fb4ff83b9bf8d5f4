/*
 * Base class for the parts of a tutorial page: TutorialPage keys each part by identifier and
 * drives its load, open, close and final calls.
 */
using UnityEngine;

/// <summary>
/// Abstract the tutorial element.
/// </summary>
public abstract class TutorialElement : MonoBehaviour,ITutorial {
	public string identifier;
		
	public abstract void load();
	public abstract void open();
	public abstract void close();
	public abstract void final();

	public abstract void copyElementSetting(TutorialElement another);
}
