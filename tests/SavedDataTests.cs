// Saved data (RecordManager over PlayerPrefs, DataManager over TeldatiaSecurity), localization and build versions.
using System.IO;
using UnityEngine;
using Xunit;

public class SavedDataTests
{
	// A new run of the program on the player data of `folder`, holding only a RecordManager.
	static RecordManager Restart(string folder)
	{
		// The engine is reset before the data folder is set, so the new RecordManager reads only
		// that folder's PlayerPrefs.
		Engine.Reset();
		Engine.DataFolder = folder;
		return new GameObject("RecordManager").AddComponent<RecordManager>();
	}

	static string Folder()
	{
		// Boots a game only to get a fresh player-data folder.
		return new Game().Folder;
	}

	[Fact]
	public void RecordsFollowTheirRulesAndSurviveARestart()
	{
		string folder = Folder();
		RecordManager r = Restart(folder);
		// The keys do not exist before the first read; reading them returns the defaults 1, EASY
		// and 1 and writes them, as the next assert shows.
		Assert.False(PlayerPrefs.HasKey(Keyword.LastSelectedLevelNumber()));
		Assert.Equal(1, r.readLastSelectedLevelNumber());
		Assert.Equal(GAME_MODE.EASY, r.readLastSelectedGameMode());
		Assert.Equal(1, r.readLastSelectedCollcetionID());
		Assert.True(PlayerPrefs.HasKey(Keyword.LastSelectedLevelNumber()) && PlayerPrefs.HasKey(Keyword.LastSelectedGameMode()) && PlayerPrefs.HasKey(Keyword.LastSelectedCollectionID()));
		Assert.Equal(-1, r.readLevelScore(41));
		Assert.Equal(-1, r.readHelperHintTime());
		Assert.Equal(Language.Default, r.readLanguageSetting());

		// Scores of 2, then 1, then 3 for level 41 keep 3, the highest. The newest completed level
		// stays 42, because 41 already had a score before 42 was completed.
		r.writeLevelScore(41, 2);
		r.writeLevelScore(41, 1);
		r.writeLevelScore(42, 3);
		r.writeLevelScore(41, 3);
		Assert.Equal(42, r.NewestCompletedLevelID);
		// With a total of 6, taking 4 leaves a current score of 2; after the restart, taking 5
		// from 2 stops at 0.
		r.reduceCurrentScore(4);
		// Only 41 is marked as played, because writing a score does not mark a level as played (42
		// reads as not played).
		r.writeLevelEverPlayed(41);
		r.writeLanguageSetting(Language.Japanese);
		// Writing false after true for IAP 2 leaves it owned after the restart.
		r.writeIAP(1, false);
		r.writeIAP(2, true);
		r.writeIAP(2, false);
		// Taken before the write so that the saved hint time can be bounded after the restart.
		long before = DateTimeUtility.CurrentTimeMillis();
		r.writeHelperHintTime();
		r.writeLastSelectedLevelNumber(7);
		r.writeLastSelectedGameMode(GAME_MODE.HARD);
		r.writeLastSelectedCollcetionID(3);
		r.writeMusicMute(true);

		r = Restart(folder);
		Assert.Equal(3, r.readLevelScore(41));
		Assert.Equal(3, r.readLevelScore(42));
		Assert.False(r.hasLevelScore(43));
		Assert.Equal(6, r.getTotalScore());
		Assert.Equal(2, r.getCurrentScore());
		r.reduceCurrentScore(5);
		Assert.Equal(0, r.getCurrentScore());
		Assert.True(r.isLevelEverPlayed(41));
		Assert.False(r.isLevelEverPlayed(42));
		Assert.Equal(Language.Japanese, r.readLanguageSetting());
		Assert.False(r.hasIAP(1));
		Assert.True(r.hasIAP(2));
		Assert.InRange(r.readHelperHintTime(), before, DateTimeUtility.CurrentTimeMillis());
		Assert.Equal(7, r.readLastSelectedLevelNumber());
		Assert.Equal(GAME_MODE.HARD, r.readLastSelectedGameMode());
		Assert.Equal(3, r.readLastSelectedCollcetionID());
		Assert.True(r.hasMusicMute());
		r.writeMusicMute(false);
		Assert.False(Restart(folder).hasMusicMute());
	}

