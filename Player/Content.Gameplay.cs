// The gameplay scenes (Game_Gameplay, GUI_Game_Gameplay) and the prefabs a level is played with.
using UnityEngine;

public static partial class Content
{
	static void RegisterGameplay()
	{
		Engine.RegisterScene("Game_Gameplay", () =>
		{
			Obj("SceneManager").AddComponent<SceneManager_Gameplay>();
			GameObject camera = Obj("Main Camera", null, "MainCamera");
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraManager_Gameplay>();
		});
		Engine.RegisterScene("GUI_Game_Gameplay", () =>
		{
			GUIManager_Gameplay gui = Obj("GUIManager").AddComponent<GUIManager_Gameplay>();
			// The helper (pressed by name: hint), its cooldown time and its effect's countdown.
			GameObject helper = Obj("Helper_GamePlay");
			helper.AddComponent<Animation>();
			Text("Helper_Time", helper);
			Text("Num_SecCountDown", helper);
			helper.AddComponent<GameplayHelper>();
			Text("Time_Gameplay", null).gameObject.AddComponent<GUIGameTime>();
			// One block a mistake chance, where MistakeEffectHandler looks for it: chance r at 80 * (r - (max - 1)) - 40.
			GameObject chances = Obj("MistakeChance");
			chances.AddComponent<GUIMistakeChance>();
			int max = LevelConfig.getMaxMistakeChances();
			for (int r = 1; r <= max; r++)
				Obj("GUI_Block_" + r, chances).AddComponent<GUIBlock>().transform.position = new Vector3(0, 80 * (r - (max - 1)) - 40, 0);
			// Moved away on a win; Btn_Play wired, as GameplayOnPlaying has a switchPlayAction too.
			Button("Btn_Play", gui, "switchPlayAction");
			foreach (string name in new[] { "Btn_BlockIn", "Btn_BlockOut" }) Obj(name);
			// The pause button of each build: VersionControl leaves the one the build and the purchase call for.
			Obj("Btn_Pause_Free").AddComponent<VersionControl>().suitableVersion = BuildingVesrion.Free;
			Obj("Btn_Pause_Paid").AddComponent<VersionControl>().suitableVersion = BuildingVesrion.Full;
			// Play again / go on: below the screen until the level is won or lost.
			Obj("Tex_Play_Gameplay").AddComponent<Renderer>().transform.position = new Vector3(0, -1000, 0);
			Obj("Tex_Play_Gameplay_Position").transform.position = new Vector3(0, -200, -100);
			Obj("Guide_UIPanelManager").AddComponent<UIPanelManager>().panels = Panels("Guide");
			Obj("IAP_PanelManager").AddComponent<UIPanelManager>().panels = Panels("IAP");
		});

		Engine.RegisterPrefab("Prefab/System/GameplayIsOnLoading", path => Obj("GameplayIsOnLoading").AddComponent<GameplayOnLoading>().gameObject);
		Engine.RegisterPrefab("Prefab/System/GameplayIsOnPlaying", path => Obj("GameplayIsOnPlaying").AddComponent<GameplayOnPlaying>().gameObject);
		Engine.RegisterPrefab("Prefab/System/GameplayIsOnWin", path => Obj("GameplayIsOnWin").AddComponent<GameplayOnWin>().gameObject);
		Engine.RegisterPrefab("Prefab/System/GameplayIsOnLose", path => Obj("GameplayIsOnLose").AddComponent<GameplayOnLose>().gameObject);
		Engine.RegisterPrefab("Prefab/Misc/BoxWireframe", path =>
		{
			GameObject box = Obj("BoxWireframe");
			for (int i = 0; i < 12; i++) Obj("Line_" + i, box).AddComponent<LineRenderer>();
			return box;
		});
		Engine.RegisterPrefab("Prefab/GUI/Btn_Facebook_Gameplay", path => Button("Btn_Facebook_Gameplay", null, null).gameObject);
		Engine.RegisterPrefab("Prefab/Vfx/Vfx_GameStart", path =>
		{
			GameObject vfx = Obj("Vfx_GameStart");
			vfx.AddComponent<TimeToDestroy>().aliveSeconds = 1;
			return vfx;
		});
		// Art that stays among the cubes: no collider, so a tap reaches the cube itself.
		foreach (string prefix in new[] { "Prefab/Block/B_0", "Prefab/Block/B_10", "Prefab/Prompt/" })
			Engine.RegisterPrefab(prefix, path => Obj(path.Substring(path.LastIndexOf('/') + 1)).AddComponent<Renderer>().gameObject);
		foreach (string prefix in new[] { "Prefab/Vfx/Vfx_Block_Knock", "Prefab/Vfx/Vfx_GameMistake" })
			Engine.RegisterPrefab(prefix, path => Obj(path.Substring(path.LastIndexOf('/') + 1)));
	}

	// A text mesh with its renderer.
	static TextMesh Text(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}

	// A panel manager's two pages: closed, then open.
	static UIPanelBase[] Panels(string name)
	{
		UIPanelBase open = Obj(name + "_Open").AddComponent<UIPanelBase>();
		open.index = 1;
		return new UIPanelBase[] { Obj(name + "_Closed").AddComponent<UIPanelBase>(), open };
	}
}
