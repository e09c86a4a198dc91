using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneTests {

	[Fact]
	public void PseudoShown () {
		Assert.Equal ("Lucie", new Scene ().pseudo.text);
	}

	[Fact]
	public void QuestFetchedAndUnknownQuestChangesNothing () {
		Scene scene = new Scene ();
		scene.questChoice.SetQuest ("expert");
		// The WWW stub echoes the URL from '?' on, so this checks the query that was sent for
		// expert.
		Assert.Equal ("?inter=1&task=0&quete=2&logintoken=t0k3n&checksum=78", scene.data.balisesJSON);
		scene.questChoice.SetQuest ("débutant");
		// An unknown quest name is expected to leave quest at expert's 2.
		Assert.Equal (2, scene.data.quest);
		WWW.failure = "timeout";
		scene.questChoice.SetQuest ("initié");
		WWW.failure = null;
		// After a failed request, balisesJSON is expected to keep expert's reply.
		Assert.EndsWith ("checksum=78", scene.data.balisesJSON);
	}

	[Fact]
	public void KnownCodeOpensItsPopup () {
		Scene scene = new Scene ();
		scene.Scan ("B2");
		Assert.True (scene.popup.gameObject.activeSelf);
		Assert.Equal ("Le vieux pont", scene.popupText.text);
		Assert.False (scene.scanner.gameObject.activeSelf);
	}

	[Fact]
	public void UnknownCodeShowsErrorUntilEscape () {
		Scene scene = new Scene ();
		scene.Scan ("B9");
		GameObject error = scene.scanner.m_errorPopup;
		Assert.True (error.activeSelf);
		error.SetActive (false);
		// Without escape, a further frame leaves the error popup hidden.
		scene.scanner.gameObject.SendMessage ("Update");
		Assert.False (error.activeSelf);
		Input.keyDown = "escape";
		scene.scanner.gameObject.SendMessage ("Update");
		Input.keyDown = null;
		Assert.False (scene.scanner.gameObject.activeSelf);
	}

	[Theory]
	[InlineData ("trois", "bravo!", "true")]
	[InlineData ("quatre", "perdu!", "false")]
	public void AnswerJudgedThenSaved (string answer, string title, string result) {
		Scene scene = new Scene ();
		BaliseHandler balise = scene.data.balises [0].GetComponent<BaliseHandler> ();
		balise.SetupText (true);
		scene.popup.PlayBalise ();
		scene.question.inputField.text = answer;
		scene.question.CheckResult ();
		Assert.Equal (title, scene.question.OVER_title.text);
		WWW.failure = "timeout";
		// While the request fails, the result is kept for the second Start, whose captured output
		// must show it sent, after which it is cleared.
		scene.questChoice.gameObject.SendMessage ("Start");
		WWW.failure = null;
		StringWriter console = new StringWriter ();
		Console.SetOut (console);
		scene.questChoice.gameObject.SendMessage ("Start");
		Assert.Matches ("WWW https:.*&balise=B1&result=" + result + "&", console.ToString ());
		Assert.Null (balise.m_result);
	}

	[Fact]
	public void BaliseLostWhenCountdownRunsOut () {
		Scene scene = new Scene ();
		// A zero countdown ends on its first Update, which marks B2 lost.
		scene.chrono.countDown = 0;
		BaliseHandler balise = scene.data.balises [1].GetComponent<BaliseHandler> ();
		balise.SetupText (true);
		scene.popup.PlayBalise ();
		scene.chrono.gameObject.SendMessage ("Update");
		Assert.Equal ("false", balise.m_result);
	}
}
