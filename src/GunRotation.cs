/*
 * Turns touch-stick input into a smoothed first-person look rotation. Each frame it adds the
 * scaled input and optional hand-shake noise to target angles. The applied angles then ease toward
 * those targets, are clamped, and are written onto FPSmain or this object relative to the rotation
 * captured in Start. GunController halves and restores the sensitivity through the two adjust
 * methods when zooming.
 */
using UnityEngine;

public class GunRotation : MonoBehaviour {

	public GameObject FPSmain;
	
	[HideInInspector]
	public float sensitivityXMult = 1;
	[HideInInspector]
	public float sensitivityYMult = 1;

	public float sensitivityX = 15f;
	public float sensitivityY = 15f;
	
	public float minimumX = -360f;  
	public float maximumX = 360f;
	
	public float minimumY = -60f;
	public float maximumY = 60f;

	private Vector2 mouseDirection;
	[HideInInspector]
	public Vector3 direction;

	public float delayMouse = 3f;

	// Noise (makes unreliable hand when aiming);
	public bool Noise;//Turn On/Off
	public float noiseX = 0.1f;
	public float noiseY = 0.1f;

	//Mobile Controls
	public TouchScreenVal touchAim;
	public float TouchSensMult = 0.05f;
	
	float breathHolderValtarget = 1;
	float breathHolderVal = 1;

	float rotationX = 0f;  
	float rotationY = 0f;
	float rotationXtemp = 0f;  
	float rotationYtemp = 0f;

	Quaternion originalRotation;

	/// <summary>
	/// These hold the sensitivities captured at Start, so zoom can halve them and restore them
	/// without drift.
	/// </summary>
	float tempsensitivityX;
	float tempsensitivityY;

	float noisedeltaX;
	float noisedeltaY;

	void Start () {
		if (FPSmain) {
			originalRotation = FPSmain.transform.localRotation;
		} else {
			originalRotation = transform.localRotation;
		}

		tempsensitivityX = sensitivityX;
		tempsensitivityY = sensitivityY;
	}

	public void Aim (Vector2 direction) {
		mouseDirection = direction;
	} 

	void Update () {

		Vector3 dirMouse = new Vector3 (CnControls.CnInputManager.GetAxis ("TouchHor"), CnControls.CnInputManager.GetAxis ("TouchVer")) * TouchSensMult;
		Aim (dirMouse);

		if (Noise) {
			// The noise target is cos or sin of time, times a random integer from -10 to 9,
			// divided by 5, times noiseX. The offset moves 1/100 of the way toward that target
			// each frame, and scaled time freezes it while paused.
			noisedeltaX += (Mathf.Cos (Time.time) * Random.Range (-10, 10) / 5 * noiseX - noisedeltaX) / 100 * Time.timeScale;
			noisedeltaY += (Mathf.Sin (Time.time) * Random.Range (-10, 10) / 5 * noiseY - noisedeltaY) / 100 * Time.timeScale;
		} else {
			noisedeltaX = 0;
			noisedeltaY = 0;
		}

		rotationXtemp += mouseDirection.x * sensitivityX * sensitivityXMult + noisedeltaX * breathHolderVal;
		rotationYtemp += mouseDirection.y * sensitivityY * sensitivityYMult + noisedeltaY * breathHolderVal;
		// With delayMouse at 3, the applied angle covers a third of the remaining gap to the
		// target each frame. Input still builds up in the temp values while timeScale is 0, and
		// the view catches up on resume.
		rotationX += (rotationXtemp - rotationX) / delayMouse * Time.timeScale;
		rotationY += (rotationYtemp - rotationY) / delayMouse * Time.timeScale;

		// Yaw that reaches a full turn resets to 0 together with its target, so the easing does
		// not spin back through 360 degrees.
		if (rotationX >= 360) {
			rotationX = 0;
			rotationXtemp = 0;
		}
		if (rotationX <= -360) {
			rotationX = 0;
			rotationXtemp = 0;
		}

		rotationX = ClampAngle (rotationX, minimumX, maximumX);
		rotationY = ClampAngle (rotationY, minimumY, maximumY);
		rotationYtemp = ClampAngle (rotationYtemp, minimumY, maximumY);

		Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
		Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, Vector3.left);

		if (FPSmain) {
			FPSmain.transform.localRotation = originalRotation * xQuaternion * yQuaternion;
		} else {
			transform.localRotation = originalRotation * xQuaternion * yQuaternion;
		}

		breathHolderVal += (breathHolderValtarget - breathHolderVal) / 10;
	}

	/// <summary>
	/// The angle is wrapped once into about -360 to 360 and then clamped; for example, 370 becomes
	/// 10 before the clamp.
	/// </summary>
	static float ClampAngle (float angle, float min, float max) {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp (angle, min, max);
    }

	/// <summary>
	/// Halves the sensitivity captured at Start, for example from 15 to 7.5.
	/// </summary>
	public void adjustzoominsensitivity () {
		sensitivityX = tempsensitivityX / 2;
		sensitivityY = tempsensitivityY / 2;
	}

	public void adjustzoomoutsensitivity () {
		sensitivityX = tempsensitivityX;
		sensitivityY = tempsensitivityY;
	}

}
