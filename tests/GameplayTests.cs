// Playing a level through the host (normal level 1 is T_041: a 3x2x2 puzzle whose answer is
// the back row (0..2,0,0) with (0,0,1) and (0,1,0)), then the rules that play rests on.
using System.IO;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Boots a new game, or reuses one passed in (such as a second boot on an existing folder,
	/// which acts as a restart), then selects normal mode and picks level 1; the waits let the boot
	/// and each scene change finish. It returns the Game so that more commands can chain.
	/// </summary>
	static Game NormalLevelOne(Game game = null)
	{
		return (game ?? new Game()).Run("wait 4", "press selectNormalMode", "wait 1", "press PickLevel_01", "wait 3");
	}

	static GameplayOnPlaying Playing()
	{
		return Object.FindObjectOfType(typeof(GameplayOnPlaying)) as GameplayOnPlaying;
	}

	static LEVEL_STATE Level()
	{
		return (Object.FindObjectOfType(typeof(SceneManager_Gameplay)) as SceneManager_Gameplay).Current;
	}

	/// <summary>
	/// Counts live cubes by tag, so knocked cubes drop out of the count while marked or broken ones
	/// stay in it.
	/// </summary>
	static int Cubes()
	{
		return GameObject.FindGameObjectsWithTag("CUBE").Length;
	}

	[Fact]
	public void NormalLevelOneIsMarkedKnockedAndWonWithAMistake()
	{
		Game game = NormalLevelOne();
		GameplayOnPlaying play = Playing();
		// 12 is the whole 3x2x2 puzzle, and play starts in mark mode.
		Assert.Equal(12, Cubes());
		Assert.Equal(PLAY_ACTION.MARK, play.PlayAction);
		// Marks (2,1,1), switches to knock mode and taps it again; a marked cube is not knocked,
		// so the count stays at 12.
		game.Run("tapcube 2 1 1", "press switchPlayAction", "tapcube 2 1 1");
		Assert.Equal(CUBE_STATE.MARKED, play.CubesStates[2, 1, 1]);
		Assert.Equal(12, Cubes());
		// Back in mark mode a second tap unmarks the cube to DEFAULT, and the last switch leaves
		// play in knock mode for the drag.
		game.Run("press switchPlayAction", "tapcube 2 1 1", "press switchPlayAction");
		Assert.Equal(CUBE_STATE.DEFAULT, play.CubesStates[2, 1, 1]);

		// Drags across the row y=1, z=1, from x=2 to x=0; none of its three cubes are in the
		// answer, so all three are knocked and 12 becomes 9.
		Vector3 from = Camera.main.WorldToScreenPoint(new Vector3(2, 1, 1)), to = Camera.main.WorldToScreenPoint(new Vector3(0, 1, 1));
		game.Run("drag " + (int)from.x + " " + (int)from.y + " " + (int)to.x + " " + (int)to.y);
		Assert.Equal(9, Cubes());
		// (2,1,0) and (2,0,1) are not in the answer and are knocked, leaving 7; (2,0,0) is, so the
		// tap counts as a mistake that keeps the cube as ANSWER|MARKED|BROKEN and leaves 2
		// chances.
		game.Run("tapcube 2 1 0", "tapcube 2 0 1", "tapcube 2 0 0", "wait 2");
		Assert.Equal(7, Cubes());
		Assert.Equal(CUBE_STATE.ANSWER | CUBE_STATE.MARKED | CUBE_STATE.BROKEN, play.CubesStates[2, 0, 0]);
		Assert.Equal(2, play.RemainingMistakeChances);
		Assert.NotNull(GameObject.Find("GUI_B_02"));

		// Zoomed out, the win's camera comes down to its place over the rotating time, and no further.
		game.Run("pinch 900 100");
		// The pinch zooms out, so zoomedY is above the win camera's place, which is worked out
		// from the puzzle's bounds (0,0,0)..(2,1,1).
		float zoomedY = Camera.main.transform.position.y, placeY = CameraUtility.getCameraObjectPosition(new int[] { 0, 0, 0 }, new int[] { 2, 1, 1 }).y;
		// These are the last two of the seven cubes outside the answer, so this completes the
		// level; one second later the camera must be between the two heights.
		game.Run("tapcube 1 1 0", "tapcube 1 0 1", "wait 1");
		Assert.InRange(Camera.main.transform.position.y, placeY + 0.01f, zoomedY - 0.01f);
		game.Run("wait 4");
		Assert.Equal(LEVEL_STATE.WIN, Level());
		Assert.Equal(496, GameObject.Find("Btn_Pause_Free").transform.position.z);
		Assert.Null(GameObject.Find("Btn_Pause_Paid"));
		// Two star sounds match the level score of 2 that the records then hold for level 41,
		// normal level 1.
		Assert.Equal(2, game.Lines.FindAll(l => l.Contains("sound: soundEffectWhenGettingStarsOnGameplayIsWin")).Count);
		Assert.Equal(2, RecordManager.Instance.readLevelScore(41));
		Assert.True(RecordManager.Instance.isLevelEverPlayed(41));
		Assert.Equal(2, RecordManager.Instance.getTotalScore());
		Assert.Equal(2, RecordManager.Instance.getCurrentScore());

		// From the win, changeScene goes to the collection, and back from there goes to the levels
		// menu.
		game.Run("press changeScene", "wait 3");
		Assert.Equal(GAME_STATE.COLLECTION, GameManager.Instance.CurrentState);
		Assert.True(game.Printed("sound: soundEffectWhenGettingTopicOnCollection"));
		game.Run("press changeSceneBack", "wait 2");
		Assert.Equal(GAME_STATE.MENU_LEVELS, GameManager.Instance.CurrentState);
	}

	[Fact]
	public void FourMistakesLoseTheLevelAndPlayAgainReplaysIt()
	{
		// Knocks the four non-answer cubes, then taps answer cubes (2,0,0), (0,1,0), (0,0,1) and
		// (1,0,0) as the 1st to 4th mistakes, with correct knocks in between; the waits let each
		// mistake play out, and the fourth loses.
		Game game = NormalLevelOne().Run("press switchPlayAction",
			"tapcube 2 1 1", "tapcube 1 1 1", "tapcube 2 1 0", "tapcube 2 0 1", "tapcube 2 0 0", "wait 2",
			"tapcube 1 1 0", "tapcube 0 1 0", "wait 2", "tapcube 1 0 1", "tapcube 0 0 1", "wait 2", "tapcube 1 0 0", "wait 3");
		Assert.Equal(LEVEL_STATE.LOSE, Level());
		Assert.True(RecordManager.Instance.isLevelEverPlayed(41));
		// A loss still marks the level as played, but it writes no score, so the score reads -1.
		Assert.Equal(-1, RecordManager.Instance.readLevelScore(41));
		Assert.Equal(GameObject.Find("Tex_Play_Gameplay_Position").transform.position, GameObject.Find("Tex_Play_Gameplay").transform.position);

		// After a loss, changeScene replays the level from the full 12 cubes.
		game.Run("press changeScene", "wait 3");
		Assert.Equal(LEVEL_STATE.GAMEPLAY, Level());
		Assert.Equal(12, Cubes());
	}

	[Fact]
	public void SectionsPeelAndComeBackAndTheCameraTurnsAndZoomsWithinLimits()
	{
		// Peeling one section hides four cubes (12 to 8) and shows the box wireframe; moving back
		// restores both.
		Game game = NormalLevelOne().Run("press moveSectionForward");
		Assert.Equal(8, Cubes());
		Assert.True(BoxWireframe.Instance.gameObject.active);
		game.Run("press moveSectionBackward");
		Assert.Equal(12, Cubes());
		Assert.False(BoxWireframe.Instance.gameObject.active);

		Transform camera = Camera.main.transform;
		// The target is the centre of the 3x2x2 box spanning (0..2, 0..1, 0..1), and the camera
		// turns around it.
		Vector3 target = new Vector3(1, 0.5f, 0.5f), start = camera.position;
		float distance = Vector3.Distance(start, target);
		// A drag turns the camera while keeping its distance to the target, to two decimal places.
		game.Run("drag 100 100 300 150");
		Assert.NotEqual(start, camera.position);
		Assert.Equal(distance, Vector3.Distance(camera.position, target), 2);
		// Zooming in is bounded at two thirds of the starting distance, and the two zoom-outs
		// below are bounded at twice that distance.
		game.Run("pinch 100 900");
		Assert.InRange(Vector3.Distance(camera.position, target), distance * 2 / 3 - 0.01f, distance - 0.1f);
		game.Run("pinch 900 100", "pinch 900 100");
		Assert.InRange(Vector3.Distance(camera.position, target), distance + 0.1f, distance * 2 + 0.01f);
	}

	[Fact]
	public void HintShakesTheCubesToKnockThenCoolsDownEvenAfterARestart()
	{
		// A hint shakes exactly the 7 cubes outside the answer (12 minus 5 answer cubes) and
		// starts a cooldown of 1800 to 1803.
		Game game = NormalLevelOne().Run("press hint");
		Assert.Equal(7, Object.FindObjectsOfType(typeof(RandomlyShake)).Length);
		Assert.InRange(GameplayHelper.Instance.CurrentCooldownTime, 1800, 1803);
		game.Run("wait 4");
		Assert.Empty(Object.FindObjectsOfType(typeof(RandomlyShake)));

		// A second boot on the same folder keeps the cooldown running, so the hint shakes nothing
		// and the time left has only gone down.
		NormalLevelOne(new Game(game.Folder)).Run("press hint");
		Assert.InRange(GameplayHelper.Instance.CurrentCooldownTime, 1700, 1802);
		Assert.Empty(Object.FindObjectsOfType(typeof(RandomlyShake)));
	}

	[Fact]
	public void TimeModeIsLostWhenTimeRunsOutAndTheCreditsHelperCheatKnocksForYou()
	{
		// Credits cheats complete easy and normal and switch the helper on, which opens time mode;
		// time level 1 maps to level id 121, and its clock shows 02:5x after the waits.
		Game game = new Game().Run("wait 4", "press changeSceneToCredits", "wait 2",
			"press completeEasyMode", "press completeNormalMode", "press switchHelper", "press changeScene", "wait 2",
			"press changeSceneToMenuModes", "wait 2", "press selectTimeMode", "wait 2", "press PickLevel_01", "wait 3");
		Assert.Equal(121, LevelMap.getLevelID(LevelInfo.Mode, LevelInfo.Level));
		Assert.StartsWith("02:5", GameObject.Find("Time_Gameplay").GetComponent<TextMesh>().text);
		// Waiting out the clock loses the level.
		game.Run("wait 180");
		Assert.Equal(LEVEL_STATE.LOSE, Level());

		// After a replay, a hint with the helper on knocks the cubes itself and wins within a
		// second.
		game.Run("press changeScene", "wait 3", "press hint", "wait 1");
		Assert.Equal(LEVEL_STATE.WIN, Level());
	}

	[Fact]
	public void PauseAndPanelsStopPlayRestartReloadsAndEscapeGivesUp()
	{
		// Pausing disables play, and it stays disabled while the guide and IAP panels are opened
		// and stepped through; only the last continue turns play and the camera control back on.
		Game game = NormalLevelOne().Run("press doPause");
		Assert.False(Playing().enabled);
		game.Run("press showHowToPlay", "press doContinue");
		Assert.False(Playing().enabled);
		Assert.Equal(1, GameObject.Find("Guide_UIPanelManager").GetComponent<UIPanelManager>().CurrentPanel.index);
		game.Run("press doContinue", "press showIAP");
		Assert.Equal(1, GameObject.Find("IAP_PanelManager").GetComponent<UIPanelManager>().CurrentPanel.index);
		game.Run("press doContinue", "press showTutorials", "press doContinue");
		Assert.True(Playing().enabled);
		Assert.True(Camera.main.GetComponent<CameraManager_Gameplay>().enabled);

		// Knocking a cube and then restarting reloads all 12, and Escape gives up back to the
		// levels menu.
		game.Run("press switchPlayAction", "tapcube 2 1 1", "press changeScene", "wait 3");
		Assert.Equal(12, Cubes());
		game.Run("key Escape", "wait 2");
		Assert.Equal(GAME_STATE.MENU_LEVELS, GameManager.Instance.CurrentState);
	}

	[Fact]
	public void JudgeLosesBeforeItWins()
	{
		// Knocking every non-answer cube leaves nothing to fill, yet forcing the chances below
		// zero still ends in LOSE, so the loss is judged before the win.
		Game game = NormalLevelOne().Run(Game.KnockNormalLevelOne);
		Assert.Equal(0, Playing().RemainingFillingCubes);
		Playing().RemainingMistakeChances = -1;
		game.Run("wait 1");
		Assert.Equal(LEVEL_STATE.LOSE, Level());
	}

	[Fact]
	public void FlagsAreSetTurnedOffAndReversed()
	{
		// On ORs the bits in (1|2=3), Off clears them (3 to 1), and Reversion flips them (3 to 1,
		// 1 to 3); isFlagsOn needs every bit of the mask, so 7 holds 3 while 5 lacks bit 2.
		Assert.Equal(3, Flag.setFlag(1, 2, Flag.To.On));
		Assert.Equal(1, Flag.setFlag(3, 2, Flag.To.Off));
		Assert.Equal(1, Flag.setFlag(3, 2, Flag.To.Reversion));
		Assert.Equal(3, Flag.setFlag(1, 2, Flag.To.Reversion));
		Assert.True(Flag.isFlagsOn(7, 3));
		Assert.False(Flag.isFlagsOn(5, 3));
	}

	[Fact]
	public void LevelFilesReadBackWithPromptsMatchingTheirAnswersAndAWrongNumberIsRefused()
	{
		// The boot sets up the engine's resource folder that readLevelData reads from.
		new Game();
		for (int id = 1; id <= RecordManager.totalLevel; id++)
		{
			LevelData data = LevelUtility.readLevelData(id);
			CUBE_STATE[,,] cubes = data.CUBES_STATE;
			int filling = 0;
			// Each DEFAULT cube is one to be knocked, and their count must equal
			// MAX_FILLING_CUBES.
			foreach (CUBE_STATE state in cubes) if (state == CUBE_STATE.DEFAULT) filling++;
			Assert.Equal(filling, data.MAX_FILLING_CUBES);
			for (int a = 0; a < cubes.GetLength(0); a++)
				for (int b = 0; b < cubes.GetLength(1); b++)
					for (int c = 0; c < cubes.GetLength(2); c++)
					{
						// Each line along an axis is looked up by its two other coordinates, so an
						// X prompt is indexed [y,z]; a line is checked once for each cell along
						// it, which repeats the same check.
						Prompt(data.X_AXIS_PROMPT_TYPE[b, c], data.X_AXIS_PROMPT_NUMBER[b, c], i => cubes[i, b, c], cubes.GetLength(0));
						Prompt(data.Y_AXIS_PROMPT_TYPE[a, c], data.Y_AXIS_PROMPT_NUMBER[a, c], i => cubes[a, i, c], cubes.GetLength(1));
						Prompt(data.Z_AXIS_PROMPT_TYPE[a, b], data.Z_AXIS_PROMPT_NUMBER[a, b], i => cubes[a, b, i], cubes.GetLength(2));
					}
		}

		// T_041 is copied under the file name for level 201, so the file exists, but readLevelData
		// still returns null for that number.
		string folder = Directory.CreateTempSubdirectory("ohcube-res-").FullName;
		Directory.CreateDirectory(Path.Combine(folder, "Level", "Data"));
		File.Copy(Path.Combine(Engine.ResourcesFolder, "Level", "Data", "T_041.bytes"), Path.Combine(folder, "Level", "Data", "T_201.bytes"));
		Engine.ResourcesFolder = folder;
		Assert.Null(LevelUtility.readLevelData(201));
	}

	// A line's prompt: how many answer cubes, in how many runs.
	static void Prompt(PROMPT_TYPE type, int number, System.Func<int, CUBE_STATE> cube, int length)
	{
		// Counts answer cubes and the runs they form; a run starts at an answer cube whose
		// previous cell is not one, so A,A,-,A gives a count of 3 and 2 runs.
		int count = 0, runs = 0;
		for (int i = 0; i < length; i++)
			if (cube(i) == CUBE_STATE.ANSWER)
			{
				count++;
				if (i == 0 || cube(i - 1) != CUBE_STATE.ANSWER) runs++;
			}
		Assert.Equal(count, number);
		// Zero or one run expects ONE_STACK, two expects TWO_STACKS, and three or more expects
		// THREE_STACKS.
		Assert.Equal(runs < 2 ? PROMPT_TYPE.ONE_STACK : runs == 2 ? PROMPT_TYPE.TWO_STACKS : PROMPT_TYPE.THREE_STACKS, type);
	}

	[Fact]
	public void CubesPromptsAndLevelsAreNamedAsTheirPrefabsAndFiles()
	{
		// Names must match the prefab and file names; level file names pad the id to three digits,
		// as in T_007.
		Assert.Equal("Cube_Blue", CubeUtility.setupName(CUBE_COLOR.DEFAULT_MARK, CUBE_TYPE.DEFAULT));
		Assert.Equal("B_01", CubeUtility.getFileName(CUBE_COLOR.DEFAULT, CUBE_TYPE.DEFAULT));
		Assert.Equal("B_04_Miss", CubeUtility.getFileName(CUBE_COLOR.RED, CUBE_TYPE.BROKEN));
		Assert.Equal("P_BB_10", PromptUtility.getFileName(PROMPT_TYPE.TWO_STACKS, PROMPT_STYLE.GRAY, 10));
		Assert.Equal("P_CA_00", PromptUtility.getFileName(PROMPT_TYPE.THREE_STACKS, PROMPT_STYLE.DEFAULT, 0));
		Assert.Equal("Back", PromptUtility.setupName(DIRECTION.BACK));
		Assert.Equal("T_007", LevelUtility.getFileName(7));
		Assert.Equal("T_200", LevelUtility.getFileName(200));
	}
}
