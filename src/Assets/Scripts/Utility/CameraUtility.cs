/*
 * Computes camera framing from integer min/max bounds given as three-element XYZ arrays. The
 * target is the center of the box. The camera sits on the (1,1,1) diagonal from that center, at an
 * offset scaled by the center-to-min-corner distance plus a fixed 2.5. setupCamera applies both
 * values to a given camera.
 */
using UnityEngine;

public static class CameraUtility
{
	// Camera
	// ========================================
	public static void setupCamera( int[] minXYZ , int[] maxXYZ , Camera camera ) {
		Vector3 point6		= new Vector3( (float)minXYZ[ 0 ] , (float)minXYZ[ 1 ] , (float)minXYZ[ 2 ] );
		
		Vector3 dir			= getCameraTargetPosition( minXYZ , maxXYZ );
		
		camera.transform.position	= getCameraObjectPosition( minXYZ , maxXYZ );
		camera.transform.LookAt( dir );
	}
	
	public static Vector3 getCameraTargetPosition( int[] minXYZ , int[] maxXYZ ) {
		// 着目点に原点を合わせるための位置ベクトル
		Vector3 point6		= new Vector3( (float)minXYZ[ 0 ] , (float)minXYZ[ 1 ] , (float)minXYZ[ 2 ] );
		
		// カメラの視線方向のベクトル
		Vector3 dir			= new Vector3() {
			x				= ( maxXYZ[ 0 ] + minXYZ[ 0 ] ) * 0.5F ,
			y				= ( maxXYZ[ 1 ] + minXYZ[ 1 ] ) * 0.5F ,
			z				= ( maxXYZ[ 2 ] + minXYZ[ 2 ] ) * 0.5F
		};
		// For example, min (0,0,0) and max (4,2,4) give a center of (2,1,2).
		return dir;
	}
	
	public static Vector3 getCameraObjectPosition( int[] minXYZ , int[] maxXYZ ) {
		// 着目点に原点を合わせるための位置ベクトル
		Vector3 point6		= new Vector3( (float)minXYZ[ 0 ] , (float)minXYZ[ 1 ] , (float)minXYZ[ 2 ] );
		
		// カメラの視線方向のベクトル
		Vector3 dir			= getCameraTargetPosition( minXYZ , maxXYZ );
		
		// 着目点からカメラまでの距離
		float distance		= Vector3.Distance( dir , point6 );
		// The distance is zero when min equals max, and it then falls back to about 0.866, half
		// the diagonal of a unit cube.
		distance			= ( distance > 0 ) ? distance : Mathf.Sqrt( 3.0f ) * 0.5f;
		
		// カメラの位置
		// 着目位置からの距離
		float magnificationY= 1.8f;
		// On the three iPad resolutions the factor 3.0 replaces 1.8, which puts the camera farther
		// out.
		if ( ResolutionUtility.isTheSameWithIpad() || ResolutionUtility.isTheSameWithIpad2() || ResolutionUtility.isTheSameWithNewIpad() ) {
			magnificationY	= 3.0f;
		}
		
		
		// Each axis is the center plus factor*distance+2.5; with center (2,1,2), min (0,0,0) and
		// distance 3, the offset is 1.8*3+2.5 = 7.9, giving (9.9, 8.9, 9.9).
		Vector3 position	= new Vector3() {
			x				= dir.x + ( magnificationY ) * distance + 2.5f ,
			y				= dir.y + ( magnificationY ) * distance + 2.5f ,
			z				= dir.z + ( magnificationY ) * distance + 2.5f
		};
		return position;
	}
}
