using UnityEngine;

public class LoadingManager : MonoBehaviour {
	private GameObject LoadingPanel;
	private Color LoadingPanelColor = new Color(0, 0, 0, 0);

	// For Loading UI Animation //
	private float alphaLow;
	private float alphahight = 1;
	private float LoadingPanelAlpha;	
	public float fadeTime;
	private float deltaLoadingPanelAlpha;
	private float tempDeltaLoadingPanelAlpha;
	
	// Singleton //
	private static LoadingManager instance;

	public static LoadingManager Instance
	{
		get
		{
			return instance;
		}
		
		set
		{
			//If it does not already exist, this instance is set as the singleton.
			if(null == instance)
			{
				instance = value;
				// The first instance is kept across scene loads and later ones are destroyed, as
				// in the other managers.
				DontDestroyOnLoad(value.gameObject);
			}
			
			//If it does already exist, this instance is immediately destroyed.
			else
			{
				DestroyImmediate(value.gameObject);
			}
		}
	}
	// - //
	
	private void Awake(){
		Instance = this;
		// A duplicate has already been destroyed and must not go on to initialise.
		if (instance != this) return; // a second one is destroyed already

		// Hide the Loading Icon//
		GetComponentInChildren<Animation> ().Stop ();
		showLoadingStuff (false);
		// -//

		// Initialize Loading Panel //
		LoadingPanel = GameObject.Find ("Bg_Loading_Panel");

		// Fade speed in alpha per second. For example, fadeTime 0.5 with limits 0 and 1 gives 2, a
		// half-second fade. With fadeTime ≤ 0 both limits are 1, so the panel is opaque at once.
		if (fadeTime > 0) {
			deltaLoadingPanelAlpha = Mathf.Abs (alphahight - alphaLow) / fadeTime;
		} else {
			alphaLow = 1;
			alphahight = 1;
			deltaLoadingPanelAlpha = 0.01f;
		}
		// -- //

	}
	
	public void beginLoading(){
		tempDeltaLoadingPanelAlpha = deltaLoadingPanelAlpha;
		LoadingPanelAlpha = alphaLow;
		GameObject.Find ("GUICamera").GetComponent<CamerManager_GUI> ().setCameraClearFlags (CameraClearFlags.SolidColor);
	}
	
	private void showLoadingStuff(bool isShow){
		Renderer[] renders = gameObject.GetComponentsInChildren <Renderer>();
		foreach(Renderer r in renders){
			r.enabled = isShow;
		}

		gameObject.GetComponentInChildren <Collider>().enabled = isShow;
	}
	
	public void stopLoading(){
		tempDeltaLoadingPanelAlpha = deltaLoadingPanelAlpha * -1;
		LoadingPanelAlpha = alphahight;
	}
	
	private void Update () {
		// The sign of the step sets the direction (positive fades in, negative fades out) and zero
		// means idle.
		if (tempDeltaLoadingPanelAlpha != 0) {
			// Enable Loading Panel //
			if (tempDeltaLoadingPanelAlpha > 0 && LoadingPanelAlpha == alphaLow) {
				LoadingPanel.renderer.enabled = true;
			}
			
			// Disable Loading Animation //
			if (LoadingPanelAlpha >= alphahight && tempDeltaLoadingPanelAlpha < 0) {
				GetComponentInChildren<Animation>().Stop();
				showLoadingStuff(false);
				LoadingPanel.renderer.enabled = true;
			}

			// Create Animation //
			LoadingPanelAlpha += tempDeltaLoadingPanelAlpha * Time.deltaTime;
			LoadingPanelColor.a = LoadingPanelAlpha;
			LoadingPanel.renderer.material.color = LoadingPanelColor;

			// Enable Loading Animation //
			if (LoadingPanelAlpha >= alphahight && tempDeltaLoadingPanelAlpha > 0) {
				showLoadingStuff(true);
				GetComponentInChildren<Animation>()["Loading"].normalizedTime = 0f;
				GetComponentInChildren<Animation>().Play();
			}
			
			// Check For Stop //
			if (LoadingPanelAlpha >= alphahight || LoadingPanelAlpha <= alphaLow) {
				tempDeltaLoadingPanelAlpha = 0;
				
				//Logo Scene: Disable the Material at (alphaLow); //
				if (LoadingPanelAlpha <= alphaLow) {
					LoadingPanel.renderer.enabled = false;
				}
			}
		}
	}
}
