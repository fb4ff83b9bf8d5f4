/*
 * Collection menu. On start it scrolls the list to the page holding the last chosen collection.
 * When the GUI requests a scene change, it stores the selection and the collection ID to remember.
 */
using UnityEngine;

public class SceneManager_Menu_Collections : MonoBehaviour {
	
	private GUIManager_Menu_Collections guiManager;
	public GUIManager_Menu_Collections GUIManager{
		private get{ return guiManager;}
		set{ guiManager = value;}
	}	
	
	private bool isInit;
	
	void Start () {
		Application.LoadLevelAdditiveAsync(Scene.getGUISceneName(GameManager.Instance.CurrentState));
	}
	
	bool init()
	{
		
		return initScrollPage();
	}
	
	// init scroll page
	bool initScrollPage()
	{
		var scrollList = FindObjectOfType(typeof(UIScrollList)) as UIScrollList;
		if( scrollList != null )
		{
			int lastCollectionID = RecordManager.Instance.readLastSelectedCollcetionID();
			// Six collections per page: ID 7 gives (6/6)+1 = page 2, item index 1. IDs 1 to 6 and
			// a stored 0 all give index 0, because integer division truncates toward zero.
			int page = (lastCollectionID-1)/6 +1;
			int index = page-1;
			scrollList.ScrollToItem(index,0);
			return true;
		}
		return false;
	}
		
	void Update () {
		if( !isInit )
		{
			isInit = init();
		}
		
		if( GUIManager != null && GUIManager.NeedChangeScene )
		{
			enabled = false;
			GUIManager.enabled = false;
			
			CollectionInfo.setCollectionInfo(GameManager.Instance.CurrentState, GUIManager.SelectedCollection);
			GameManager.Instance.requestChangeScene(GUIManager.NextScene);
			
			setupScrollPage();
		}
	}
	void setupScrollPage()
	{
		// Only going to a collection saves its ID. Going to the main menu saves 0, which scrolls
		// back to the first page next time. Any other target leaves the stored ID unchanged.
		if( GUIManager.NextScene == GAME_STATE.COLLECTION ) // record collection id of being selected
		{
			RecordManager.Instance.writeLastSelectedCollcetionID(CollectionInfo.CollectionID);
		}
		else if( GUIManager.NextScene == GAME_STATE.MENU_MAIN ) // not goint to record menu selected
		{
			RecordManager.Instance.writeLastSelectedCollcetionID(0);
		}
	}
}
