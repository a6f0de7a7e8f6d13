using UnityEngine;

/// <summary>
/// Boss warning banner that scrolls across the screen, then closes itself.
/// </summary>
public class UI_BOSS_MSG : UIBase
{
	[SerializeField]
	private UILabel msgObj;

	public static UI_BOSS_MSG main;
	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);
        type = UIEnum.UI_TYPE.UI_BOSS_MSG;
		main = this;
	}
	public override void OpenMove()
	{
		base.OpenMove();
		SoundManager.main.Play(SoundManager.SOUND_TYPE.warning,false);
		// Stops any running tween and resets the position, so reopening the banner restarts it
		// cleanly from the right edge.
		iTween.Stop(msgObj.gameObject);
		msgObj.transform.localPosition = new Vector3(1200,0,0);
		iTween.MoveTo(msgObj.gameObject, iTween.Hash("x", -1200, "time", 2.5f, "easetype", iTween.EaseType.linear, "islocal", true));
		msgObj.text = MsgMaster.GetMsgList("BossMsg1");
		// Must match the 2.5 second tween time, so the banner closes exactly when the scroll
		// finishes. An end still pending from an earlier opening is dropped first.
		CancelInvoke("end");
		Invoke("end",2.5f);
	}

	void end()
	{
		iTween.Stop(msgObj.gameObject);
		// Stops all sounds, not just the warning sound.
		SoundManager.main.allStop();
		Close();
	}
}
