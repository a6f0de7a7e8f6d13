using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. Builds the scene, runs frames, reads one command a line from
/// standard input and prints the open screens after each.
/// </summary>
public static class Program {
	// Frames run after a tap, touch or key so that its effects (destroys, scene loads, Start) settle.
	const int SETTLE_FRAMES = 3;

	public static int Main(string[] args) {
		Debug.isDebugBuild = Array.IndexOf(args, "--debug") >= 0;
		Start();
		Console.WriteLine(Screen());
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			string result = Command(line);
			if (result == null) {
				break;
			}
			Console.WriteLine(result);
		}
		return 0;
	}

	/// <summary>
	/// Builds the scene and runs the first frames.
	/// </summary>
	public static void Start() {
		Engine.SceneBuilder = GameScene.Build;
		Engine.SceneBuilder("game");
		Settle();
	}

	static void Settle() {
		for (int i = 0; i < SETTLE_FRAMES; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// Runs one typed command and returns the screen text, or null for quit.
	/// </summary>
	public static string Command(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return Screen();
		}
		switch (words[0]) {
			case "tap":
				if (words.Length < 2) {
					return "usage: tap NAME [N]";
				}
				if (!Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 0)) {
					return "no clickable " + words[1] + "\n" + Screen();
				}
				Settle();
				break;
			case "touch":
				Engine.Touch(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
				Settle();
				break;
			case "type":
				UIInput input = Find<UIInput>(words.Length > 1 ? words[1] : "");
				if (input == null) {
					return "usage: type NAME TEXT (an input on screen)";
				}
				input.value = string.Join(" ", words, 2, words.Length - 2);
				Settle();
				break;
			case "slide":
				UISlider slider = Find<UISlider>(words.Length > 1 ? words[1] : "");
				if (slider == null || words.Length < 3) {
					return "usage: slide NAME V (a slider on screen, V from 0 to 1)";
				}
				slider.Change(float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
				Settle();
				break;
			case "key":
				if (words.Length < 2 || words[1] != "escape") {
					return "usage: key escape";
				}
				Engine.PressKey(KeyCode.Escape);
				Settle();
				break;
			case "wait":
				Engine.RunSeconds(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				break;
			case "quit":
				return null;
			default:
				return "commands: tap NAME [N], touch X Y, type NAME TEXT, slide NAME V, key escape, wait S, show, quit";
		}
		if (Engine.QuitRequested) {
			return "quit";
		}
		return Screen();
	}

	/// <summary>
	/// Clicks the Nth (1-based; the last if 0) clickable button of that name in the order Screen prints them.
	/// </summary>
	public static bool Tap(string name, int n) {
		List<UIButton> found = new List<UIButton>();
		foreach (GameObject screen in Screens()) {
			foreach (UIButton button in Buttons(screen)) {
				if (button.name == name) {
					found.Add(button);
				}
			}
		}
		int guiCount = Engine.GuiButtons.FindAll(label => label == name).Count;
		if (found.Count == 0 && guiCount > 0) {
			Engine.ClickGui(name);
			return true;
		}
		if (found.Count == 0 || n > found.Count) {
			return false;
		}
		return found[n <= 0 ? found.Count - 1 : n - 1].Click();
	}

	/// <summary>
	/// The newest active T of that name on the open screens, or null.
	/// </summary>
	static T Find<T>(string name) where T : Component {
		T found = null;
		foreach (GameObject screen in Screens()) {
			foreach (T item in screen.GetComponentsInChildren<T>()) {
				if (item.name == name) {
					found = item;
				}
			}
		}
		return found;
	}

	/// <summary>
	/// The open screens, oldest first: the UIs in the order they were opened, then the dialogs.
	/// </summary>
	public static List<GameObject> Screens() {
		List<GameObject> screens = new List<GameObject>();
		foreach (GameObject root in Engine.Roots()) {
			UIManager uiManager = root.GetComponent<UIManager>();
			if (uiManager != null) {
				FieldInfo field = typeof(UIManager).GetField("_openOrder", BindingFlags.Instance | BindingFlags.NonPublic);
				foreach (UIBase ui in (List<UIBase>)field.GetValue(uiManager)) {
					if (ui != null && ui.gameObject.activeInHierarchy) {
						screens.Add(ui.gameObject);
					}
				}
			}
		}
		foreach (GameObject root in Engine.Roots()) {
			if (root.GetComponent<DialogManager>() != null) {
				foreach (DialogBase dialog in root.GetComponentsInChildren<DialogBase>()) {
					screens.Add(dialog.gameObject);
				}
			}
		}
		return screens;
	}

	static List<UIButton> Buttons(GameObject screen) {
		List<UIButton> buttons = new List<UIButton>();
		foreach (UIButton button in screen.GetComponentsInChildren<UIButton>()) {
			if (button.IsClickable && button.onClick.Count > 0) {
				buttons.Add(button);
			}
		}
		return buttons;
	}

	/// <summary>
	/// The screen as text: each open UI and dialog with its active labels and clickable buttons.
	/// </summary>
	public static string Screen() {
		StringBuilder text = new StringBuilder();
		foreach (GameObject screen in Screens()) {
			text.Append("[").Append(screen.name.Replace("(Clone)", "")).Append("]\n");
			foreach (UILabel label in screen.GetComponentsInChildren<UILabel>()) {
				if (!string.IsNullOrEmpty(label.text)) {
					text.Append("  ").Append(label.name).Append(": ").Append(label.text.Replace("\n", " ")).Append("\n");
				}
			}
			List<string> names = new List<string>();
			foreach (UIButton button in Buttons(screen)) {
				names.Add(button.name);
			}
			if (names.Count > 0) {
				text.Append("  buttons: ").Append(string.Join(" ", names)).Append("\n");
			}
		}
		if (GameManager.getInstance() != null && GameManager.getInstance().IsBattleScene()) {
			text.Append(Battle());
		}
		if (Engine.GuiButtons.Count > 0) {
			text.Append("[debug]\n  buttons: ").Append(string.Join(" | ", Engine.GuiButtons)).Append("\n");
		}
		return text.ToString().TrimEnd('\n');
	}

	/// <summary>
	/// The field, since nothing is drawn: each live enemy and boss part with its HP and screen position
	/// (where a touch targets it), then the speech and skill-name lines on screen.
	/// </summary>
	static string Battle() {
		StringBuilder text = new StringBuilder("[battle]\n");
		Camera camera = PlayerManager.GetInstance().getCharaCamera();
		foreach (GameObject root in Engine.Roots()) {
			if (root.GetComponent<EnemyManager>() == null && root.GetComponent<BossManager>() == null) {
				continue;
			}
			foreach (EnemyMove enemy in root.GetComponentsInChildren<EnemyMove>()) {
				if (!enemy.getDead()) {
					Vector3 point = camera.WorldToScreenPoint(enemy.transform.position);
					text.AppendFormat("  enemy {0}: HP {1}/{2} at {3:F0} {4:F0}\n", enemy.getStatus().name == "" ? enemy.getStatus().typeEnemy.ToString() : enemy.getStatus().name, enemy.getStatus().hp, enemy.getStatus().maxHp, point.x, point.y);
				}
			}
		}
		foreach (SkillSerihu line in EffectManager.main.GetComponentsInChildren<SkillSerihu>()) {
			text.Append(line is BossSerihu ? "  speech: " : "  skill: ").Append(line.GetComponentsInChildren<UILabel>()[0].text).Append("\n");
		}
		return text.ToString();
	}
}
