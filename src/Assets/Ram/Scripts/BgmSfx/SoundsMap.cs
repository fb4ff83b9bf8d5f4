/*
 * Holds the game's short jingles and sound-effect clips as serialized fields and exposes each clip
 * through a read-only property. A single instance is registered in Awake and kept across scene
 * loads; later copies destroy their own GameObject. Callers fetch clips through Instance, so it
 * must have run Awake before any sound is requested.
 */
using UnityEngine;

/**
 * use to control the all the sfx happen in game
 */
public class SoundsMap : MonoBehaviour {
	//========================variables start========================
	[HideInInspector]
	public AudioClip shortMusicOnGameplayIsWin;
	[HideInInspector]
	public AudioClip shortMusicOnGameplayIsLose;
	[HideInInspector]
	public AudioClip soundEffectOfKnockingBlock;
	[HideInInspector]
	public AudioClip soundEffectOfMarkingBlock;
	[HideInInspector]
	public AudioClip soundEffectOfMakingMistakeWithBlock;
	[HideInInspector]
	public AudioClip soundEffectWhenHelperWork;
	[HideInInspector]
	public AudioClip soundEffectWhenSlotWork;
	[HideInInspector]
	public AudioClip soundEffectWhenSlotComplete;
	[HideInInspector]
	public AudioClip soundEffectWhenGettingStarsOnGameplayIsWin;
	[HideInInspector]
	public AudioClip soundEffectWhenGettingStarsOnMenuLevels;
	[HideInInspector]
	public AudioClip soundEffectWhenGettingTopicOnCollection;

	private static SoundsMap instance;
	//=========================variables end=========================

	//==========================functions start===========================
	public AudioClip ShortMusicOnGameplayIsWin {
		// Each getter returns the assigned clip as it is; a clip never assigned in the Inspector
		// comes back as null, so callers that play it must allow for that.
		get {
			return shortMusicOnGameplayIsWin;
		}
	}

	public AudioClip ShortMusicOnGameplayIsLose {
		get {
			return shortMusicOnGameplayIsLose;
		}
	}

	public AudioClip SoundEffectOfKnockingBlock {
		get {
			return soundEffectOfKnockingBlock;
		}
	}

	public AudioClip SoundEffectOfMarkingBlock {
		get {
			return soundEffectOfMarkingBlock;
		}
	}

	public AudioClip SoundEffectOfMakingMistakeWithBlock {
		get {
			return soundEffectOfMakingMistakeWithBlock;
		}
	}

	public AudioClip SoundEffectWhenHelperWork {
		get {
			return soundEffectWhenHelperWork;
		}
	}

	public AudioClip SoundEffectWhenSlotWork {
		get {
			return soundEffectWhenSlotWork;
		}
	}

	public AudioClip SoundEffectWhenSlotComplete {
		get {
			return soundEffectWhenSlotComplete;
		}
	}

	public AudioClip SoundEffectWhenGettingStarsOnGameplayIsWin {
		get {
			return soundEffectWhenGettingStarsOnGameplayIsWin;
		}
	}

	public AudioClip SoundEffectWhenGettingStarsOnMenuLevels {
		get {
			return soundEffectWhenGettingStarsOnMenuLevels;
		}
	}

	public AudioClip SoundEffectWhenGettingTopicOnCollection {
		get {
			return soundEffectWhenGettingTopicOnCollection;
		}
	}

	/// <summary>
	/// The check runs in the opposite order to LevelConfig's, with the same effect: the first
	/// instance wins, and any later assignment destroys the passed object's whole GameObject.
	/// </summary>
	public static SoundsMap Instance {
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
	/// Disabled right after registering because only its clip references are used; disabling does
	/// not stop other scripts reading them.
	/// </summary>
	void Awake() {
		Instance = this;
		this.enabled = false;
	}
	//===========================functions end============================
}
