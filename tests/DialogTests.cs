/*
 * Checks dialog answers and the name editor through the host's commands. The first test creates a
 * dialog directly, wires every callback so that it appends one word, sends a single tap or key,
 * and expects exactly that word and a closed dialog. The escape key acts as the cancelling answer:
 * ok on an OK dialog and no on a yes/no dialog. The second test renames the player from the
 * ranking screen and checks the save and the ranking server.
 */
using Xunit;

public class DialogTests {
	[Theory]
	[InlineData(DialogBase.DIALOG_TYPE.OK, "tap Ok", "ok")]
	[InlineData(DialogBase.DIALOG_TYPE.YES_NO, "tap Yes", "yes")]
	[InlineData(DialogBase.DIALOG_TYPE.YES_NO, "tap No", "no")]
	[InlineData(DialogBase.DIALOG_TYPE.THREE, "tap Two", "two")]
	[InlineData(DialogBase.DIALOG_TYPE.OK, "key escape", "ok")]
	[InlineData(DialogBase.DIALOG_TYPE.YES_NO, "key escape", "no")]
	public void ADialogAnswersItsButtonAndCloses(DialogBase.DIALOG_TYPE type, string command, string answer) {
		using (GameRun run = new GameRun()) {
			string answers = "";
			DialogBase dialog = DialogManager.GetInstance().createDialog(null, "Title", "Message", type);
			dialog.OnYes = () => answers += "yes";
			dialog.OnNo = () => answers += "no";
			dialog.OnOk = () => answers += "ok";
			dialog.OnOneButton = () => answers += "one";
			dialog.OnTwoButton = () => answers += "two";
			dialog.OnThreeButton = () => answers += "three";
			// The short wait lets the dialog appear in the screen dump before it is answered.
			Assert.Contains("[Dialog]", run.Do("wait 0.1"));

			string screen = run.Do(command);

			// Equal rather than Contains, so the test also fails if a second callback fires.
			Assert.Equal(answer, answers);
			Assert.DoesNotContain("[Dialog]", screen);
			Assert.False(DialogManager.GetInstance().IsOpenDialog());
		}
	}

	[Fact]
	public void ATypedNameIsSavedShownAndSentAndAnEmptyOneIsReplaced() {
		using (GameRun run = new GameRun()) {
			run.Home();
			// The own data row and the highlighted list row both show the new name at once
			string ranking = run.Do("tap 4", "wait 3", "tap NameEditButton", "wait 0.5", "type Name Tester", "tap Yes", "wait 0.5");
			// The name is expected exactly twice: once in the player's own row and once in the
			// highlighted list row.
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(ranking, "Name: Tester\n").Count);
			run.Restart();
			Assert.Equal("Tester", SaveLoad.GetUserName());
			run.Do("tap Start", "wait 3", "tap 4", "wait 3");
			Assert.Equal("Tester", RankingServer.GetTopList(1)[0].Name);

			// A type command with no text after the field name clears it, so an empty name is
			// saved. The next time the editor opens, a non-empty name is filled in and shown.
			run.Do("tap NameEditButton", "wait 0.5", "type Name", "tap Yes", "wait 0.5");
			Assert.Equal("", SaveLoad.GetUserName());
			string screen = run.Do("tap NameEditButton", "wait 0.5");
			Assert.NotEqual("", SaveLoad.GetUserName());
			Assert.Contains("Name: " + SaveLoad.GetUserName(), screen);
		}
	}
}
