/*
 * A global switch that any code can read or set, off by default.
 */
using UnityEngine;

public static class DebugUtility
{
	public static bool	isDebugHelper				= false;
}
