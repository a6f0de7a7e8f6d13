/*
 * Shows gold, crystal and battle power in the top bar, refreshing them every frame from the save
 * data. When the computed battle power changes from a known nonzero value, the new total is first
 * shown in red as an increase. After three seconds the shown number counts up toward the new total
 * in shrinking steps, with a tick sound. SettingLabelTrueBattlePower snaps the display to the true
 * value. Its isFirst form makes the next change count as a baseline instead of an increase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITopStatus : MonoBehaviour
{
    [SerializeField]
    UILabel MoneyLabel;
    [SerializeField]
    UILabel CristalLabel;

    [SerializeField]
    UILabel BattlePowerLabel;
    [SerializeField]
    UILabel BattlePowerTitleLabel;
    [SerializeField]
    UILabel AddBattlePowerLabel;

    [SerializeField]
    List<UILabel> DetailTitleLabels;

	/// <summary>
	/// nowBattlePower is the value shown. afterBattlePower is the latest calculated value, which
	/// the display counts up toward.
	/// </summary>
	long nowBattlePower;
	long afterBattlePower;

	private bool isFirstUpdateStatus;

	void Start()
	{
		MsgDataManager msgData = GameManager.getInstance().GetMsgDataManager();
		DetailTitleLabels[0].text = msgData.GetMsgList("Setting1");
		DetailTitleLabels[1].text = msgData.GetMsgList("BattleEscape1");
    }

    private void Update()
    {
        UpdateStatusLabel();
    }

    /// <summary>
    /// Reads the battle point value into both the label and nowBattlePower. With isFirst, clearing
    /// afterBattlePower makes the next UpdateStatusLabel see a previous value of 0, so it hides the
    /// increase label instead of animating. UI_HOME uses this form each time the home screen opens.
    /// </summary>
    public void SettingLabelTrueBattlePower(bool isFirst = false)
	{
		BattlePowerTitleLabel.text = GameManager.getInstance().GetMsgDataManager().GetMsgList("battlePower");

		BattlePowerLabel.text = "[000000]" + SaveLoad.CalculationBattlePoint();
		nowBattlePower = SaveLoad.CalculationBattlePoint();

        if (isFirst == true)
        {
            afterBattlePower = 0;
        }
    }

    void UpdateLabelAddBattlePower()
    {
        BattlePowerLabel.text = "[000000]" + nowBattlePower;
		AddBattlePowerLabel.text = "[ff0707]+" + (afterBattlePower - nowBattlePower);
    }

    void UpdateStatusLabel()
    {
        MoneyLabel.text = SaveLoad.MaterialData.GetShowGold();
        CristalLabel.text = SaveLoad.MaterialData.GetShowCristal();

        // The value from the previous frame is kept so a change can be detected. The first frame
        // only syncs the shown value through SettingLabelTrueBattlePower. A change from 0 is
        // treated as a baseline. A change from 5000 to 5400 starts the count-up coroutine.
        long afterCache = afterBattlePower;
        afterBattlePower = SaveLoad.CalculationBattlePoint();
        if (isFirstUpdateStatus == false)
        {
            SettingLabelTrueBattlePower();
        }

        if (afterCache != afterBattlePower)
        {
            if (afterCache != 0)
            {
                StartCoroutine(UpdateBattlePoint());
            }
            else
            {
                AddBattlePowerLabel.gameObject.SetActive(false);
            }
        }

        isFirstUpdateStatus = true;
    }

    /// <summary>
    /// Counting 5000 to 7000 steps by 300 to 5600, by 100 to 6900, by 10 to 6990, by 1 to 6999,
    /// then lands on 7000. Each tick is 0.1 seconds. The loop ends by resyncing the true value and
    /// hiding the increase label.
    /// </summary>
    IEnumerator UpdateBattlePoint()
    {
        AddBattlePowerLabel.gameObject.SetActive(true);
        UpdateLabelAddBattlePower();

        yield return new WaitForSeconds(3.0f);

        WaitForSeconds wait = new WaitForSeconds(0.1f);

        // Starting at 10 makes the first tick play the sound, and then every second tick plays it.
        // The final tick breaks out before any sound.
        int soundNum = 10;

        while (true)
        {
            if (nowBattlePower + 1500 < afterBattlePower)
            {
                nowBattlePower += 300;
            }
            else if (nowBattlePower + 100 < afterBattlePower)
            {
                nowBattlePower += 100;
            }
            else if (nowBattlePower + 10 < afterBattlePower)
            {
                nowBattlePower += 10;
            }
            else if (nowBattlePower + 1 < afterBattlePower)
            {
                nowBattlePower += 1;
            }
            else
            {
                // The last step, or a drop in power, lands on the target at once.
                nowBattlePower = afterBattlePower;
            }

            UpdateLabelAddBattlePower();

            if (nowBattlePower == afterBattlePower)
            {
                SettingLabelTrueBattlePower();
                AddBattlePowerLabel.gameObject.SetActive(false);
                break;
            }

            soundNum++;
            if (soundNum >= 2)
            {
                soundNum = 0;
                SoundManager.main.Play(SoundManager.SOUND_TYPE.point, false);
            }
            yield return wait;
        }
    }
}
