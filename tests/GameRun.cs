using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One play of the game through the host, with its own save folder. Restart() is a program restart.
/// </summary>
public class GameRun : IDisposable {
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter Log = new StringWriter();
	readonly TextWriter _error = Console.Error;

	public GameRun() {
		Directory.CreateDirectory(Folder);
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Folder, "playerprefs.json"));
		Console.SetError(Log);
		Restart();
	}

	public void Restart() {
		Assert.Empty(Engine.Exceptions);
		Engine.Clear();
		Engine.QuitRequested = false;
		Time.timeScale = 1f;
		typeof(SaveLoad).GetField("Initialized", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		PlayerPrefs.Reload();
		Program.Start();
	}

	public string Do(params string[] commands) {
		string screen = null;
		foreach (string command in commands) {
			screen = Program.Command(command);
		}
		return screen;
	}

	/// <summary>
	/// Starts from the title into a home past the opening: story progress 5, tutorial done, a party of three.
	/// A tutorial step other than 11 keeps the story at the opening's end (progress 4), where the tutorial runs.
	/// </summary>
	public string Home(int tutorial = 11) {
		SaveLoad.SetStoryProgress(tutorial == 11 ? SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK : SaveStoryTool.STORY_PROGRESS.SLIME_KING_END_CHECK);
		SaveLoad.SetTutorialFirstHelp(tutorial);
		for (int i = 0; i < 3; i++) {
			SaveLoad.set_party_List(i, i);
		}
		SaveLoad.SaveAll();
		return Do("tap Start", "wait 3");
	}

	/// <summary>
	/// From home: the quest board, a list (NormalButton, BossButton, SpecialButton, ...), its Nth row, Yes.
	/// </summary>
	public string Quest(string list, int row) {
		return Do("tap 0", "wait 3", "tap " + list, "wait 1", "tap " + row, "wait 2", "tap Yes", "wait 3");
	}

	/// <summary>
	/// Touches the first live enemy or boss part that the host lists on the battle field.
	/// </summary>
	public string TouchEnemy() {
		Match at = Regex.Match(Program.Screen(), @"enemy .* at (\d+) (\d+)");
		Assert.True(at.Success, "no enemy on the field");
		return Do("touch " + at.Groups[1].Value + " " + at.Groups[2].Value);
	}

	public static string Msg(string id) {
		return GameManager.getInstance().GetMsgDataManager().GetMsgList(id);
	}

	public static UIBase Open(Type screen) {
		foreach (UIBase ui in UIManager.getInstance().GetUIs()) {
			if (screen.IsInstanceOfType(ui) && ui.gameObject.activeSelf) {
				return ui;
			}
		}
		return null;
	}

	public static T Open<T>() where T : UIBase {
		return (T)Open(typeof(T));
	}

	public static object Get(object target, string field) {
		Type type = target is Type ? (Type)target : target.GetType();
		for (; type != null; type = type.BaseType) {
			FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) {
				return info.GetValue(target is Type ? null : target);
			}
		}
		throw new MissingFieldException(field);
	}

	public void Dispose() {
		Console.SetError(_error);
		Exception[] thrown = Engine.Exceptions.ToArray();
		Engine.Clear();
		Directory.Delete(Folder, true);
		Assert.Empty(thrown);
	}
}
