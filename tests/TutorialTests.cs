/*
 * Tests the tutorials two ways. TutorialTests start a fresh Game, record the opener levels as
 * played, and play through menus with taps, presses and cube taps until gameplay begins.
 * TutorialRulesTests build TutorialPage objects by hand from Test resources and call init, load,
 * preload, open and final in that order, checking which spawned objects survive. The last test
 * checks how TutorialInfo maps a mode and level to a tutorial and keeps completion per tutorial.
 */
using System;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	// From a clean folder (with the level IDs that open it played): modes menu, the mode, then the level, which opens its tutorial.
	static Game StartLevel(string mode, string level, params int[] played)
	{
		Game game = new Game().Run("wait 4");
		// The records are written before the menus are entered, so picking the level finds its
		// openers played.
		foreach (int id in played) RecordManager.Instance.writeLevelEverPlayed(id);
		return game.Run("press changeSceneToMenuModes", "wait 1", "press " + mode, "wait 1", "press " + level, "wait 2");
	}

	[Fact]
	public void TutorialOnePlaysThroughIntoTheLevel()
	{
		Game game = StartLevel("selectEasyMode", "PickLevel_01");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(TutorialPlayer)));
		// Taps at 480 320 advance dialog pages; each switchPlayAction press moves to the next
		// action, and the tapcube steps hit the cubes at those grid positions.
		game.Run("tap 480 320", "wait 0.5",
			"press switchPlayAction", "wait 2", "tapcube -1 0 0", "tapcube -1 0 1", "wait 1",
			"press switchPlayAction", "wait 2", "tapcube 1 0 0", "tapcube 0 0 1", "tapcube 1 0 1", "wait 1",
			"press switchPlayAction", "wait 2");
		// In the knock page, a tap on a scene object that is no cube is passed over.
		GameObject sign = new GameObject("Sign");
		sign.AddComponent<BoxCollider>();
		sign.transform.position = new Vector3(2, 0, 0);
		// The sign is projected to screen coordinates and truncated to integers, since the tap
		// step takes whole pixel values.
		Vector3 at = Camera.main.WorldToScreenPoint(sign.transform.position);
		game.Run("tap " + (int)at.x + " " + (int)at.y, "tapcube 0 0 0", "wait 1", "tap 480 320", "wait 3", "tap 480 320", "wait 2");
		// No "error:" line may appear, including from the tap on the non-cube object.
		Assert.False(game.Printed("error:"));
		// Finishing the tutorial leaves level 1 with score 3, marked played, and in live gameplay.
		Assert.Equal(3, RecordManager.Instance.readLevelScore(1));
		Assert.True(RecordManager.Instance.isLevelEverPlayed(1));
		Assert.Equal(GAME_STATE.GAMEPLAY, GameManager.Instance.CurrentState);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(GameplayOnPlaying)));
	}

	[Fact]
	public void EscapeLeavesToTheLevelsMenu()
	{
		StartLevel("selectEasyMode", "PickLevel_01").Run("key Escape", "wait 1");
		Assert.Equal(GAME_STATE.MENU_LEVELS, GameManager.Instance.CurrentState);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(TutorialPlayer)));
	}

	[Theory]
	[InlineData("selectEasyMode", "PickLevel_21", 20)]
	[InlineData("selectHardMode", "PickLevel_01", 80)]
	public void TutorialsTwoAndThreeRunToTheirEnd(string mode, string level, int opener)
	{
		// Two taps page through to the CompleteTutorial page, and the third tap ends the tutorial.
		Game game = StartLevel(mode, level, opener).Run("tap 480 320", "wait 0.5", "tap 480 320", "wait 0.5");
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(CompleteTutorial)));
		game.Run("tap 480 320", "wait 2");
		Assert.Equal(GAME_STATE.GAMEPLAY, GameManager.Instance.CurrentState);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(GameplayOnPlaying)));
	}
}

public class TutorialRulesTests
{
	/// <summary>
	/// Adds an element of type T to the page object with the given identifier.
	/// </summary>
	static T Element<T>(GameObject page, string identifier) where T : TutorialElement
	{
		T e = page.AddComponent<T>();
		e.identifier = identifier;
		return e;
	}

