// The boot scenes: the first scene, Game_Begin (the persistent managers and their inspector values), the LOGO and the main menu.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Content
{
	/// <summary>
	/// Each scene name is paired with a builder that creates that scene's objects and sets their
	/// component values.
	/// </summary>
	static void RegisterBegin()
	{
		Engine.RegisterScene(Host.FirstScene, () => Obj("IntoWowScript").AddComponent<IntoWowScript>());
		Engine.RegisterScene("Game_Begin", Begin);
		Engine.RegisterScene("Game_LOGO", () => Obj("SceneManager").AddComponent<SceneManager_LOGO>());
		Engine.RegisterScene("GUI_Game_LOGO", () => Obj("GUIManager").AddComponent<GUIManager_LOGO>().LogoTime = 2f);
		// The language panel is here, not in the GUI scene: SceneManager_Menu_Main looks for it in its first Update.
		Engine.RegisterScene("Menu_Main", () =>
		{
			Obj("SceneManager").AddComponent<SceneManager_Menu_Main>();
			Obj("DEMO");
			Obj("Btn_Language_Panel").AddComponent<UIBistateInteractivePanel>();
		});
		Engine.RegisterScene("GUI_Menu_Main", () =>
		{
			Obj("GUIManager").AddComponent<GUIManager_Menu_Main>();
			// The play picture takes the saved language's texture on start.
			GameObject play = Obj("Tex_Play_Main");
			play.AddComponent<Renderer>().transform.position = new Vector3(0, -1000, 0);
			play.AddComponent<AsLocalization>().fileName = "Tex_Play";
			Obj("Tex_Play_Main_Position");
			Obj("Btn_Sound").AddComponent<UIStateToggleBtn>();
		});
	}

	// The persistent managers, in an order where each Awake finds what it reads.
	static void Begin()
	{
		Obj("GameManager").AddComponent<GameManager>();
		Obj("AudioManager").AddComponent<AudioManager>();
		GameObject ad = Obj("AdManager");
		ad.AddComponent<AdManager>();
		// The game's own banner, shown when no ad is received: GUI art, far from the cubes as the buttons are.
		Art("Banner", ad).transform.position = new Vector3(0, 0, -5000);
		Obj("RecordManager").AddComponent<RecordManager>();
		GameObject loading = Obj("LoadingManager");
		loading.AddComponent<LoadingManager>();
		Animation circle = Art("Obj_Loading", loading).AddComponent<Animation>();
		// The clip is set as the default and is also added under the name "Loading", so it can be
		// played either way.
		circle.clip = Resources.Load("Loading", typeof(AnimationClip)) as AnimationClip;
		circle.AddClip(circle.clip, "Loading");
		Obj("BillingManager").AddComponent<BillingManager>();
		Obj("VersionManager").AddComponent<VersionManager>().buildingVesrion = BuildingVesrion.Free;

		LevelMap map = Obj("LevelMap").AddComponent<LevelMap>();
		// Level ids continue across modes: easy 1–40, normal 41–80, hard 81–120, time 121–160 and
		// perfect 161–200. Lottery reuses the easy ids.
		map.easyLvNumbersToLevelIds = Ids(1);
		map.normalLvNumbersToLevelIds = Ids(41);
		map.hardLvNumbersToLevelIds = Ids(81);
		map.timeLvNumbersToLevelIds = Ids(121);
		map.perfectLvNumbersToLevelIds = Ids(161);
		map.lotteryLvNumbersToLevelIds = Ids(1);

		// 40 levels a mode; colours and time left 0 (the code's defaults) but for time mode's limit; no mistake allowed in perfect mode.
		LevelConfig config = Obj("LevelConfig").AddComponent<LevelConfig>();
		// Every public instance field of LevelConfig must be an array. For any other type
		// GetElementType gives null and CreateInstance throws.
		foreach (FieldInfo f in typeof(LevelConfig).GetFields(BindingFlags.Public | BindingFlags.Instance))
			f.SetValue(config, Array.CreateInstance(f.FieldType.GetElementType(), 40));
		// These fills must come after the loop above, because that loop replaces each field with a
		// fresh array of 40.
		foreach (int[] chances in new int[][] { config.easyLvMaxMistakeChances, config.normalLvMaxMistakeChances, config.hardLvMaxMistakeChances, config.timeLvMaxMistakeChances, config.lotteryLvMaxMistakeChances })
			Array.Fill(chances, 3);
		Array.Fill(config.timeLvMaxGameTime, 180f);

		// 33 collections of 6 levels, the last one taking the rest.
		CollectionMap collections = Obj("CollectionMap").AddComponent<CollectionMap>();
		collections.levelIdsToCollectionIds = new int[RecordManager.totalLevel];
		// Index 0–5 gives collection 1 and 6–11 gives 2. From 192 on, every level falls in
		// collection 33.
		for (int i = 0; i < RecordManager.totalLevel; i++) collections.levelIdsToCollectionIds[i] = Math.Min(i / 6 + 1, 33);

		Clips(Obj("MusicMap").AddComponent<MusicMap>());
		Clips(Obj("SoundsMap").AddComponent<SoundsMap>());
		Obj("UBMManager").AddComponent<UBMManager>();
		Obj("SocialNetworkingManager").AddComponent<SocialNetworkingManager>();
		Obj("RatingManager").AddComponent<RatingManager>().ratingLevelID = new int[] { 5, 20, 45 };
		Obj("NotificationTokenManager").AddComponent<NotificationTokenManager>();

		GameObject gui = Obj("GUICamera");
		gui.AddComponent<Camera>().orthographic = true;
		gui.AddComponent<CamerManager_GUI>();
		Obj("Light", gui).AddComponent<Light>();
		Obj("Bg_Loading_Panel", gui).AddComponent<Renderer>();
		Obj("UIManager", gui).AddComponent<UIManager>().uiCameras = new EZCameraSettings[] { new EZCameraSettings() };
	}

	// An art object: a renderer and a collider.
	static GameObject Art(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Renderer>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	static int[] Ids(int first)
	{
		int[] ids = new int[40];
		for (int i = 0; i < 40; i++) ids[i] = first + i;
		return ids;
	}

	// A placeholder clip named after each clip field of the map.
	static void Clips(MonoBehaviour map)
	{
		foreach (FieldInfo f in map.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Resources.Load gives null when no resource has the field's name, so such a field
			// ends up null or holds a null element.
			if (f.FieldType == typeof(AudioClip)) f.SetValue(map, Resources.Load(f.Name, typeof(AudioClip)));
			else if (f.FieldType == typeof(AudioClip[])) f.SetValue(map, new AudioClip[] { Resources.Load(f.Name, typeof(AudioClip)) as AudioClip });
		}
	}
}
