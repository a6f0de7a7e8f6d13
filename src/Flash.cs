/*
 * Full-screen colored overlay. Flash fades from opaque to clear over 0.3 s and then ends itself.
 * Fade raises alpha to 0.7 over 1 s and stays until something else ends it. OnStart resets it to
 * Flash.
 */
using UnityEngine;

/// <summary>
/// 画面全体の光。Flashは一瞬光って消え、Fadeは暗くなったまま残る。
/// 色はパターンで決まる(1 被弾の赤、4 ゲームオーバーの黒、他は白)
/// </summary>
public class Flash : EffectMain
{
	public enum FLASH_TYPE
	{
		Flash,
		Fade,
	}

	const float FLASH_TIME = 0.3f;
	const float FADE_TIME = 1.0f;
	const float FADE_ALPHA = 0.7f;

	[SerializeField]
	SpriteRenderer flashSprite;

	FLASH_TYPE _type;
	float _timer;

	public override void OnStart(EffectMain main)
	{
		base.OnStart(main);
		// 画面の真ん中、一番手前
		transform.localPosition = new Vector3(0, 0, -300);
		FlashSetting(FLASH_TYPE.Flash);
	}

	public void FlashSetting(FLASH_TYPE type)
	{
		_type = type;
		_timer = 0;
	}

	public override void OnMove()
	{
		base.OnMove();
		_timer += Time.deltaTime;
		Color col = new Color(1, 1, 1);
		// The pattern is read every frame, so the color follows any change to it.
		if (GetEffectPattern() == 1)
		{
			col = new Color(1, 0, 0);
		}
		else if (GetEffectPattern() == 4)
		{
			col = new Color(0, 0, 0);
		}

		if (_type == FLASH_TYPE.Fade)
		{
			// At 0.5 s alpha is 0.7 * 0.5 = 0.35; after 1 s it is held at 0.7.
			col.a = FADE_ALPHA * System.Math.Min(1f, _timer / FADE_TIME);
		}
		else
		{
			if (_timer >= FLASH_TIME)
			{
				InitEffect();
				return;
			}
			// At 0.15 s alpha is 0.5.
			col.a = 1 - _timer / FLASH_TIME;
		}
		flashSprite.color = col;
	}
}
