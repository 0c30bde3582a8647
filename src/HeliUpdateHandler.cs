/*
 * Drives one helicopter's upgrade card in the shop. On enable it makes sure the first helicopter
 * is unlocked, then shows the lock state, the speed and fuel upgrade bars with their next prices,
 * and whether this helicopter is selected. The upgrade and buy methods spend from the shared
 * "Coins" pref, write the new level or unlock flag, and refresh the card. When coins fall short
 * they open the low-coin popup instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeliUpdateHandler : MonoBehaviour
{
	public HelicopterInfo helicopterinfo;

	[Header ("Speed")]
	public GameObject[] speedbars;
	public GameObject speedupgradebtn;
	public Text speedpricetext;

	[Header ("Fuel")]
	public GameObject[] fuelbars;
	public GameObject fuelupgradebtn;
	public Text fuelpricetext;

	[Header ("LockInfo")]
	public GameObject lockimage;
	public GameObject lockbox;

	public GameObject selectbtn;
	public GameObject selecttext;

	public Text cointext;
	public GameObject lowcoinpopup;

	public ScreenTracer screentracer;



	void OnEnable ()
	{
		if (!PlayerPrefs.HasKey ("Heli1Unlock")) {
			PlayerPrefs.SetInt ("Heli1Unlock", 1);
		}
		checklock ();
		checkhelicopter ();
		checkselection ();
	}

	void checkhelicopter ()
	{
		int speedvalue = PlayerPrefs.GetInt (helicopterinfo.currentspeedpref);
		// The bar loop runs from 0 through the level inclusive, so level 0 lights one bar. The
		// price shown is for the next level, and at the top level the upgrade button is hidden.
		for (int i = 0; i <= speedvalue; i++) {
			speedbars [i].SetActive (true);
		}
		if (speedvalue == helicopterinfo.speedvalue.Length - 1) {
			speedupgradebtn.SetActive (false);
		} else {
			speedpricetext.text = helicopterinfo.speedprice [speedvalue + 1].ToString ();
		}

		int fuelvalue = PlayerPrefs.GetInt (helicopterinfo.currentfuelpref);
		for (int i = 0; i <= fuelvalue; i++) {
			fuelbars [i].SetActive (true);
		}
		if (fuelvalue == helicopterinfo.fuelvalue.Length - 1) {
			fuelupgradebtn.SetActive (false);
		} else {
			fuelpricetext.text = helicopterinfo.fuelprice [fuelvalue + 1].ToString ();
		}
	}


	public void upgradespeedpressed ()
	{
		int speedvalue = PlayerPrefs.GetInt (helicopterinfo.currentspeedpref);
		// The check uses the price of the next level. Once the level is raised,
		// speedprice[speedvalue] is that same price. For example, at level 1 with a price of 500
		// and 700 coins, the level becomes 2 and coins drop to 200.
		if (PlayerPrefs.GetInt ("Coins") >= helicopterinfo.speedprice [speedvalue + 1]) {
			speedvalue++;
			PlayerPrefs.SetInt (helicopterinfo.currentspeedpref, speedvalue);
			checkhelicopter ();
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - helicopterinfo.speedprice [speedvalue]);
			cointext.text = PlayerPrefs.GetInt ("Coins").ToString ();
		} else {
			screentracer.nextscreen (lowcoinpopup);
		}
	}

	public void upgradefuelpressed ()
	{
		int fuelvalue = PlayerPrefs.GetInt (helicopterinfo.currentfuelpref);
		// Follows the same flow as the speed upgrade, using the fuel level and the fuel price
		// table.
		if (PlayerPrefs.GetInt ("Coins") >= helicopterinfo.fuelprice [fuelvalue + 1]) {
			fuelvalue++;
			PlayerPrefs.SetInt (helicopterinfo.currentfuelpref, fuelvalue);
			checkhelicopter ();
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - helicopterinfo.fuelprice [fuelvalue]);
			cointext.text = PlayerPrefs.GetInt ("Coins").ToString ();
		} else {
			screentracer.nextscreen (lowcoinpopup);
		}
	}




	public void selectpressed ()
	{
		PlayerPrefs.SetInt ("SelectedHelicopter", helicopterinfo.index);
		checkselection ();
	}

	/// <summary>
	/// Exactly one card shows the selected text: the one whose index matches "SelectedHelicopter".
	/// </summary>
	void checkselection ()
	{
		if (PlayerPrefs.GetInt ("SelectedHelicopter") == helicopterinfo.index) {
			selectbtn.SetActive (false);
			selecttext.SetActive (true);
		} else {
			selectbtn.SetActive (true);
			selecttext.SetActive (false);
		}
	}

	void checklock ()
	{
		// The lock overlay is only hidden here, never shown again, so a card starts locked and
		// opens once the unlock pref reads 1.
		if (PlayerPrefs.GetInt (helicopterinfo.unlockpref) == 1) {
			lockimage.SetActive (false);
			lockbox.SetActive (false);
		}
	}
	/// <summary>
	/// A successful purchase also selects the helicopter straight away.
	/// </summary>
	public void buyhelicopter ()
	{
		if (PlayerPrefs.GetInt ("Coins") >= helicopterinfo.unlockprice) {
			PlayerPrefs.SetInt (helicopterinfo.unlockpref, 1);
			checklock ();
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - helicopterinfo.unlockprice);
			cointext.text = PlayerPrefs.GetInt ("Coins").ToString ();
			selectpressed ();
		} else {
			screentracer.nextscreen (lowcoinpopup);
		}
	}



}
