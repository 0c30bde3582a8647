using UnityEngine;

/// <summary>
/// These initializers only seed newly created assets; existing assets keep the values saved in
/// them.
/// </summary>
[CreateAssetMenu(fileName = "New GunInfo")]
public class GunInfo : ScriptableObject
{
	// These are the values set on the prefab/in the editor
	public int[] damagevalue;
	public int[] damageprice;
	public float[] scopevalue;
	public int[] scopeprice;

	//These are the PlayerPref keys, could be changed to private string and set in editor if preferable
	public string currentdamagepref="Gun1CurrentDamage";
	public string currentscopepref="Gun1CurrentScope";
}
