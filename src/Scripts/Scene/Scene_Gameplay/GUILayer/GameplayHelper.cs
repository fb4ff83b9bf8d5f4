/*
 * Runs the gameplay hint helper, which has a timed cooldown and a short hint effect. tryToHint
 * only fires once the cooldown has reached zero, then calls doHint. doHint plays the hint
 * animation and sound, and shakes every cube not flagged ANSWER for the effect duration. Update
 * counts both timers down each frame, shows the cooldown as mm:ss and pulses the effect countdown
 * digit. The hint moment is saved through RecordManager, and Awake reads it back so a cooldown
 * carries across scene loads. The nested action restores the cooldown display and the rest
 * animation.
 */
using UnityEngine;

public class GameplayHelper : MonoBehaviour  
{
	/// <summary>
	/// Durations in seconds; the Free build adds extraCooldownTime and subtracts discountEffectTime
	/// unless IAP 4 is owned.
	/// </summary>
	private float cooldownTime = 450F;
	private float extraCooldownTime = 1350F;
	private float effectTime = 5F;
	private float discountEffectTime = 2F;
	private string hintAnimationName = "Helper_15_Magic";
	private string knockAnimationName = "Helper_06_Knock";
	private string markAnimationName = "Helper_07_Mark_Loop";
	private string restAnimationName = "Helper_14_Teatime";
	/// <summary>
	/// Update copies these four instance values into the static fade fields every frame;
	/// fadeToKnock and fadeToMark are never assigned here, so they stay 0.
	/// </summary>
	private float fadeToHint = 0.02F;
	private float fadeToRest = 0.02F;
	private float fadeToKnock;
	private float fadeToMark;

	/// <summary>
	/// Pulse settings for asAnimation: the digit grows by 30% from 0.08s to 0.11s into each
	/// one-second cycle.
	/// </summary>
	private float sizeRate = 0.3F;
	private float timeA = 0.08F;
	private float timeB = 0.03F;

	private PLAY_ACTION playAction = PLAY_ACTION.MARK;
	
	private float currentCooldownTime;
	private float currentEffectTime;
	
	private static GameplayHelper instance;
	
	private TextMesh cooldownTimeText;
	private TextMesh effectTimeText;
	
	private bool isStopCooldown;
	private bool isStopEffect;
	
	/// <summary>
	/// Seconds elapsed in the current one-second pulse cycle of the effect digit; reset to 0 each
	/// time the digit changes.
	/// </summary>
	private float animationTime;
	
	[HideInInspector]
	public Transform[ , , ] CubesInstances; // An instance is a transform.

	[HideInInspector]
	public CUBE_STATE[ , , ] CubesStates;
	
	[HideInInspector]
	public GameObject GUICollider;
	
	/// <summary>
	/// The 0.6 defaults only apply until the first Update overwrites them, so only the cross-fade
	/// in Awake uses them.
	/// </summary>
	private static float fadeToHintAnimation = 0.6F;
	private static float fadeToRestAnimation = 0.6F;
	private static float fadeToKnockAnimation = 0.6F;
	private static float fadeToMarkAnimation = 0.6F;
	
	public float CurrentCooldownTime
	{
		get
		{
			return this.currentCooldownTime;
		}
		set
		{
			this.currentCooldownTime = value;
		}
	}
	
	public float CurrentEffectTime
	{
		get
		{
			return this.currentEffectTime;
		}
		set
		{
			this.currentEffectTime = value;
		}
	}

	private float CooldownTime
	{
		// Free build without IAP 4 gives 450 + 1350 = 1800 seconds; paid builds or owners of IAP 4
		// get 450.
		get
		{
			if (VersionManager.Instance.BuildingVersion == BuildingVesrion.Free)
			{
				if (RecordManager.Instance.hasIAP(4)) // Full Version IAP ID
				{
					return this.cooldownTime;
				}
				else
				{
					return this.cooldownTime + this.extraCooldownTime;
				}
			}
			else
			{
				return this.cooldownTime;
			}
		}
	}
	
	private float EffectTime
	{
		// Free build without IAP 4 gives 5 - 2 = 3 seconds; otherwise 5.
		get
		{
			if (VersionManager.Instance.BuildingVersion == BuildingVesrion.Free)
			{
				if (RecordManager.Instance.hasIAP(4)) // Full Version IAP ID
				{
					return this.effectTime;
				}
				else
				{
					return this.effectTime - this.discountEffectTime;
				}
			}
			else
			{
				return this.effectTime;
			}
		}
	}
	
