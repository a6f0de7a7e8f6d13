// Stand-in for iTween's iTweenPath: a named list of nodes, found by name.
using System.Collections.Generic;
using UnityEngine;

public class iTweenPath : MonoBehaviour {
	static readonly List<iTweenPath> created = new List<iTweenPath>();

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public iTweenPath() {
		created.Add(this);
	}

	// The nodes of a live path of that name (one in the scene first); null if there is none.
	public static Vector3[] GetPath(string requestedName) {
		created.RemoveAll(p => p == null);
		iTweenPath found = null;
		foreach (iTweenPath p in created) {
			if (p.pathName == requestedName && (found == null || (found.gameObject.isAsset && !p.gameObject.isAsset))) {
				found = p;
			}
		}
		if (found == null) {
			Debug.LogError("iTweenPath: no path named " + requestedName);
			return null;
		}
		return found.nodes.ToArray();
	}
}
