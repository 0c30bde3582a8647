/*
 * Reports the saved total score to a Play Games leaderboard and opens its UI. Awake activates the
 * platform, tries to sign in, and seeds "leader_score", which holds the last score reported
 * successfully. A score is sent only when the saved "Score" is higher than that value, and
 * "leader_score" is updated only in a successful report callback.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class Leaderboard : MonoBehaviour
{
	public static Leaderboard instance;
	public string leaderboard_id;

	void Awake ()
	{
		instance = this;

		// Any exception from activation or sign-in is caught, so Awake still goes on to seed
		// leader_score.
		try {
			PlayGamesPlatform.Activate ();
			if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
					}
				});
			}

		} catch (Exception) {
			
		}


		if (!PlayerPrefs.HasKey ("leader_score")) {
			PlayerPrefs.SetInt ("leader_score", 0);
		}


	}



	/// <summary>
	/// Posts without prompting a sign-in; it does nothing when the user is not authenticated.
	/// </summary>
	public void directscorepost ()
	{
		if (PlayerPrefs.GetInt ("Score") > PlayerPrefs.GetInt ("leader_score") && Social.localUser.authenticated) {
			Social.ReportScore (PlayerPrefs.GetInt ("Score"), leaderboard_id, (bool s) => {
				if (s) {
					PlayerPrefs.SetInt ("leader_score", PlayerPrefs.GetInt ("Score"));
				}
			});
		}
	}

	public void ShowLeaderBoard ()
	{
		// In this branch the leaderboard UI opens only after the report succeeds. An
		// unauthenticated user is asked to sign in before the report is sent.
		if (PlayerPrefs.GetInt ("Score") > PlayerPrefs.GetInt ("leader_score")) {
			if (Social.localUser.authenticated) {
				Social.ReportScore (PlayerPrefs.GetInt ("Score"), leaderboard_id, (bool s) => {
					if (s) {
						PlayerPrefs.SetInt ("leader_score", PlayerPrefs.GetInt ("Score"));
						Social.ShowLeaderboardUI ();
					}
				});
			} else if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						Social.ReportScore (PlayerPrefs.GetInt ("Score"), leaderboard_id, (bool s) => {
							if (s) {
								PlayerPrefs.SetInt ("leader_score", PlayerPrefs.GetInt ("Score"));
								Social.ShowLeaderboardUI ();
							}
						});
					}
				});
			}
		} else {
			if (Social.localUser.authenticated) {
				Social.ShowLeaderboardUI ();
			} else if (!Social.localUser.authenticated) {
				Social.localUser.Authenticate ((bool success) => {
					if (success) {
						Social.ShowLeaderboardUI ();
					}
				});
			}

		}
	}




}
