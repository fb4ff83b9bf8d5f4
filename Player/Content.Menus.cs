// The modes, levels, collections and credits scenes, and the topic and lottery prefabs they load.
using UnityEngine;

public static partial class Content
{
	static void RegisterMenus()
	{
		Engine.RegisterScene("Menu_Modes", () => Obj("SceneManager").AddComponent<SceneManager_Menu_Modes>());
		Engine.RegisterScene("GUI_Menu_Modes", () =>
		{
			GUIManager_Menu_Modes gui = Obj("GUIManager").AddComponent<GUIManager_Menu_Modes>();
			// Paired with methods by index, so both arrays must keep the same length and order:
			// the Perfect button is wired to selectLifeMode.
			string[] modes = { "Easy", "Normal", "Hard", "Time", "Perfect", "Lottery" };
			string[] methods = { "selectEasyMode", "selectNormalMode", "selectHardMode", "selectTimeMode", "selectLifeMode", "selectLotteryMode" };
			for (int i = 0; i < modes.Length; i++) Button("Btn_Modes_" + modes[i], gui, methods[i]);
			foreach (string mode in new[] { "Time", "Perfect" })
			{
				Obj("Tex_Modes_" + mode).AddComponent<Renderer>();
				// Each of the two modes gets its own Obj_StarLimit_ parent, with one
				// Obj_StarNumber text under it.
				Obj("Obj_StarNumber", Obj("Obj_StarLimit_" + mode)).AddComponent<TextMesh>();
			}
		});

		Engine.RegisterScene("Menu_Levels", () => Obj("SceneManager").AddComponent<SceneManager_Menu_Levels>());
		Engine.RegisterScene("GUI_Menu_Levels", () =>
		{
			GUIManager_Menu_Levels gui = Obj("GUIManager").AddComponent<GUIManager_Menu_Levels>();
			Obj("ScrollList").AddComponent<UIScrollList>();
			GameObject mover = Obj("Mover");
			GameObject page = null;
			// Forty level buttons, eight to a page under Mover: a page starts whenever n % 8 == 1,
			// at n = 1, 9, 17, 25 and 33, and is named Page_(n / 8 + 1), so n = 9 opens Page_2 and
			// n = 33 opens Page_5; n = 1 comes first, so page is set before any button needs it.
			for (int n = 1; n <= 40; n++)
			{
				if (n % 8 == 1) page = Obj("Page_" + (n / 8 + 1), mover);
				// Two-digit numbers: n = 7 gives Btn_Level_07, wired to PickLevel_07.
				Button("Btn_Level_" + n.ToString("00"), gui, "PickLevel_" + n.ToString("00"), page);
			}
			GameObject star = Obj("Tex_Star");
			star.AddComponent<SpriteText>();
			star.AddComponent<TextGUI_ScoreRecord>();
		});
		// A lottery slot machine: the spin clip on Slots_In, the lever Slots_Btn below the screen's centre.
		Engine.RegisterPrefab("Prefab/Misc/Lottery_", path =>
		{
			// Named after the last segment of the path being built, e.g. Prefab/Misc/Lottery_2
			// gives Lottery_2.
			GameObject lottery = Obj(path.Substring(path.LastIndexOf('/') + 1));
			// Slots_In gets a single 2-second clip of the same name, which also becomes its
			// default clip.
			Clip(Obj("Slots_In", lottery).AddComponent<Animation>(), "Slots_In", 2);
			GameObject lever = Obj("Slots_Btn", lottery);
			lever.transform.position = new Vector3(0, -200, 0);
			// The 300 by 100 collider gives a ray something to hit at the lever's spot, 200 below
			// the centre.
			lever.AddComponent<BoxCollider>().size = new Vector3(300, 100, 10);
			return lottery;
		});

		Engine.RegisterScene("Menu_Collections", () => Obj("SceneManager").AddComponent<SceneManager_Menu_Collections>());
		Engine.RegisterScene("GUI_Menu_Collections", () =>
		{
			Obj("GUIManager").AddComponent<GUIManager_Menu_Collections>();
			Obj("ScrollList").AddComponent<UIScrollList>();
		});
		Engine.RegisterScene("Game_Collection", () =>
		{
			Obj("SceneManager").AddComponent<SceneManager_Collection>();
			Camera camera = Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
			// The camera sits 30 units back and 3 up along z from the origin; the collection
			// scenes place their markers at z = 0.
			camera.transform.position = new Vector3(0, 3, -30);
			Obj("Vfx_GameCollection");
		});
		Engine.RegisterScene("GUI_Game_Collection", () =>
		{
			Obj("GUIManager").AddComponent<GUIManager_Collection>();
			Obj("Btn_Back");
			Obj("Tex_Play_Gameplay");
			Obj("Tex_Play_Gameplay_Position");
		});
		// Each collection's scene: a TOPIC marker T_nnn for each of its levels (CollectionMap's grouping), two rows of four before the camera.
		for (int c = 1; c <= 33; c++)
		{
			// A copy per pass: the lambda runs later, when the scene loads, and would otherwise
			// read the single loop variable c, which has reached 34 by then.
			int collection = c;
			Engine.RegisterScene(Scene.getCollectionSceneName(collection), () =>
			{
				// i counts only this collection's levels, in rising id, so the n-th matching level
				// takes slot i = n - 1, whatever its id.
				int i = 0;
				for (int id = 1; id <= RecordManager.totalLevel; id++)
				{
					if (CollectionMap.getCollectionID(id) != collection) continue;
					// Four to a row, 6 apart, rows 8 apart: i = 0 goes to (-9, 7), i = 3 to (9,
					// 7), i = 4 to (-9, -1) and i = 7 to (9, -1); a ninth level, i = 8, would
					// start a third row at y = -9.
					Obj(LevelUtility.getFileName(id), null, "TOPIC").transform.position = new Vector3(-9 + 6 * (i % 4), 7 - 8 * (i / 4), 0);
					i++;
				}
			});
		}
		Engine.RegisterPrefab("Prefab/Topic/", path =>
		{
			// Named from the path's last segment and tagged TOPIC, like the scene markers; the
			// 4-unit box collider gives a ray something to hit.
			GameObject topic = Obj(path.Substring(path.LastIndexOf('/') + 1), null, "TOPIC");
			topic.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
			// The only clip bears the object's own name and lasts 2 seconds.
			Clip(topic.AddComponent<Animation>(), topic.name, 2);
			return topic;
		});

		Engine.RegisterScene("Game_Credits", () =>
		{
			Obj("SceneManager").AddComponent<SceneManager_Credits>();
			// The first secret's bullet flies from the lower left to the right, the second's mirrored, from the lower right to the left.
			Secret(Obj("SecretEffect_One").AddComponent<SecretEffect_One_Credits>(), 1);
			Secret(Obj("SecretEffect_Two").AddComponent<SecretEffect_Two_Credits>(), -1);
		});
		Engine.RegisterScene("GUI_Game_Credits", () =>
		{
			GUIManager_Credits gui = Obj("GUIManager").AddComponent<GUIManager_Credits>();
			// The title's text is set once, at scene load.
			Obj("00Oh!Cube").AddComponent<SpriteText>().Text = "Oh! Cube";
			string[] methods = { "invokeTai", "invokePJ", "invokeTeng", "invokeFreya", "invokeLash", "invokeZero", "invokeSophia" };
			for (int i = 0; i < methods.Length; i++)
			{
				// Gives CreditA for i = 0 up to CreditG for i = 6: one button for each of the
				// seven methods.
				string name = "Credit" + (char)('A' + i);
				Animation animation = Button(name, gui, methods[i]).gameObject.AddComponent<Animation>();
				Clip(animation, name + "_Default", 1);
				// The Press clip is added last, so it ends up as the default clip; Default can
				// still be played by name.
				Clip(animation, name + "_Press", 1.5f);
			}
		});
	}

	// A secret's flight, towards the right (side 1) or the left (side -1).
	static void Secret(SecretEffect_Credits effect, float side)
	{
		// Side only mirrors x: side -1 gives origin (500, -250, -50) and speed (-400, 700, 0),
		// while g and the 2.5 s time stay the same for both sides.
		effect.bullets = new[] { Resources.Load("Prefab/Credits/Bullet", typeof(GameObject)) as GameObject };
		effect.originPosition = new Vector3(-500 * side, -250, -50);
		effect.originSpeed = new Vector3(400 * side, 700, 0);
		effect.g = new Vector3(0, -600, 0);
		effect.effectTime = 2.5f;
	}

	// Adds a clip of `length` seconds named `name`, as the animation's clip.
	static void Clip(Animation animation, string name, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		animation.AddClip(clip, name);
		animation.clip = clip;
	}
}
