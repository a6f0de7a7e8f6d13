/*
 * Builds three treasure rows under a scroll view from a template. Each row shows a place name and
 * how many boxes of that type the player holds, and lets the player open them. Start creates the
 * rows and wires their buttons. TreasureOpen spends boxes and saves, and updateTreasureWindow
 * refreshes the labels from the saved data.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomStageWindow : MonoBehaviour {

	[SerializeField]
	private ViewLabels TreasureOriginal;
	private List<ViewLabels> TreasureList;
    [SerializeField]
    private UIScrollView TreasureScroll;

	// Use this for initialization
	void Start () {
	
		TreasureList = new List<ViewLabels> ();

		for (int i = 0; i < 3; i++) {
			ViewLabels obj = GameObject.Instantiate (TreasureOriginal).GetComponent<ViewLabels>();
			//親を設定
			obj.transform.parent = TreasureScroll.transform;
			//位置、拡大率
			obj.transform.localPosition = new Vector3 (-325, i * -115, 0);
			obj.transform.localScale = new Vector3 (1, 1, 1);

			TreasureList.Add (obj);

			UIButton button = obj.buttons[0];
			// The row index is stored in the button name because the for-loop variable i is shared
			// by every closure and would read 3 once the loop ends.
			button.name = "" + i;
			button.onClick.Clear ();
			button.onClick.Add (new EventDelegate (delegate() {
				int type = int.Parse (button.name);
				// The first button opens every held box of this type at once; the second button
				// opens one.
				int num =(int) SaveLoad.MaterialData.GetSkillBook(type);
				TreasureOpen (type, num);
			}));

			obj.buttons[1].onClick.Clear ();
			obj.buttons[1].onClick.Add (new EventDelegate (delegate() {
				int type = int.Parse (button.name);
				TreasureOpen (type,1);
			}));

			// Row i gets i extra box icons spaced 45 apart, so row 2 shows copies at x 100 and
			// 145.
			for(int j=0;j<i;j++){

				GameObject box = GameObject.Instantiate (obj.sprites[0]).gameObject;
				box.transform.parent = obj.transform;
				box.transform.localScale = new Vector3 (2, 2, 2);
				box.transform.localPosition = new Vector3 (55 + (j+1) * 45, -20, 0);
			}
				
		}

		updateTreasureWindow ();

		TreasureOriginal.gameObject.SetActive (false);
	}
	

	//宝箱の数が0以下なら開けない
	private void TreasureOpen(int type,int num){

		// Only a count above zero is checked: with 3 held, the first button subtracts 3 and leaves
		// 0.
		if ((int)SaveLoad.MaterialData.GetSkillBook (type) <= 0) {
			SoundManager.main.Play (SoundManager.SOUND_TYPE.Buzzer);
			return;
		}

		SoundManager.main.Play (SoundManager.SOUND_TYPE.coin05);

		SaveLoad.MaterialData.AddSkillBook (type, -num);

		SaveLoad.SaveAll ();

		updateTreasureWindow ();

	}


	//地名や所持数を更新する
	private void updateTreasureWindow(){

		for (int i = 0; i < TreasureList.Count; i++) {

			ViewLabels obj = TreasureList [i];
			string  placeName = TreasureBoxDataBase.GetBockName (i);	
			obj.labels [0].text = placeName;

			int num = (int)SaveLoad.MaterialData.GetSkillBook (i);
			obj.labels [1].text = "" + num + "こ";
		}
	}

}
