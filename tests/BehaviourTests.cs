// The behaviours that scenes attach, on objects built as a scene would build them.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BehaviourTests
{
	// A clean world (no scene loaded) on a fresh player-data folder; printed lines are caught by the returned game.
	static Game Fresh()
	{
		// The game is built before Engine.Reset, and the data folder is pointed at its folder
		// after the reset. Lines is cleared last, so Printed and Lines checks see only what this
		// test prints.
		Game game = new Game();
		Engine.Reset();
		Engine.DataFolder = game.Folder;
		game.Lines.Clear();
		return game;
	}

	/// <summary>
	/// The position is set after Content.Obj has parented the object, so at is a world position.
	/// Left out, at is the zero vector.
	/// </summary>
	static GameObject Obj(string name, Vector3 at = default(Vector3), GameObject parent = null)
	{
		GameObject go = Content.Obj(name, parent);
		go.transform.position = at;
		return go;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++) Engine.Frame();
	}

	/// <summary>
	/// Rotations are composed in floats, so vectors are compared within 0.01 rather than exactly.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b)
	{
		return Vector3.Distance(a, b) < 0.01f;
	}

	/// <summary>
	/// Stands in for a scene's IAct target. It counts how often act is called, so a test can check
	/// that an action fired, and how many times.
	/// </summary>
	class Counter : IAct
	{
		public int count;
		public void act() { count++; }
	}

	[Fact]
	public void MovieMarksDeletesAndTurnsItsCubesThenShowsItsFinishObject()
	{
		Game game = Fresh();
		GameObject root = Obj("Movie"), finish = Obj("Finish");
		for (int i = 1; i <= 3; i++)
		{
			// The cubes sit one unit apart along x, at x = 1, 2 and 3, under the Movie root that
			// the reader is added to.
			GameObject cube = Obj("Cube_" + i, new Vector3(i, 0, 0), root);
			cube.AddComponent<Animation>();
			cube.AddComponent<ParticleEvent_CubeDemo>();
		}
		VelnefenMoveReader reader = root.AddComponent<VelnefenMoveReader>();
		reader.Knock = new AnimationClip { name = "Knock", length = 0.5f };
		reader.Mark = new AnimationClip { name = "Mark", length = 0.5f };
		reader.m_Particle = Obj("Particle").AddComponent<ParticleEmitter>();
		reader.FinishGameobject = finish;
		Transform cube1 = root.transform.FindChild("Cube_1"), cube2 = root.transform.FindChild("Cube_2");

		// After this first Host.Wait(0.4f) the finish object is still hidden. The first cube plays
		// Mark, and the mark command for argument 1 has been printed.
		Host.Wait(0.4f);
		Assert.False(finish.active);
		Assert.True(cube1.animation.isPlaying && cube1.animation.GetClip("Mark") != null);
		Assert.True(game.Printed("iCom:markiArg:1"));
		Host.Wait(0.4f);
		Assert.Same(reader.m_Particle, cube2.GetComponent<ParticleEvent_CubeDemo>().ParticleEmit);
		Assert.True(cube2.animation.isPlaying && cube2.gameObject.active);
		// Knock is 0.5 long, so after this further 0.5 the knocked second cube has been switched
		// off.
		Host.Wait(0.5f);
		Assert.False(cube2.gameObject.active);

		Host.Wait(1.5f);
		// The expected turn is 90 degrees about z, then x, then y. Forward and up are both
		// compared, because forward alone would not pin down the roll about it.
		Quaternion turned = Quaternion.AngleAxis(90, Vector3.forward) * Quaternion.AngleAxis(90, Vector3.right) * Quaternion.AngleAxis(90, Vector3.up);
		Assert.True(Near(turned * Vector3.forward, root.transform.forward) && Near(turned * Vector3.up, root.transform.up));
		Assert.True(finish.active && root.active);
		Assert.False(cube1.gameObject.active || root.transform.FindChild("Cube_3").gameObject.active);
		Assert.True(game.Printed("iCom:finishiArg:"));
	}

	[Fact]
	public void GuidePageButtonsFollowThePanelAndThePaperListCyclesItsItems()
	{
		Game game = Fresh();
		UIPanelManager panels = Obj("PanelManager").AddComponent<UIPanelManager>();
		panels.panels = new UIPanelBase[3];
		// Each page's index matches its slot, 0 to 2. Both buttons are then given page = 3 as the
		// page count.
		for (int i = 0; i < 3; i++) (panels.panels[i] = Obj("Page" + i).AddComponent<UIPanelBase>()).index = i;
		GameObject forward = Obj("Btn_Forward_Rotate"), back = Obj("Btn_Back_Rotate");
		forward.AddComponent<UIBtnChangePanel>().panelManager = panels;
		back.AddComponent<UIBtnChangePanel>().panelManager = panels;
		Btn_Forward_Rotate f = forward.AddComponent<Btn_Forward_Rotate>();
		Btn_Back_Rotate b = back.AddComponent<Btn_Back_Rotate>();
		f.Btn_Back = back;
		b.Btn_Forward = forward;
		f.page = b.page = 3;
		// On the first page only the forward button shows, on the middle page both show, and on
		// the last page only the back button shows.
		Engine.Frame();
		Assert.True(forward.active && !back.active);
		panels.MoveForward();
		Engine.Frame();
		Assert.True(forward.active && back.active);
		panels.MoveForward();
		Engine.Frame();
		Assert.True(!forward.active && back.active);

		GUIManager_PaperList papers = Obj("GUIManager").AddComponent<GUIManager_PaperList>();
		// Each prefab instantiated from the list appears as its name plus "(Clone)".
		// GameObject.Find on those names tells which item is currently shown.
		papers.prefabItem = new GameObject[] { Resources.Load("Papers/A") as GameObject, Resources.Load("Papers/B") as GameObject, Resources.Load("Papers/C") as GameObject };
		TextMesh number = (papers.itemNumber = Obj("ItemNumber")).AddComponent<TextMesh>();
		Engine.Frame();
		Assert.True(number.text == "1" && GameObject.Find("A(Clone)") != null);
		// The item number counts from 1 and wraps. Back from 1 gives 3, and then two forwards give
		// 3 → 1 → 2, which is why B is the only clone left.
		game.Run("press btnBack");
		Assert.Equal("3", number.text);
		Assert.True(GameObject.Find("A(Clone)") == null && GameObject.Find("C(Clone)") != null);
		game.Run("press btnForward", "press btnForward");
		Assert.Equal("2", number.text);
		Assert.True(GameObject.Find("C(Clone)") == null && GameObject.Find("A(Clone)") == null && GameObject.Find("B(Clone)") != null);
	}

	[Fact]
	public void TapsAndDragsReachTheLotteryButtonAndTheTouchRotatedObject()
	{
		Game game = Fresh();
		// The camera is tagged MainCamera for Camera.main. At z = -10 it looks along +z at the
		// objects on the z = 0 plane.
		Obj("Camera", new Vector3(0, 0, -10)).AddComponent<Camera>().gameObject.tag = "MainCamera";
		GameObject lottery = Obj("Lottery", new Vector3(0, 5, 0));
		lottery.AddComponent<Animation>().clip = new AnimationClip { name = "Lottery", length = 1 };
		GameObject button = Obj("Btn_Lottery", new Vector3(3, 0, 0));
		button.AddComponent<BoxCollider>();
		button.AddComponent<Btn_Lottery>().go_lottery = lottery;
		// 480, 320 is the centre of the 960 by 640 screen, so the ray runs straight along z
		// through x = 0. The unit box at x = 3 spans 2.5 to 3.5 and is missed.
		game.Run("tap 480 320");
		Assert.False(lottery.animation.isPlaying);
		// In worked numbers, the button is 10 in front of the camera. The half-height is 10 · tan
		// 30° ≈ 5.77, and the aspect ratio is 1.5. That gives x = (3 / 8.66 + 1) · 480 ≈ 646 and y
		// = 320, and the (int) cast truncates these before the tap.
		Vector3 at = Camera.main.WorldToScreenPoint(button.transform.position);
		game.Run("tap " + (int)at.x + " " + (int)at.y);
		Assert.True(lottery.animation.isPlaying);

		GameObject turned = Obj("Turned");
		// TouchRotate is added by its type name, and its showTouch field is set through
		// reflection.
		Component touch = turned.AddComponent("TouchRotate");
		touch.GetType().GetField("showTouch").SetValue(touch, true);
		// A drag 40 pixels to the left is expected to yaw the object by 40 degrees about up. The
		// second drag, starting at 700, is expected to leave it unchanged.
		game.Run("drag 480 320 440 320");
		Assert.True(Near(turned.transform.forward, Quaternion.AngleAxis(40, Vector3.up) * Vector3.forward));
		// "gui: " is exactly what GUI.DrawTexture prints for a null texture, or GUI.Label for
		// empty text.
		Assert.Contains("gui: ", game.Lines);
		game.Run("drag 700 320 600 320");
		Assert.True(Near(turned.transform.forward, Quaternion.AngleAxis(40, Vector3.up) * Vector3.forward));
	}

	[Fact]
	public void AnimationPlayerPlaysItsItemsInOrderAndRemovesItselfAtTheEnd()
	{
		Fresh();
		GameObject looping = Obj("Looping"), once = Obj("Once"), empty = Obj("Empty");
		Item(looping, "Open", WrapMode.Once);
		Item(looping, "Idle", WrapMode.Loop);
		Item(once, "Open", WrapMode.Once);
		Item(once, "Close", WrapMode.Once);
		// Empty gets a player but no AnimationItem. After one frame both the player and the
		// Animation are expected to be gone from it.
		foreach (GameObject go in new[] { looping, once, empty }) go.AddComponent<AnimationPlayer>();
		Engine.Frame();
		Assert.True(empty.GetComponent<AnimationPlayer>() == null && empty.animation == null);
		Assert.True(looping.animation.isPlaying && looping.animation.GetClip("Idle") != null);
		// Each clip lasts 1. At 0.6 the Once object is still playing its first clip. By 2.6 both
		// of its clips have ended and every animation component has been removed, while Looping
		// keeps looping with both items.
		Host.Wait(0.6f);
		Assert.True(once.animation.isPlaying && once.GetComponent<AnimationPlayer>() != null);
		Host.Wait(2);
		Assert.True(looping.animation.isPlaying && looping.animation.wrapMode == WrapMode.Loop);
		Assert.Equal(2, looping.GetComponents<AnimationItem>().Length);
		Assert.True(once.GetComponent<AnimationPlayer>() == null && once.GetComponent<AnimationItem>() == null && once.animation == null);
	}

	static void Item(GameObject go, string clip, WrapMode mode)
	{
		AnimationItem item = go.AddComponent<AnimationItem>();
		item.clip = new AnimationClip { name = clip, length = 1 };
		item.wrapMode = mode;
	}

	[Fact]
	public void MotionsTurnJumpShakeSlideAndHop()
	{
		Fresh();
		// Seeding fixes the random offsets of the jump and the shake, so the run repeats.
		Engine.Seed(3);
		SelfRotation spin = Obj("Spin").AddComponent<SelfRotation>();
		spin.YAngle = 90;
		spin.ZAngle = 45;
		spin.ZPaused = true;
		Vector3 home = new Vector3(1, 2, 3);
		RandomlyJump jump = Obj("Jump", home).AddComponent<RandomlyJump>();
		jump.totalTime = 1;
		RandomlyShake shake = Obj("Shake", home).AddComponent<RandomlyShake>();
		shake.totalTime = 1;
		ConstentLinerMotion slide = Obj("Slide", home).AddComponent<ConstentLinerMotion>();
		slide.displacement = new Vector3(1, 0, 0);
		slide.loop = true;
		slide.countToLoop = 3;
		VFX_MovePlane plane = Obj("Plane", new Vector3(0, 0, 7)).AddComponent<VFX_MovePlane>();
		plane.rows = 4; plane.columns = 3; plane.row_distance = 2; plane.columns_distance = 5; plane.leftbottom_X = 10; plane.leftbottom_Y = 20; plane.showTime = 0.1f;

		// The slide moves one unit a frame: after two frames it is at home + 2 along x. With
		// countToLoop = 3, the third frame puts it back home.
		Frames(2);
		Assert.Equal(new Vector3(3, 2, 3), slide.transform.position);
		Engine.Frame();
		Assert.Equal(home, slide.transform.position);
		HashSet<Vector3> jumps = new HashSet<Vector3>(), spots = new HashSet<Vector3>();
		bool shaken = false;
		// Frames 3 to 29 bring the total to 30 frames, which at 1/30 s a frame is one second, the
		// totalTime of the jump and the shake. The jump stays within 0.05 of home on each axis,
		// and the plane only takes x of 12, 14 or 16 and y of 25 or 30, at z = 7.
		for (int i = 3; i < 30; i++)
		{
			Engine.Frame();
			jumps.Add(jump.transform.position);
			shaken |= !Near(shake.transform.forward, Vector3.forward);
			spots.Add(plane.transform.position);
			Vector3 off = jump.transform.position - home, spot = plane.transform.position;
			Assert.True(Mathf.Abs(off.x) <= 0.05f && Mathf.Abs(off.y) <= 0.05f && Mathf.Abs(off.z) <= 0.05f);
			Assert.True((spot.x == 12 || spot.x == 14 || spot.x == 16) && (spot.y == 25 || spot.y == 30) && spot.z == 7);
		}
		Assert.True(jumps.Count > 2 && shaken && spots.Count > 1);
		// After one second at YAngle 90, forward has yawed 90 degrees onto +x. Because ZPaused is
		// set, no roll is added.
		Assert.True(Near(spin.transform.forward, Vector3.right));
		// Five frames past totalTime, the jump and the shake have restored their objects and
		// removed their own components.
		Frames(5);
		Assert.Equal(home, jump.transform.position);
		Assert.True(Near(shake.transform.forward, Vector3.forward));
		Assert.True(jump.GetComponent<RandomlyJump>() == null && shake.GetComponent<RandomlyShake>() == null);
	}

	[Fact]
	public void TimersDestroyDisableAndAct()
	{
		Fresh();
		GameObject doomed = null, blinking = null, watched = null;
		TimeToDoSomething timer = null;
		Counter late = new Counter(), destroyed = new Counter();
		// TimeToDisable reads its time on OnEnable: set in the scene, before it wakes.
		Engine.RegisterScene("Timers", () =>
		{
			(doomed = Obj("Doomed")).AddComponent<TimeToDestroy>().aliveSeconds = 1;
			TimeToDisable disable = (blinking = Obj("Blinking")).AddComponent<TimeToDisable>();
			disable.aliveSeconds = 0.5f;
			disable.regenerationTimes = 2;
			timer = Obj("Timer").AddComponent<TimeToDoSomething>();
			timer.time = 0.5f;
			timer.action = late;
			(watched = Obj("Watched")).AddComponent<doSomethingOnDestroy>().action = destroyed;
		});
		Engine.LoadScene("Timers");

		// The disabler has 0.5 seconds and the timer 0.5, so at 0.4 neither has fired. By 0.7 both
		// have. The timer acts once and removes itself, and the 1-second destroy lands between 0.7
		// and 1.1.
		Host.Wait(0.4f);
		Assert.True(blinking.active && late.count == 0);
		Host.Wait(0.3f);
		Assert.False(blinking.active);
		Assert.Equal(1, late.count);
		Assert.Null(timer.GetComponent<TimeToDoSomething>());
		Assert.True(doomed != null);
		Host.Wait(0.4f);
		Assert.True(doomed == null);
		// Re-enabling starts a second 0.5-second run. With regenerationTimes = 2 this run ends
		// with the object destroyed rather than hidden.
		blinking.active = true;
		Host.Wait(0.4f);
		Assert.True(blinking.active);
		Host.Wait(0.3f);
		Assert.True(blinking == null);
		Assert.True(late.count == 1 && destroyed.count == 0);
		Object.Destroy(watched);
		// The destroy action is counted only after the next frame.
		Engine.Frame();
		Assert.Equal(1, destroyed.count);
	}

	[Fact]
	public void ParticlesPlayByTheirTimesAndFollowTheirCube()
	{
		Game game = Fresh();
		ParticleEmitter looping = Obj("Sparks").AddComponent<ParticleEmitter>();
		looping.emit = false;
		looping.maxEnergy = 0.5f;
		ParticleSelfPlay play = looping.gameObject.AddComponent<ParticleSelfPlay>();
		play.Life_Time = 2;
		play.Loop = true;
		// With Life_Time 2 and maxEnergy 0.5, emitting is expected to be off at 0.9 and on at 1.2.
		// It is off again at 1.7 and still off at 2.5, after the "one Loop Time" line, then on
		// again at 3.2.
		Host.Wait(0.9f);
		Assert.False(looping.emit);
		Host.Wait(0.3f);
		Assert.True(looping.emit);
		Assert.True(game.Printed("active time"));
		Host.Wait(0.5f);
		Assert.False(looping.emit);
		Host.Wait(0.8f);
		Assert.False(looping.emit);
		Assert.True(game.Printed("one Loop Time"));
		Host.Wait(0.7f);
		Assert.True(looping.emit);

		ParticleEvent_CubeDemo cube = Obj("Cube", new Vector3(1, 2, 3)).AddComponent<ParticleEvent_CubeDemo>();
		// PlayParticl is called before any emitter is set, so it must cope with a null
		// ParticleEmit.
		cube.PlayParticl();
		cube.ParticleEmit = looping;
		// Stopping turns emitting off and leaves the emitter at the origin. Starting moves it onto
		// the cube at 1, 2, 3.
		cube.StopParticl(1);
		Assert.True(!looping.emit && looping.transform.position == Vector3.zero);
		cube.StartParticl();
		Assert.True(looping.emit && looping.transform.position == new Vector3(1, 2, 3));
	}

	[Fact]
	public void LotteryUnlockShrinksTheModeIconsMovesThemAndGrowsThemBackWithTheLottery()
	{
		Fresh();
		GameObject[] icons = new GameObject[4];
		string[] names = { "Easy", "Normal", "Hard", "Lottery" };
		for (int i = 0; i < 4; i++) icons[i] = Obj("Btn_Modes_" + names[i]);
		// The Lottery icon starts with its collider off. The effect is expected to enable it and
		// to add a Btn_Mo_Lottery clone as its child.
		icons[3].AddComponent<BoxCollider>().enabled = false;
		LotteryUnlockEffect effect = Obj("Effect").AddComponent<LotteryUnlockEffect>();
		// At 0.75 the icons are mid-shrink, between 0.4 and 0.6 scale, and the Lottery icon is at
		// zero. By 2.35 all are back at scale one, at fixed positions, and the effect has
		// destroyed itself.
		Host.Wait(0.75f);
		Assert.InRange(icons[0].transform.localScale.x, 0.4f, 0.6f);
		Assert.True(icons[3].transform.localScale == Vector3.zero && icons[3].collider.enabled && icons[3].transform.FindChild("Btn_Mo_Lottery(Clone)") != null);
		Host.Wait(1.6f);
		Assert.Equal(new Vector3(-120, 90, 10), icons[0].transform.position);
		Assert.Equal(new Vector3(120, 90, 10), icons[1].transform.position);
		Assert.Equal(new Vector3(-120, -140, 10), icons[2].transform.position);
		foreach (GameObject icon in icons) Assert.Equal(Vector3.one, icon.transform.localScale);
		Assert.True(effect == null);
	}

	[Fact]
	public void ScreenTextsShowScoreInformationAndFps()
	{
		Game game = Fresh();
		SpriteText unread = Obj("Score").AddComponent<SpriteText>();
		unread.gameObject.AddComponent<TextGUI_ScoreRecord>();
		// Before any record exists the text shows this message. Once level 7 is written with score
		// 3, a second text reads "3" and its TextGUI_ScoreRecord removes itself.
		Assert.Equal("Something wrong!", unread.Text);
		RecordManager records = Obj("RecordManager").AddComponent<RecordManager>();
		records.writeLevelScore(7, 3);
		records.writeLanguageSetting(Language.Spanish);
		Obj("VersionManager").AddComponent<VersionManager>().buildingVesrion = BuildingVesrion.Free;
		SpriteText score = Obj("Score").AddComponent<SpriteText>();
		score.gameObject.AddComponent<TextGUI_ScoreRecord>();
		Assert.Equal("3", score.Text);
		Assert.Null(score.GetComponent<TextGUI_ScoreRecord>());

		Engine.RegisterScene("Info", () =>
		{
			Information shown = Obj("Shown").AddComponent<Information>();
			shown.showFPS = shown.showVersion = shown.showLanguage = shown.showBuildingVersion = true;
			shown.buildingVersion = "1.2";
			shown.GUIColor = Color.red;
			Obj("Hidden").AddComponent<Information>().showInformation = false;
			Obj("FPS").AddComponent<FPSTime>();
			Obj("BigBox").AddComponent<DrawBigBox>();
		});
		Engine.LoadScene("Info");
		Engine.Frame();
		Assert.Null(GameObject.Find("Hidden").GetComponent<Information>());
		// The shown panel prints one label. It opens with five line breaks, then the FPS value,
		// and ends with the version, language and building version lines.
		Assert.Contains(game.Lines, l => l.StartsWith("gui: \n\n\n\n\nFPS: ") && l.EndsWith("\nVersion: 1.2\nLanguage: Spanish\nBuilding Version: Free"));
		Assert.Equal(Color.red, GUI.color);
		// The colon after FPS here is full-width, and it must match character for character.
		Assert.True(game.Printed("gui: FPS： "));

		Gizmos.color = Color.red;
		// OnDrawGizmos is non-public, so it is called through reflection. It is expected to leave
		// Gizmos.color white.
		typeof(DrawBigBox).GetMethod("OnDrawGizmos", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(GameObject.Find("BigBox").GetComponent<DrawBigBox>(), null);
		Assert.Equal(Color.white, Gizmos.color);

		Assert.False(Engine.QuitRequested);
		// Pressing Escape is expected to ask the engine to quit.
		game.Run("key Escape");
		Assert.True(Engine.QuitRequested);
	}
}
