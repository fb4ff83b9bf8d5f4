// The services the game talks to: store, rating, Facebook, analytics and ads, through their stand-ins.
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test reaches a screen by Run script steps ("wait", "press", "key") and then checks printed
/// lines, saved records, the game state and the ad flag.
/// </summary>
public class ServiceTests
{
	/// <summary>
	/// The exact line printed for the purchase-failed alert, matched whole so it can be counted
	/// across several purchase attempts.
	/// </summary>
	const string Failed = "alert: Purchase Failed | Sorry, your purchase can not be completed. | OK";

	// Normal level 1 (T_041) won without a mistake, from the main menu.
	static Game WinNormalLevelOne(Game game)
	{
		// Runs the menu steps, then the steps in Game.KnockNormalLevelOne, then a final wait,
		// chaining on the Game each Run returns so callers can keep running steps.
		return game.Run("press selectNormalMode", "wait 1", "press PickLevel_01", "wait 3").Run(Game.KnockNormalLevelOne).Run("wait 5");
	}

	// Whether the ad is on: the banner requested (and, with no ad received, the game's own Banner on).
	static bool AdShown()
	{
		// Reads the private isShow field of AdManager.Instance by reflection.
		bool shown = (bool)typeof(AdManager).GetField("isShow", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdManager.Instance);
		// The assert makes every call also require the Banner renderer to agree with that flag, so
		// a mismatch fails the calling test.
		Assert.Equal(shown, GameObject.Find("Banner").renderer.enabled);
		return shown;
	}

	[Fact]
	public void PurchasesAnsweredUnpaidShowTheFailedTextsAndRecordNothing()
	{
		// AppStore.AnswerPaid is only set true inside the other purchase test's try, which resets
		// it to false, so here the store answers unpaid.
		Game game = new Game().Run("wait 4", "press changeSceneToMenuModes", "wait 1", "press tryToBuyIAP_04");
		Assert.True(game.Printed("store: purchase ohcubefree.fullversion unpaid"));
		Assert.True(game.Printed(Failed));
		// In gameplay, showIAP opens the purchase screen, two more purchase presses follow, and
		// doContinue returns to play.
		game.Run("press changeSceneToMenuMain", "wait 1", "press selectNormalMode", "wait 1", "press PickLevel_01", "wait 3",
			"press showIAP", "press tryToBuyIAP_04", "press tryToBuyIAP_01", "press doContinue");
		// Worked counts: one failed alert from the modes menu plus two in gameplay makes 3, while
		// the store purchase line appears twice, so one failed attempt prints the alert without a
		// store purchase line.
		Assert.Equal(3, game.Lines.FindAll(l => l == Failed).Count);
		Assert.Equal(2, game.Lines.FindAll(l => l.StartsWith("store: purchase")).Count);
		Assert.False(RecordManager.Instance.hasIAP(4));
		Assert.False(RecordManager.Instance.hasIAP(1));
		// After doContinue the game is back in gameplay, and with nothing recorded the ad is still
		// shown.
		Assert.Equal(GAME_STATE.GAMEPLAY, GameManager.Instance.CurrentState);
		Assert.True(AdShown());
	}

	[Fact]
	public void APaidPurchaseRecordsTheFullVersionHidesTheAdsAndReturnsToTheMainMenu()
	{
		Game game = new Game().Run("wait 4", "press changeSceneToMenuModes", "wait 1");
		Assert.True(AdShown());
		// The finally resets the static flag even when the run throws, so later tests still get
		// unpaid answers.
		AppStore.AnswerPaid = true;
		try { game.Run("press tryToBuyIAP_04", "wait 1"); }
		finally { AppStore.AnswerPaid = false; }
		Assert.True(game.Printed("alert: Purchase completed | Congratulations! You can play Oh! Cube full version now! | OK"));
		Assert.True(RecordManager.Instance.hasIAP(4));
		Assert.Equal(GAME_STATE.MENU_MAIN, GameManager.Instance.CurrentState);
		// The easy mode screen is checked after the purchase to see that the ad stays hidden.
		game.Run("press changeSceneToMenuModes", "wait 1", "press selectEasyMode", "wait 1");
		Assert.False(AdShown());

		// A new Game over the same folder reloads the saved records, so the purchase must persist
		// and this run must print no "ad: show" line.
		game = new Game(game.Folder).Run("wait 4", "press changeSceneToMenuModes", "wait 1");
		Assert.True(RecordManager.Instance.hasIAP(4));
		Assert.False(AdShown());
		Assert.False(game.Printed("ad: show"));
	}

