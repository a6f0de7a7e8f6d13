/*
 * A name-entry dialog: it shows the saved user name, offers a random one, and saves the shown name
 * when Yes is pressed.
 */
using UnityEngine;

public class NameDialog : DialogBase {
	
	[SerializeField] UIButton RandomButton;
	[SerializeField] UILabel NameLabel;
	[SerializeField] UILabel ErrorLabel;
	[SerializeField] UIInput UiInput;
	[SerializeField] UILabel[] Uis;

	protected override void OnStart() {
		base.OnStart();

		// An empty saved name is replaced by a random one so the fields never start blank.
		if (SaveLoad.GetUserName() == string.Empty) {
			SaveLoad.SetUserName(Library.getRandomName());
		}
		UiInput.defaultText = SaveLoad.GetUserName().ToString();
		NameLabel.text = SaveLoad.GetUserName().ToString();

		RandomButton.onClick.Clear();
		RandomButton.onClick.Add(new EventDelegate(() => {
			SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
			// Only the label changes; nothing is saved until Yes.
			NameLabel.text = Library.getRandomName();
		}));

		MsgDataManager msgManager = GameManager.getInstance().GetMsgDataManager();
		Uis[0].text = msgManager.GetMsgList("NameSetting1");
		Uis[1].text = msgManager.GetMsgList("NameSetting2");
		Uis[2].text = msgManager.GetMsgList("NameSetting3");
	}

	protected override void OnYesAction() {
		// Newlines are stripped before saving. The base handler then runs OnYes, plays the sound
		// and closes.
		NameLabel.text = NameLabel.text.Replace("\n", string.Empty);

		SaveLoad.SetUserName(NameLabel.text);

		base.OnYesAction();
	}

	public void OnFinishNameEdit() {

	}
}
