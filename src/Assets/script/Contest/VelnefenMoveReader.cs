/*
 * Plays a scripted sequence. Start loads the frames from the "Movie" text resource, and
 * UpdateMovie then takes one frame every delaytime seconds and hands its command and argument to
 * ComParser. Commands animate or hide child objects named "Cube_" plus the argument, or rotate
 * this object. "finish" hides every child and reveals FinishGameobject. The run ends at the first
 * null frame, which also covers a line the reader could not parse.
 */
using System.Collections;
using System.Collections.Generic;


#region VelnefenMoveReader
public class VelnefenMoveReader : UnityEngine.MonoBehaviour {
	public float DeletedelayTime = 0.03f;
	public float delaytime = 0.25f;
	public UnityEngine.AnimationClip Knock;
	public UnityEngine.AnimationClip Mark;
	public UnityEngine.ParticleEmitter m_Particle;
	public UnityEngine.GameObject FinishGameobject;

	private int index;
	private VelnefenTextReader ATR;
	private bool isrun = true;
	// Use this for initialization
	void Start () {
		// FinishGameobject starts hidden, so only the "finish" command shows it.
		FinishGameobject.SetActiveRecursively(false);
		ATR = new VelnefenTextReader("Movie");
		StartCoroutine("UpdateMovie");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDestroy()
	{
		StopCoroutine("UpdateMovie");
	}

	IEnumerator UpdateMovie()
	{
		while(isrun)
		{
			yield return new UnityEngine.WaitForSeconds(delaytime);
			MovieFrame _Frame = ATR.GetMovieFrame(index);
			if(_Frame == null)
			{
				isrun = false;
			}
			else
			{
				// ComParser runs as its own coroutine. A "delete" that waits for its Knock
				// animation therefore does not hold back the next frame.
				StartCoroutine(ComParser(_Frame.Com,_Frame.ObjectName));
				index++;
			}

			yield return null;
		}
	}

	IEnumerator ComParser(string iCom,string iArg)
	{
		UnityEngine.Transform _root= this.gameObject.transform;
		UnityEngine.Quaternion Qua = UnityEngine.Quaternion.identity;
		
		UnityEngine.Debug.Log("iCom:" + iCom + "iArg:" + iArg);
		switch(iCom)
		{
		case "delete":
			// An argument of "3" targets the child "Cube_3". The cube's ParticleEvent_CubeDemo
			// receives m_Particle before Knock plays, and the cube is hidden after Knock.length
			// plus DeletedelayTime seconds.
			UnityEngine.GameObject _Gameobject = this.gameObject.transform.FindChild("Cube_"+iArg).gameObject;
			ParticleEvent_CubeDemo _CD = _Gameobject.GetComponent<ParticleEvent_CubeDemo>();

			_CD.ParticleEmit = m_Particle;

			_Gameobject.animation.AddClip(Knock,Knock.name);
			_Gameobject.animation.Play(Knock.name);
			yield return new UnityEngine.WaitForSeconds(Knock.length+DeletedelayTime);
			_Gameobject.SetActiveRecursively(false);
			break;
		case "mark":
			UnityEngine.GameObject _markGameobject = this.gameObject.transform.FindChild("Cube_"+iArg).gameObject;
			_markGameobject.animation.AddClip(Mark,Mark.name);
			_markGameobject.animation.Play(Mark.name);
			break;
		case "rotateY":
			// The argument is an angle in degrees. Multiplying it on the left of the current
			// rotation turns the object about the world Y axis. With the default delaytime of
			// 0.25, the turn takes 0.2 s and so ends before the next frame starts.
			Qua = UnityEngine.Quaternion.AngleAxis(float.Parse(iArg),new UnityEngine.Vector3(0,1,0)) *  this.gameObject.transform.rotation;
			StartCoroutine(Rotate(this.gameObject.transform.rotation,Qua,delaytime-0.05f));
			break;

		case "rotateX":
			Qua = UnityEngine.Quaternion.AngleAxis(float.Parse(iArg),new UnityEngine.Vector3(1,0,0)) *  this.gameObject.transform.rotation;
			StartCoroutine(Rotate(this.gameObject.transform.rotation,Qua,delaytime-0.05f));
			break;

		case "rotateZ":
			Qua = UnityEngine.Quaternion.AngleAxis(float.Parse(iArg),new UnityEngine.Vector3(0,0,1)) *  this.gameObject.transform.rotation;
			StartCoroutine(Rotate(this.gameObject.transform.rotation,Qua,delaytime-0.05f));
			break;
		case "finish":
			foreach(UnityEngine.Transform _temp in _root.gameObject.GetComponentsInChildren<UnityEngine.Transform>())
			{
				// GetComponentsInChildren also returns this object's own transform. It is skipped
				// so the root stays active.
				if(_temp != this.transform)
					_temp.gameObject.SetActiveRecursively(false);
			}
			FinishGameobject.SetActiveRecursively(true);

			break;
		}
		
		yield return null;
	}

	IEnumerator Rotate(UnityEngine.Quaternion form,UnityEngine.Quaternion to,float time)
	{
		// i advances by deltaTime divided by time. At 60 fps with a time of 0.2 s, that is about
		// 0.083 per frame, so the turn takes roughly 12 frames. The loop stops just short of 1,
		// which is why the exact target is assigned afterwards.
		for(float i=0;i<1;)
		{
			this.gameObject.transform.rotation = UnityEngine.Quaternion.Lerp(form,to,i);
			yield return null;
			i+= UnityEngine.Time.deltaTime / time;
		}
		this.gameObject.transform.rotation = to;

	}
}
#endregion
