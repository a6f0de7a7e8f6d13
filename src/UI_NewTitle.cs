/*
 * Sets up the title screen: fills its three messages, wires the next, language and privacy
 * buttons, shows the banner ad and picks the logo by the saved language.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_NewTitle : UIBase
{
	[SerializeField]
	private List<UILabel> msgs;
	[SerializeField]
	private UIButton nextButton;
	[SerializeField]
	private UIButton langageButton;
	[SerializeField]
	private UIButton privacyPolicyButton;
	
	[SerializeField]
	private GameObject viewActive;

	[SerializeField]
	private UISprite logoSprite;

	private UIBase language;



	override public void OnStart(UIManager manager)
	{
		base.OnStart(manager);

		type = UIEnum.UI_TYPE.UI_NEW_TITLE;

		msgs [0].text = GameManager.getInstance().GetMsgDataManager().GetMsgList("TitleMsg1");
		msgs [1].text = GameManager.getInstance().GetMsgDataManager().GetMsgList("TitleMsg2");
		msgs [2].text = GameManager.getInstance().GetMsgDataManager().GetMsgList("TitleMsg3");

		nextButton.onClick.Clear ();
		nextButton.onClick.Add (new EventDelegate(()=>{
			Close ();
		}));

		// The title view is hidden while the language screen is open and is brought back by
		// OpenTitle when that screen raises OnClose.
		langageButton.onClick.Clear ();
		langageButton.onClick.Add (new EventDelegate(()=>{
			viewActive.gameObject.SetActive(false);
			language = UIManager.getInstance().UI_Open (UIEnum.UI_TYPE.UI_LANGUAGE);
			language.OnClose += OpenTitle;
		}));

		privacyPolicyButton.onClick.Clear();
		privacyPolicyButton.onClick.Add(new EventDelegate(()=>{
			Library.OpenPrivacyPolicy();
		}));
		GameAdManager.Instance.ShowBanner();

		// Languages without a case keep the sprite already set on the logo.
		switch(SaveLoad.MySystemData.GetLanguage())
		{
		case Language.JAPAN:
			this.logoSprite.spriteName = "logo1_china";
			break;
		case Language.CHINA_S:
			this.logoSprite.spriteName = "logo1_china";
			break;
		}
	}

	/// <summary>
	/// Unsubscribes itself, so the handler runs once for each opening of the language screen.
	/// </summary>
	private void OpenTitle()
	{
		viewActive.gameObject.SetActive(true);
		language.OnClose -= OpenTitle;
	}

	public override void Move ()
	{
		base.Move ();
			
	}

}
