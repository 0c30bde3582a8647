/*
 * Holds one mission's setup as an asset made from the Create menu: its mission type, three lists
 * of animal entries, ammo settings and display texts, where each entry gives an animal object, a
 * count, a health and a behaviour state.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "New MissionInfo")]
public class MissionInfo : ScriptableObject
{
	// These are the values set on the prefab/in the editor
	public MissionType missiontype;
	public AnimalInformation[] huntanimal;
	public AnimalInformation[] attackedanimal;
	public AnimalInformation[] otheranimals;
	public bool infinitebullet = true;
	public bool transport;
	public int bulletslimit = 10;
	public enum MissionType{Hunting,Wild,Farm};
	public string levelnumtext=string.Empty;
	public string missiontypetext=string.Empty;
	public string ammotext=string.Empty;
	public string briefingtext=string.Empty;
	public string objectivetext=string.Empty;
	public string damagetext=string.Empty;
	public string fueltext=string.Empty;
	public string speedtext=string.Empty;
}
/// <summary>
/// Serializable, so arrays of these entries can be edited inside the mission asset.
/// </summary>
[System.Serializable]
public class AnimalInformation
{
	public GameObject animal;
	public int animalcount;
	public int health=10;
	public State state = State.AlwaysIdle;

	public enum State
	{
		AlwaysIdle,
		Idle,
		Walk,
		Run,
		IdleorWalk,
		IdleorRun,
		WalkorRun,
		Attack
	}
}
