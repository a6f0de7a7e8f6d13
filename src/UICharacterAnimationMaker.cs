/*
 * Loads the seven character prefabs from Resources and parents them under this object. Each one's
 * bone animation child is scaled fivefold and put on layer 11, and its CharaBase logic is
 * disabled, so only the visuals remain. The result is exposed as CharaAnimeList. With onlyKind
 * set, only that character is loaded, so the list holds one entry whose index no longer equals its
 * kind.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICharacterAnimationMaker : MonoBehaviour {
	
	public List<animeBase> CharaAnimeList{ get; private set; }

	//----------------------------------
	public void MakeCharacterData(SkillStatusFixingManager.CHARA_KIND onlyKind = SkillStatusFixingManager.CHARA_KIND.NONE ){

		// Each call replaces the list, but instances made by earlier calls stay in the scene as
		// children.
		CharaAnimeList = new List<animeBase>();

		string[] charaNames = new string[]{
			"CHARA_BRAVER",
			"CHARA_MAHOU",
			"CHARA_SENSHI",
			"CHARA_BUDOUKA",
			"CHARA_SAMURAI",
			"CHARA_HIME",
			"CHARA_PICHAN"
		};

		for(int i = 0; i < 7; i++){

			// The name table order must match the CHARA_KIND values for this filter to pick the
			// right prefab.
			if( onlyKind != SkillStatusFixingManager.CHARA_KIND.NONE && i != (int)onlyKind ){ continue; }

			var obj = Resources.Load("Character/" + charaNames[i] );

			GameObject character = Instantiate(obj) as GameObject;
			var chara = character.GetComponent<animeBase>();

			//ナイズと親子関係を逆に
			chara.transform.parent = this.transform;
			chara.transform.localScale = new Vector3(1, 1, 1);

			var boneAnime = chara.transform.Find("Bone Animation");

			boneAnime.gameObject.transform.localScale = new Vector3(5f, 5f, 5f);
			boneAnime.gameObject.layer = 11;

			//キャラのComponentを消す
			var charaBase = chara.gameObject.GetComponent<CharaBase>();
			charaBase.enabled = false;

			CharaAnimeList.Add(chara);

		}

	}

}
