/*
 * Builds five book buttons from a template once. A click checks that the player has that book,
 * stores the index here and in the parent screen, hides the book window and asks the parent to
 * open character selection.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スキル習得の一段目: 5種類のスキルブックから使う物を選ぶ
/// </summary>
public class UI_SkillLearningLevelSelect {

	const int KEY_MAX = 5;

	private UI_SkillLearning _skillLearning;
	private GameObject _keyWindow;
	private List<ViewLabels> _keyButtonList;
	private int _selectKeyIndex;

	const int Label_Name = 0;
	const int Label_Num = 1;

	public UI_SkillLearningLevelSelect(UI_SkillLearning skillLearning, ViewLabels keyButtonOriginal, GameObject keyWindow) {
		_skillLearning = skillLearning;
		_keyWindow = keyWindow;
		_keyButtonList = new List<ViewLabels>();

		for (int i = 0; i < KEY_MAX; i++) {
			ViewLabels keyButton = Object.Instantiate(keyButtonOriginal);
			keyButton.transform.parent = keyWindow.transform;
			keyButton.transform.localScale = new Vector3(1, 1, 1);
			// 縦に130ずつ並べる
			keyButton.transform.localPosition = new Vector3(0, 260 - i * 130, 0);

			UIButton button = keyButton.buttons[0];
			// 名前に番号を入れて押した時に読み戻す
			button.name = string.Empty + i;
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(() => {
				// Each closure reads its own button, because button is declared inside the loop.
				int index = int.Parse(button.name);
				// 持っていないブックは選べない
				if (SaveLoad.MaterialData.GetSkillBook(index) <= 0) {
					// With none of that book, the buzzer plays and the window stays open.
					SoundManager.main.Play(SoundManager.SOUND_TYPE.Buzzer, false, 1, 0.8f);
					return;
				}
				SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1, 0.8f);
				_selectKeyIndex = index;
				_skillLearning.SetKeyIndex(index);
				_keyWindow.SetActive(false);
				_skillLearning.OpenCharaSelect();
			}));

			_keyButtonList.Add(keyButton);
		}

		// The template is hidden so that only the five copies show.
		keyButtonOriginal.gameObject.SetActive(false);
	}

	/// <summary>
	/// ブック選択を表示
	/// </summary>
	public void OnKeySelect() {
		_keyWindow.SetActive(true);
		_skillLearning.SetTitleLabel(_skillLearning.MsgMaster.GetMsgList("SkillLarningUI1"));
	}

	/// <summary>
	/// ブックの名前と所持数を更新
	/// </summary>
	public void UpdateKeyWindow() {
		for (int i = 0; i < _keyButtonList.Count; i++) {
			_keyButtonList[i].labels[Label_Name].text = TreasureBoxDataBase.GetBockName(i);
			// Label 0 gets the book name, and label 1 gets the count followed by the unit text.
			_keyButtonList[i].labels[Label_Num].text = SaveLoad.MaterialData.GetSkillBook(i) + _skillLearning.MsgMaster.GetMsgList("ItemNum");
		}
	}

	public int GetSelectKeyIndex() {
		// Before any book is chosen, this is 0.
		return _selectKeyIndex;
	}
}
