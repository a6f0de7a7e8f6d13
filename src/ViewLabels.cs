/*
 * Arrays set in the inspector; callers read entries by index, such as labels[0].
 */
using UnityEngine;

/// <summary>
/// 複製して使う表示部品: ラベル、スプライト、ボタン、オブジェクトの入れ物
/// </summary>
public class ViewLabels : MonoBehaviour {
	public UILabel[] labels;
	public UISprite[] sprites;
	public UIButton[] buttons;
	public GameObject[] objs;
}
