/*
 * Variant renderer that uses a plain public sprite instead of the animator. It overrides every
 * base member to act on that sprite, and each frame it pulses its own y scale between about 1.45
 * and 1.55.
 */
using UnityEngine;

//enemyのアニメーションを管理
public class EnemyLeaderAnimeBase : EnemyAnimeBase
{

	public tk2dSprite sprite;

	bool scaleUp;

	//縦方向に伸び縮みさせる
	public override void UpdateMove()
	{
		base.UpdateMove();
		Vector3 tmpScale = transform.localScale;
		if (scaleUp)
		{

			// The scale changes by 0.1 per second, so each sweep between the bounds takes about
			// one second. scaleUp starts false, so the first sweep shrinks.
			tmpScale.y += Time.deltaTime / 10;

			if (tmpScale.y >= 1.55f)
			{
				scaleUp = false;
			}
		}
		else
		{
			tmpScale.y -= Time.deltaTime / 10;

			if (tmpScale.y <= 1.45f)
			{
				scaleUp = true;
			}
		}
		transform.localScale = tmpScale;

	}



	//アニメのオブジェクトを返す
	public override GameObject GetAnimeObject()
	{
		return sprite.gameObject;
	}


	//スプライトのカラー変更
	public override Color getColor()
	{
		return sprite.color;
	}

	public override void setColor(Color col)
	{
		sprite.color = col;
	}



	/// <summary>
	/// Picks the sprite whose name equals the enum member name. Unlike the base class, it does no
	/// null check.
	/// </summary>
	public override void setNowAnime(EnemyStatus.ENEMY_TYPE kind)
	{
		//タイプごとに使うスプライトを切り替える
		sprite.SetSprite(kind.ToString());
	}


}
