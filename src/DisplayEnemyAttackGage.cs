/*
 * Draws an enemy's attack countdown as a clipped gauge with a backing sprite and an icon. They
 * fade in as the count fills and turn dark and faint while the enemy is stunned.
 */
using UnityEngine;
/// <summary>
/// 敵攻撃のゲージを表示する
/// </summary>
public class DisplayEnemyAttackGage : MonoBehaviour {
    [SerializeField]
    tk2dClippedSprite attackGage = null;
	[SerializeField]
	tk2dSprite attackGageBack = null;
    [SerializeField]
    SpriteRenderer attackIcon = null;
    public void SettingAttackCountDown(float maxCount, float count, bool isStan)
    {
        // The fraction of the countdown that has passed. Negative values are clamped to 0, but
        // values above 1 are not clamped.
        float value = count / maxCount;
        if (value <= 0)
        {
            value = 0;
        }
        // The visible band slides up with the value. At 0 the rect spans y -1 to 0, and at 1 it
        // spans the whole sprite.
        attackGage.ClipRect = new Rect(0, -1+value, 1, 1);
        if (isStan == true)
        {
			//スタンされた場合は暗く表示
			float darkCol = 0.4f;
			attackGage.color = new Color (darkCol, darkCol,darkCol, 0.3f);
			attackGageBack.color = new Color (darkCol, darkCol,darkCol, 0.3f);
            attackIcon.color = new Color(darkCol, darkCol, darkCol, 0.3f);
		} else {
			//ゲージに応じてアルファ値を変える
			float alpha = 0.2f + value;
			if (alpha >= 0.8f) {
				alpha = 0.8f;
			}
			attackGage.color = new Color (1, 1, 1, alpha);
			attackGageBack.color = new Color (1, 1, 1, alpha);
            attackIcon.color = new Color(1, 1, 1, alpha);
        }
    }
}
