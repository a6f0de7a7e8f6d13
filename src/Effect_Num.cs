/*
 * Floating damage number. setNum sets the digits, scale, tint and rise speed, then OnMove raises
 * the number each frame until DISPLAY_TIME passes and InitEffect ends it.
 */
using UnityEngine;

/// <summary>
/// ダメージの数字。倍率の大きさで出て、上に浮いて消える。クリティカルは速く浮く
/// </summary>
public class Effect_Num : EffectMain
{
	const float DISPLAY_TIME = 0.8f;

	[SerializeField]
	number num;

	float _timer;
	float _speed;

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		// Resetting the timer here gives every start the full 0.8 s.
		_timer = 0;
	}

	public void setNum(long damage, float scale, Color col, bool critical)
	{
		num.setNumber(damage);
		transform.localScale = new Vector3(scale, scale, 1);
		foreach (UISprite sprite in num.GetComponentsInChildren<UISprite>())
		{
			sprite.color = col;
		}
		// Over 0.8 s a critical rises 96 units and a normal hit 48.
		_speed = critical ? 120f : 60f;
	}

	public override void OnMove()
	{
		base.OnMove();
		Vector3 pos = transform.localPosition;
		pos.y += _speed * Time.deltaTime;
		transform.localPosition = pos;
		_timer += Time.deltaTime;
		if (_timer >= DISPLAY_TIME)
		{
			InitEffect();
		}
	}
}