	[Fact]
	public void WinningARatingLevelPromptsForAReviewOnceInTheNextLevelsMenu()
	{
		Game game = new Game().Run("wait 4");
		// Makes ID 41 the only rating level, the ID of the level the helper wins.
		RatingManager.Instance.ratingLevelID = new int[] { 41 };
		// After the win, changeScene leads to the collection screen and changeSceneBack to the
		// levels menu, where the prompt is expected.
		WinNormalLevelOne(game).Run("press changeScene", "wait 3", "press changeSceneBack", "wait 2");
		Assert.Equal(GAME_STATE.MENU_LEVELS, GameManager.Instance.CurrentState);
		string review = "review: Thank you for playing! If you give us a 5-star comment, you will get a chance to watch the hidden special animation! |  | "
			+ "http://phobos.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=IOS_FREE_APP_ID&type=Purple+Software";
		Assert.Single(game.Lines.FindAll(l => l == review));
		game.Run("press changeSceneToMenuModes", "wait 1", "press selectNormalMode", "wait 1");
		// Returning to the levels menu through the modes menu must not prompt again, so only one
		// review line exists in total.
		Assert.Single(game.Lines.FindAll(l => l.StartsWith("review:")));
	}

	[Fact]
	public void AMessageIsPostedAfterSignInAndSignOutFollowsTheWrapper()
	{
		// The first post signs in before posting.
		Game game = new Game().Run("wait 4", "press tryPostMessage");
		Assert.True(SocialNetworkingManager.Instance.IsLogin);
		Assert.True(game.Printed("facebook: post \"New innovative 3D brain game Oh! Cube, download for FREE!\" | New innovative 3D brain game Oh! Cube, download for FREE! | http://games.example/?id=8 | http://downloads.example/app/temp/ohcube.png"));
		game.Run("press tryPostMessage");
		// The second post reuses the session: one sign-in line but two post lines.
		Assert.Single(game.Lines.FindAll(l => l.StartsWith("facebook: signed in")));
		Assert.Equal(2, game.Lines.FindAll(l => l.StartsWith("facebook: post")).Count);
		game.Run("press changeSceneToCredits", "wait 2", "press logoutFacebook");
		Assert.True(game.Printed("facebook: signed out"));
		Assert.False(SocialNetworkingManager.Instance.IsLogin);
	}

	[Fact]
	public void AnImageIsPostedAfterAWinAndTheCompletionHandlerCleansUp()
	{
		Game game = WinNormalLevelOne(new Game().Run("wait 4"));
		Assert.NotNull(GameObject.Find("Btn_Facebook_Gameplay(Clone)"));
		game.Run("press tryPostImage");
		Assert.True(game.Printed("facebook: signed in"));
		// While the post is pending, the button's collider is off, so it cannot be pressed again.
		Assert.False(GameObject.Find("Btn_Facebook_Gameplay(Clone)").collider.enabled);
		game.Run("wait 1");
		Assert.True(game.Printed("facebook: image "));
		Assert.True(game.Printed("facebook result: {\"id\":\"1\"}"));
		// Once the result arrives, the completion handler removes the button and loading circle,
		// moves the mask back to the origin, and turns the play texture and the cube's rotation
		// back on.
		Assert.Null(GameObject.Find("Btn_Facebook_Gameplay(Clone)"));
		Assert.Null(GameObject.Find("Obj_LoadingCircle(Clone)"));
		Assert.Equal(Vector3.zero, GameObject.Find("Obj_Mask_GamePlay(Clone)").transform.position);
		Assert.True(GameObject.Find("Tex_Play_Gameplay").renderer.enabled);
		Assert.True(GameObject.Find("T_041").GetComponent<SelfRotation>().enabled);
	}

