// Stand-in for UnityEngine's Time and Random (engine not available here).
namespace UnityEngine {
	public static class Time {
		static float scale = 1f;

		// One fixed engine step a frame, scaled.
		public static float deltaTime {
			get { return Engine.Step * scale; }
		}

		public static float timeScale {
			get { return scale; }
			set { scale = value; }
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static void InitState(int seed) {
			random = new System.Random(seed);
		}

		// max is excluded (unless min == max).
		public static int Range(int min, int max) {
			if (min == max) {
				return min;
			}
			return min < max ? random.Next(min, max) : random.Next(max + 1, min + 1);
		}

		// Either bound may be the larger.
		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}
}
