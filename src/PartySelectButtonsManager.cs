/*
 * Builds the seven character buttons of the party select screen and moves the matching character
 * animations between a home grid and the party slots. The public FirstSetting must be called first
 * with UI_PARTY_SELECT and PartyMemberList, because the click handlers read both. It then creates
 * the buttons and records each animation's starting position. A click raises OnCharaSelect; if the
 * character is not yet in the party and a slot holds 100, it fills that slot, refreshes its icon
 * and dashes the animation there. ReturnCharacter sends one character home, and SettingClear snaps
 * all of them back.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class PartySelectButtonsManager : MonoBehaviour {

	[SerializeField]
	UIButton buttonOriginal;

	UICharacterAnimationMaker _uiCharacterAnimationMaker;

	List<UIButton> buttonList;

	PartyMemberList partyMemberListManager;
	UI_PARTY_SELECT ui_PartySelect;

	List<Vector3> _firstPointList;

	public Action<int> OnCharaSelect;

	int nowSelect = -1;

	bool isFirstSetting;

	//-------------------------
	void FirstSetting(){

		// Only the first call does any work; later calls return at once.
		if( isFirstSetting ){ return; }
		_uiCharacterAnimationMaker = GetComponent<UICharacterAnimationMaker>();
		_uiCharacterAnimationMaker.MakeCharacterData();

		isFirstSetting = true;
		_firstPointList = new List<Vector3>();

		for(int i = 0; i < 7; i++ ){

			var buttonObject = Instantiate(buttonOriginal);
			// Four buttons per row, for example i = 5 gives column 1 and row 1, so the button sits
			// at (-70, -90) and its animation at (-300, -400).
			var cols = i % 4;
			var rows = i / 4;


			buttonObject.transform.parent = this.transform;
			buttonObject.transform.localScale = new Vector3(1, 1, 1);
			buttonObject.transform.localPosition = new Vector3(-210 + cols * 140, 65 - rows * 155, 0);

			buttonObject.onClick.Clear();
			buttonObject.name = string.Empty + i;
			buttonObject.onClick.Add( new EventDelegate( ()=>{

				SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);

				var selectIndex = int.Parse( buttonObject.name );
				// The event fires before the party check, so it also fires for characters already
				// in the party or when no slot is free.
				OnCharaSelect( selectIndex );

				nowSelect = selectIndex;

				var nowParty = ui_PartySelect.GetNowPartyList();

				// Button index and party entry are compared directly, so button i stands for
				// character id i here.
				var inPartyIndex = nowParty.FindIndex( u => u == selectIndex );
				if( inPartyIndex == -1 ){

					var emptyIndex = nowParty.FindIndex( u => u == 100 );
					if( emptyIndex != -1 ){
						ui_PartySelect.SetNowPartyList(emptyIndex, selectIndex);
						partyMemberListManager.UpdateMemberDisp(emptyIndex, selectIndex);
						GoPartyPosition(nowSelect, emptyIndex);
					}

				}

				nowSelect = selectIndex;

			} ));

			// Relies on MakeCharacterData having built all seven animations, which holds for the
			// default NONE argument used above.
			_uiCharacterAnimationMaker.CharaAnimeList[i].transform.localPosition = new Vector3(
				-900 + cols * 600 ,200 - rows * 600 ,0 );

			// These positions are the home spots used by ReturnCharacter and SettingClear.
			_firstPointList.Add(_uiCharacterAnimationMaker.CharaAnimeList[i].transform.localPosition);
		}

		// The template is only hidden, so it stays in the scene.
		buttonOriginal.gameObject.SetActive(false);
	}

	//-------------------------
	public void FirstSetting(UI_PARTY_SELECT partyMain, PartyMemberList memberList){

		ui_PartySelect = partyMain;
		partyMemberListManager = memberList;

		FirstSetting();
	}

	//-------------------------
	public void SettingClear(){

		nowSelect = -1;
		for(int i = 0; i < 7; i++ ){
			_uiCharacterAnimationMaker.CharaAnimeList[i].transform.localPosition = _firstPointList[i];
			// The tween is stopped after the position is reset, so a dash in progress cannot carry
			// the animation away again.
			iTween.Stop( _uiCharacterAnimationMaker.CharaAnimeList[i].gameObject );
		}
	}

	//-------------------------
	public void ReturnCharacter(int charaIndex){

		GoTargetMove( _firstPointList[charaIndex], charaIndex, true);

	}

	//-------------------------
	void GoPartyPosition(int charaIndex, int partyIndex){

		// Party slots 0, 1 and 2 map to x = -850, 0 and 850, all at y = -1300.
		var endX = -850 + partyIndex * 850;
		var endY = -1300;

		var point = new Vector3(endX, endY);

		GoTargetMove( point, charaIndex, false);
	}

	//-------------------------
	void GoTargetMove(Vector3 targetPoint, int charaIndex, bool isWait){

		var anime = _uiCharacterAnimationMaker.CharaAnimeList[charaIndex];

		// The distance ignores z. The time below is distance / 2000, giving a constant speed, so a
		// 1000-unit walk takes 0.5 s.
		var distance = Vector2.Distance(targetPoint, anime.transform.localPosition);

		// Stopping the running tween first keeps two moves from fighting over the same animation.
		iTween.Stop( anime.gameObject );

		var comp = string.Empty;
		if( isWait ){
			comp = "CompleteHandlerWait";
		}else{
			comp = "CompleteHandler";
		}

		// On arrival iTween calls the named handler on this object with charaIndex: the wait pose
		// after returning home, otherwise the victory loop.
		iTween.MoveTo(anime.gameObject, iTween.Hash("position", targetPoint, "time", distance / 2000f, "easeType", iTween.EaseType.linear, "islocal", true, "oncomplete", comp, "oncompletetarget", this.gameObject, "oncompleteparams", charaIndex));
		anime.ChangeAnimation( animeBase.AnimeType.dash, false, false, false );
	}

	//-------------------------
	void CompleteHandlerWait( int index ){
		_uiCharacterAnimationMaker.CharaAnimeList[index].ChangeAnimation( animeBase.AnimeType.wait, false, false, false );
	}

	//-------------------------
	void CompleteHandler( int index ){
		_uiCharacterAnimationMaker.CharaAnimeList[index].ChangeAnimation( animeBase.AnimeType.victory_loop, false, false, false );
	}

}
