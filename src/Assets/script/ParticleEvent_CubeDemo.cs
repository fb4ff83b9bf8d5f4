/*
 * Lets an object drive a shared ParticleEmitter, either as a one-shot Emit or by switching
 * continuous emission on or off. With follow at 0, the default, the emitter is first moved to this
 * object's position; any other value leaves it in place. Nothing happens while no emitter is
 * assigned.
 */
using UnityEngine;

public class ParticleEvent_CubeDemo : MonoBehaviour {

	public ParticleEmitter ParticleEmit;
	public ParticleEvent_CubeDemo()
	{
	}

	public void PlayParticl(int follow = 0)
	{
		if(ParticleEmit == null)
			return;

		if(follow == 0)
			ParticleEmit.transform.position = this.transform.position;

		ParticleEmit.Emit();
	}
	public void StartParticl(int follow = 0)
	{
		if(ParticleEmit == null)
			return;
		
		if(follow == 0)
			ParticleEmit.transform.position = this.transform.position;

		ParticleEmit.emit = true;
	}
	public void StopParticl(int follow = 0)
	{
		if(ParticleEmit == null)
			return;
		
		if(follow == 0)
			ParticleEmit.transform.position = this.transform.position;

		ParticleEmit.emit = false;
	}
}
