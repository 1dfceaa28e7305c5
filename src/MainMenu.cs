/*
 * Runs the main menu screen. Awake fills in any missing PlayerPrefs defaults and sets the music
 * and sound icons and the name label from them. Start restores the saved car highlight and shows
 * the shared banner held by MoodyGoogleAdmobScript. The button handlers switch which panel
 * GameObjects are active, save settings to PlayerPrefs, and load the game scene or quit. Update
 * may show the shared interstitial and treats Escape as a step back through the panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using Prime31;

public class MainMenu : MonoBehaviour {
	public GameObject logo;
	public GameObject setting;
	public GameObject menu;
	public GameObject carselection;
	public GameObject exit;
	public GameObject help;
	public GameObject[] selected;
	public GameObject[] unselected;
	public GameObject sound_on;
	public GameObject sound_off;
	public GameObject music_on;
	public GameObject music_off;
	public Text player_text;
	public Text player_name;

	/// <summary>
	/// Index of the highlighted car, kept equal to the "car_color" pref; it indexes both selected
	/// and unselected, so those arrays need an entry for every value that can be saved.
	/// </summary>
	int index;
	AudioSource audio;

	/// <summary>
	/// Each default is written only when its key is absent, so the reads below and in Start always
	/// find a value.
	/// </summary>
	void Awake(){
		if (!PlayerPrefs.HasKey ("car_color")) {
			PlayerPrefs.SetInt ("car_color", 0);
		}
		if (!PlayerPrefs.HasKey ("sound")) {
			PlayerPrefs.SetInt ("sound", 1);
		}
		if (!PlayerPrefs.HasKey ("music")) {
			PlayerPrefs.SetInt ("music", 1);
		}
		if (!PlayerPrefs.HasKey ("name")) {
			PlayerPrefs.SetString ("name", "Player");
		}
		if (!PlayerPrefs.HasKey ("best")) {
			PlayerPrefs.SetInt ("best", 0);
		}
		if (!PlayerPrefs.HasKey ("coins")) {
			PlayerPrefs.SetInt ("coins", 0);
		}
		// Music controls only this AudioSource's volume, set to either 0 or 1.
		audio = GetComponent <AudioSource> ();
		if (PlayerPrefs.GetInt ("music") == 0) {
			music_on.SetActive (false);
			music_off.SetActive (true);
			audio.volume = 0.0f;
		} else {
			music_on.SetActive (true);
			music_off.SetActive(false);
			audio.volume = 1.0f;
		}
		// The sound flag only switches icons here; this class changes no sound volume.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound_on.SetActive (false);
			sound_off.SetActive (true);
		} else {
            sound_on.SetActive(true);
            sound_off.SetActive(false);
		}
		player_name.text = PlayerPrefs.GetString ("name");
	}

	void Start(){
		index = PlayerPrefs.GetInt ("car_color");
		// For a saved value of 2, selected[2] is shown and unselected[2] is hidden.
		selected [index].SetActive (true);
		unselected [index].SetActive (false);
		// The banner is static and created once by MoodyGoogleAdmobScript, so it stays null until
		// that script's Awake has run.
		if (MoodyGoogleAdmobScript.bannerView != null) {
			print ("banner view");
			MoodyGoogleAdmobScript.bannerView.Show ();
		}
        Gamecenter.show_splash = false;
	}
	void Update(){
		// Checked every frame: interstitial1 is shown only while the menu panel is active, the ad
		// is loaded and Handler.is_pressed is set.
		if (menu.activeSelf && MoodyGoogleAdmobScript.interstitial1 != null) {
			if (MoodyGoogleAdmobScript.interstitial1.IsLoaded ()) {
				if (Handler.is_pressed) {
					MoodyGoogleAdmobScript.interstitial1.Show ();
				}

			}

		}
		// Escape steps back one level: menu opens the exit prompt, settings return to the menu and
		// logo, and car selection or help return to settings.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (menu.activeSelf) {
				menu.SetActive (false);
				exit.SetActive (true);
			} else if (setting.activeSelf) {
				logo.SetActive (true);
				menu.SetActive(true);
				setting.SetActive (false);
			} else if (carselection.activeSelf) {
				setting.SetActive (true);
				carselection.SetActive (false);
			} else if (help.activeSelf) {
				setting.SetActive (true);
				help.SetActive (false);
			}
		}
	}
	public void settingpressed(){
		logo.SetActive (false);
		menu.SetActive (false);
		setting.SetActive (true);
		// Re-read the name because playername may have saved a new one.
		player_name.text = PlayerPrefs.GetString ("name");
	}
	public void startpressed(){
		// Loads the scene by its build index, not by name.
		SceneManager.LoadScene (2);
	}

	public void rateuspressed(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.tallatix.car.dodge");
	}
	public void morepressed(){
        Application.OpenURL("https://play.google.com/store/apps/developer?id=tallatix");
	}
	public void exitpressed(){
		exit.SetActive (true);
		menu.SetActive (false);
	}
	public void leaderboardpressed(){
        // show_leaderboard is set in both branches; when not signed in, authentication is also
        // started.
        if (PlayGameServices.isSignedIn())
        {
            Gamecenter.show_leaderboard = true;
        }else
        {
            Gamecenter.show_leaderboard = true;
            PlayGameServices.authenticate();
        }
	}
	public void carselectionpressed(){
		setting.SetActive (false);
		carselection.SetActive(true);
	}
	public void musicpressed(){
		// Only 0 counts as off; any other stored value is read as on and is replaced with 0.
		if (PlayerPrefs.GetInt ("music") == 0) {
			music_on.SetActive (true);
			music_off.SetActive (false);
			PlayerPrefs.SetInt ("music", 1);
			audio.volume = 1.0f;

        } else {
			music_on.SetActive (false);
			music_off.SetActive (true);
			PlayerPrefs.SetInt ("music", 0);
			audio.volume = 0.0f;

        }
    }
	public void soundpressed(){
		// Same toggle rule as music, but it changes no volume.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			sound_on.SetActive (true);
			sound_off.SetActive (false);
			PlayerPrefs.SetInt ("sound", 1);
        } else {
			sound_on.SetActive (false);
			sound_off.SetActive (true);
			PlayerPrefs.SetInt ("sound", 0);
		}
	}
	public void helppressed(){
		setting.SetActive (false);
		help.SetActive (true);
	}
	public void backsetting(){
		logo.SetActive (true);
		menu.SetActive (true);
		setting.SetActive (false);
	}
	public void playername(){
		// Empty input saves the same "Player" default that Awake writes.
		if (player_text.text == string.Empty) {
			PlayerPrefs.SetString ("name", "Player");
			print ("Player");
        } else {
			PlayerPrefs.SetString ("name", player_text.text);
			print ("menu name "+player_text.text);
        }
    }
	/// <summary>
	/// Clear the old highlight before setting the new one, so when i equals index the car ends up
	/// highlighted again.
	/// </summary>
	public void carpressed(int i){
		selected [index].SetActive (false);
		unselected [index].SetActive (true);
		selected [i].SetActive (true);
		unselected [i].SetActive (false);
		PlayerPrefs.SetInt ("car_color", i);
		index = i;
	}
	public void backselection(){
		setting.SetActive (true);
		carselection.SetActive (false);
	}
	public void yespressed(){
		Application.Quit ();
	}
	public void nopressed(){
		exit.SetActive (false);
		menu.SetActive (true);
	}
	public void Okpressed(){
		setting.SetActive (true);
		help.SetActive (false);
	}
}
