/*
 * Works out a ranking reward from the saved player rank and the saved user count, and returns both
 * the reward count and a colour-tagged message. The reward comes from the first percentile tier
 * whose threshold the rank falls within.
 */
using System;

public class RankingPresentCalculation{

	public RankingPresentCalculation() {}

	// ***** ***** ***** ***** ***** ***** ***** *****
	/// <summary> その時にもらえるプレゼントと文字を調整する </summary>
    public void Calculation(out int present, out String msg) {
        present = 0;
		msg = string.Empty;
		var ranking = SaveLoad.MySystemData.getRanking ();
		var maxUser = SaveLoad.MySystemData.GetMaxUser ();
		var msgMaster = GameManager.getInstance().GetMsgDataManager();
		var item = msgMaster.GetMsgList ("ItemNum");
		// Rank 1 gets 30 whatever maxUser is. The other tiers compare against thresholds made with
		// integer division, so with maxUser 1000, rank 45 misses the 1% limit of 10, passes the 5%
		// limit of 50, and gets 24.
		if (ranking == 1) {
			// Each message starts with an NGUI hex colour tag (red for the top tiers, then blue,
			// then cyan), followed by a label, the tier percentage, the reward count and the
			// ItemNum unit text.
			msg = "[ff1111]1" + msgMaster.GetMsgList ("RankingUI12") + "30" + item;
			present = 30;
		}else if(ranking <= (maxUser / 100)) {
			msg = "[ff1111]" + msgMaster.GetMsgList ("RankingUI14") + "1%26" + item;
			present = 26;
		}else if (ranking <= (maxUser * 5 / 100)) {
			msg = "[ff1111]" + msgMaster.GetMsgList ("RankingUI14") + "5%24" + item;
			present = 24;
		}else if (ranking <= (maxUser * 10 / 100)) {
			msg = "[ff1111]" + msgMaster.GetMsgList ("RankingUI14") + "10%22" + item;
			present = 22;
		}else if (ranking <= (maxUser * 20 / 100)) {
			msg = "[1111ff]" + msgMaster.GetMsgList ("RankingUI14") + "20%20" + item;
			present = 20;
		}else if (ranking <= (maxUser * 30 / 100)) {
			msg = "[1111ff]" + msgMaster.GetMsgList ("RankingUI14") + "30%18" + item;
			present = 18;
		}else if (ranking <= (maxUser * 50 / 100)) {
			msg = "[1111ff]" + msgMaster.GetMsgList ("RankingUI14") + "50%16" + item;
			present = 16;
		}else if (ranking <= (maxUser * 60 / 100)) {
			msg = "[11ffff]" + msgMaster.GetMsgList ("RankingUI14") + "60%14" + item;
			present = 14;
		}else if (ranking <= (maxUser * 80 / 100)) {
			msg = "[11ffff]" + msgMaster.GetMsgList ("RankingUI14") + "80%12" + item;
			present = 12;
		}else {
			msg = "[11ffff]" + msgMaster.GetMsgList ("RankingUI15") + "10" + item;
			present = 10;
		}
    }
}
