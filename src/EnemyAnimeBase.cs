/*
 * Wraps an optional serialized sprite animator for one enemy. Every virtual member checks the
 * animator first and does nothing, returns null, or returns opaque white when it is unset, so
 * subclasses can swap in another renderer.
 */
using UnityEngine;

//enemyのアニメーションを管理
public class EnemyAnimeBase : MonoBehaviour
{
	//使用するアニメーション
	[SerializeField]
	private tk2dSpriteAnimator charaAnime;


	//毎フレームの動き
	public virtual void UpdateMove()
	{


	}



	//アニメのオブジェクトを返す
	//なければnullに
	public virtual GameObject GetAnimeObject()
	{
		if (charaAnime != null)
		{
			return charaAnime.gameObject;
		}
		else
		{
			return null;
		}
	}

	//初期位置はzero
	public virtual void InitPosition()
	{
		if (charaAnime != null)
		{
			charaAnime.transform.localPosition = Vector3.zero;
		}
	}



	//アニメのカラー変更

	public virtual void setColor(Color col)
	{
		if (charaAnime != null)
		{
			charaAnime.Sprite.color = col;
		}
	}


	public virtual Color getColor()
	{
		if (charaAnime != null)
		{
			return charaAnime.Sprite.color;
		}

		// Fallback when no animator is set. The three-argument Color constructor sets alpha to 1.
		return new Color(1, 1, 1);
	}


	public virtual void setNowAnime(EnemyStatus.ENEMY_TYPE kind)
	{
		//タイプごとに使うアニメを切り替える
		if (charaAnime != null)
		{

			// Plays the clip whose name matches the enum member name, so Slime1 plays a clip named
			// "Slime1".
			charaAnime.Play(kind.ToString());
		}
	}


}
