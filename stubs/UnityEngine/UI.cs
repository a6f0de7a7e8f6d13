// Stand-in for the UnityEngine.UI namespace, which the scripts import but do not use.
namespace UnityEngine.UI {
	internal static class Unused {
	}
}
