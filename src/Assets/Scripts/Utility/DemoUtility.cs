/*
 * Makes a model spin around its Y axis for display by reusing or adding a SelfRotation. A model
 * with an Animation spins more slowly and plays its animation. The delayed overload stops that
 * animation and attaches a TimeToDoSomething whose action plays it again.
 */
using System;
using UnityEngine;

public static class DemoUtility
{
	public static void autoDemo( GameObject demo ) {
		if ( demo.animation != null ) {
			SelfRotation sr	= demo.GetComponent<SelfRotation>();
			sr				= ( null != sr ) ? sr : demo.AddComponent<SelfRotation>();
			sr.XPaused		= true;
			// The int overload of Random.Range excludes its maximum, so this gives 10 to 19.
			sr.YAngle		= UnityEngine.Random.Range( 10 , 20 );
			sr.ZPaused		= true;
			
			demo.animation.Play();
		}
		else{
			SelfRotation sr	= demo.GetComponent<SelfRotation>();
			sr				= ( null != sr ) ? sr : demo.AddComponent<SelfRotation>();
			sr.XPaused		= true;
			sr.YAngle		= UnityEngine.Random.Range( 30 , 60 );
			sr.ZPaused		= true;
		}
	}
	
	
	public static void autoDemo( GameObject demo , float delayTime ) {
		autoDemo( demo );
		if ( demo.animation != null ) {
			// The animation is stopped right after autoDemo starts it, so only the delayed action
			// starts it.
			demo.animation.Stop();
		}
		
		TimeToDoSomething tds	= demo.AddComponent<TimeToDoSomething>();
		tds.time				= delayTime;
		// The field holds the interface type, which is why the cast is needed to set demo.
		tds.action				= new action();
		( tds.action as action ).demo	= demo;
	}
	
	
	
	
	
	
	
	private class action : IAct
	{
		public GameObject demo;
		
		public void act() {
			if ( demo.animation != null ) {
				demo.animation.Play();
			}
		}
	}
}
