/*
 * Tints a bone-animated boss. A hit turns the listed bones red, and Move fades them back to white
 * over a quarter second. Defeat sets them grey. SetAnimation must be called first, because every
 * tint goes through the stored animation.
 */
using UnityEngine;
using SmoothMoves;
public class BossAnimationObj : EnemyMove {
	BoneAnimation bossAnimation;
	[SerializeField]
	string[] animeName = null;

	//ダメージ色の残り時間
	float redColor = 0.0f;

	// ダメージを受けた時
	public override void damageHit()
	{
		base.damageHit ();
		// A quarter second of tint. Move multiplies what is left by 4, so green and blue start at
		// 0 (pure red) and climb back to 1.
		redColor = 0.25f;
	}

	// 撃破された
	public override void DeadHit()
	{
		redColor = 0;
		SetColor (new Color (0.3f, 0.3f, 0.3f));
		bossAnimation.updateColors = true;
		base.DeadHit ();
	}

	public override void Move(){
		base.Move();
		// ダメージ色の減算
		if (redColor > 0) {
			redColor -= Time.deltaTime;
			if (redColor <= 0) {
				redColor = 0;
			}
			// Example: with 0.1 s left, green and blue are 1 - 0.4 = 0.6.
			SetColor (new Color (1, 1 - redColor * 4, 1 - redColor * 4));
		}

	}
	public void SetAnimation(BoneAnimation anime){
		bossAnimation = anime;
	}

	void SetColor(Color col){
		for (int i = 0; i < animeName.Length; ++i) {
			bossAnimation.SetBoneColor (animeName[i], col, 1f);
		}

	}
	/// <summary>
	/// ボスは動かないので動作止める
	/// </summary>
	protected override void normalMove(){
	}

}
