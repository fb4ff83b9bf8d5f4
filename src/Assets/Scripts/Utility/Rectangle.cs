using UnityEngine;

public static class Rectangle
{
	/// <summary>
	/// The screen size is read once, at static initialization, so a later resolution change does
	/// not update this rect.
	/// </summary>
	public static readonly Rect FULL_SCREEN			= new Rect( 0.0f , 0.0f , (float)Screen.width , (float)Screen.height );
}
