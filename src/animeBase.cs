/*
 * Plays clips on the BoneAnimation by name. ChangeAnimation uses the AnimeType name as the clip
 * name, and a name equal to the last one played is skipped unless restart is set.
 */
using UnityEngine;
using SmoothMoves;

/// <summary>
/// キャラクターのアニメーション。子の"Bone Animation"を再生する
/// </summary>
public class animeBase : MonoBehaviour
{
	public enum AnimeType
	{
		wait,
		walk,
		dash,
		victory,
		victory_loop,
		dead,
	}

	[SerializeField]
	BoneAnimation boneAnimation;

	string nowAnime;

	/// <summary>
	/// turn 後ろを向く、restart 同じアニメでも最初から、hide 表示しない
	/// </summary>
	public void ChangeAnimation(AnimeType type, bool turn = false, bool restart = false, bool hide = false)
	{
		Vector3 scale = boneAnimation.transform.localScale;
		// Abs keeps the flip from stacking, so repeated turn calls keep x negative instead of
		// toggling it.
		scale.x = System.Math.Abs(scale.x) * (turn ? -1 : 1);
		boneAnimation.transform.localScale = scale;
		boneAnimation.gameObject.SetActive(!hide);
		PlayAnime(type.ToString(), restart);
	}

	/// <summary>
	/// 名前でアニメを再生(スキルのアニメなど)
	/// </summary>
	public void PlayAnime(string anime, bool restart = false)
	{
		if (!restart && anime == nowAnime)
		{
			return;
		}
		nowAnime = anime;
		boneAnimation.Play(anime);
	}
}
