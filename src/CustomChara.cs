/*
 * Runs the character enhancement screen. OnStart builds the skill, status and icon helpers, which
 * share this screen and the skill helper, and OpenMove refreshes all of them each time the screen
 * opens. A party slot is turned into a chara ID through SaveLoad and handed to both the skill and
 * status helpers. Closing opens UI_YADO.
 */
using UnityEngine;

/// <summary>
/// キャラ強化画面 (UI_CHARA)。パーティー3人のアイコン、選んだキャラのステータスとスキル一覧
/// </summary>
public class CustomChara : UIBase {

	[SerializeField]
	private UIButton CloseButton;
	[SerializeField]
	private UIScrollView skillScroll;
	[SerializeField]
	private ViewLabels skillButtonOriginal;
	[SerializeField]
	private ViewLabels skillDetailOriginal;
	[SerializeField]
	private UIScrollView charaIconScroll;
	[SerializeField]
	private ViewLabels charaIconOriginal;
	[SerializeField]
	private ViewLabels charaStatus;
	[SerializeField]
	private GameObject TutorialObject;

	private CustomSkill customSkill;
	public SettingCharaStatus settingCharaStatus;

	public SelectCharaIcon CharaIconClass { get; private set; }

	//選んでいるパーティーの枠 (アイコンの光と合わせるため閉じても覚えておく)
	private int nowSelectSlot;

	public override void OnStart(UIManager manager) {
		base.OnStart(manager);
		type = UIEnum.UI_TYPE.UI_CHARA;

		// The order matters: the status helper takes customSkill, and the icon helper takes both,
		// so OpenMove depends on OnStart having run first.
		customSkill = new CustomSkill(this, skillScroll, skillButtonOriginal, skillDetailOriginal);
		settingCharaStatus = new SettingCharaStatus(this, customSkill, charaStatus);
		CharaIconClass = new SelectCharaIcon(this, customSkill, settingCharaStatus, charaIconScroll, charaIconOriginal);
		CharaIconClass.CharaIconInit();

		// Clearing before adding keeps a repeated OnStart from registering a second close handler.
		CloseButton.onClick.Clear();
		CloseButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			Close();
		}));
	}

	public override void OpenMove() {
		base.OpenMove();

		// Re-selects the remembered slot so the chara ID is read again from the party list, which
		// may have changed while the screen was closed.
		SetNowSelectChara(nowSelectSlot);
		customSkill.FirstSkillWindowCreate();
		customSkill.SpriteSkillUpdate();
		settingCharaStatus.CharaStatusUpdate();
		CharaIconClass.UpdateCharaIcon(true);

		UpdateTutorial();
	}

	public override void Close() {
		base.Close();
		UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_YADO);
	}

	/// <summary>
	/// パーティーの枠から選ぶキャラを決める。表示の更新は呼び出し側
	/// </summary>
	public void SetNowSelectChara(int partySlot) {
		nowSelectSlot = partySlot;
		int charaId = SaveLoad.Get_Party_List(partySlot);
		customSkill.SelectCharaIdOfSkill(charaId);
		settingCharaStatus.SelectCharaIdOfStatus(charaId);
	}

	/// <summary>
	/// 強化のチュートリアル (ストーリー4、ヘルプ1の間だけ表示)
	/// </summary>
	public void UpdateTutorial() {
		// Help value 1 is Help_STEP.CAMP2; both values must match exactly.
		TutorialObject.gameObject.SetActive(SaveLoad.GetStoryProgress() == 4 && SaveLoad.GetTutorialHelp() == 1);
	}
}
