/*
 * Static helpers over Unity's Debug, Input, Random, Time and Application: logging that also builds
 * up an on-screen debug message, CSV splitting, mouse-based touch input, random values and names,
 * battle time scale, and opening share, review and policy pages.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 共通の便利関数: ログ、CSV、タッチ、乱数、外部URL
/// </summary>
public static class Library {
	const string PRIVACY_POLICY_URL = "https://example.com/privacy-policy";
	const string REVIEW_URL = "https://example.com/review";
	const string TWITTER_URL = "https://twitter.com/intent/tweet?text=";
	const string FACEBOOK_URL = "https://www.facebook.com/sharer/sharer.php?u=https://example.com/";

	//倍速の時のゲーム速度
	const float BATTLE_FAST_SPEED = 2f;

	static readonly string[] RANDOM_NAMES = { "Alto", "Bram", "Cora", "Dane", "Elsa", "Finn", "Gale", "Hana", "Ivo", "Juno" };

	public enum DEBUGKIND {
		BUILD,
		CANCOLLIDER,
		COMPENSATION,
	}

	/// <summary>
	/// 開発ビルドの時だけtrue
	/// </summary>
	public static bool DEBUG {
		// True in the editor and development builds.
		get { return Debug.isDebugBuild; }
	}

	/// <summary>
	/// デバッグ画面に出すメッセージ
	/// </summary>
	public static string DebugMsg = string.Empty;

	public static void DebugMsgClear() {
		DebugMsg = string.Empty;
	}

	/// <summary>
	/// kind is ignored; messages are logged only in debug builds.
	/// </summary>
	public static void LogNumber(string msg, int kind) {
		if (DEBUG) {
			Debug.Log(msg);
		}
	}

	public static void LogError(string msg) {
		// Appended in every build, with a space separator, until DebugMsgClear.
		DebugMsg += msg + " ";
		Debug.LogError(msg);
	}

	/// <summary>
	/// CSVの文字列を行ごとのArrayList(セルの文字列)にする。空行は飛ばす。
	/// </summary>
	public static ArrayList ConvertCSV(string text) {
		ArrayList rows = new ArrayList();
		// Removing carriage returns makes CRLF text split like LF text. Cells are not trimmed, so
		// callers trim where needed.
		foreach (string line in text.Replace("\r", "").Split('\n')) {
			if (line.Trim().Length == 0) {
				continue;
			}
			rows.Add(new ArrayList(line.Split(',')));
		}
		return rows;
	}

	public static string getRandomName() {
		// The int Range upper bound is exclusive, so any of the ten names can come back.
		return RANDOM_NAMES[Random.Range(0, RANDOM_NAMES.Length)];
	}

	/// <summary>
	/// 押されている間true
	/// </summary>
	public static bool IsTouch() {
		// Reads mouse button 0, which Unity also raises for a single touch by default.
		return Input.GetMouseButton(0);
	}

	/// <summary>
	/// 押した瞬間だけtrue
	/// </summary>
	public static bool IsTouchDown() {
		return Input.GetMouseButtonDown(0);
	}

	/// <summary>
	/// タッチ位置(画面座標)
	/// </summary>
	public static Vector3 GetTouchPoint() {
		return Input.mousePosition;
	}

	/// <summary>
	/// max is exclusive, as in Unity's int Random.Range.
	/// </summary>
	public static int getRandomInt(int min, int max) {
		return Random.Range(min, max);
	}

	/// <summary>
	/// Both ends are inclusive for floats.
	/// </summary>
	public static float getRandomFloat(float min, float max) {
		return Random.Range(min, max);
	}

	public static void timeScaleChange(float scale) {
		Time.timeScale = scale;
	}

	/// <summary>
	/// 戦闘の速度を設定(倍速)に戻す
	/// </summary>
	public static void UpdateBattleTimeSpeed() {
		// A stored speed of 1 means the fast setting (2x); any other value gives normal speed.
		timeScaleChange(SaveLoad.MySystemData.GetGameSpeed() == 1 ? BATTLE_FAST_SPEED : 1f);
	}

	public static float GetAutoBattleGameSpeed() {
		return BATTLE_FAST_SPEED;
	}

	public static void openReview() {
		Application.OpenURL(REVIEW_URL);
	}

	public static void OpenTwitter(int rank, SkillStatusFixingManager.CHARA_KIND kind) {
		// The text is escaped so spaces survive in the query string.
		Application.OpenURL(TWITTER_URL + System.Uri.EscapeDataString("Rank " + rank + " with " + kind));
	}

	public static void FacebookForWebPlayer() {
		Application.OpenURL(FACEBOOK_URL);
	}

	public static void OpenPrivacyPolicy() {
		Application.OpenURL(PRIVACY_POLICY_URL);
	}
}
