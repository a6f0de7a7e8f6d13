/*
 * Moves its object in a repeating four-phase zigzag. FirstSetting stops any earlier run, resets
 * the position to (0, 50, 0) and restarts the loop. The loop moves diagonally in one of four
 * directions each frame and switches direction every 0.1 seconds.
 */
using System.Collections;
using UnityEngine;

public class StanStartAnime : MonoBehaviour
{
	/// <summary>
	/// どっち向きに進むか
	/// 0が右上、１が左上、２が左下、３が右下
	/// </summary>
	private int moveScene;

	/// <summary>
	/// 移動タイマー
	/// スピード調整
	/// </summary>
	private float timer;

	/// <summary>
	/// 初期設定
	/// </summary>
	public void FirstSetting()
	{
		moveScene = 0;
		timer = 0;
		transform.localPosition = new Vector3(0, 50, 0);
		StopAllCoroutines();
		StartCoroutine(StanStarMove());
	}

	private IEnumerator StanStarMove()
	{
		while (true)
		{
			yield return null;
			//0右上　1左上　2左下　3右下
			Vector3 point = transform.localPosition;
			switch (moveScene)
			{
				// The speed is 260 units per second on x and 65 on y. Over one 0.1 s phase that is
				// about 26 by 6.5, and the four phases roughly cancel out.
				case 0: point.x += (Time.deltaTime * 65) * 4; point.y += (Time.deltaTime * 65); break;
				case 1: point.x -= (Time.deltaTime * 65) * 4; point.y += (Time.deltaTime * 65); break;
				case 2: point.x -= (Time.deltaTime * 65) * 4; point.y -= (Time.deltaTime * 65); break;
				case 3: point.x += (Time.deltaTime * 65) * 4; point.y -= (Time.deltaTime * 65); break;
			}
			transform.localPosition = point;

			timer += Time.deltaTime;
			if (timer >= 0.1f)
			{
				// Resetting to zero drops any overshoot, so a phase lasts until the first frame at
				// or past 0.1 s. Each phase can therefore run slightly long, and the path drifts a
				// little.
				timer = 0;
				++moveScene;
				if (moveScene >= 4)
				{
					moveScene = 0;
				}
			}
		}
	}
}
