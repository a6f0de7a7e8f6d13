// Stand-in for UnityEngine's Application, Screen, SleepTimeout and Handheld (engine not available here).
namespace UnityEngine {
	public static class Application {
		public static void Quit() {
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL: " + url);
		}
	}

	public static class Screen {
		public static int width {
			get { return 640; }
		}

		public static int height {
			get { return 1136; }
		}

		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Handheld {
		// No device to vibrate.
		public static void Vibrate() {
		}
	}
}
