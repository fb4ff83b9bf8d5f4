/*
 * Stores background music clips for the menu, credits, collection and each gameplay mode. The
 * Random properties pick one clip from the matching array on every read, so two reads can differ.
 * A single instance is registered in Awake and kept across scene loads. Callers reach the clips
 * through Instance.
 */
using UnityEngine;


/**
 * use to control the background music by different situation.
 */
public class MusicMap : MonoBehaviour {
	//========================variables start========================
	[HideInInspector]
	public AudioClip musicOnMenu;
	[HideInInspector]
	public AudioClip musicOnCredits;

	[HideInInspector]
	public AudioClip[] musicOnCollection;
	[HideInInspector]
	public bool isPlayAlbumOnCollection;

	[HideInInspector]
	public AudioClip[] musicOnGameplayIsEasy;
	[HideInInspector]
	public bool isPlayAlbumOnGameplayIsEasy;

	[HideInInspector]
	public AudioClip[] musicOnGameplayIsNormal;
	[HideInInspector]
	public bool isPlayAlbumOnGameplayIsNormal;

	[HideInInspector]
	public AudioClip[] musicOnGameplayIsHard;
	[HideInInspector]
	public bool isPlayAlbumOnGameplayIsHard;

	[HideInInspector]
	public AudioClip[] musicOnGameplayIsTime;
	[HideInInspector]
	public bool isPlayAlbumOnGameplayIsTime;

	[HideInInspector]
	public AudioClip[] musicOnGameplayIsPerfect;
	[HideInInspector]
	public bool isPlayAlbumOnGameplayIsPerfect;

	[HideInInspector]
	public AudioClip[] musicOnGameplayIsTimePerfect;
	[HideInInspector]
	public bool isPlayAlbumOnGameplayIsTimePerfect;

	private static MusicMap instance;
	//=========================variables end=========================


	//==========================functions start===========================
	public AudioClip MusicOnMenu {
		get {
			return musicOnMenu;
		}
	}

	public AudioClip MusicOnCredits {
		get {
			return musicOnCredits;
		}
	}

	/// <summary>
	/// Each read draws a new random clip; read it once and keep the result when the same track is
	/// needed twice.
	/// </summary>
	public AudioClip RandomMusicOnCollection {
		get {
			return randomOneMusicFromArray (musicOnCollection);
		}
	}

	public AudioClip RandomMusicOnGameplayIsEasy {
		get {
			return randomOneMusicFromArray (musicOnGameplayIsEasy);
		}
	}

	public AudioClip RandomMusicOnGameplayIsNormal {
		get {
			return randomOneMusicFromArray (musicOnGameplayIsNormal);
		}
	}

	public AudioClip RandomMusicOnGameplayIsHard {
		get {
			return randomOneMusicFromArray (musicOnGameplayIsHard);
		}
	}

	public AudioClip RandomMusicOnGameplayIsTime {
		get {
			return randomOneMusicFromArray (musicOnGameplayIsTime);
		}
	}

	public AudioClip RandomMusicOnGameplayIsPerfect {
		get {
			return randomOneMusicFromArray (musicOnGameplayIsPerfect);
		}
	}

	public AudioClip RandomMusicOnGameplayIsTimePerfect {
		get {
			return randomOneMusicFromArray (musicOnGameplayIsTimePerfect);
		}
	}

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so a 3-clip array yields index 0,
	/// 1 or 2. An empty array gives null, which callers must handle.
	/// </summary>
	private AudioClip randomOneMusicFromArray(AudioClip[] musics) {
		return musics.Length == 0 ? null : musics [Random.Range (0, musics.Length)];
	}

	/// <summary>
	/// The setter is public: assigning while an instance already exists destroys the assigned
	/// object's GameObject rather than replacing the instance.
	/// </summary>
	public static MusicMap Instance {
		get {
			return instance;
		}
		set {
			if (instance != null) {
				DestroyImmediate (value.gameObject);
			} else {
				instance = value;
				DontDestroyOnLoad (value.gameObject);
			}
		}
	}

	/// <summary>
	/// The component is only used for its data, so it is disabled right after registering; its
	/// fields and properties stay readable.
	/// </summary>
	void Awake() {
		Instance = this;
		this.enabled = false;
	}
	//===========================functions end============================
}
