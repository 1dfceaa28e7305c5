using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using Prime31;

/// <summary>
/// Marker attribute; its constructor ignores the type it is given.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute( Type type )
	{
	}
}
/// <summary>
/// Boot object that subscribes to Play Games sign-in and score events, starts sign-in, and draws a
/// full-screen splash while show_splash is true. It survives scene loads and loads scene 1 after 3
/// seconds. Setting show_leaderboard makes Update, once signed in, either submit the stored best or
/// open the leaderboards. The submit's success handler then opens them. Status strings go into the
/// static text.
/// </summary>
public class Gamecenter: MonoBehaviour
	
{
	public Texture2D splash;
	public static bool show_leaderboard;
	public static string text;
	public static bool show_splash = true;
	// Use this for initialization
	void Start () {
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
		GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;

		PlayGameServices.authenticate();
		show_leaderboard = false;
		text = "none";
		// Seeded with 0 so the first best score above 0 gets submitted.
		if (!PlayerPrefs.HasKey ("last_leader_score")) {
			PlayerPrefs.SetInt ("last_leader_score", 0);
		}
		DontDestroyOnLoad (gameObject);
		Invoke ("nextscene", 3);
	}

	void nextscene()
	{
		SceneManager.LoadScene (1);
	}

	// Update is called once per frame
	void Update () {
		if (show_leaderboard) {
			if (PlayGameServices.isSignedIn ()) {

				if (PlayerPrefs.GetInt ("best") > PlayerPrefs.GetInt ("last_leader_score")) {
					PlayGameServices.submitScore ("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("best"), string.Empty);
				} else {
					PlayGameServices.showLeaderboards ();
				}
				// The flag is cleared only when signed in, so a request waits until sign-in
				// succeeds.
				show_leaderboard = false;
			}
		}
	}

	void OnGUI()
	{
		if (show_splash) {
			GUI.DrawTexture (new Rect (Screen.width * 0, Screen.height * 0, Screen.width * 1, Screen.height * 1), splash);
		}

	}
	void authenticationSucceededEvent(string param)
	{
		text = "A S";
		Debug.Log("player Authenticated Successfully");
	}
	void authenticationFailedEvent(string error)
	{

		text = "A F "+error;
		Debug.Log("player Failed To Authenticate : " + error);
	}

	// scores
	void submitScoreSucceededEvent(string leaderboardId, Dictionary<string,object> scoreReport)
	{
		text = "S S";
		Debug.Log("report Score Finished Event ");
		// Records what was submitted, so later requests just open the leaderboards until the best
		// improves.
		PlayerPrefs.SetInt ("last_leader_score", PlayerPrefs.GetInt ("best"));

		PlayGameServices.showLeaderboards ();
	}


	void submitScoreFailedEvent(string leaderboardId, string error)
	{
		text = "S F";
		Debug.Log("report Score Failed Event: " + error);
	}

}