	[Fact]
	public void EveryMetricReachesTheAnalytics()
	{
		// The route covers each screen and in-level action whose metric is listed below, then wins
		// the level for the completion metric.
		Game game = new Game().Run("wait 4", "press changeSceneToMenuModes", "wait 1", "press selectEasyMode", "wait 1",
			"press changeSceneToMenuModes", "wait 1", "press changeSceneToMenuMain", "wait 1", "press changeSceneToMenuCollections", "wait 1",
			"press changeSceneToMenuMain", "wait 1", "press selectNormalMode", "wait 1", "press PickLevel_01", "wait 3",
			"press changeScene", "wait 3", "key Escape", "wait 2", "press changeSceneToMenuMain", "wait 1");
		game = WinNormalLevelOne(game);
		foreach (string line in new[] { "i2wsdk: TrackOpen", "playtomic: Initialize 0 PLAYTOMIC_GUID_FREE PLAYTOMIC_API_KEY_FREE", "playtomic: View", "playtomic: Play",
			"playtomic: CustomMetric Easy Modes", "playtomic: CustomMetric Collection MainMenu", "playtomic: CustomMetric Normal Modes",
			"playtomic: LevelCounterMetric Start 2001", "playtomic: LevelAverageMetric GiveUpTime 2001", "playtomic: LevelCounterMetric Restart 2001",
			"playtomic: LevelCounterMetric GiveUp 2001", "playtomic: LevelAverageMetric CompletedTime 2001" })
			Assert.True(game.Printed(line), line);
	}

	[Fact]
	public void TheAdShowsOrHidesPerScreen()
	{
		Game game = new Game().Run("wait 1");
		Assert.Equal(GAME_STATE.LOGO, GameManager.Instance.CurrentState);
		Assert.False(AdShown());
		game.Run("wait 3");
		Assert.False(AdShown());
		game.Run("press changeSceneToMenuModes", "wait 1");
		Assert.True(AdShown());
		// The banner was requested but no ad was received, so the game's own Banner is the one
		// shown.
		Assert.True(game.Printed("ad: show FREE_BANNER_AD_UNIT_ID, no ad received"));
		game.Run("press changeSceneToMenuMain", "wait 1");
		Assert.False(AdShown());
		Assert.True(game.Printed("ad: hide FREE_BANNER_AD_UNIT_ID"));
		game.Run("press changeSceneToCredits", "wait 2");
		Assert.Equal(GAME_STATE.CREDITS, GameManager.Instance.CurrentState);
		Assert.False(AdShown());
		game.Run("key Escape", "wait 2", "press changeSceneToMenuCollections", "wait 1");
		Assert.True(AdShown());
		game.Run("press changeSceneToMenuMain", "wait 1");
		Assert.False(AdShown());
		WinNormalLevelOne(game);
		Assert.Equal(GAME_STATE.GAMEPLAY, GameManager.Instance.CurrentState);
		// The ad stays on through gameplay after the win, the collection screen and the levels
		// menu.
		Assert.True(AdShown());
		game.Run("press changeScene", "wait 3");
		Assert.Equal(GAME_STATE.COLLECTION, GameManager.Instance.CurrentState);
		Assert.True(AdShown());
		game.Run("press changeSceneBack", "wait 2");
		Assert.Equal(GAME_STATE.MENU_LEVELS, GameManager.Instance.CurrentState);
		Assert.True(AdShown());
	}
}
