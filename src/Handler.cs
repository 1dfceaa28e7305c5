/*
 * Runs one round of play. Awake resets the static speed to 3.4 and start to false. After 0.5
 * seconds, and then every 1.4 seconds, it shows the next countdown UI item. Once all are shown it
 * sets start, which Car.Update waits on. It keeps the score and coins, saves best and total coins
 * in PlayerPrefs, and handles pause, resume, restart, menu, game over and a paid continue. Extra
 * cars are added when a car1-tagged collider enters its trigger 20 to 30 seconds into the level.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Handler : MonoBehaviour {
	public GameObject[] cars;
	public GameObject[] total_cars;
	public GameObject score_panel,gameover_panel,pause_panel,warning;
	public GameObject score_double,coin_double;
	public GameObject buttons,bestscore;
	public GameObject[] uistart;
	public Text score_text,coins_text, over_score,over_best,over_coins, player_name,best_score,total_coins;
	public static float speed;
	/// <summary>
	/// score_plus starts at 1, gains one per extra car and doubles on a pickup; coin_plus starts at
	/// 5 and becomes 10.
	/// </summary>
	int score, coins,index,score_plus,coin_plus,ui_index;
	bool is_scoredouble,is_coindouble,ismusic_played=true;
	public static bool start;
	AudioSource audio;
	public AudioClip entrance,best;
	/// <summary>
	/// Set true by menu only when leaving from the pause panel; Start clears it.
	/// </summary>
	public static bool is_pressed=true;
	void Awake()
	{
		speed = 3.4f;
		start = false;
		audio = GetComponent<AudioSource> ();
		if (PlayerPrefs.GetInt ("music") == 1) {
			audio.Play ();

		} else {
			audio.Stop ();
		}
		player_name.text = PlayerPrefs.GetString ("name");
		print ("handler name " + PlayerPrefs.GetString ("name"));
		InvokeRepeating ("startgame",0.5f,1.4f);

	}
	// Use this for initialization
	void Start () {
		

		score = 0;
		coins = 0;
		score_text.text=string.Empty+score;
		coins_text.text=string.Empty+coins;
		score_plus = 1;
		coin_plus = 5;
		index = 0;
		is_pressed = false;
		if (MoodyGoogleAdmobScript.bannerView != null)
		{
			MoodyGoogleAdmobScript.bannerView.Hide();
			MoodyGoogleAdmobScript.RequestInterstitial();
		}

		best_score.text = PlayerPrefs.GetInt ("best").ToString ();
		total_coins.text = PlayerPrefs.GetInt ("coins").ToString ();
	}


	void startgame()
	{
		// ui_index starts at 0, so N calls show N items and call N+1 starts the game; the loop
		// below needs at least four items.
		if (ui_index == uistart.Length) {
			for (int i = 0; i < 4; i++) {
				uistart [i].SetActive (false);
			}
			player_name.gameObject.transform.parent.gameObject.SetActive (true);
			Invoke ("removename", 1.5f);
			start = true;
			CancelInvoke ("startgame");
		} else {
			uistart [ui_index].SetActive (true);
			ui_index++;
		}

	}

	void creatcar()
	{
		// Once every car is active, a call only resets index, and the next call starts again at
		// cars[0].
		if (index == cars.Length) {
			index = 0;
		} else {
			if (PlayerPrefs.GetInt ("sound") == 1) {
				audio.PlayOneShot (entrance);
				print ("enter music");
			}
			cars [index].SetActive (true);
			score_plus++;
			index++;
		}
	}

	void removename()
	{
		player_name.gameObject.transform.parent.gameObject.SetActive (false);

	}

	public void scoreupdate()
	{
		// With score_plus at 3, a score of 10 becomes 13.
		score += score_plus;
		score_text.text = string.Empty + score;
		// The stored "best" holds the highest score.
		if (score > PlayerPrefs.GetInt ("best")) {
			PlayerPrefs.SetInt ("best", score);
		}
		best_score.text = PlayerPrefs.GetInt ("best").ToString ();
	}
	void stopscore_anim()
	{
		bestscore.GetComponent<Animator> ().SetInteger ("speed", 0);
	}
	public void updatecoins()
	{
		coins += coin_plus;
		coins_text.text = string.Empty + coins;
		// The saved total goes up with each pickup; coins holds only this round's count.
		PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + coin_plus);
		total_coins.text = PlayerPrefs.GetInt ("coins").ToString ();
	}
	public void doublescore()
	{
		// Doubling compounds: successive pickups take 2 to 4 to 8.
		score_plus = score_plus * 2;
		score_double.SetActive (true);
	}
	public void doublecoin()
	{   
		// Fixed at 10, so repeated pickups do not compound.
		coin_plus = 10;
		coin_double.SetActive (true);
	}

	public void stopcars()
	{
		for (int i = 0; i < total_cars.Length; i++) {
			print ("forrrrrrrr");
			if (total_cars [i].activeSelf) {
				print ("ho gaya");
				total_cars [i].GetComponent<NavMeshAgent> ().Stop ();
			}
		}
	}
	public void playmore()
	{
		// A continue costs 250 saved coins; it resumes only the agents of active cars.
		if (PlayerPrefs.GetInt ("coins") >= 250) {
			PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") - 250);
			total_coins.text = PlayerPrefs.GetInt ("coins").ToString ();
			score_panel.SetActive (true);
			gameover_panel.SetActive (false);
			Time.timeScale = 1;
			for (int i = 0; i < total_cars.Length; i++) {
				print ("forrrrrrrr");
				if (total_cars [i].activeSelf) {
					print ("ho gaya");
					total_cars [i].GetComponent<NavMeshAgent> ().Resume ();
				}
			}

		} else {
			warning.SetActive (true);
		}

	}
	public void pausepressed()
	{
		// timeScale stays changed across scene loads, so restart, resume and menu each set it back
		// to 1.
		Time.timeScale = 0;
		score_panel.SetActive (false);
		pause_panel.SetActive (true);
	}
	public void restart()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}
	public void resume()
	{
		score_panel.SetActive (true);
		pause_panel.SetActive (false);
		Time.timeScale = 1;
	}
	public void menu()
	{   
		Time.timeScale = 1;
		if (pause_panel.activeSelf) {
			is_pressed = true;
		}
		SceneManager.LoadScene (1);
	}

	public void gameover()
	{   
		over_score.text = "Score: " + score;
		over_best.text = "Best: " + PlayerPrefs.GetInt("best");
		over_coins.text = "Coins: " + PlayerPrefs.GetInt ("coins");
		score_panel.SetActive (false);
		gameover_panel.SetActive (true);
		// The ad shows only if the game-over panel is still open after 1 second, so a continue
		// inside that second skips it.
		Invoke ("show_ad", 1f);
		Invoke ("showbuttons", 4);
	}
	void showbuttons()
	{
		buttons.SetActive (true);
	}
	void OnTriggerEnter(Collider col)
	{
		// Both bounds are inclusive: 20 to 30 seconds since the level loaded.
		if (col.tag == "car1" && Time.timeSinceLevelLoad >= 20 && Time.timeSinceLevelLoad <=30) {
			creatcar ();
		}
	}

	void show_ad()
	{
		print ("show ad");
		if (gameover_panel.activeSelf) {
			if (MoodyGoogleAdmobScript.interstitial2 != null) {
				if (MoodyGoogleAdmobScript.interstitial2.IsLoaded()) {
					MoodyGoogleAdmobScript.interstitial2.Show ();
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
