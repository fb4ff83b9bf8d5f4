// The Tutorial scene and the tutorials' page prefabs (TutorialPages/...).
using UnityEngine;

public static partial class Content
{
	static void RegisterTutorials()
	{
		Engine.RegisterScene("Tutorial", () =>
		{
			// The player first: its own Start must find no page yet, as SceneManager_Tutorials.Start starts page one.
			Obj("TutorialPlayer").AddComponent<TutorialPlayer>();
			// The objects below take their names from the manager's own fields, so the manager
			// must be added before they are made.
			SceneManager_Tutorials manager = Obj("SceneManager").AddComponent<SceneManager_Tutorials>();
			Obj("GUIManager").AddComponent<GUIManager_Tutorials>();
			Obj("Main Camera", null, "MainCamera").AddComponent<Camera>();
			Obj(manager.Btn_BlockIn).AddComponent<BoxCollider>();
			Obj(manager.Btn_BlockOut).AddComponent<BoxCollider>();
			Obj(manager.Btn_Pause).AddComponent<BoxCollider>();
			// Wired to the manager, so press switchPlayAction finds this button; Host.Press
			// refuses it while its collider is off.
			Button(manager.Btn_Play, manager, "switchPlayAction");
		});
		// A page: "Dialog" (changed on a tap, unless it is the last) and/or the scripts it adds, by name.
		Tutorial("Tutorial I", 1,
			"Dialog DisableAllButton CreateSixCubes SetupCamera",
			"EnableButtonPlay ListenButtonPlayAndLockIt",
			"ListenPlayerKnockAllZeroCubes",
			"EnableButtonPlay ListenButtonPlayAndLockIt",
			"ListenPlayerMarkAllCubes",
			"EnableButtonPlay ListenButtonPlayAndLockIt",
			"ListenPlayerKnockAllCubes",
			"Dialog MakeCameraRotateAround ShowCubesAsDemo",
			"Dialog SetupCameraTutorialOneComplete CompleteTutorial");
		// Tutorial II is numbered 101 to 103 and Tutorial III 201 to 203, so its page and text
		// prefab numbers never clash with Tutorial I's 1 to 9.
		Tutorial("Tutorial II", 101, "Dialog DisableAllButton", "Dialog", "Dialog CompleteTutorial");
		Tutorial("Tutorial III", 201, "Dialog DisableAllButton", "Dialog", "Dialog CompleteTutorial");
	}

	static string PagePath(string tutorial, int number)
	{
		// For example, ("Tutorial II", 101) gives TutorialPages/Tutorial II/Tutorial Page 101, and
		// 7 is padded to 007.
		return "TutorialPages/" + tutorial + "/Tutorial Page " + number.ToString("000");
	}

	static void Tutorial(string tutorial, int first, params string[] pages)
	{
		for (int i = 0; i < pages.Length; i++)
		{
			string number = (first + i).ToString("000");
			// Null on the last page, which has no page after it.
			string next = i + 1 < pages.Length ? PagePath(tutorial, first + i + 1) : null;
			// Words are split on single spaces: "Dialog DisableAllButton" gives scripts {
			// DisableAllButton } with dialog true, while "Dialog" alone gives no scripts.
			string[] parts = pages[i].Split(' ');
			string[] scripts = System.Array.FindAll(parts, p => p != "Dialog");
			bool dialog = scripts.Length < parts.Length;
			Engine.RegisterPrefab(PagePath(tutorial, first + i), path =>
			{
				GameObject go = new GameObject("Tutorial Page " + number);
				TutorialPage page = go.AddComponent<TutorialPage>();
				// A tap turns the page only when the page has a dialog and a next page; a
				// script-only page and the last page are left to the game.
				page.howPageChange = dialog && next != null ? pageChangedEvent.OnTap : pageChangedEvent.GameplayDriven;
				// Loading the next page runs that page's builder, which loads the page after it,
				// so building page one builds the whole chain; builders run only on load, after
				// every page is registered.
				if (next != null) page.nextPage = (Resources.Load(next, typeof(GameObject)) as GameObject).GetComponent<TutorialPage>();
				if (dialog)
				{
					TutorialDialog d = go.AddComponent<TutorialDialog>();
					d.identifier = "Dialog";
					d.elementDialog = Resources.Load("Prefab/Tutorial/Dialog", typeof(GameObject)) as GameObject;
					d.elementAnimation = Resources.Load("Animations/Tutorial/Dialog", typeof(AnimationClip)) as AnimationClip;
					// Each dialog page uses its own text prefab, e.g. Prefab/Tutorial/Text 101.
					d.elementText = Resources.Load("Prefab/Tutorial/Text " + number, typeof(GameObject)) as GameObject;
				}
				if (scripts.Length > 0)
				{
					TutorialScript s = go.AddComponent<TutorialScript>();
					s.identifier = "Script " + number;
					s.scripts = scripts;
				}
				return go;
			});
		}
	}
}
