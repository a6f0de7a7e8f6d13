/*
 * Builds the help screen: a commentary window above a scrolling list whose entries are either
 * section headings or buttons that show a help text. OnStart fills _helpDataList from message keys
 * and creates one row per entry from the heading or button template. Each button gets a handler
 * that puts its text into the commentary window. Closing the screen opens the settings screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_HELP : UIBase {

	[SerializeField]
	private UIButton CloseButton;

	private CommentaryWindow commentaryWindow;
	[SerializeField]
	private UIScrollView helpScrollView;
	[SerializeField]
	private ViewLabels helpButtonOriginal;
	[SerializeField]
	private ViewLabels titleOriginal;
	static public UI_HELP main;

	List<HelpData> _helpDataList;

	/// <summary>
	/// One entry of the list; titleFlag marks a section heading, whose msg stays empty because
	/// headings get no click handler.
	/// </summary>
	public class HelpData{
		public HelpData(string title,string msg,bool titleFlag = false){
			this.title = title;
			this.msg = msg;
			this.titleFlag = titleFlag;
		}
		public string title{ get; private set;}
		public string msg{ get;private set;}
		public bool titleFlag{ get;private set;}
	}

	public override void OnStart(UIManager manager){

		base.OnStart(manager);

		string helpTitle = MsgMaster.GetMsgList("HelpTitle");
		commentaryWindow = manager.CreateCommentaryWindow(this.gameObject);
		commentaryWindow.SettingCommentary(helpTitle,MsgMaster.GetMsgList("HelpFirst"));
		// A panel depth of 300 draws the commentary window above panels with lower depth.
		commentaryWindow.GetComponent<UIPanel>().depth = 300;
		commentaryWindow.SettingCharaAnime("Home_Help");
		commentaryWindow.EraseTalkButton();

		//基本操作
		_helpDataList = new List<HelpData>();
		// Entries appear on screen in the order they are added, and each heading entry starts a
		// new section.
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help1"),string.Empty ,true));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help2"), MsgMaster.GetMsgList ("Help3")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help4"), MsgMaster.GetMsgList ("Help5")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help6"), MsgMaster.GetMsgList ("Help7")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help8"), MsgMaster.GetMsgList ("Help9")));

		//移動
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help10"),string.Empty ,true));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help11"),MsgMaster.GetMsgList ("Help12")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help13"), MsgMaster.GetMsgList ("Help14")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help15"), MsgMaster.GetMsgList ("Help16")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help17"), MsgMaster.GetMsgList ("Help18")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help19"), MsgMaster.GetMsgList ("Help20")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help21"), MsgMaster.GetMsgList ("Help22")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help23"), MsgMaster.GetMsgList ("Help24")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help25"), MsgMaster.GetMsgList ("Help26")));

		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help27"),string.Empty ,true));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help28"), MsgMaster.GetMsgList ("Help29")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help32"), MsgMaster.GetMsgList ("Help33")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help34"), MsgMaster.GetMsgList ("Help35")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help36"), MsgMaster.GetMsgList ("Help37")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help38"),string.Empty ,true));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help40"), MsgMaster.GetMsgList ("Help41")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help42"), MsgMaster.GetMsgList ("Help43")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help44"), MsgMaster.GetMsgList ("Help45")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help46"), MsgMaster.GetMsgList ("Help47")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help48"), MsgMaster.GetMsgList ("Help49")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help50"), MsgMaster.GetMsgList ("Help51")));
		_helpDataList.Add( new HelpData (MsgMaster.GetMsgList ("Help52"), MsgMaster.GetMsgList ("Help53")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help54"), MsgMaster.GetMsgList ("Help55")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help56"),string.Empty ,true));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help57"), MsgMaster.GetMsgList ("Help58")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help59"), MsgMaster.GetMsgList ("Help60")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help61"), MsgMaster.GetMsgList ("Help62")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help63"), MsgMaster.GetMsgList ("Help64")));
		_helpDataList.Add (new HelpData (MsgMaster.GetMsgList ("Help65"), MsgMaster.GetMsgList ("Help66")));

		main = this;
		type = UIEnum.UI_TYPE.UI_HELP;
		CloseButton.onClick.Clear ();
		CloseButton.onClick.Add (new EventDelegate (delegate() {

			SoundManager.main.Play( SoundManager.SOUND_TYPE.select );
			Close ();
		}));

		// Row i is placed at y -45 - 165 i, so the third row (i 2) sits at -375; headings and
		// buttons use the same spacing.
		for(int i=0;i<_helpDataList.Count;i++){
		ViewLabels obj;
			if(_helpDataList[i].titleFlag){
		obj = GameObject.Instantiate (titleOriginal);
			}else{
		obj = GameObject.Instantiate (helpButtonOriginal);
		}
		//親を設定
		obj.transform.parent = helpScrollView.transform;
		//位置、拡大率
		obj.transform.localPosition = new Vector3 (-25, -45 + i * -165, 0);
		obj.transform.localScale = new Vector3 (1, 1, 1);

		obj.labels[0].text = _helpDataList[i].title;

		if(_helpDataList[i].titleFlag){
			// Headings only receive their label, and the button setup below is skipped for them.
			continue;
		}
		UIButton button = obj.buttons[0];
		// The index goes into the button name because the for-loop variable i is shared by every
		// closure and would read the list count once the loop ends; parsing the name gives back
		// this row's entry.
		button.name = "" + i;
		button.onClick.Clear ();
		button.onClick.Add (new EventDelegate (delegate() {
			
				SoundManager.main.Play( SoundManager.SOUND_TYPE.select );
				commentaryWindow.SettingCommentary(helpTitle,_helpDataList[int.Parse(button.name)].msg);
		}));
		}

		// The templates are hidden only after all copies exist, since Instantiate copies their
		// active state and hiding them first would make every row inactive.
		helpButtonOriginal.gameObject.SetActive (false);
		titleOriginal.gameObject.SetActive (false);
		// Scrolls the view back to its start now that its rows have been created.
		helpScrollView.ResetPosition ();

	}
		

	public override void Close(){
		base.Close ();
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_SETTING);
	}

}