	public static GameplayHelper Instance
	{
		get
		{
			return instance;
		}
		private set
		{
			instance = value;
		}
	}

	private void Start()
	{
		// Matches text meshes by object name; if a name is absent its field stays null, and the
		// next line needs effectTimeText to exist.
		TextMesh[] texts = FindSceneObjectsOfType(typeof(TextMesh)) as TextMesh[];
		
		if (texts.Length > 0)
		{
			foreach (TextMesh text in texts)
			{
				switch (text.name)
				{
					case "Helper_Time":
						this.cooldownTimeText = text;
						break;
					case "Num_SecCountDown":
						this.effectTimeText = text;
						break;
					default:
						break;
				}
			}
		}

		this.effectTimeText.renderer.enabled = false;
	}
	
	private void Awake()
	{
		// Awake runs before Start, so the text mesh fields are still unset here; initCooldownTime
		// therefore finds Helper_Time by name.
		instance = this;

		this.initCooldownTime();

		this.CurrentEffectTime = 0F;
	}

	private void initCooldownTime()
	{
		// The stored value is the millisecond time of the last hint, and -1 means no hint was
		// recorded.
		long value = RecordManager.Instance.readHelperHintTime();

		if (value != -1)
		{
			long current = DateTimeUtility.CurrentTimeMillis();
			// Elapsed whole seconds; for example, paid build, hint 100 s ago: 100 < 455, so 355 s
			// of cooldown remain.
			int difference = (int) ((current - value) * 0.001F);

			if (difference < this.CooldownTime + this.EffectTime)
			{
				this.CurrentCooldownTime = this.CooldownTime + this.EffectTime - difference;

				GameObject helperTime = GameObject.Find("Helper_Time");

				helperTime.renderer.enabled = true;

				foreach (Transform child in helperTime.transform)
				{
					child.renderer.enabled = true;
				}

				this.animation.CrossFade(this.restAnimationName, fadeToRestAnimation);
			}
			else
			{
				this.CurrentCooldownTime = 0F;
			}
		}
		else
		{
			this.CurrentCooldownTime = 0F;
		}
	}

	private string setupCooldownTimeText(int seconds)
	{
		// For example, 125 gives "02:05"; minutes are not capped, so 6000 gives "100:00".
		int mm = seconds / 60;
		int ss = seconds % 60;
		
		string textMM = (mm / 10 == 0 ? "0" + mm.ToString() : mm.ToString());
		string textSS = (ss / 10 == 0 ? "0" + ss.ToString() : ss.ToString());

		return textMM + ":" + textSS; 
	}

	private void Update()
	{
		if (this.CurrentCooldownTime > 0F)
		{
			this.CurrentCooldownTime = this.CurrentCooldownTime - Time.deltaTime;
			if (this.cooldownTimeText != null)
			{
				// Adding 1 after truncation rounds the display up, so 12.3 s left shows 00:13.
				this.cooldownTimeText.text = setupCooldownTimeText((int) this.CurrentCooldownTime + 1);
			}
		}
		else
		{
			if (!this.isStopCooldown)
			{
				this.isStopCooldown = true;
			}
		}
		
		if (this.CurrentEffectTime > 0F)
		{
			this.CurrentEffectTime = this.CurrentEffectTime - Time.deltaTime;
			if (this.effectTimeText != null)
			{
				asAnimation(this.effectTimeText.transform, Time.deltaTime);
			}
		}
		else
		{
			if (!this.isStopEffect)
			{
				// Runs once per hint because isStopEffect latches; on the first frame of the scene
				// it also hides the effect digit.
				this.CurrentEffectTime = 0F;
				this.effectTimeText.renderer.enabled = false;

				this.isStopEffect = true;
			}
		}

		fadeToHintAnimation = fadeToHint;
		fadeToRestAnimation = fadeToRest;
		fadeToKnockAnimation = fadeToKnock;
		fadeToMarkAnimation = fadeToMark;
	}

