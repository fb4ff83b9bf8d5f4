using UnityEngine;

/// <summary>
/// Play Tutorial.
/// 
/// When attached a game object of this class,the tutorial will start to play.
/// The tutorial will finish playing when there is no page to play.
/// </summary>
public class TutorialPlayer : MonoBehaviour{
	public TutorialPage pageOne;
	private TutorialPage currentPage;

	/// <summary>
	/// Calls Start directly, so page one is inited, loaded and opened at once.
	/// </summary>
	public void setPageOne(TutorialPage page){
		this.pageOne = page;
		this.CurrentPage = page;
		this.Start();
	}

	// Property Area.
	public TutorialPage CurrentPage {get {
			return currentPage;
		}
		private set {
			currentPage = value;
		}
	}

	private static TutorialPlayer instance;
	public static TutorialPlayer Instance {get {
			return instance;
		}
		
		// The first instance wins; any later one destroys its whole GameObject.
		set {
			if( null == instance ) {
				instance = value;
			}
			else {
				DestroyImmediate( value.gameObject );
			}
		}
	}

	// BUILT-IN CALLBACK.
	void Awake() {
		Instance = this;
	}

	void Start () {	
		if ( null != pageOne){

			pageOne.init();
			Instance.loadPage(pageOne);
			Instance.openPage(pageOne);
			Instance.CurrentPage = pageOne;

		}
	}
	
	void Update () {
		if(null != Instance.CurrentPage && Instance.CurrentPage.needChangePage()){
			Instance.changePage();
		}
	}

	private void changePage(){
		TutorialPage current = Instance.CurrentPage;
		TutorialPage next = Instance.CurrentPage.nextPage;

		if(null != next){
			// preload must come before final, because it reads both pages' maps and final clears
			// them.
			TutorialPage.preload(current,next);
		}

		// Order: close current, load and open next, then final current. Shared elements were
		// marked to skip final, so their objects survive into the next page.
		Instance.closePage(current);
		if(null != next){ // no next page: the tutorial finishes.
			Instance.loadPage(next);
			Instance.openPage(next);
		}
		Instance.finalPage(current);

		// A null next ends the tutorial; Update then stops checking for a page change.
		Instance.CurrentPage = next;
	}

	// Private Method Area.
	private void loadPage(TutorialPage page){
		page.load();
	}

	private void openPage(TutorialPage page){
		page.open();
	}

	private void closePage(TutorialPage page){
		page.close();
	}

	private void finalPage(TutorialPage page){
		page.final();
	}
}
