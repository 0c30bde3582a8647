using UnityEngine;

[CreateAssetMenu(fileName = "New HelicopterInfo")]
public class HelicopterInfo : ScriptableObject
{
	// These are the values set on the prefab/in the editor
	public float[] speedvalue;
	public int[] speedprice;
	public int[] fuelvalue;
	public int[] fuelprice;
	public int index;
	public int unlockprice = 100;

	//These are the PlayerPref keys, could be changed to private string and set in editor if preferable
	public string currentspeedpref="Heli1CurrentSpeed";
	public string currentfuelpref="Heli1CurrentFuel";
	public string unlockpref="Heli1Unlock";
}
