using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static readonly string[] Modes = { "Easy", "Normal", "Hard", "Time", "Perfect", "Lottery" };

	static bool[] OpenModes()
	{
		// A mode counts as open when its button's collider is enabled, in the order of Modes.
		return Array.ConvertAll(Modes, m => GameObject.Find("Btn_Modes_" + m).collider.enabled);
	}

	static Game ToEasyLevels()
	{
		return new Game().Run("wait 4", "press changeSceneToMenuModes", "wait 1", "press selectEasyMode", "wait 1");
	}

	// Main menu: a completed level's topic turns on DEMO; the play text moves to its place; a language is saved and its play text
	// comes from its folder, traditional Chinese opening the language panel on the next start; mute is kept after a restart; Escape quits.
	[Fact]
	public void MainMenuShowsATopicKeepsLanguageAndMuteAndQuits()
	{
		Game game = new Game().Run("wait 4");
		RecordManager.Instance.writeLevelScore(44, 2);
		// The main menu is left and entered again so that it reads the new score.
		game.Run("press changeSceneToMenuModes", "wait 1", "press changeSceneToMenuMain", "wait 2");
		GameObject topic = GameObject.Find("T_044"), play = GameObject.Find("Tex_Play_Main");
		Assert.Equal(GameObject.Find("DEMO").transform.position, topic.transform.position);
		Assert.NotNull(topic.GetComponent<SelfRotation>());
		Assert.Equal(GameObject.Find("Tex_Play_Main_Position").transform.position, play.transform.position);
		game.Run("press setLanguagePortuguese");
		Assert.Same(Resources.Load("Localization/Portuguese/Tex_Play", typeof(Texture)), play.renderer.material.mainTexture);
		game.Run("press setLanguageChinese_Trandition", "press switchMusicMute");
		Assert.Equal(0, AudioListener.volume);

		game = new Game(game.Folder).Run("wait 4");
		Assert.True(game.Printed("reveal: Btn_Language_Panel"));
		Assert.Same(Resources.Load("Localization/Chinese_Trandition/Tex_Play", typeof(Texture)), GameObject.Find("Tex_Play_Main").renderer.material.mainTexture);
		game.Run("press openIAPs");
		// Nothing receives openIAPs on the main menu, so purchase 4 stays unbought.
		Assert.True(game.Printed("nothing has openIAPs"));
		Assert.False(RecordManager.Instance.hasIAP(4));
		Assert.Equal(0, AudioListener.volume);
		// Mute comes back after a restart both as zero volume and as the button's state.
		Assert.Equal(1, GameObject.Find("Btn_Sound").GetComponent<UIStateToggleBtn>().State);
		game.Run("press switchMusicMute");
		Assert.Equal(1, AudioListener.volume);
		game.Run("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ModesMenuChoosesOnlyOpenModesUnderMenuMusic()
	{
		// On a fresh record normal is locked, so the press leaves the modes menu where it is.
		Game game = new Game().Run("wait 4", "press changeSceneToMenuModes", "wait 1", "press selectNormalMode", "wait 1");
		Assert.True(game.Printed("Btn_Modes_Normal is locked"));
		Assert.Equal(GAME_STATE.MENU_MODES, GameManager.Instance.CurrentState);
		game.Run("press selectEasyMode", "wait 1");
		Assert.Equal(GAME_STATE.MENU_LEVELS, GameManager.Instance.CurrentState);
		Assert.Equal(GAME_MODE.EASY, LevelInfo.Mode);
		game.Run("press changeSceneToMenuModes", "wait 1", "key Escape", "wait 1");
		Assert.Equal(GAME_STATE.MENU_MAIN, GameManager.Instance.CurrentState);
		// Menu music starts once at boot and is not restarted when one menu leads to another.
		Assert.Single(game.Lines.FindAll(l => l.StartsWith("music:")));
	}

	// A gameplay album plays its next track when one ends, a fade having ended too.
	[Fact]
	public void AGameplayAlbumGoesOnAfterAFade()
	{
		Game game = new Game().Run("wait 4");
		MusicMap.Instance.isPlayAlbumOnGameplayIsNormal = true;
		MusicMap.Instance.musicOnGameplayIsNormal = new AudioClip[] { Resources.Load("Track 1", typeof(AudioClip)) as AudioClip, Resources.Load("Track 2", typeof(AudioClip)) as AudioClip };
		game.Run("press selectNormalMode", "wait 1", "press PickLevel_01", "wait 3");
		// The fade is started so that the track ending below comes after a fade has ended.
		AudioManager.Instance.autoFadInMusic(0.5f, true);
		game.Run("wait 1");
		// Only lines printed after this point are checked.
		int before = game.Lines.Count;
		// Stopping the source stands for a track ending.
		AudioManager.Instance.GetComponent<AudioSource>().Stop();
		game.Run("wait 0.1");
		Assert.Contains(game.Lines.GetRange(before, game.Lines.Count - before), l => l.StartsWith("music: Track "));
	}

	// Easy and the lottery (its levels have their own rule) are open; normal after easy level 40, hard after normal 40, time and perfect
	// at 240 stars (the count shown while locked); a mode opened since the last visit shows its lock, replaced half a second later.
	[Fact]
	public void ModesOpenByTheirRules()
	{
		Game game = new Game().Run("wait 4");
		RecordManager.Instance.writeLevelScore(1, 3);
		game.Run("press changeSceneToMenuModes", "wait 1");
		Assert.Equal(new[] { true, false, false, false, false, true }, OpenModes());
		// Level 1's three points are the only stars, shown while modes are locked.
		Assert.Equal("3", GameObject.Find("Obj_StarNumber").GetComponent<TextMesh>().text);
		game.Run("press changeSceneToMenuMain", "wait 1");
		// Played through easy level 40, with levels 1..80 at three stars each: 240 stars. Normal
		// opens, and so do time and perfect, while hard stays locked because nothing past 40 was
		// played.
		RecordManager.Instance.writeLevelEverPlayed(40);
		for (int id = 2; id <= 80; id++) RecordManager.Instance.writeLevelScore(id, 3);
		// 0.6 seconds in, the lock is still shown and the button cannot be pressed; half a second
		// later it is replaced.
		game.Run("press changeSceneToMenuModes", "wait 0.6");
		Assert.NotNull(GameObject.Find("Btn_Mo_Normal_Lock(Clone)"));
		Assert.False(GameObject.Find("Btn_Modes_Normal").collider.enabled);
		game.Run("wait 0.5");
		Assert.Null(GameObject.Find("Btn_Mo_Normal_Lock(Clone)"));
		Assert.NotNull(GameObject.Find("Vfx_ModeOpen(Clone)"));
		Assert.Equal(new[] { true, true, false, true, true, true }, OpenModes());
		// Opening every level also opens hard.
		RecordManager.Instance.enableAllLevel();
		game.Run("press changeSceneToMenuMain", "wait 1", "press changeSceneToMenuModes", "wait 1.5");
		Assert.Equal(new[] { true, true, true, true, true, true }, OpenModes());
	}

	[Fact]
	public void LevelsMenuPicksOnlyOpenLevels()
	{
		// Level 2 is locked on a fresh record; level 1 is picked and saved as the last selected.
		Game game = ToEasyLevels().Run("press PickLevel_02", "press PickLevel_01", "wait 1");
		Assert.True(game.Printed("Btn_Level_02 is locked"));
		Assert.Equal(GAME_STATE.GAMEPLAY, GameManager.Instance.CurrentState);
		Assert.Equal(1, RecordManager.Instance.readLastSelectedLevelNumber());
		Assert.Equal(GAME_MODE.EASY, RecordManager.Instance.readLastSelectedGameMode());
	}

	// A completed level shows a star a point, the level after a played one opens, the rest stay locked;
	// stars gained since the last visit count up; the newest completed level opens; the list opens on the last level's page.
	[Fact]
	public void LevelsOpenAndCountTheirStars()
	{
		Game game = ToEasyLevels().Run("press changeSceneToMenuModes", "wait 1");
		RecordManager records = RecordManager.Instance;
		// Level 3 opens after played level 2, and level 4 stays locked.
		records.writeLevelScore(1, 3);
		records.writeLevelScore(2, 1);
		records.writeLevelEverPlayed(1);
		records.writeLevelEverPlayed(2);
		// The last selected level decides which page the list opens on.
		records.writeLastSelectedLevelNumber(10);
		game.Run("press selectEasyMode", "wait 0.5");
		int[] stars = new int[4];
		bool[] open = new bool[4];
		for (int n = 1; n <= 4; n++)
		{
			GameObject icon = GameObject.Find("Btn_Level_0" + n);
			open[n - 1] = icon.collider.enabled;
			foreach (Transform child in icon.transform) if (child.name == "Obj_LevelStar(Clone)") stars[n - 1]++;
		}
		Assert.Equal(new[] { 3, 1, 0, 0 }, stars);
		Assert.Equal(new[] { true, true, true, false }, open);
		Assert.Equal(1, ((UIScrollList)UnityEngine.Object.FindObjectOfType(typeof(UIScrollList))).ShownItem);
		SpriteText text = GameObject.Find("Tex_Star").GetComponent<SpriteText>();
		// The three and one stars gained since the last visit count up from 0 to 4.
		Assert.Equal("0", text.Text);
		game.Run("wait 1");
		Assert.Equal("4", text.Text);
		Assert.True(game.Printed("sound: soundEffectWhenGettingStarsOnMenuLevels"));
		Assert.NotNull(GameObject.Find("Vfx_LevelOpen(Clone)"));
	}

	// Lottery, chosen from the modes menu: level 1 opens at 240 stars; a pick draws a type and shows its machine;
	// its lever spins it and starts the level under that type's rules.
	[Fact]
	public void LotteryStartsTheLevelUnderTheDrawnRules()
	{
		// With zero stars, lottery level 1 is locked; choosing the mode still sends its metric.
		Game game = new Game().Run("wait 4", "press changeSceneToMenuModes", "wait 1", "press selectLotteryMode", "wait 1", "press PickLevel_01");
		Assert.True(game.Printed("playtomic: CustomMetric Slot Modes"));
		Assert.True(game.Printed("Btn_Level_01 is locked"));
		// The credits cheats bring the stars to 240, which opens lottery level 1.
		game.Run("press changeSceneToMenuModes", "wait 1", "press changeSceneToMenuMain", "wait 1", "press changeSceneToCredits", "wait 1",
			"press completeEasyMode", "press completeNormalMode", "key Escape", "wait 1", "press changeSceneToMenuModes", "wait 1",
			"press selectLotteryMode", "wait 1", "press PickLevel_01", "wait 0.5");
		Assert.Equal(240, RecordManager.Instance.getCurrentScore());
		LOTTERY_TYPE type = LevelInfo.Lottery;
		// The machine shown is named after the type drawn.
		Assert.NotNull(GameObject.Find(type == LOTTERY_TYPE.TIME_LIMITED ? "Lottery_Time" : type == LOTTERY_TYPE.PERFECT ? "Lottery_Perfect" : "Lottery_TimePerfect"));
		game.Run("tap 480 120", "wait 4");
		Assert.True(game.Printed("sound: soundEffectWhenSlotWork"));
		Assert.True(game.Printed("sound: soundEffectWhenSlotComplete"));
		Assert.Equal(GAME_STATE.GAMEPLAY, GameManager.Instance.CurrentState);
		Assert.Equal(GAME_MODE.LOTTERY, LevelInfo.Mode);
		// Only a time-limited draw allows three mistakes; perfect takes the level's time, the
		// others 3600.
		Assert.Equal(type == LOTTERY_TYPE.TIME_LIMITED ? 3 : 0, LotteryConfig.getMaxMistakeChances());
		Assert.Equal(type == LOTTERY_TYPE.PERFECT ? LevelConfig.getMaxGameTime() : 3600f, LotteryConfig.getMaxGameTime());
	}

	// A collection shows completed levels as topics and the rest as turning locks; a tap brings a topic to the front,
	// another sends it back; back returns to its page of the collections menu; the main menu clears it. Collection music once.
	[Fact]
	public void CollectionShowsItsTopicsAndGoesBack()
	{
		Game game = new Game().Run("wait 4");
		RecordManager.Instance.writeLevelScore(44, 2);
		// With level 44 as the only completed level, collection 8 holds exactly one topic.
		game.Run("press changeSceneToMenuCollections", "wait 1", "press PickCollection_08", "wait 1");
		Assert.Equal(8, RecordManager.Instance.readLastSelectedCollcetionID());
		GameObject topic = Assert.Single(GameObject.FindGameObjectsWithTag("TOPIC"));
		Assert.Equal("T_044", topic.name);
		Assert.Equal(5, UnityEngine.Object.FindObjectsOfType(typeof(SelfRotation)).Length);
		Vector3 place = topic.transform.position, at = Camera.main.WorldToScreenPoint(place);
		game.Run("tap " + (int)at.x + " " + (int)at.y, "wait 0.1");
		Assert.Equal(new Vector3(0, 3, -10), topic.transform.position);
		// A tap away from the topic sends it back to its place.
		game.Run("tap 10 10", "wait 0.1");
		Assert.Equal(place, topic.transform.position);
		game.Run("press changeSceneBack", "wait 1");
		Assert.Equal(GAME_STATE.MENU_COLLECTIONS, GameManager.Instance.CurrentState);
		Assert.Equal(1, ((UIScrollList)UnityEngine.Object.FindObjectOfType(typeof(UIScrollList))).ShownItem);
		game.Run("press changeSceneToMenuMain", "wait 1");
		// Going to the main menu resets the last selected collection to 0.
		Assert.Equal(0, RecordManager.Instance.readLastSelectedCollcetionID());
		Assert.Single(game.Lines.FindAll(l => l == "music: musicOnCollection"));
	}

	// Where the one flying bullet is, then a tenth of a second later.
	static float[] BulletFlight(Game game)
	{
		// Find expects exactly one bullet; two x positions a tenth of a second apart give its
		// direction.
		Transform bullet = GameObject.Find("Bullet(Clone)").transform;
		float from = bullet.position.x;
		game.Run("wait 0.1");
		return new[] { from, bullet.position.x };
	}

	// Credits: a tapped credit stays locked until back to its default clip; A to G in order (only) fires the first secret's bullet
	// from the left to the right, G to A the second's from the right to the left, gone when its time is over; the title says Free;
	// a cheat changes the records, the empty openIAPs buys nothing and no manager is reached; credits music.
	[Fact]
	public void CreditsSecretTitleAndCheats()
	{
		// The second tap comes before the first credit's clip is over, so it is refused.
		Game game = new Game().Run("wait 4", "press changeSceneToCredits", "wait 1", "press invokeTai", "press invokeTai");
		Assert.True(game.Printed("music: musicOnCredits"));
		Assert.Equal("Oh! Cube Free", GameObject.Find("00Oh!Cube").GetComponent<SpriteText>().Text);
		Assert.True(game.Printed("CreditA is locked"));
		// Here Lash comes before Freya, which is out of order, so no bullet is fired.
		game.Run("press invokePJ", "press invokeTeng", "press invokeLash", "press invokeFreya", "press invokeZero", "press invokeSophia", "wait 2");
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		game.Run("press invokeTai", "press invokePJ", "press invokeTeng", "press invokeFreya", "press invokeLash", "press invokeZero", "press invokeSophia");
		float[] x = BulletFlight(game);
		// Left to right: it starts at a negative x and moves up.
		Assert.True(x[0] < 0 && x[1] > x[0]);
		// G, tapped last, begins G to A.
		game.Run("wait 3", "press invokeZero", "press invokeLash", "press invokeFreya", "press invokeTeng", "press invokePJ", "press invokeTai");
		x = BulletFlight(game);
		Assert.True(x[0] > 0 && x[1] < x[0]);
		game.Run("wait 3");
		Assert.Null(GameObject.Find("Bullet(Clone)"));
		game.Run("press completeEasyMode", "press openIAPs", "press enableAllLevel");
		// Completing easy gives 40 levels at three stars: 120.
		Assert.Equal(120, RecordManager.Instance.getCurrentScore());
		Assert.False(RecordManager.Instance.hasIAP(4));
		// No manager receives enableAllLevel here, so not all levels open.
		Assert.True(game.Printed("nothing has enableAllLevel"));
		Assert.False(RecordManager.Instance.isAllLevelOpen());
		game.Run("press clearLevelScores", "key Escape", "wait 1");
		Assert.Equal(0, RecordManager.Instance.getCurrentScore());
		Assert.Equal(GAME_STATE.MENU_MAIN, GameManager.Instance.CurrentState);
	}
}
