/*
 * Holds one shared color: the brownish tint for earth damage.
 */
using UnityEngine;

/// <summary>
/// ゲーム全体で使う定数
/// </summary>
public static class GameConst {
	public static readonly Color EARTH_DAMAGE_COLOR = new Color(0.6f, 0.4f, 0.1f);
}
