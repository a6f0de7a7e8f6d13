using System;
using System.IO;
using System.Reflection;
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
		typeof(SaveLoad).GetField("Inisitilzed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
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
	/// </summary>
	public string Home() {
		SaveLoad.SetStoryProgress(SaveStoryTool.STORY_PROGRESS.GOLEM_END_CHECK);
		SaveLoad.SetTutorialFirstHelp(11);
		for (int i = 0; i < 3; i++) {
			SaveLoad.set_party_List(i, i);
		}
		SaveLoad.SaveAll();
		return Do("tap Start", "wait 3");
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
