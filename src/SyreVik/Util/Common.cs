using UnityEngine;

namespace SyreVik.Util
{
	public static class Common
	{
		/// <summary>
		/// A 3:4 screen, as 768 x 1024.
		/// </summary>
		public static bool IsIPad()
		{
			return Screen.width * 4 == Screen.height * 3;
		}

		/// <summary>
		/// A 2:3 screen, as 640 x 960.
		/// </summary>
		public static bool IsIPhone4()
		{
			return Screen.width * 3 == Screen.height * 2;
		}
	}
}
