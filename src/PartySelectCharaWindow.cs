/*
 * Character window built on PlayerSelectUIBase that toggles a pushed character in or out of
 * UI_PARTY_SELECT's party. A push fills the first slot holding 100. If the character is already in
 * the party, its slot is set back to 100 and its number label and badge are cleared. The slot icon
 * is refreshed through PartyMemberList, then OnCharaSelect is raised and the base handling runs.
 */
using System;
using UnityEngine;

public class PartySelectCharaWindow : PlayerSelectUIBase {

	UI_PARTY_SELECT ui_PartySelect;

	public Action<int> OnCharaSelect;

	PartyMemberList partyMemberListManager;

	//-------------------------
	public PartySelectCharaWindow(GameObject window, UI_PARTY_SELECT partySelect, PartyMemberList memberList) : base(window){

		ui_PartySelect = partySelect;
		partyMemberListManager = memberList;

	}	

	//-------------------------
	public void InitPartyNumber(){

		foreach(var i in charaButtonIconList){
			i.labels[1].text = string.Empty;
		}
		
	}

	//-------------------------
	protected override void CharaButtonPush(int charaIndex){

		var nowList = ui_PartySelect.GetNowPartyList();

		var index = nowList.FindIndex( x => x == charaIndex );

		if( index == -1 ){
			//パーティーに入っていない場合
			//シンプルにパーティーに加える
			var noneNumber = nowList.FindIndex( x => x == 100);
			// With every slot full, the party is left unchanged, but the event and base handling
			// below still run.
			if( noneNumber != -1 ){

				ui_PartySelect.SetNowPartyList(noneNumber, charaIndex);

				partyMemberListManager.UpdateMemberDisp(noneNumber, charaIndex);
			}

		}else{
			//パーティーに入っていた場合
			//パーティーからキックする
			ErasePartyNumber(charaIndex);
			ui_PartySelect.SetNowPartyList(index, 100);

			partyMemberListManager.UpdateMemberDisp(index, 100);
		}

		// A handler must be attached before any push, because invoking a null delegate throws.
		OnCharaSelect.Invoke(charaIndex);
		base.CharaButtonPush(charaIndex);
	}

	//-------------------------
	void ErasePartyNumber(int charaIndex){

		charaButtonIconList[charaIndex].labels[1].text = string.Empty;
		charaButtonIconList[charaIndex].sprites[2].gameObject.SetActive(false);
	}

}