	[Fact]
	public void ClearAndCompleteHelpersReachEveryLevel()
	{
		Game game = new Game().Run("wait 4");
		RecordManager r = RecordManager.Instance;
		// Completing normal mode with 2 stars gives levels 41..80 a score of 2 (40 levels, total
		// 80) and marks them as played, but not 81.
		r.completeMode(GAME_MODE.NORMAL, 2);
		Assert.Equal(2, r.readLevelScore(80));
		Assert.True(r.isLevelEverPlayed(41) && !r.isLevelEverPlayed(81));
		Assert.Equal(80, r.getTotalScore());
		// The other 160 levels score 1, which gives a total of 80+160=240; level 41 keeps its 2.
		r.completeAllLevel(1);
		Assert.True(r.isAllLevelOpen() && r.isLevelEverPlayed(200));
		Assert.Equal(2, r.readLevelScore(41));
		Assert.Equal(240, r.getTotalScore());
		r.writeIAP(3, true);
		r.writeLanguageSetting(Language.German);
		r.writeHelperHintTime();

		// Each clear is checked after a reboot on the same folder, so what it removed has stayed
		// removed in the saved data.
		r.clearIAPs();
		r.clearLanguage();
		r.clearHelperHintTime();
		r.clearLevelScore();
		new Game(game.Folder).Run("wait 4");
		r = RecordManager.Instance;
		Assert.False(r.hasIAP(3) || r.hasLevelScore(1) || r.isLevelEverPlayed(200) || r.isAllLevelOpen());
		Assert.Equal(0, r.getTotalScore() + r.getCurrentScore());
		Assert.Equal(Language.Default, r.readLanguageSetting());
		Assert.Equal(-1, r.readHelperHintTime());

		r.writeLevelScore(5, 3);
		r.clearEverything();
		// After clearEverything, the saved PlayerPrefs file holds an empty JSON object.
		Assert.Equal("{}", File.ReadAllText(Path.Combine(game.Folder, "PlayerPrefs.json")));
	}

	// DataManager's constructor is private: a new instance is what a new run of the program makes.
	static DataManager NewDataManager()
	{
		// The true argument lets Activator use the nonpublic constructor.
		return (DataManager)System.Activator.CreateInstance(typeof(DataManager), true);
	}

	/// <summary>
	/// One field of each kind (int, string, long, float) to check that a log entry reads back
	/// whole.
	/// </summary>
	public class Entry
	{
		public int level;
		public string name;
		public long time;
		public float seconds;
	}

	[Fact]
	public void DataManagerKeepsValuesEncryptedForANewInstanceAndLogsRecords()
	{
		string folder = Folder();
		Engine.Reset();
		Engine.DataFolder = folder;
		DataManager data = NewDataManager();
		data.SetInt("coins", 42);
		data.SetFloat("speed", 1.5f);
		data.SetString("name", "Oh! Cube");
		data.SetLong("time", 1234567890123L);
		// The second write replaces 42, and the string file must not contain the plain text.
		data.SetInt("coins", 43);
		Assert.DoesNotContain("Oh! Cube", File.ReadAllText(Path.Combine(folder, "DataManager_S.dm")));

		data = NewDataManager();
		Assert.Equal(43, data.GetInt("coins"));
		Assert.Equal(1.5f, data.GetFloat("speed"));
		Assert.Equal("Oh! Cube", data.GetString("name"));
		Assert.Equal(1234567890123L, data.GetLong("time"));
		// A missing int returns the given default, and a missing string returns null.
		Assert.Equal(7, data.GetInt("lives", 7));
		Assert.Null(data.GetString("title"));
		// Under a different key the stored name fails to decrypt and reads as "N/A"; finally
		// restores the key so that later tests decrypt normally.
		TeldatiaSecurity.Instance.Key = "ANOTHER!";
		try { Assert.Equal("N/A", data.GetString("name")); }
		finally { TeldatiaSecurity.Instance.Key = "KEY_HERE"; }

		DataManager.Log(new Entry { level = 3, name = "first", time = 5L, seconds = 2.5f }, "play.log");
		DataManager.Log(new Entry { level = 4, name = "second", time = 6L, seconds = 0.5f }, "play.log");
		// Entries read back in the order they were logged.
		Entry[] log = DataManager.ReadLog<Entry>("play.log");
		Assert.Equal(2, log.Length);
		Assert.Equal("second", log[1].name);
		Assert.Equal(3, log[0].level);
		Assert.Equal(6L, log[1].time);
		Assert.Equal(2.5f, log[0].seconds);
		DataManager.Log(new Entry { level = 5 }, "play.log");
		// A name that was never set reads back as an empty string, not null.
		Assert.Equal("", DataManager.ReadLog<Entry>("play.log")[2].name);
		DataManager.DestyorLogFile("play.log");
		Assert.Empty(DataManager.ReadLog<Entry>("play.log"));

		// A damaged file loses what it holds from the damage on; the other files are read.
		string ints = Path.Combine(folder, "DataManager_I.dm");
		// Cutting the last three bytes of the int file loses "coins", which falls back to 9, while
		// the float file still reads.
		File.WriteAllBytes(ints, File.ReadAllBytes(ints)[..^3]);
		data = NewDataManager();
		Assert.Equal(9, data.GetInt("coins", 9));
		Assert.Equal(1.5f, data.GetFloat("speed"));
	}

