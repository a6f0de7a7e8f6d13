/*
 * Floating text effect: SettingSerihu sets the label text and colour, OnMove raises the label
 * every frame, and InitEffect is called once the countdown reaches zero.
 */
using UnityEngine;

/// <summary>
/// 文字を出す演出。上に流れ、表示時間(+一文字ごとの時間)で消える
/// </summary>
public class SkillSerihu : EffectMain
{
	[SerializeField]
	UILabel serihuLabel;
	[SerializeField]
	float displayTime = 1.0f;
	[SerializeField]
	float charTime = 0f;
	[SerializeField]
	float moveSpeed = 40f;

	float _timer;

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		_timer = displayTime;
	}

	/// <summary>
	/// redは赤字(無効など)
	/// </summary>
	public void SettingSerihu(string text, bool red = false)
	{
		serihuLabel.text = text;
		serihuLabel.color = red ? new Color(1, 0, 0) : new Color(1, 1, 1);
		// For example, displayTime 1 and charTime 0.1 with a 5-character text give 1.5 seconds,
		// and this replaces the value OnStart set.
		_timer = displayTime + text.Length * charTime;
	}

	public override void OnMove()
	{
		base.OnMove();
		Vector3 pos = transform.localPosition;
		pos.y += moveSpeed * Time.deltaTime;
		transform.localPosition = pos;
		_timer -= Time.deltaTime;
		if (_timer <= 0)
		{
			InitEffect();
		}
	}
}