	/// <summary>
	/// Both pages share the "Dialog" and "Script" identifiers, but each gets its own item
	/// identifier and text resource.
	/// </summary>
	static TutorialPage Page(string name, string item)
	{
		GameObject go = new GameObject(name);
		TutorialDialog d = Element<TutorialDialog>(go, "Dialog");
		d.elementDialog = Resources.Load("Test/Dialog") as GameObject;
		d.elementAnimation = Resources.Load("Test/Open", typeof(AnimationClip)) as AnimationClip;
		d.elementText = Resources.Load("Test/Text " + name) as GameObject;
		Element<TutorialScript>(go, "Script").scripts = new string[] { "CubeTag" };
		Element<TutorialItem>(go, item).elementItem = Resources.Load("Test/" + item) as GameObject;
		return go.AddComponent<TutorialPage>();
	}

	[Fact]
	public void PreloadKeepsSharedElementsLoadsNewOnesAndFinalizesTheRest()
	{
		new Game();
		TutorialPage a = Page("A", "Old"), b = Page("B", "New");
		a.init();
		a.load();
		GameObject dialog = a.GetComponent<TutorialDialog>().ElementDialog, gameplay = a.GetComponent<TutorialScript>().ElementGameplay;
		// preload runs between the old and new page, so b can take over what a has already loaded.
		TutorialPage.preload(a, b);
		b.load();
		b.open();
		a.final();
		// Shared identifiers keep the same dialog and gameplay objects, and a single CubeTag shows
		// the script was not started twice.
		Assert.Same(dialog, b.GetComponent<TutorialDialog>().ElementDialog);
		Assert.Same(gameplay, b.GetComponent<TutorialScript>().ElementGameplay);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(CubeTag)));
		// a.final removed only what b does not share: A's text and the "Old" item.
		Assert.Null(GameObject.Find("Text A(Clone)"));
		Assert.NotNull(GameObject.Find("Text B(Clone)"));
		Assert.Null(GameObject.Find("Old(Clone)"));
		Assert.NotNull(GameObject.Find("New(Clone)"));
	}

	[Fact]
	public void TheLastPageFinishesTheTutorial()
	{
		Game game = new Game().Run("wait 4");
		TutorialPlayer player = new GameObject("TutorialPlayer").AddComponent<TutorialPlayer>();
		// One frame runs before the page is set on the new player.
		Engine.Frame();
		TutorialPage last = Page("A", "Old");
		// GameplayDriven makes the page change wait for setNeedChangePage; with no further page,
		// the player ends with no current page and cleans up the page's objects.
		last.howPageChange = pageChangedEvent.GameplayDriven;
		player.setPageOne(last);
		last.setNeedChangePage(true);
		game.Run("wait 0.1");
		Assert.Null(player.CurrentPage);
		Assert.Null(GameObject.Find("Text A(Clone)"));
		Assert.Null(GameObject.Find("Old(Clone)"));
		Assert.False(game.Printed("error:"));
	}

	[Fact]
	public void TutorialInfoNamesThreeLevelsEachWithItsOwnCompletion()
	{
		GAME_MODE[] modes = { GAME_MODE.EASY, GAME_MODE.EASY, GAME_MODE.HARD };
		int[] levels = { 1, 21, 1 };
		string[] pages = { "Tutorial I/Tutorial Page 001", "Tutorial II/Tutorial Page 101", "Tutorial III/Tutorial Page 201" };
		// Worked mapping: EASY 1, EASY 21 and HARD 1 give tutorial names 0, 1 and 2 and their
		// first-page paths.
		for (int i = 0; i < 3; i++)
		{
			LevelInfo.Mode = modes[i];
			LevelInfo.Level = levels[i];
			Assert.True(TutorialInfo.isTutorial());
			Assert.Equal("TutorialPages/" + pages[i], TutorialInfo.getPageOnePath());
			Assert.Equal((TutorialName)i, TutorialInfo.getCurrentTutorialName());
			// Only the second tutorial is marked complete, so the second loop proves completion is
			// kept per tutorial.
			TutorialInfo.setCurrentTutorialCompleted(i == 1);
		}
		for (int i = 0; i < 3; i++)
		{
			LevelInfo.Mode = modes[i];
			LevelInfo.Level = levels[i];
			Assert.Equal(i == 1, TutorialInfo.isCurrentTutorialCompleted());
		}
		LevelInfo.Mode = GAME_MODE.NORMAL;
		LevelInfo.Level = 1;
		Assert.False(TutorialInfo.isTutorial());
		// NORMAL level 1 is no tutorial, and asking its tutorial name throws.
		Assert.Throws<Exception>(() => TutorialInfo.getCurrentTutorialName());
	}
}
