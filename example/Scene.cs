// Unity's part: builds the game's scene, starts it and plays it.
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using ZXing;

public class Scene {

	public DataHandler data;
	public QuestChoiceHandler questChoice;
	public Text pseudo;
	public QR scanner;
	public PopupHandler popup;
	public Text popupText;
	public QuestionHandler question;
	public ChronoHandler chrono;

	/// <summary>
	/// Objects made with false start inactive, so their Start waits for SetActive(true); in the
	/// UnityEngine stub that sends OnEnable and then, the first time only, Start. Every balise
	/// shares one popup, popupText and question.
	/// </summary>
	public Scene () {
		data = Add<DataHandler> ("DataHandler");
		data.pseudo = "Lucie";
		data.token = "t0k3n";
		data.QUESTION_bg = Add<Image> ("QUESTION_bg");
		questChoice = Add<QuestChoiceHandler> ("GAME_MAIN");
		questChoice.GO = Add<Button> ("GO");
		pseudo = Add<Text> ("pseudo");
		pseudo.gameObject.AddComponent<PseudoHandler> ();
		scanner = Add<QR> ("GAME_QRSCAN", false);
		scanner.fond = Add ("fond");
		scanner.m_MainCam = Add ("MainCamera");
		scanner.m_GAME_MAIN = questChoice.gameObject;
		scanner.feed = Add<RawImage> ("feed");
		scanner.m_errorPopup = Add ("errorPopup", false);
		popup = Add<PopupHandler> ("popup", false);
		popupText = Add<Text> ("popupText");
		question = Add<QuestionHandler> ("GAME_QUESTION", false);
		question.inputField = Add<Text> ("inputField");
		question.thisHeader = Add<Text> ("header");
		question.OVER_header = Add<Text> ("OVER_header");
		question.OVER_title = Add<Text> ("OVER_title");
		question.OVER_rightAnswer = Add<Text> ("OVER_rightAnswer");
		chrono = Add<ChronoHandler> ("GAME_QUESTION_chrono");
		chrono.chronoText = chrono.gameObject.AddComponent<Text> ();
		chrono.GAME_QUESTION = question.gameObject;
		chrono.GAME_OVER = Add ("GAME_OVER", false);
		data.GAME_QUESTION_chrono = chrono.gameObject;
		AddBalise ("B1", "La fontaine", "Combien de bassins ?", "3", "trois");
		AddBalise ("B2", "Le vieux pont", "En quelle année fut-il bâti ?", "1850");
		// The stub's AddComponent sends no Awake, so Awake is sent here, before the Start
		// messages, to set DataHandler.instance, which BaliseHandler.PlayBalise reads.
		data.gameObject.SendMessage ("Awake");
		pseudo.gameObject.SendMessage ("Start");
		questChoice.gameObject.SendMessage ("Start");
	}

	GameObject Add (string name, bool active = true) {
		GameObject o = new GameObject (name);
		o.activeSelf = active;
		return o;
	}

	T Add<T> (string name, bool active = true) where T : Component, new() {
		return Add (name, active).AddComponent<T> ();
	}

	/// <summary>
	/// Balises are active objects named by their code and kept in data.balises in call order, so B1
	/// is index 0. The answers array holds every accepted spelling, as "3" and "trois".
	/// </summary>
	void AddBalise (string code, string title, string header, params string[] answers) {
		BaliseHandler balise = Add<BaliseHandler> (code);
		balise.m_code = code;
		balise.m_title = title;
		balise.m_question = header;
		balise.m_answers = answers;
		balise.popup = popup;
		balise.popupText = popupText;
		balise.question = question;
		data.balises.Add (balise.gameObject);
	}

	public void Scan (string text) {
		var picture = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE }.Write (text);
		Color32[] pixels = new Color32[picture.Width * picture.Height];
		for (int i = 0; i < pixels.Length; i++) {
			// ZXing's pixel data has four bytes per pixel and a QR code is only black and white,
			// so the first byte of each pixel serves as the grey level for r, g and b.
			byte grey = picture.Pixels [i * 4];
			pixels [i] = new Color32 { r = grey, g = grey, b = grey };
		}
		// These static fields are what every WebCamTexture in the stub reports.
		WebCamTexture.pixelsWidth = picture.Width;
		WebCamTexture.pixelsHeight = picture.Height;
		WebCamTexture.pixels = pixels;
		questChoice.gameObject.SetActive (false);
		scanner.gameObject.SetActive (true);
		// This runs at most 100 frames 50 ms apart, about five seconds, and ends early once the
		// scanner object goes inactive or the error popup shows.
		for (int frame = 0; frame < 100 && scanner.gameObject.activeSelf && !scanner.m_errorPopup.activeSelf; frame++) {
			Thread.Sleep (50);
			scanner.gameObject.SendMessage ("Update");
		}
	}

	/// <summary>
	/// args[0] names the quest, args[1] is the text to scan and args[2] is the answer, which is
	/// read only if the scan closes the scanner.
	/// </summary>
	public static void Main (string[] args) {
		Scene scene = new Scene ();
		scene.questChoice.SetQuest (args [0]);
		Debug.Log ("Quête : " + scene.data.balisesJSON);
		scene.Scan (args [1]);
		// If the scanner is still open after Scan, escape is pressed and the run stops before any
		// question.
		if (scene.scanner.gameObject.activeSelf) {
			Input.keyDown = "escape";
			scene.scanner.gameObject.SendMessage ("Update");
			Debug.Log ("Scanner fermé : " + !scene.scanner.gameObject.activeSelf);
			return;
		}
		Debug.Log ("Popup : " + scene.popupText.text);
		scene.popup.PlayBalise ();
		Debug.Log ("Question : " + scene.question.thisHeader.text);
		scene.question.inputField.text = args [2];
		scene.question.CheckResult ();
		Debug.Log (scene.question.OVER_title.text + " " + scene.question.OVER_rightAnswer.text);
		scene.questChoice.gameObject.SendMessage ("Start");
	}
}
