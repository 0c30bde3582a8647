using UnityEngine;

/// <summary>
/// Opens the menu's screens and popups.
/// </summary>
public class ScreenTracer : MonoBehaviour
{
	public void nextscreen (GameObject screen)
	{
		screen.SetActive (true);
	}
}
