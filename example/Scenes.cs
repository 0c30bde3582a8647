// The scenes that the editor holds, built in code for the engine stand-in: only the objects that the
// scripts name, wired as the editor would. There is no art: clips, sounds and images are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.load runs one of these builders with Engine.building set, so SetActive here only records
/// each flag; once the builder returns, load wakes the active root objects and their active
/// children, and that is when Awake and OnEnable run.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The root of the scene's UI, which the start program shows.
	/// </summary>
	public static GameObject canvas;

	/// <summary>
	/// This must run before Engine.load, which looks the builder up by index in Engine.scenes;
	/// Program passes 1 for the menu or 2 for gameplay, and any other index has no entry.
	/// </summary>
	public static void register ()
	{
		Engine.scenes [1] = menu;
		Engine.scenes [2] = gameplay;
	}

	static GameObject make (string name, GameObject parent = null, bool active = true, bool ui = true)
	{
		GameObject obj = new GameObject (name);
		// The RectTransform has to be added before the parent is set. AddComponent swaps it in for
		// the plain Transform, and only the transform present when parent is assigned joins the
		// parent's child list.
		if (ui) {
			obj.AddComponent<RectTransform> ();
		}
		obj.transform.parent = parent?.transform;
		// During a build this only stores the flag. An inactive object and everything under it
		// stay asleep, and GameObject.Find cannot see them, until something activates them.
		obj.SetActive (active);
		return obj;
	}

	static Text text (string name, GameObject parent)
	{
		return make (name, parent).AddComponent<Text> ();
	}

	static GameObject[] bars (string name, GameObject parent)
	{
		return new [] { make (name + "1", parent, false), make (name + "2", parent, false), make (name + "3", parent, false) };
	}

	static void menu ()
	{
		// Each scene makes its own AdsManager because load destroys the previous scene's objects;
		// its Awake sets AdsManager.instance when this root is woken.
		make ("AdsManager", null, true, false).AddComponent<AdsManager> ();
		make ("Leaderboard", null, true, false).AddComponent<Leaderboard> ().leaderboard_id = "hunters";
		canvas = make ("Menu");
		ScreenTracer tracer = canvas.AddComponent<ScreenTracer> ();
		GameObject popup = make ("LowCoinPopup", canvas, false);
		Text coins = text ("Coins", canvas);
		HelicopterInfo heli1 = new HelicopterInfo { index = 0, speedvalue = new [] { 1, 1.2f, 1.4f }, speedprice = new [] { 0, 100, 200 }, fuelvalue = new [] { 100, 120, 140 }, fuelprice = new [] { 0, 80, 160 } };
		// Heli2 shares heli1's value and price arrays by reference, so an element changed through
		// one card shows on the other.
		HelicopterInfo heli2 = new HelicopterInfo { index = 1, speedvalue = heli1.speedvalue, speedprice = heli1.speedprice, fuelvalue = heli1.fuelvalue, fuelprice = heli1.fuelprice, unlockprice = 300, currentspeedpref = "Heli2CurrentSpeed", currentfuelpref = "Heli2CurrentFuel", unlockpref = "Heli2Unlock" };
		foreach (HelicopterInfo info in new [] { heli1, heli2 }) {
			// Cards are named Heli1 and Heli2 from index + 1, and that is the name the click
			// command passes to GameObject.Find.
			GameObject card = make ("Heli" + (info.index + 1), canvas);
			HeliUpdateHandler handler = card.AddComponent<HeliUpdateHandler> ();
			handler.helicopterinfo = info;
			handler.speedbars = bars ("SpeedBar", card);
			handler.speedupgradebtn = make ("SpeedUpgrade", card);
			handler.speedpricetext = text ("SpeedPrice", handler.speedupgradebtn);
			handler.fuelbars = bars ("FuelBar", card);
			handler.fuelupgradebtn = make ("FuelUpgrade", card);
			handler.fuelpricetext = text ("FuelPrice", handler.fuelupgradebtn);
			handler.lockimage = make ("Lock", card);
			handler.lockbox = make ("Buy", card);
			text ("Price", handler.lockbox).text = info.unlockprice.ToString ();
			handler.selectbtn = make ("Select", card);
			handler.selecttext = make ("Selected", card);
			handler.cointext = coins;
			handler.lowcoinpopup = popup;
			handler.screentracer = tracer;
		}
	}

	static void gameplay ()
	{
		make ("AdsManager", null, true, false).AddComponent<AdsManager> ();
		// Each build overwrites canvas, so show always walks the scene that was loaded last.
		canvas = make ("GameGUI");
		GameGUI gui = canvas.AddComponent<GameGUI> ();
		gui.musicaudiosource = canvas.AddComponent<AudioSource> ();
		GameObject play = gui.gameplaypanel = make ("GamePlay", canvas);
		gui.bulletcounttext = text ("BulletCount", play);
		gui.lowammo = make ("LowAmmo", play, false);
		gui.pickuptext = make ("PickupText", play, false);
		gui.helipadtext = make ("HelipadText", play, false);
		gui.messagetext = text ("Message", play);
		// A new Image starts with fillAmount 1, so show prints this bar as fill 1.00 until a
		// script changes it.
		gui.fuelbar = make ("FuelBar", play).AddComponent<Image> ();
		gui.boxpos1 = make ("BoxPos1", play);
		gui.boxpos1.transform.position = new Vector3 (80, 600, 0);
		gui.boxpos2 = make ("BoxPos2", play);
		gui.boxpos2.transform.position = new Vector3 (80, 520, 0);
		GameObject[] boxes = new GameObject [7];
		string[] species = { "Bear", "Deer", "Elephant", "Lion", "Rhino", "Wolf", "Zebra" };
		for (int i = 0; i < 7; i++) {
			boxes [i] = make (species [i] + "Count", play, false);
			text ("Text", boxes [i]);
		}
		gui.bearcountbox = boxes [0];
		gui.deercountbox = boxes [1];
		gui.elephantcountbox = boxes [2];
		gui.lioncountbox = boxes [3];
		gui.rhinocountbox = boxes [4];
		gui.wolfcountbox = boxes [5];
		gui.zebracountbox = boxes [6];
		gui.gamepausepanel = make ("PausePanel", canvas, false);
		gui.gamecompletepanel = make ("CompletePanel", canvas, false);
		gui.nextlevelbtn = make ("NextLevel", gui.gamecompletepanel);
		gui.gameoverpanel = make ("GameOverPanel", canvas, false);
		gui.statespanel = make ("States", canvas, false);
		gui.levelnumtext = text ("Level", gui.statespanel);
		gui.animalhuntcounttext = text ("AnimalsHunted", gui.statespanel);
		gui.coinscollectedtext = text ("CoinsCollected", gui.statespanel);
		gui.fuelsavedtext = text ("FuelSaved", gui.statespanel);
		gui.bonuscoinstext = text ("BonusCoins", gui.statespanel);
		gui.totalcoinstext = text ("TotalCoins", gui.statespanel);
		gui.totalscoretext = text ("TotalScore", gui.statespanel);
		gui.loadingpanel = make ("LoadingPanel", canvas, false);
		gui.loadingbar = make ("LoadingBar", gui.loadingpanel).AddComponent<Image> ();
		gui.loadingbar.fillAmount = 0;
		gui.pickupobject = make ("PickupRope", null, false, false);

		GameObject ground = make ("Ground", null, true, false);
		ground.transform.position = new Vector3 (0, -0.5f, 0);
		// The slab is 1000 wide and 1 thick, centred at y -0.5, so its top face is at y 0; a ray
		// that misses every animal can still stop here.
		ground.AddComponent<BoxCollider> ().size = new Vector3 (1000, 1, 1000);
		GameObject helipad = make ("HeliPad", null, true, false);
		helipad.tag = "HeliPad";
		helipad.AddComponent<MapMarker> ();

		// The player stands at the origin, eyes 1.5 up, looking along +z at the animals.
		GameObject player = make ("Player", null, true, false);
		player.transform.position = new Vector3 (0, 1.5f, 0);
		GameObject view = make ("Camera", player, true, false);
		// Camera.main finds the first active object tagged MainCamera and takes its Camera, which
		// is added below.
		view.tag = "MainCamera";
		view.AddComponent<AudioListener> ();
		GameObject gunobj = make ("Gun", view, true, false);
		GunController gun = gunobj.AddComponent<GunController> ();
		gun.camera = view.AddComponent<Camera> ();
		gun.gunrotation = player.AddComponent<GunRotation> ();
		gun.fireanim = new AnimationClip { name = "Fire", length = 0.2f };
		gun.reloadanim = new AnimationClip { name = "Reload", length = 0.4f };
		Animation animation = gunobj.AddComponent<Animation> ();
		// The clips are registered under the names the gun uses; the Animation indexer gives null
		// for a name that was never added.
		animation.AddClip (gun.fireanim, "Fire");
		animation.AddClip (gun.reloadanim, "Reload");
		gunobj.AddComponent<AudioSource> ();
		gun.firesound = new AudioClip ();
		gun.reloadsound = new AudioClip ();
		gun.gun = make ("GunModel", gunobj, true, false);
		gun.hands = make ("Hands", gunobj, true, false);
		gun.zoomimage = make ("Scope", play, false);
		gun.groundhitparticle = make ("HitParticle", null, false, false);
		gun.bulletdetector = make ("BulletDetector", null, false, false);
		gun.guninfo = new GunInfo { damagevalue = new [] { 10, 20, 30 }, damageprice = new [] { 0, 100, 200 }, scopevalue = new [] { 40f, 30, 20 }, scopeprice = new [] { 0, 100, 200 } };

		// Animal prefabs, 20 ahead; MissionManager puts each copy 4 right of the one before.
		GameObject deer = animal ("Deer", 0), bear = animal ("Bear", 8), wolf = animal ("Wolf", 0);
		GameObject zebra = animal ("Zebra", -8), lion = animal ("Lion", 8);
		// MissionManager.Start picks missionlist [PlayerPrefs.GetInt ("Levelnum")]. An unsaved key
		// reads 0, so a fresh run plays the first mission, and a saved value must lie in 0 to 2.
		MissionManager missions = make ("MissionManager", null, true, false).AddComponent<MissionManager> ();
		missions.guncontroller = gun;
		// Mission 0 spawns 2 deer and 1 bear tagged Enemy, so the HUD's animal count reaches 3. In
		// mission 1 only the 2 wolves count; the lion is tagged Attacked and the zebra Friend.
		missions.missionlist = new [] {
			mission (new [] { hunt (deer, 2, AnimalInformation.State.IdleorWalk), hunt (bear, 1, AnimalInformation.State.Idle) }, none, none),
			mission (new [] { hunt (wolf, 2, AnimalInformation.State.Run) }, new [] { hunt (lion, 1, AnimalInformation.State.Attack) }, new [] { hunt (zebra, 1, AnimalInformation.State.Walk) }),
			mission (new [] { hunt (deer, 2, AnimalInformation.State.AlwaysIdle) }, none, none),
		};
		// The mission helper sets only the three arrays, so other rules are set afterwards.
		// Mission 1 gets 3 bullets, which MissionManager.Start shows on the HUD.
		missions.missionlist [1].infinitebullet = false;
		missions.missionlist [1].bulletslimit = 3;
		missions.missionlist [2].transport = true;
	}

	static AnimalInformation[] none = new AnimalInformation [0];

	static MissionInfo mission (AnimalInformation[] hunted, AnimalInformation[] attacked, AnimalInformation[] others)
	{
		return new MissionInfo { huntanimal = hunted, attackedanimal = attacked, otheranimals = others };
	}

	/// <summary>
	/// Health is not set here, so each spawned copy takes AnimalInformation's own default health.
	/// </summary>
	static AnimalInformation hunt (GameObject animal, int count, AnimalInformation.State state)
	{
		return new AnimalInformation { animal = animal, animalcount = count, state = state };
	}

	static GameObject animal (string name, float x)
	{
		// The prefab itself stays inactive: load never wakes it, raycasts skip it, and only the
		// active copies that spawn makes take part.
		GameObject obj = make (name, null, false, false);
		obj.transform.position = new Vector3 (x, 1, 20);
		obj.AddComponent<Animal> ();
		// The box spans 1 either side of y 1, from 0 to 2, so it stands on the ground's top. A ray
		// from the eye at (0, 1.5, 0) along +z meets a deer at x 0 at distance 19, its near face.
		obj.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 2);
		Animation animation = obj.AddComponent<Animation> ();
		// Animal.Start drops "Always" and splits its state name on "or", so every state these
		// missions use, such as IdleorWalk or AlwaysIdle, names one of these four clips.
		foreach (string clip in new [] { "Idle", "Walk", "Run", "Attack" }) {
			animation.AddClip (new AnimationClip { name = clip }, clip);
		}
		return obj;
	}
}
