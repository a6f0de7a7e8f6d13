// Stand-in for UnityEngine's MonoBehaviour: coroutines and Invoke (engine not available here).
using System.Collections;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) {
				Debug.LogError("StartCoroutine: the routine is null");
				return null;
			}
			if (destroyed || owner == null || !owner.activeInHierarchy) {
				// Unity reports this as an error; here it is a plain log.
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine) {
			if (routine != null && routine.owner == this) {
				routine.done = true;
			}
		}

		// Stops the running coroutine driving this very iterator; a fresh iterator matches nothing.
		public void StopCoroutine(IEnumerator routine) {
			foreach (Coroutine c in Engine.coroutines) {
				if (c.owner == this && c.routine == routine) {
					c.done = true;
				}
			}
		}

		public void StopAllCoroutines() {
			foreach (Coroutine c in Engine.coroutines) {
				if (c.owner == this) {
					c.done = true;
				}
			}
		}

		public void Invoke(string methodName, float time) {
			Engine.Invoke(this, methodName, time);
		}

		public void CancelInvoke(string methodName) {
			Engine.CancelInvoke(this, methodName);
		}
	}
}
