/*
 * Bit-flag helpers on ints, used for example on CUBE_STATE values. setFlag applies On as OR, Off
 * as AND NOT and Reversion as XOR. isFlagsOn is true only when every bit in flags is set.
 */
using System;
using UnityEngine;

public static class Flag
{
	public enum To : byte	{ On , Off , Reversion };
	public const int MAX_INT32 = 2147483647;
	
	
	public static bool isFlagsOn( int state , int flags ) {
		state				&= flags;
		
		// For example, state 0110 with flags 0010 gives true and with flags 1010 gives false;
		// flags 0 always gives true.
		if ( state == flags ) {
			return true;
		}
		
		return false;
	}
	
	public static Int32 setFlag( Int32 state , Int32 flags , Flag.To operation ) {
		// A To value outside the three cases returns state unchanged.
		switch( operation ) {
		case To.On:
			state			= trunOnFlag( state , flags );
			break;
			
		case To.Off:
			state			= turnOffFlag( state , flags );
			break;
			
		case To.Reversion:
			state			= reverseFlag( state , flags );
			break;
		}
		
		return state;
	}
	
	private static Int32 trunOnFlag( Int32 state , Int32 flags ) {
		// state is a value parameter, so only the returned result carries the change.
		return state |= flags;
	}
	
	private static Int32 turnOffFlag( Int32 state , Int32 flags ) {
		return state &= ~flags;
	}
	
	private static Int32 reverseFlag( Int32 state , Int32 flags ) {
		return state ^= flags;
	}
}
