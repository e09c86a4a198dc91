/*
 * Scans QR codes from the rear camera and opens the matching balise popup. Update copies each new
 * frame into a shared buffer. Once real frame dimensions are known, it starts a background thread
 * that decodes that buffer every 200 ms and checks the text against the known codes. The thread
 * reports back through flags, which Update reads on the main thread to open either the balise
 * popup or the error popup.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using ZXing;
using System;

public class QR : MonoBehaviour {

	private BarcodeReader m_Reader;
	private WebCamTexture m_Webcam;
	private GUITexture m_Feed;

	private Thread m_Thread;
	private Color32[] m_Capture;

	private int m_CamWidth;
	private int m_CamHeight;

	private bool canThreadRun;

	private bool m_QRNotFound;
	/// <summary>
	/// Set by the decoding thread and read in Update; volatile so the main thread sees the write.
	/// </summary>
	private volatile bool m_QRFound;
	private string m_QRCode;

	public GameObject fond;
	public GameObject m_MainCam;
	public GameObject m_GAME_MAIN;
	public RawImage feed;

	public GameObject m_errorPopup;

	/// <summary>
	/// Known balise codes; lookups stop at the first null entry.
	/// </summary>
	private string[] baliseCodes = new string[300];

	private Quaternion baseRotation;

	private bool m_CamInitialized;

	// Use this for initialization
	void Start()
	{
		canThreadRun = true;
		m_Reader = new BarcodeReader();
		m_Reader.AutoRotate = true;
		m_Reader.TryInverted = true;
		m_Reader.Options.TryHarder = true;

		m_Capture = null;

		m_Webcam = new WebCamTexture(1280, 720);

		baseRotation = feed.transform.rotation;

		foreach (var device in WebCamTexture.devices)
		{
			if (!device.isFrontFacing)
			{
				m_Webcam.deviceName = device.name;
				break;
			}
		}

		m_Webcam.Play();

		UpdateBaliseCodes();
		// Created here but started from Update, because decoding needs the camera's real width and
		// height.
		m_Thread = new Thread(DecodeQR);
		m_Thread.IsBackground = true;
		m_CamInitialized = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (m_Webcam.didUpdateThisFrame) {
			m_Capture = m_Webcam.GetPixels32 ();
			// Until the camera delivers real frames its reported width is tiny, so setup waits for
			// a width above 16.
			if (!m_CamInitialized && m_Webcam.width > 16)
			{
				m_CamInitialized = true;
				m_CamWidth = m_Webcam.width;
				m_CamHeight = m_Webcam.height;
				feed.rectTransform.sizeDelta = new Vector2(m_CamWidth, m_CamHeight);
				feed.transform.localPosition = new Vector3(0,0,0);
				feed.texture = m_Webcam;
				m_Thread.Start();
			}
		}
		
		// Finds the balise whose code matches; the flag is cleared only when a match is found.
		if(m_QRFound) {
			for (int i = 0; i < DataHandler.instance.balises.Count; i++) {
				if (DataHandler.instance.balises [i].GetComponent<BaliseHandler> ().m_code == m_QRCode) {
					preparePopup (DataHandler.instance.balises [i]);
					m_QRFound = false;
					break;
				}
			}
		}
		else if(m_QRNotFound)
		{
			m_QRNotFound = false;
			if(!m_errorPopup.activeSelf)
				m_errorPopup.SetActive(true);
		}

		if(Input.GetKeyDown("escape")) {
			if (m_Capture != null) {
				fond.SetActive (true);
				m_MainCam.SetActive (true);
				m_GAME_MAIN.SetActive (true);
				m_errorPopup.SetActive (false);

				GameObject.Find ("GAME_QRSCAN").SetActive (false);
			}
		}
	}

	private void DecodeQR()
	{

		while (canThreadRun) {
			try {
				// decode the current frame
				if (m_Capture != null) {
					var result = m_Reader.Decode (m_Capture, m_CamWidth, m_CamHeight);
					if (result != null) {
						Debug.Log ("QR found " + result.Text);
						CompareQR (result.Text);
						// Clearing the buffer stops the same frame being decoded again before
						// Update copies a new one.
						m_Capture = null;
					}
				}
				Thread.Sleep (200);
			} catch (Exception) {
				Thread.Sleep (200);
			}
		}
	}

	private void CompareQR(string code) {
		for (int i = 0; i < baliseCodes.Length; i++) {
			if (baliseCodes [i] == null)
				break;
			if (baliseCodes [i] == code) {
				
				Debug.Log ("QR exists!");
				m_QRCode = code;
				m_QRFound = true;
				return;
			}
		}
		Debug.Log ("QR not in database!");
		m_QRNotFound = true;
	}

	private void UpdateBaliseCodes() {
		for (int i = 0; i < DataHandler.instance.balises.Count; i++) {
			if (DataHandler.instance.balises [i] == null)
				break;
			baliseCodes [i] = DataHandler.instance.balises [i].GetComponent<BaliseHandler> ().m_code;
		}
	}

	void preparePopup(GameObject balise) {
		
		m_GAME_MAIN.SetActive (true);
		fond.SetActive (true);
		balise.GetComponent<BaliseHandler>().SetupText(true);
		m_MainCam.SetActive(true);
		GameObject.Find ("GAME_QRSCAN").SetActive (false);
	}

	void OnDestroy() {
		Debug.Log("DESTROYED");
		canThreadRun = false;
		m_Thread.Abort();
	}

	void OnDisable() {
		m_Webcam.Stop ();
	}

	void OnEnable() {
		// The flag only becomes true after Start creates the webcam, so the first enable skips
		// this; later ones refresh the codes and restart the camera stopped in OnDisable.
		if (m_CamInitialized) {
			UpdateBaliseCodes ();
			m_Webcam.Play ();

		}
		m_QRNotFound = false;
		m_QRFound = false;
	}



}
