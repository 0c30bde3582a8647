/*
 * Runs the in-level HUD and the end-of-level flow for a hunting level. Gun and pickup code report
 * shots, kills and deliveries through the static instance, which updates the shared counters
 * animalcount, transportcount, coins and score. Once a level is won or lost, the isgameover flag
 * ensures that only one end panel is shown. showstates then adds the run's coins and score to the
 * saved totals in PlayerPrefs. Restart, home and next-level all load a scene asynchronously behind
 * a loading bar that releases activation once it fills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameGUI : MonoBehaviour
{
	public static GameGUI instance;

	[Header ("GamePlay")]
	public GameObject gameplaypanel;
	public Text bulletcounttext;
	public GameObject lowammo;

	[HideInInspector]
	public bool transport;
	int transportcount;
	public GameObject pickuptext;
	public GameObject helipadtext;
	public GameObject pickupobject;

	public Text messagetext;

	public AudioSource musicaudiosource;

	[Header ("GamePause")]
	public GameObject gamepausepanel;

	[Header ("GameComplete")]
	public GameObject gamecompletepanel;
	public GameObject nextlevelbtn;
	public int animalcount;


	[Header ("GameOver")]
	public GameObject gameoverpanel;

	bool isgameover;


	[Header ("AnimalCount")]
	public int Bear;
	public int Deer;
	public int Elephant;
	public int Lion;
	public int Rhino;
	public int Wolf;
	public int Zebra;

	public GameObject bearcountbox;
	Text beartext;

	public GameObject deercountbox;
	Text deertext;

	public GameObject elephantcountbox;
	Text elephanttext;

	public GameObject lioncountbox;
	Text liontext;

	public GameObject rhinocountbox;
	Text rhinotext;

	public GameObject wolfcountbox;
	Text wolftext;

	public GameObject zebracountbox;
	Text zebratext;


	bool pos1 = true;
	bool pos2 = true;

	public GameObject boxpos1, boxpos2;


	[Header ("States")]
	public GameObject statespanel;
	public Image fuelbar;
	int coins, score;
	public int levelnum;
	public Text levelnumtext;
	public Text animalhuntcounttext;
	public Text coinscollectedtext;
	public Text fuelsavedtext;
	public Text bonuscoinstext;
	public Text totalcoinstext;
	public Text totalscoretext;

	[Header ("LoadingPanel")]
	public GameObject loadingpanel;
	public Image loadingbar;
	public AsyncOperation result;


	/// <summary>
	/// Sets the static instance before any Start runs, so other scripts can use GameGUI.instance. A
	/// missing "Music" key reads as 0, so music starts muted until that pref is set to a non-zero
	/// value.
	/// </summary>
	void Awake ()
	{
		instance = this;
		if (PlayerPrefs.GetInt ("Music") == 0) {
			musicaudiosource.volume = 0;
		}
	}

	/// <summary>
	/// The stored "Levelnum" is zero-based, so it is raised by one for display; stored 0 shows as
	/// "Level:1".
	/// </summary>
	void Start ()
	{
		levelnum = PlayerPrefs.GetInt("Levelnum");

		levelnum++;


		// The count boxes are filled two seconds in, reading the per-type animal counts set for
		// this level.
		Invoke ("selectbox", 2);
		AdsManager.instance.hideBanner ();
		AdsManager.instance.loadInterstitial (0);


	}


	/// <summary>
	/// Low-ammo warning stays on once shown. In transport mode the level is lost when bullets run
	/// out and transportcount differs from animalcount; with animalcount 3 and transportcount 3 it
	/// is not lost. Otherwise it is lost when bullets run out while animals remain. The loss is
	/// delayed by 2 s.
	/// </summary>
	public void showbulletcount (int count)
	{
		bulletcounttext.text = count.ToString ();
		if (count <= 2) {
			lowammo.SetActive (true);
		}

		if (transport) {
			if (count <= 0 && animalcount != transportcount) {
				Invoke ("gameover", 2);
			}

		} else {
			if (count <= 0 && animalcount > 0) {
				Invoke ("gameover", 2);
			}
		}
	}

	/// <summary>
	/// Each kill adds 10 coins and 5 score, so score / 5 later gives the number of kills. In
	/// transport mode a kill raises transportcount and shows the pickup prompt instead of lowering
	/// animalcount.
	/// </summary>
	public void reduceanimalcount ()
	{
		if (transport) {
			transportcount++;
			coins += 10;
			score += 5;
			if (transportcount > 0) {
				pickuptext.SetActive (true);
				pickupobject.SetActive (true);
			}
		} else {
			animalcount--;
			coins += 10;
			score += 5;
		}

		// The isgameover flag makes this schedule the complete panel only once, and it also blocks
		// a later gameover call.
		if (animalcount <= 0 && !isgameover) {
			isgameover = true;
			Invoke ("showgamecompletepanel", 2);
		}
	}

	/// <summary>
	/// Called when a downed animal is delivered in transport mode. The last delivery lights the
	/// helipad text and turns on the map marker of the object tagged "HeliPad".
	/// </summary>
	public void reducetransportcount ()
	{
		if (transport) {
			transportcount--;
			if (transportcount <= 0) {
				pickuptext.SetActive (false);
				pickupobject.SetActive (false);
			}
			animalcount--;
			if (animalcount <= 0) {
				helipadtext.SetActive (true);
				GameObject helipad = GameObject.FindGameObjectWithTag ("HeliPad");
				if (helipad) {
					helipad.GetComponent<MapMarker> ().isActive = true;
				}
			}
		}

	}

	/// <summary>
	/// Completes a transport level once every animal has been delivered and the player is on the
	/// helipad.
	/// </summary>
	public void checkcountonhelipad ()
	{
		if (animalcount <= 0 && transport && !isgameover) {
			isgameover = true;
			Invoke ("showgamecompletepanel", 2);
		}
	}



	/// <summary>
	/// With timeScale at 0, scaled-time Invoke calls and gun-aim smoothing stop. Turning off the
	/// main camera's listener silences all audio.
	/// </summary>
	public void pausepressed ()
	{
		Time.timeScale = 0;
		gamepausepanel.SetActive (true);

		Camera.main.GetComponent<AudioListener> ().enabled = false;
		AdsManager.instance.showBanner ();
	}

	public void resumepressed ()
	{
		AdsManager.instance.hideBanner ();
		Time.timeScale = 1;
		gamepausepanel.SetActive (false);
		Camera.main.GetComponent<AudioListener> ().enabled = true;
	}

	/// <summary>
	/// timeScale must be set back to 1 because InvokeRepeating runs on scaled time, and
	/// startloading would never tick after a pause. Scene activation is held back until the bar
	/// fills.
	/// </summary>
	public void restratpressed ()
	{
		Time.timeScale = 1;
		loadingpanel.SetActive (true);
		result = SceneManager.LoadSceneAsync (2);
		result.allowSceneActivation = false;
		InvokeRepeating ("startloading", 0.1f, 0.1f);
		AdsManager.instance.showInterstitial (0);
	}

	public void homepressed ()
	{
		Time.timeScale = 1;
		loadingpanel.SetActive (true);
		result = SceneManager.LoadSceneAsync (1);
		result.allowSceneActivation = false;
		InvokeRepeating ("startloading", 0.1f, 0.1f);
		AdsManager.instance.showInterstitial (0);
	}


	void showgamecompletepanel ()
	{
		gamecompletepanel.SetActive (true);
		unlocknextlevel ();
		showstates ();
		AdsManager.instance.showBanner ();
	}


	public void nextlevelpressed ()
	{
		// Moves the saved level forward, then reloads the gameplay scene (build index 2), which
		// reads the new value in Start.
		PlayerPrefs.SetInt ("Levelnum", PlayerPrefs.GetInt ("Levelnum") + 1);
		restratpressed ();
	}

	/// <summary>
	/// Hides the next button on the last mission. HuntingLevel is raised to num + 1 only when it is
	/// not already past num. With 5 missions and num 2, a HuntingLevel of 2 becomes 3. With num 4
	/// the button is hidden and nothing is unlocked.
	/// </summary>
	void unlocknextlevel ()
	{
		GameObject mm = GameObject.Find ("MissionManager");
		if (mm) {
			MissionManager MM = mm.GetComponent<MissionManager> ();
			int num = PlayerPrefs.GetInt ("Levelnum");
			if (num >= MM.missionlist.Length - 1) {
				nextlevelbtn.SetActive (false);
			}
			if (PlayerPrefs.GetInt ("HuntingLevel") <= num && num < MM.missionlist.Length - 1) {
				num++;
				PlayerPrefs.SetInt ("HuntingLevel", num);
			}
		}
	}

	public void gameover ()
	{
		if (!isgameover) {
			isgameover = true;
			// Unlike the complete panel, losing also hides the gameplay panel.
			gameplaypanel.SetActive (false);
			gameoverpanel.SetActive (true);
			showstates ();
			AdsManager.instance.showBanner ();
		}
	}

	/// <summary>
	/// Types are checked in a fixed order, Bear through Zebra, and the first two with a positive
	/// count take the two slots. A third qualifying type still gets its text set, but selectboxpos
	/// neither moves nor activates its box.
	/// </summary>
	void selectbox ()
	{
		if (Bear > 0) {
			selectboxpos (bearcountbox);
			countbear ();
		}
		if (Deer > 0) {
			selectboxpos (deercountbox);
			countdeer ();
		}
		if (Elephant > 0) {
			selectboxpos (elephantcountbox);
			countelephant ();
		}
		if (Lion > 0) {
			selectboxpos (lioncountbox);
			countlion ();
		}
		if (Rhino > 0) {
			selectboxpos (rhinocountbox);
			countrhino ();
		}
		if (Wolf > 0) {
			selectboxpos (wolfcountbox);
			countwolf ();
		}
		if (Zebra > 0) {
			selectboxpos (zebracountbox);
			countzebra ();
		}
	}

	void selectboxpos (GameObject obj)
	{
		if (pos1) {
			obj.GetComponent<RectTransform> ().position = boxpos1.GetComponent<RectTransform> ().position;
			pos1 = false;
			obj.SetActive (true);
		} else if (pos2) {
			obj.GetComponent<RectTransform> ().position = boxpos2.GetComponent<RectTransform> ().position;
			pos2 = false;
			obj.SetActive (true);
		}
	}


	/// <summary>
	/// Each count method finds and caches the box's child named "Text" on first use, then writes
	/// the current count.
	/// </summary>
	public void countbear ()
	{
		if (!beartext) {
			beartext = bearcountbox.transform.Find ("Text").GetComponent<Text> ();
		}
		beartext.text = Bear.ToString ();
	}

	public void countdeer ()
	{
		if (!deertext) {
			deertext = deercountbox.transform.Find ("Text").GetComponent<Text> ();
		}
		deertext.text = Deer.ToString ();
	}

	public void countelephant ()
	{
		if (!elephanttext) {
			elephanttext = elephantcountbox.transform.Find ("Text").GetComponent<Text> ();
		}
		elephanttext.text = Elephant.ToString ();
	}

	public void countlion ()
	{
		if (!liontext) {
			liontext = lioncountbox.transform.Find ("Text").GetComponent<Text> ();
		}
		liontext.text = Lion.ToString ();
	}

	public void countrhino ()
	{
		if (!rhinotext) {
			rhinotext = rhinocountbox.transform.Find ("Text").GetComponent<Text> ();
		}
		rhinotext.text = Rhino.ToString ();
	}

	public void countwolf ()
	{
		if (!wolftext) {
			wolftext = wolfcountbox.transform.Find ("Text").GetComponent<Text> ();
		}
		wolftext.text = Wolf.ToString ();
	}

	public void countzebra ()
	{
		if (!zebratext) {
			zebratext = zebracountbox.transform.Find ("Text").GetComponent<Text> ();
		}
		zebratext.text = Zebra.ToString ();
	}

	/// <summary>
	/// Fuel left adds bonus coins: a fillAmount of 0.47 truncates to 4, giving 40 bonus coins. With
	/// 30 collected coins, 70 is added to the saved "Coins". This runs only once per level, because
	/// both of its callers sit behind the isgameover flag.
	/// </summary>
	void showstates ()
	{
		levelnumtext.text = "Level:" + levelnum;
		animalhuntcounttext.text = (score / 5).ToString ();

		coinscollectedtext.text = coins.ToString ();
		int fuelvalue = (int)(fuelbar.fillAmount * 10);
		fuelsavedtext.text = fuelvalue.ToString ();
		int fuelcoins = fuelvalue * 10;
		bonuscoinstext.text = fuelcoins.ToString ();

		int totalcoins = fuelcoins + coins;
		totalcoinstext.text = totalcoins.ToString ();
		totalscoretext.text = score.ToString ();
		statespanel.SetActive (true);

		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + totalcoins);
		PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + score);
	}

	void startloading ()
	{
		// The bar gains 0.03 every 0.1 s, so it needs 34 ticks, about 3.4 s, to reach 1.
		// CancelInvoke with no arguments also stops every other pending Invoke on this component.
		loadingbar.fillAmount += 0.03f;
		if (loadingbar.fillAmount >= 1) {
			CancelInvoke ();
			result.allowSceneActivation = true;
		}
	}
}
