/*
 * A tutorial element that owns a dialog object, an optional animation clip and an optional text
 * object parented to the dialog. load() clones the inspector templates and places the dialog.
 * copyElementSetting instead reuses the previous page's live dialog, destroys that page's text and
 * attaches this element's own clip and text, so a dialog shared by consecutive pages stays on
 * screen. open() crossfades to the clip, and final() destroys the text, clip and dialog.
 */
using UnityEngine;

/// <summary>
/// Abstract the tutorial dialog element.
/// It's in charge of preparing the dialog box and the text in the dialog box.
/// </summary>
public class TutorialDialog : TutorialElement {
	public GameObject elementDialog;
	public AnimationClip elementAnimation;
	public WrapMode wrapMode;
	public GameObject elementText;
	public float fadeTime;
	public bool needChangeElementPosition; 
	public Vector3 elementPosition; 
	public bool needChangeElementRotation; 
	public Vector3 elementRotation; 
	public bool needChangeElementScale; 
	public Vector3 elementScale; 

	/// <summary>
	/// The underscore fields hold the live instances, while the public fields without an underscore
	/// are the templates.
	/// </summary>
	private GameObject _elementDialog;
	private AnimationClip _elementAnimation;
	private GameObject _elementText;

	// Property Area.
	public GameObject ElementDialog {get {
			return _elementDialog;
		}
		set{
			_elementDialog = value;
		}
	}

	public AnimationClip ElementAnimation {get {
			return _elementAnimation;
		}
		set{
			_elementAnimation = value;
		}
	}

	public GameObject ElementText {get {
			return _elementText;
		}
		set{
			_elementText = value;
		}
	}

	// Public Method Area.
	public override void copyElementSetting(TutorialElement another){
		copyElementSetting(another as TutorialDialog);
	}

	private void copyElementSetting(TutorialDialog another){
		ElementDialog = another.ElementDialog;

		// The clip comes from this element's own template, not from the other element.
		ElementAnimation = elementAnimation;
		setupElementAnimation();

		// Defaults come from this element's template dialog, so any value not overridden is reset
		// to the template's.
		setupElementTransform(elementDialog.transform);

		if(another.ElementText != null){
			// The previous text is destroyed because this element instantiates and parents its own
			// text below.
			GameObject.DestroyImmediate(another.ElementText);
		}
		
		ElementText = elementText;
		setupElementText();
	}

	// Private Method Area.
	private void setupElementTransform(Transform originalTransform){
		if(needChangeElementPosition){
			ElementDialog.transform.position = elementPosition;
		}else{
			ElementDialog.transform.position = originalTransform.position;
		}
		
		if(needChangeElementRotation){
			ElementDialog.transform.rotation = Quaternion.Euler(elementRotation);
		}else{
			ElementDialog.transform.rotation =  originalTransform.rotation;
		}
		
		if(needChangeElementScale){
			ElementDialog.transform.localScale = elementScale;
		}else{
			ElementDialog.transform.localScale = originalTransform.localScale;
		}		
	}

	private void setupElementAnimation(){
		if (null != ElementAnimation){
			// The clip is cloned, so setting wrapMode changes the copy and leaves the template
			// unchanged.
			ElementAnimation = 
				Instantiate(elementAnimation) as AnimationClip;
			ElementAnimation.wrapMode = wrapMode;

			if (null == ElementDialog.animation){
				ElementDialog.AddComponent<Animation>();
			}
				
			// The clip is registered under its name, which open() later crossfades to.
			ElementDialog.animation.AddClip(ElementAnimation, ElementAnimation.name);				
		}		
	}
	
	private void setupElementText(){
		if (null != ElementText){
			ElementText = 
				Instantiate(elementText)as GameObject;
			
			// Parenting keeps the text moving with the dialog.
			ElementText.transform.parent = ElementDialog.transform;
		}
	}

	private void setupElementDialog(){
		if (null != ElementDialog){
			// The check sees the template that load() just assigned, so a null template means
			// nothing is instantiated.
			ElementDialog = 
				Instantiate(elementDialog) as GameObject;
			
			setupElementAnimation();
			setupElementText();
		}
	}

	// load Method, for ITutorial.
	public override void load() {
		ElementDialog = elementDialog;
		ElementAnimation = elementAnimation;
		ElementText = elementText;

		setupElementDialog();
		// Requires a non-null template, since its transform is read here.
		setupElementTransform(elementDialog.transform);
	}

	// open Method, for ITutorial.
	public override void open() {
		// Does nothing when the dialog, its Animation component or the clip is missing.
		if ((null != ElementDialog) && (null != ElementDialog.animation) && (null != ElementAnimation)) {
			ElementDialog.animation.enabled = true;
			ElementDialog.animation.CrossFade(ElementAnimation.name, fadeTime);
		}
	}

	// close Method, for ITutorial.
	public override void close() {

	}

	// final Method, for ITutorial.
	public override void final() {
		// Destroys the cloned clip as well as the live objects.
		DestroyImmediate(ElementText);
		DestroyImmediate(ElementAnimation);
		DestroyImmediate(ElementDialog);
	}
}
