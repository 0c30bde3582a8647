using UnityEngine;

/// <summary>
/// One spawned animal: its health, and the state whose clip it plays. MissionManager sets both.
/// </summary>
public class Animal : MonoBehaviour
{
	public int health = 10;
	public AnimalInformation.State state;

	void Start ()
	{
		// A two-way state such as IdleorWalk picks one of its two clips. AlwaysIdle plays Idle.
		string[] clips = state.ToString ().Replace ("Always", "").Split ("or");
		GetComponent<Animation> ().Play (clips [Random.Range (0, clips.Length)]);
	}

	/// <summary>
	/// The shot that takes the last health reports a hunted animal's kill. Later shots report nothing.
	/// </summary>
	public void damage (int amount)
	{
		if (health <= 0) {
			return;
		}
		health -= amount;
		if (health <= 0 && tag == "Enemy") {
			count (-1);
			GameGUI.instance.reduceanimalcount ();
		}
	}

	/// <summary>
	/// Changes the HUD's count of this animal's species. The species is the prefab's name.
	/// </summary>
	public void count (int change)
	{
		GameGUI gui = GameGUI.instance;
		switch (gameObject.name) {
		case "Bear":
			gui.Bear += change;
			gui.countbear ();
			break;
		case "Deer":
			gui.Deer += change;
			gui.countdeer ();
			break;
		case "Elephant":
			gui.Elephant += change;
			gui.countelephant ();
			break;
		case "Lion":
			gui.Lion += change;
			gui.countlion ();
			break;
		case "Rhino":
			gui.Rhino += change;
			gui.countrhino ();
			break;
		case "Wolf":
			gui.Wolf += change;
			gui.countwolf ();
			break;
		case "Zebra":
			gui.Zebra += change;
			gui.countzebra ();
			break;
		}
	}
}