	private void asAnimation(Transform t, float deltaTime)
	{
		// The cycle has four phases: at exactly 0 the scale is set to 1, it waits until timeA,
		// enlarges until timeA+timeB, returns to 1, and at 1 s writes the new rounded-up second.
		if (animationTime >= 1.0F)
		{
			int value = (int) this.CurrentEffectTime + 1;
			this.effectTimeText.text = value.ToString();
			t.localScale = Vector3.one;
			animationTime += deltaTime;
			animationTime = 0F;
		}
		else if (animationTime >= timeA + timeB)
		{
			t.localScale = Vector3.one;
			animationTime += deltaTime;
		}
		else if (animationTime >= timeA)
		{
			t.localScale = Vector3.one + Vector3.one * sizeRate;
			animationTime += deltaTime;
		}
		else if (animationTime == 0F)
		{
			t.localScale = Vector3.one;
			animationTime += deltaTime;
		}
		else
		{
			animationTime += deltaTime;
		}
	}
	
	public bool tryToHint()
	{
		if (this.CurrentCooldownTime <= 0F)
		{
			this.doHint();

			// The cooldown counter includes the effect period, so a paid-build hint blocks further
			// hints for 455 s.
			this.CurrentCooldownTime = this.CooldownTime + this.EffectTime;
			this.CurrentEffectTime = this.EffectTime;

			this.isStopCooldown = false;
			this.isStopEffect = false;

			int value = (int) this.CurrentEffectTime;
			this.effectTimeText.text = value.ToString();

			this.effectTimeText.renderer.enabled = true;

			return true;
		}
		else
		{
			return false;
		}

	}
	
	public bool tryToPlayAnimation(PLAY_ACTION action)
	{
		// The requested action is stored even when the call is refused during cooldown.
		this.playAction = action;
		
		if (this.CurrentCooldownTime <= 0F)
		{
			if (action == PLAY_ACTION.HIT)
			{
				animation.CrossFade(this.knockAnimationName, fadeToKnockAnimation);
			}
			if (action == PLAY_ACTION.MARK)
			{
				animation.CrossFade(this.markAnimationName, fadeToMarkAnimation);
			}

			return true;
		}
		else
		{
			return false;
		}
	}

	private void autoPlayAnimation()
	{
		if (playAction == PLAY_ACTION.HIT)
		{
			animation.CrossFade(this.knockAnimationName, fadeToKnockAnimation);
		}
		if (playAction == PLAY_ACTION.MARK)
		{
			animation.CrossFade(this.markAnimationName, fadeToMarkAnimation);
		}
	}

	private void doHint()
	{
		this.animation.CrossFade(hintAnimationName, fadeToHintAnimation);

		AudioManager.Instance.makeSoundNoise(SoundsMap.Instance.SoundEffectWhenHelperWork);
		
		// Adds a TimeToDoSomething component to the GUI collider, set up with the effect duration
		// and the nested action.
		TimeToDoSomething timeToDoSomething = this.GUICollider.gameObject.AddComponent<TimeToDoSomething>();
		timeToDoSomething.time = EffectTime;
		timeToDoSomething.action = new GameplayHelper.action();

		foreach (Transform cube in this.CubesInstances)
		{
			if (cube != null)
			{
				// Indexes states by the cube's world position, which only matches the array while
				// cubes sit at their integer grid indices.
				CUBE_STATE cubeState = CubesStates[(int) cube.position.x, (int) cube.position.y, (int) cube.position.z];

				if (!Flag.isFlagsOn((int) cubeState, (int) CUBE_STATE.ANSWER))
				{
					RandomlyShake component = cube.gameObject.AddComponent<RandomlyShake>();
					component.totalTime = EffectTime;
				}
			}
		}

		// Saves the hint moment; initCooldownTime reads it back to resume the cooldown after a
		// reload.
		RecordManager.Instance.writeHelperHintTime();
	}

	/// <summary>
	/// Undoes the hint display through the singleton: shows the cooldown text and its children,
	/// hides the effect digit and resets the scale left over from the pulse.
	/// </summary>
	private class action : IAct
	{
		public void act()
		{
			GameplayHelper.Instance.cooldownTimeText.renderer.enabled = true;

			foreach (Transform child in GameplayHelper.Instance.cooldownTimeText.transform)
			{
				child.renderer.enabled = true;
			}

			GameplayHelper.Instance.effectTimeText.renderer.enabled = false;
			GameplayHelper.Instance.effectTimeText.transform.localScale = Vector3.one;
			GameplayHelper.Instance.animation.CrossFade(GameplayHelper.Instance.restAnimationName, fadeToRestAnimation);
		}
	}
}
