// Stand-in for UnityEngine's Debug: logs go to standard error (engine not available here).
using System;

namespace UnityEngine {
	public static class Debug {
		public static bool isDebugBuild { get; set; }

		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine("Error: " + message);
		}
	}
}
