// Stand-in for the maker's shared library (com.norriria.gameworks) as far as src uses it: SingletonMono<T>.
using UnityEngine;

namespace com.norriria.gameworks {
	public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour {
		static T instance;

		// The first live T in the scene; a new object named after T is made if there is none.
		public static T Instance {
			get {
				if (instance == null) {
					instance = Engine.FindFirst<T>();
				}
				if (instance == null) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}
	}
}
