// Stand-in for UnityEngine's Camera, ParticleSystem, SpriteRenderer, Sprite and 2D colliders (nothing is drawn).
namespace UnityEngine {
	public class Camera : Behaviour {
		// Screen and world coordinates are the same here.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return position;
		}
	}

	public class ParticleSystem : Component {
		public Color startColor = new Color(1, 1, 1, 1);

		public bool isPlaying { get; private set; }

		public void Play() {
			Play(true);
		}

		public void Play(bool withChildren) {
			foreach (ParticleSystem p in Targets(withChildren)) {
				p.isPlaying = true;
			}
		}

		public void Stop() {
			foreach (ParticleSystem p in Targets(true)) {
				p.isPlaying = false;
			}
		}

		// No particles exist to remove.
		public void Clear() {
		}

		ParticleSystem[] Targets(bool withChildren) {
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Sprite : Object {
	}

	public class Collider2D : Behaviour {
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}
}
