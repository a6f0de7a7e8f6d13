/*
 * Shows a speech-bubble object while a reward video may be offered and, when it is tapped, asks
 * the player whether to watch one. Update runs its checks every frame and hides the bubble at the
 * first one that fails. A tap near the bubble opens a yes/no dialog whose yes handler starts the
 * video. The video's result callbacks lead to OkMovie or FailedMovie, and each calls ReleaseMovie
 * before showing its result dialog.
 */
using UnityEngine;

public class AdsToGiveItemManager : MonoBehaviour {

	[SerializeField]
	private GameObject HukidashiObject;

	private MsgDataManager msg;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		//クールタイムが過ぎているか＆動画が再生準備が整っているかをチェック
		if (SaveLoad.MaterialData.IsMovieShow () == false) {
			HukidashiObject.gameObject.SetActive (false);
			return;
		}
		//UIが開いていたら処理しない
		if (UIManager.getInstance().is_UI_OpenToOutside(UIEnum.UI_TYPE.UI_HOME)) {
			HukidashiObject.gameObject.SetActive (false);		
			return;
		}
		//ダイアログが出てたらしない
		if(DialogManager.GetInstance().IsOpenDialog() == true){
			HukidashiObject.gameObject.SetActive (false);	
			return;
		}

		// Players below story chapter 5 never see the bubble.
		int chapter = SaveLoad.GetStoryProgress ();
		if (chapter < 5) {
			HukidashiObject.gameObject.SetActive (false);	
			return;
		}

		// msg is fetched here, before the bubble can be shown or tapped, so the dialog and reward
		// callbacks below can use it.
		if (msg == null) {
			msg = GameManager.getInstance ().GetMsgDataManager ();
		}
			
		//表示
		HukidashiObject.gameObject.SetActive (true);
		//おしたらダイアログ表示
		if (Library.IsTouchDown ()) {
			Vector3 pos = PlayerManager.GetInstance().getCharaCamera ().ScreenToWorldPoint (Library.GetTouchPoint ());
			// The hit area is a circle of radius 80 centred 40 units above this object's local
			// position; a touch 90 units straight above the object is 50 away and counts.
			Vector2 bubblePos = transform.localPosition;
			bubblePos.y += 40;
			float distance = Vector2.Distance (bubblePos, pos);
			if (distance <= 80) {

				DialogBase d = DialogManager.GetInstance ().createDialog (this.gameObject, msg.GetMsgList("Ads1"), msg.GetMsgList("Ads2"), DialogBase.DIALOG_TYPE.YES_NO, DialogBase.SCREEN_SIZE.S);
				d.OnYes = delegate() {
					GameAdManager.Instance.ShowVideo( ()=>OkMovie() , ()=> FailedMovie() );
				};

				SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			}
		}
	}

	private void OkMovie(){
		ReleaseMovie ();

		int i = Random.Range (0, 3);

		//クリスタル
		SaveLoad.MaterialData.AddCristal (10);
		ItemManager.getInstance ().createItem (Vector3.zero, 10, ItemMove.ITEM_TYPE.CRISTAL, false);

		SaveLoad.MaterialData.SetMovieShowTime ();

		// The reward amount 10 is written into the text between Ads3 and Ads4, so it has to match
		// the 10 crystals added above.
		DialogManager.GetInstance ().createDialog (this.gameObject,msg.GetMsgList("Ads5"),msg.GetMsgList("Ads3") + 10 + msg.GetMsgList("Ads4"),DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);

		SaveLoad.SaveAll ();
	}

	private void FailedMovie(){
		ReleaseMovie ();
		DialogManager.GetInstance ().createDialog (this.gameObject,msg.GetMsgList("Ads6"),msg.GetMsgList("Ads7"),DialogBase.DIALOG_TYPE.OK, DialogBase.SCREEN_SIZE.S);
	}

	private void ReleaseMovie(){
		GameManager.getInstance().AdsManagerData.OnAdsOk -= OkMovie;
		GameManager.getInstance().AdsManagerData.OnAdsFailed -= FailedMovie;
	}



}
