using UnityEngine;

/// <summary>
/// Sets the level up from the saved mission: hands its rules to the HUD and the gun, and spawns its
/// animals.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public MissionInfo[] missionlist;
	public GunController guncontroller;

	void Start ()
	{
		MissionInfo mission = missionlist [PlayerPrefs.GetInt ("Levelnum")];
		GameGUI.instance.transport = mission.transport;
		guncontroller.infinitebullet = mission.infinitebullet;
		guncontroller.bulletslimit = mission.bulletslimit;
		spawn (mission.huntanimal, "Enemy");
		spawn (mission.attackedanimal, "Attacked");
		spawn (mission.otheranimals, "Friend");
		if (!mission.infinitebullet) {
			GameGUI.instance.showbulletcount (mission.bulletslimit);
		}
	}

	/// <summary>
	/// Each copy stands 4 units right of the one before it. Hunted animals count towards the level.
	/// </summary>
	void spawn (AnimalInformation[] animals, string tag)
	{
		foreach (AnimalInformation info in animals) {
			for (int i = 0; i < info.animalcount; i++) {
				GameObject obj = Instantiate (info.animal);
				obj.tag = tag;
				obj.transform.position = info.animal.transform.position + Vector3.right * 4 * i;
				Animal animal = obj.GetComponent<Animal> ();
				animal.health = info.health;
				animal.state = info.state;
				obj.SetActive (true);
				if (tag == "Enemy") {
					GameGUI.instance.animalcount++;
					animal.count (1);
				}
			}
		}
	}
}
