/*
 * Fires a hitscan shot from the camera and handles reload timing and scope zoom. Firing plays the
 * fire animation, schedules the reload, raycasts up to 500 units and then routes the hit by tag.
 * Damage and scoped field of view come from the GunInfo upgrade levels saved in PlayerPrefs. Zoom
 * toggles the scope overlay and halves aim sensitivity through GunRotation.
 */
using UnityEngine;

public class GunController : MonoBehaviour
{
	[Header ("Fire")]
	public AnimationClip fireanim;
	Animation animation;
	public float fireanimspeed = 1;
	float firetime;

	public AudioClip firesound;

	public Camera camera;

	[HideInInspector]
	public bool infinitebullet = true;
	[HideInInspector]
	public int bulletslimit = 10;
	AudioSource audiosource;

	public int damage = 10;

	public GameObject groundhitparticle;
	public GameObject bulletdetector;

	[Header ("Reload")]
	public AnimationClip reloadanim;
	public AudioClip reloadsound;

	[Header ("Zoom")]
	public GameObject zoomimage;
	bool iszoom;
	public float zoomoutvalue = 60;
	public float zoominvalue = 50;
	public GameObject gun;
	public GameObject hands;
	public GunRotation gunrotation;

	public GunInfo guninfo;


	void Start () {
		animation = GetComponent<Animation> ();
		animation [fireanim.name].speed = fireanimspeed;
		audiosource = GetComponent<AudioSource> ();

		// The saved upgrade levels index into GunInfo's arrays; a missing pref reads as 0 and
		// picks the first entry.
		int damagevalue = PlayerPrefs.GetInt (guninfo.currentdamagepref);
		damage = guninfo.damagevalue [damagevalue];

		int scopevalue = PlayerPrefs.GetInt (guninfo.currentscopepref);
		zoominvalue = guninfo.scopevalue [scopevalue];

		if (PlayerPrefs.GetInt ("Sound") == 0) {
			audiosource.volume = 0;
		}
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.F)) {
			fire ();
		}

		if (Input.GetKeyDown (KeyCode.Z)) {
			zoom ();
		}
	}

	public void fire () {
		if (Time.time > firetime && bulletslimit > 0) {
			animation.Play (fireanim.name);
			audiosource.PlayOneShot (firesound);

			// Blocks firing for the fire clip plus 0.1 s. The reload invoked at the end of the
			// clip then adds the reload clip's length. For example, with a 0.5 s fire clip and a 1
			// s reload fired at t = 10, firetime becomes 10.6 and then 11.6.
			firetime = Time.time + fireanim.length + 0.1f;

			Invoke ("reloadgun", fireanim.length);

			RaycastHit rhit;
			if (Physics.Raycast (camera.transform.position, camera.transform.forward, out rhit, 500)) {
				if (rhit.collider.tag == "Enemy") {
					rhit.collider.GetComponent<Animal> ().damage (damage);
				}
				// Hitting an animal tagged "Friend" or "Attacked" ends the level. Any other hit,
				// including an "Enemy", shows the ground-hit particle at the impact point. The
				// particle is toggled off first so it restarts on each shot.
				if (rhit.collider.tag == "Friend" || rhit.collider.tag == "Attacked") {
					rhit.collider.GetComponent<Animal> ().damage (damage);
					GameGUI.instance.gameover ();
				} else {
					groundhitparticle.SetActive (false);
					groundhitparticle.transform.position = rhit.point;
					groundhitparticle.SetActive (true);
				}

				bulletdetector.transform.position = rhit.point;
				bulletdetector.SetActive (true);
			}

			// When scoped, the camera pitch kicks by 3 degrees and zoomanim reverses it 0.2 s
			// later.
			if (iszoom) {
				Vector3 angle = camera.transform.localEulerAngles;
				angle.x -= 3;
				camera.transform.localEulerAngles = angle;
				Invoke ("zoomanim", 0.2f);
			}

			if (!infinitebullet) {
				bulletslimit--;
				GameGUI.instance.showbulletcount (bulletslimit);
			}
		}
	}

	void zoomanim () {
		Vector3 angle = camera.transform.localEulerAngles;
		angle.x += 3;
		camera.transform.localEulerAngles = angle;
	}

	void reloadgun () {
		audiosource.PlayOneShot (reloadsound);
		animation.Play (reloadanim.name);
		firetime += reloadanim.length;
	}

	public void zoom () {
		iszoom = !iszoom;

		if (iszoom) {
			zoomimage.SetActive (true);
			camera.fieldOfView = zoominvalue;
			gun.SetActive (false);
			hands.SetActive (false);
			gunrotation.adjustzoominsensitivity ();
		} else {
			zoomimage.SetActive (false);
			camera.fieldOfView = zoomoutvalue;
			gun.SetActive (true);
			hands.SetActive (true);
			gunrotation.adjustzoomoutsensitivity ();
		}
	}

}
