using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Tutorial page.
/// 
/// This class present a page of a tutorial.
/// When a page of the tutorial is loaded, it's must contain some certain elements,e.g. when father, the father must be there.
/// 
/// nextPage: the page next to the current one.
/// howPageChange: it defines how the current page change to the next page.
/// </summary>
public class TutorialPage : MonoBehaviour,ITutorial {
	public TutorialPage nextPage; 
	public pageChangedEvent howPageChange; 

	private bool needChangePageByGameplay; 

	/// <summary>
	/// Three maps keyed by element identifier. The doLoad and doFinal flags decide which elements a
	/// page change loads or destroys.
	/// </summary>
	private Dictionary<string,TutorialElement> elements; 
	private Dictionary<string,bool> doFinal;	
	private Dictionary<string,bool> doLoad;

	// Property Area.
	private Dictionary<string,TutorialElement> Elements {get {
			return elements;
		}
		set{ 
			elements = value;
		}
	}
	
	private TutorialElement getElement(string identifier){
		if (Elements.ContainsKey(identifier)){
			return Elements[identifier];
		}else {
			return null;
		}
	}
	
	private void setElement(string identifier, TutorialElement element){
		if (Elements.ContainsKey(identifier)){
			Elements[identifier] = element;
		}else{
			Elements.Add(identifier, element);
		}
	}
	
	private Dictionary<string,bool> DoFinal {get {
			return doFinal;
		}
		set{
			doFinal = value;
		}
	}
	
	private Dictionary<string,bool> DoLoad {get {
			return doLoad;
		}
		set{
			doLoad = value;
		}
	}
	
	/// <summary>
	/// Throws for an identifier that is not in Elements.
	/// </summary>
	private void markDoFinal(string identifier,bool flag){
		if (Elements.ContainsKey(identifier)){
			DoFinal[identifier] = flag;
		}else{
			throw MyDebug.logError("Error happens at TutorialPage.markDoFinalOnFinal()!");
		}
	}

	private void markDoLoad(string identifier,bool flag){
		if (Elements.ContainsKey(identifier)){
			DoLoad[identifier] = flag;
		}else{
			throw MyDebug.logError("Error happens at TutorialPage.markDoLoadOnLoad()!");
		}
	}

	public void setNeedChangePage(bool flag){
		needChangePageByGameplay = flag;
	}

	// Public Method Area.

	public bool needChangePage(){
		// OnTap reads Fire1 on this frame only. GameplayDriven waits for setNeedChangePage(true).
		// Any other value never changes the page.
		switch(howPageChange){
		case pageChangedEvent.OnTap:
			if(Input.GetButtonDown("Fire1")){
				return true;
			}else{
				return false;
			}
		case pageChangedEvent.GameplayDriven:
			return needChangePageByGameplay;
		default:
			return false;
		}
	}

	/// <summary>
	/// Loads the part of current that will be destroyed in next.
	/// </summary>
	/// <param name="current">Current.</param>
	/// <param name="next">Next.</param>
	public static void preload(TutorialPage current, TutorialPage next){

		// init must run first: it rebuilds next's maps with every flag true before the loops below
		// override them.
		next.init();

		foreach(KeyValuePair<string,TutorialElement> element in current.Elements){
			
			// For a shared identifier, current skips final and next skips load, taking over
			// current's live state instead. Example: current {A,B}, next {B,C}: A is finalised, B
			// is copied, C is loaded.
			if (next.Elements.ContainsKey(element.Key)){
				
				current.markDoFinal(element.Key,false);
				next.markDoLoad(element.Key,false); // do not "loaded method" 
				next.getElement(element.Key). // and do not "copy element setting"
					copyElementSetting(current.getElement(element.Key));
				
			}else{
				
				current.markDoFinal(element.Key,true); // do "final method"
				
			}
		}		
		
		foreach(KeyValuePair<string,TutorialElement> element in next.Elements){
			
			if (!current.Elements.ContainsKey(element.Key)){
				next.markDoLoad(element.Key,true); // do "load method"
			}
		}		

	}

	/// <summary>
	/// Init this page.
	/// 
	/// This method must be implemneted.
	/// </summary>
	public void init() {
		needChangePageByGameplay = false;

		DoLoad = new Dictionary<string, bool>();
		DoFinal = new Dictionary<string, bool>();
		Elements = new Dictionary<string, TutorialElement>();

		// If two elements share an identifier, the later one replaces the earlier, which is then
		// never loaded, opened or finalised.
		TutorialElement[] es = gameObject.GetComponents<TutorialElement>();
		
		foreach(TutorialElement e in es){
			setElement(e.identifier,e);
			DoLoad[e.identifier] = true;
			DoFinal[e.identifier] = true;
		}		
	}

	/// <summary>
	/// Load this page.
	/// 
	/// This method must load all the elements of page by calling their "load()" method.
	/// </summary>
	public void load() {
		// Needs init first, because the maps are created only there.
		foreach(KeyValuePair<string,TutorialElement> element in Elements){
			if (DoLoad[element.Key]){
				element.Value.load();
			}
		}
	}
		
	/// <summary>
	/// Opens this page.
	/// 
	/// This method must open all the elements of page by calling their "open()" method.
	/// </summary>
	public void open() {
		foreach(KeyValuePair<string,TutorialElement> element in Elements){
			element.Value.open();
		}
	}

	/// <summary>
	/// Close this page.
	/// 
	/// This method must close all the elements of page by calling their "close()" method.
	/// </summary>
	public void close() {
		foreach(KeyValuePair<string,TutorialElement> element in Elements){
			element.Value.close();
		}
	}

	/// <summary>
	/// Final this page.
	/// 
	/// This method must final all the elements of page by calling their "final()" method.
	/// </summary>
	public void final() {
		foreach(KeyValuePair<string,TutorialElement> element in Elements){
			if (DoFinal[element.Key]){
				element.Value.final();
			}
		}		

		// After final the maps are empty, so the page must be init'd again before it is reused.
		DoFinal.Clear();
		DoLoad.Clear();
		Elements.Clear();
	}	
}
