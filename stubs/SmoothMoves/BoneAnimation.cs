// Stand-in for SmoothMoves' BoneAnimation: Play keeps the clip name, bone colours are kept; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves {
	public class BoneAnimation : MonoBehaviour {
		public bool updateColors;
		public readonly Dictionary<string, Color> boneColors = new Dictionary<string, Color>();

		public string CurrentClipName { get; private set; }

		public void Play(string clipName) {
			CurrentClipName = clipName;
		}

		public void SetBoneColor(string boneName, Color color, float blendingWeight) {
			boneColors[boneName] = color;
		}
	}
}
