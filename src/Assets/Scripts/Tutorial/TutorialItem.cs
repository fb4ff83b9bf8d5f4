/*
 * A tutorial element that shows an item object with an optional animation clip. load()
 * instantiates the item template, adds a cloned clip with the chosen wrap mode, and applies the
 * position, rotation and scale overrides. copyElementSetting instead takes over the previous
 * page's live item and reapplies this element's clip and transform. open() crossfades to the clip
 * over fadeTime, and final() destroys the clip and the item.
 */
using UnityEngine;

/// <summary>
/// Abstract the tutorial item element.
/// It's in charge of preparing the item.
/// </summary>
public class TutorialItem : TutorialElement {
	public GameObject elementItem;
	public AnimationClip elementAnimation;
	public WrapMode wrapMode;
	public bool needChangeElementPosition; 
	public Vector3 elementPosition; 
	public bool needChangeElementRotation; 
	public Vector3 elementRotation; 
	public bool needChangeElementScale; 
	public Vector3 elementScale; 

	/// <summary>
	/// Crossfade length in seconds used by open(); 0.6 unless set in the inspector.
	/// </summary>
	public float fadeTime= 0.6f;

	private GameObject _elementItem;
	private AnimationClip _elementAnimation;
	

	// Property Area.	
	public GameObject ElementItem {get {
			return _elementItem;
		}
		set{
			_elementItem = value;
		}
	}
	
	public AnimationClip ElementAnimation {get {
			return _elementAnimation;
		}
		set{
			_elementAnimation = value;
		}
	}

	// Public Method Area.
	public override void copyElementSetting(TutorialElement another){
		copyElementSetting(another as TutorialItem);
	}

	private void copyElementSetting(TutorialItem another){
		ElementItem = another.ElementItem;		
		
		// The clip comes from this element's own template, not from the inherited item.
		ElementAnimation = elementAnimation;
		setupElementAnimation();
		
		// Values not overridden are reset to this element's template transform, not kept from the
		// previous page.
		setupElementTransform(elementItem.transform);
	}
	
	// Private Method Area.
	private void setupElementTransform(Transform originalTransform){
		if(needChangeElementPosition){
			ElementItem.transform.position = elementPosition;
		}else{
			ElementItem.transform.position = originalTransform.position;
		}
		
		if(needChangeElementRotation){
			ElementItem.transform.rotation = Quaternion.Euler(elementRotation);
		}else{
			ElementItem.transform.rotation =  originalTransform.rotation;
		}
		
		if(needChangeElementScale){
			ElementItem.transform.localScale = elementScale;
		}else{
			ElementItem.transform.localScale = originalTransform.localScale;
		}		
	}
	
	private void setupElementAnimation(){
		// Skipped when no clip is set; otherwise the clone carries this element's wrapMode.
		if (null != ElementAnimation){
			ElementAnimation = 
				Instantiate(elementAnimation) as AnimationClip;
			ElementAnimation.wrapMode = wrapMode;
			
			// An Animation component is added when missing, so AddClip has a target.
			if (null == ElementItem.animation){
				ElementItem.AddComponent<Animation>();
			}
			
			ElementItem.animation.AddClip(ElementAnimation, ElementAnimation.name);				
		}		
	}

	private void setupElementItem(){
		if (null != ElementItem){
			ElementItem = 
				Instantiate(elementItem) as GameObject;
			
			setupElementAnimation();
			// The instance itself serves as the source here, and a fresh instance already carries
			// the template's values, so only the overrides change anything.
			setupElementTransform(ElementItem.transform);
		}
	}

	// load Method, for ITutorial.
	public override void load() {
		ElementItem = elementItem;
		ElementAnimation = elementAnimation;

		setupElementItem();
	}

	// open Method, for ITutorial.
	public override void open() {
		// Does nothing when the item, its Animation component or the clip is missing.
		if ((null != ElementItem) && (null != ElementItem.animation) && (null != ElementAnimation)) {			
			ElementItem.animation.enabled = true;
			ElementItem.animation.CrossFade(ElementAnimation.name, fadeTime);
		}
	}

	// close Method, for ITutorial.
	public override void close() {

	}

	// final Method, for ITutorial.
	public override void final() {
		DestroyImmediate(ElementAnimation);
		DestroyImmediate(ElementItem);
	}
}