	[Fact]
	public void ALocalTimeGivesBackItsMillisecondsInAnyTimeZone()
	{
		// The old TZ is saved and restored in finally, and ClearCachedData makes TimeZoneInfo
		// reread the zone, so the round trip from milliseconds to a local date and back runs in a
		// zone other than UTC.
		string zone = System.Environment.GetEnvironmentVariable("TZ");
		System.Environment.SetEnvironmentVariable("TZ", "Asia/Taipei");
		System.TimeZoneInfo.ClearCachedData();
		try { Assert.Equal(1234567890123L, DateTimeUtility.getLong(DateTimeUtility.getDate(1234567890123L))); }
		finally
		{
			System.Environment.SetEnvironmentVariable("TZ", zone);
			System.TimeZoneInfo.ClearCachedData();
		}
	}

	[Fact]
	public void LocalizedTexturesComeFromTheSavedLanguagesFolder()
	{
		RecordManager r = Restart(Folder());
		// The default language loads from the English folder, and an empty subfolder loads from
		// the language's own folder.
		Assert.Same(Resources.Load("Localization/English/Menu/Title", typeof(Texture)), Localization.LoadTexture(Language.Default, "Menu", "Title"));
		Assert.Same(Resources.Load("Localization/Korean/Logo", typeof(Texture)), Localization.LoadTexture(Language.Korean, "", "Logo"));

		Localization.setLanguage(Language.French);
		Assert.Equal(Language.French, Localization.getLanguage());
		GameObject sign = new GameObject("Sign"), blank = new GameObject("Blank");
		sign.AddComponent<Renderer>();
		AsLocalization local = sign.AddComponent<AsLocalization>();
		local.subfolderName = "Menu";
		local.fileName = "Title";
		blank.AddComponent<Renderer>();
		blank.AddComponent<AsLocalization>();
		// One frame lets each AsLocalization set its texture from the French folder and then
		// remove itself; the one with no file name sets nothing.
		Engine.Frame();
		Assert.Same(Resources.Load("Localization/French/Menu/Title", typeof(Texture)), sign.renderer.material.mainTexture);
		Assert.Null(blank.renderer.material.mainTexture);
		Assert.Null(sign.GetComponent<AsLocalization>());
		Assert.Null(blank.GetComponent<AsLocalization>());
	}

	[Fact]
	public void VersionControlKeepsRemovesOrHidesItsObjectByBuildAndPurchase()
	{
		Restart(Folder());
		VersionManager versions = new GameObject("VersionManager").AddComponent<VersionManager>();
		// Every build is tried with IAP 4 both unbought and bought, with new marked objects made
		// for each case.
		foreach (BuildingVesrion build in new[] { BuildingVesrion.Free, BuildingVesrion.Full, BuildingVesrion.Android })
			foreach (bool bought in new[] { false, true })
			{
				versions.buildingVesrion = build;
				PlayerPrefs.SetInt(Keyword.IAP(4), bought ? 1 : 0);
				GameObject free = Marked(BuildingVesrion.Free), full = Marked(BuildingVesrion.Full);
				Engine.Frame();
				string seen = (free == null ? "gone" : free.active ? "shown" : "hidden") + " " + (full == null ? "gone" : full.active ? "shown" : "hidden");
				// Without a Free build or with IAP 4 bought, the Free-only object is destroyed and
				// the Full-only one is shown; a Free build without it shows the Free object and
				// keeps the Full one inactive.
				string expected = build != BuildingVesrion.Free ? "gone shown" : bought ? "gone shown" : "shown hidden";
				Assert.Equal(build + " " + bought + ": " + expected, build + " " + bought + ": " + seen);
				// The Full object's VersionControl is gone after its frame, whatever the case.
				Assert.Null(full == null ? null : full.GetComponent<VersionControl>());
			}
	}

	static GameObject Marked(BuildingVesrion suitable)
	{
		GameObject go = new GameObject(suitable + " only");
		go.AddComponent<VersionControl>().suitableVersion = suitable;
		return go;
	}
}
