/*
 * Shows the three party slots of the party select screen as icons and lets a tap on a filled slot
 * send that character back. On first use it clones a template icon three times, lays the clones
 * out in a row and wires each button to a handler. The handler clears the tapped slot to 100 in
 * UI_PARTY_SELECT's list and asks PartySelectButtonsManager to walk the character home.
 * UpdateMemberDisp runs this setup lazily before touching an icon, and a slot value of 100 shows
 * the empty-slot object instead of a character.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyMemberList : MonoBehaviour {

	[SerializeField]
	ViewLabels OriginalPartyIcon;

	UI_PARTY_SELECT ui_PartySelect;
	PartySelectButtonsManager partySelectButtonsManager;

	List<ViewLabels> memberIconList;

	const int Label_Index = 0;
	const int Label_Name = 1;
	const int Label_Level = 2;

	const int Sprite_CharaIcon = 0;

	const int Button_Member = 0;

	const int Object_Button = 0;
	const int Object_None = 1;

	/// <summary>
	/// True once setup has run.
	/// </summary>
	bool isFirstSettingDone = false;

	//------------------------
	void FirstSetting(){

		//１回のみ処理をおこなう
		if( isFirstSettingDone ){ return; }
		isFirstSettingDone = true;

		ui_PartySelect = UI_PARTY_SELECT.main;
		partySelectButtonsManager = ui_PartySelect.GetPartySelectButtonsManager();

		memberIconList = new List<ViewLabels>();
		for(int i = 0; i < 3; i++){

			var memberObj = Instantiate(OriginalPartyIcon);
			memberObj.labels[Label_Index].text = (i + 1).ToString();
			memberObj.transform.parent = this.transform;

			var point = memberObj.transform.localPosition;
			// Slots 0, 1 and 2 land at x = -200, 0 and 200.
			point.x = (-200 + 200 * i);
			point.y = 0;
			memberObj.transform.localPosition = point;
			memberObj.transform.localScale = new Vector3(1, 1, 1);
			// The slot index is stored in the button name, and the handler parses it back at click
			// time.
			memberObj.buttons[Button_Member].name = string.Empty + i;

			memberObj.buttons[Button_Member].onClick.Clear();
			memberObj.buttons[Button_Member].onClick.Add( new EventDelegate( ()=>{

				var nowPartyIndex = int.Parse( memberObj.buttons[Button_Member].name );
				var charaId = ui_PartySelect.GetNowPartyList()[nowPartyIndex];

				// Tapping an empty slot (100) does nothing, so no sound plays and no character is
				// returned.
				if(charaId != 100){

					SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);
					partySelectButtonsManager.ReturnCharacter( charaId );
					ui_PartySelect.SetNowPartyList(nowPartyIndex, 100);
					UpdateMemberDisp(nowPartyIndex, 100);
				}
			}));

			memberIconList.Add(memberObj);
		}

		// The template is destroyed after cloning, so setup cannot run twice; the flag above
		// guards this.
		Destroy(OriginalPartyIcon.gameObject);

	}

	public void UpdateMemberDisp(int index, int kind){

		FirstSetting();

		// index must be 0 to 2, the slots created in setup.
		var memberObj = memberIconList[index];

		if( kind == 100 ){
			memberObj.objs[Object_Button].gameObject.SetActive(false);
			memberObj.objs[Object_None].gameObject.SetActive(true);
		}
		else{
			memberObj.objs[Object_Button].gameObject.SetActive(true);
			memberObj.objs[Object_None].gameObject.SetActive(false);

			// kind is cast to a CHARA_KIND to look up the name and icon; the level is read by the
			// same raw kind value.
			var data = SkillStatusFixingManager.getInstance().getSkillData( (SkillStatusFixingManager.CHARA_KIND)kind );
			var name = data.player_name;
			memberObj.labels[Label_Name].text = name;
			memberObj.labels[Label_Level].text = "Lv" + GameManager.getInstance().charaStatusSaveData.Get_player_Levels(kind);
			memberObj.sprites[Sprite_CharaIcon].spriteName = data.charaIcon;
		}

	}
}
