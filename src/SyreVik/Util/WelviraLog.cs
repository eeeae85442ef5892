/*
 * Passes an error message on to Unity's Debug.LogError.
 */
using UnityEngine;

namespace SyreVik.Util
{
	public static class WelviraLog
	{
		public static void LogError(string message)
		{
			Debug.LogError(message);
		}
	}
}
