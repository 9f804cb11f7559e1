using UnityEngine;

namespace DevelopeCommon
{
	public class DevDebug
	{
		public static void Assert(bool condition, string format, params object[] args)
		{
			if (!condition)
				Debug.LogError(string.Format(format, args));
		}

		public static void LogDevice(string format, params object[] args)
		{
			Debug.Log(string.Format(format, args));
		}
	}
}
