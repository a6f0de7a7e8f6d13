// Stand-in for UnityEngine's Object (engine not available here).
using System;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		internal string objectName;
		// Set at the end of the frame in which Destroy was called; from then on the object is "null".
		internal bool destroyed;

		public string name {
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName() {
			return objectName;
		}

		internal virtual void SetName(string value) {
			objectName = value;
		}

		internal Object ShallowCopy() {
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original) {
			if (original == null) {
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return Cloner.Clone(original);
		}

		public static void Destroy(Object obj) {
			if ((object)obj != null) {
				Engine.QueueDestroy(obj);
			}
		}

		static bool IsNull(Object o) {
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b) {
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool(Object o) {
			return !IsNull(o);
		}

		// Identity for live objects; a destroyed object also equals null.
		public override bool Equals(object other) {
			if (other == null) {
				return destroyed;
			}
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode() {
			return RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString() {
			return name + " (" + GetType().Name + ")";
		}
	}
}
