// Stand-in for UnityEngine's Camera, ParticleSystem, SpriteRenderer, Sprite and 2D colliders (nothing is drawn).
namespace UnityEngine {
	// An orthographic camera: the screen's centre is the camera's position, its height 2 * orthographicSize world units.
	public class Camera : Behaviour {
		public float orthographicSize = Screen.height / 2f;

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float unit = orthographicSize * 2 / Screen.height;
			return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 d = position - transform.position;
			return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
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
		public Vector2 offset;

		// The box in world space (position, scale, size, offset), as min and max corners.
		internal void Box(out Vector2 min, out Vector2 max) {
			Vector3 scale = transform.LossyScale;
			Vector3 centre = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y, 0);
			float halfX = System.Math.Abs(size.x * scale.x) / 2, halfY = System.Math.Abs(size.y * scale.y) / 2;
			min = new Vector2(centre.x - halfX, centre.y - halfY);
			max = new Vector2(centre.x + halfX, centre.y + halfY);
		}
	}
}
