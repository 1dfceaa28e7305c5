/*
 * Drives one car with a NavMeshAgent along one of two looping waypoint tracks, but only once
 * Handler.start is set. The same component serves the player car and enemy cars, chosen by
 * is_enemy. The player switches tracks on Z or a mouse click. Enemies try to switch every few
 * seconds, but only when no ray from their points hits layer 8 and the player car is at least 6
 * units away. On the player car, trigger hits call Handler for score, coins, power-ups and game
 * over. extralife and is_stop are static, so every Car shares them.
 */
using UnityEngine;
using UnityEngine.UI;
public class Car : MonoBehaviour {

	public GameObject[] track1;
	public GameObject[] track2;

	public GameObject sheild;
	public GameObject othercar;
	public Transform play_car;
	public Transform[] points;
	public GameObject handel;

	public GameObject timer_obj;
	public Text timer_text;

	public bool is_track1;
	public bool is_enemy;
	/// <summary>
	/// Set by a shield pickup and reset to false by the player car's Start; while true, car crashes
	/// are ignored and the countdown runs.
	/// </summary>
	static bool extralife;
	static bool is_stop;

	NavMeshAgent nav;
	/// <summary>
	/// Kept across track switches, so after a switch the car heads for the same-numbered waypoint
	/// on the other track.
	/// </summary>
	int index;
	Handler handler;
	AudioSource audio;
	public AudioClip blast, collect, score_sound;
	float totaltime;
	float temp_speed;
	// Use this for initialization
	void Start () {
		index = 0;
		nav = GetComponent<NavMeshAgent> ();


		if (is_enemy) {
			// The integer upper bound is exclusive, so this gives 4, 5 or 6 seconds, used as both
			// the first delay and the repeat interval.
			int rand = Random.Range (4, 7);
			print ("random " + rand);
			InvokeRepeating ("chagetrack", rand, rand);
		} else {
			audio = GetComponent<AudioSource> ();
			if (PlayerPrefs.GetInt ("sound") == 0) {
				audio.volume = 0;
			} else {
				audio.volume = 1;
			}
			extralife = false;
		}
		// Handler.Awake sets this static speed to 3.4 for each new round.
		nav.speed = Handler.speed;

		handler = handel.GetComponent<Handler> ();
		is_stop = false;
	}

	// Update is called once per frame
	void Update ()
	{
		if (Handler.start) {
			if (is_enemy) {
				// Within 8 units the enemy slows to 3.55, but only when the other car is more than
				// 1 unit ahead along this car's forward axis. Beyond 8 units it returns to 4.2.
				if (Vector3.Distance (transform.position, othercar.transform.position) < 8) {
					Vector3 heading = othercar.transform.position - transform.position;
					float ahead = Vector3.Dot (heading, transform.forward);

					if (ahead > 1) {
						nav.speed = 3.55f;
					}

				} else {
					nav.speed = 4.2f;
				}
			}

			if (extralife && !is_enemy) {
				timer ();
			}
			if (is_stop) {
				nav.Stop ();
				is_stop = false;

			}
			if (Input.GetKeyDown (KeyCode.Z) || Input.GetMouseButtonDown (0)) {
				if (!is_enemy) {
					chagetrack ();
				}
			}
			if (is_track1) {
				nav.destination = track1 [index].transform.position;
				// Within 1 unit the target moves to the next waypoint, wrapping to 0 so the track
				// loops.
				if (Vector3.Distance (transform.position, track1 [index].transform.position) < 1)
				{
					index++;
					if (index == track1.Length) {
						index = 0;
					}
				}
			} else {
				nav.destination = track2 [index].transform.position;
				if (Vector3.Distance (transform.position, track2 [index].transform.position) < 1) {
					index++;
					if (index == track2.Length) {
						index = 0;
					}
				}
			}
		}
			
	}

	void timer()
	{
		// Shows whole seconds left; with totaltime 45 and 32.4 seconds elapsed, 12.6 truncates to
		// 12.
		timer_text.text=string.Empty+(int)(totaltime - Time.timeSinceLevelLoad);


	}
	void disablesheild()
	{
		sheild.SetActive (false);
		extralife = false;
		timer_obj.SetActive (false);
	}

	void OnTriggerEnter(Collider col)
	{
		if (!is_enemy) {
			if (col.tag == "score") {
				handler.scoreupdate ();
				audio.PlayOneShot (score_sound);
			}
			if (col.tag == "coin") {
				audio.PlayOneShot (collect);
				col.gameObject.SetActive (false);
				handler.updatecoins ();
			}
			if (col.tag == "sheild") {
				col.gameObject.SetActive (false);
				sheild.SetActive (true);
				Invoke ("disablesheild", 30f);
				extralife = true;
				timer_obj.SetActive (true);
				totaltime = Time.timeSinceLevelLoad + 30;

			}
			if (col.tag == "doubles") {
				col.gameObject.SetActive (false);
				handler.doublescore ();
			}
			if (col.tag == "doublec") {
				col.gameObject.SetActive (false);
				handler.doublecoin ();
			}
			// A crash without a shield stops every active car and opens the game-over panel.
			if (col.tag == "car" || col.tag == "car1") {
				if (!extralife) {
					audio.PlayOneShot (blast);
					handler.stopcars ();
					handler.gameover ();

				}
			}
		} else {
			
		}
	}


	void chagetrack()
	{   
		if (is_enemy) {

			print ("changing track");
			bool is_clear = true;
			int i = 0;
			// The loop ends at the first ray that hits anything on layer 8 (mask 1<<8).
			while (i<points.Length&&is_clear) {
				RaycastHit hit;

				int layerMask = 1 <<8;


				if (Physics.Raycast (points [i].position, points[i].forward, out hit, Mathf.Infinity,layerMask)) {

					print ("hit is " + hit.collider.gameObject + " "+i);
					is_clear = false;
				}
				i++;
				// After the last ray comes back clear, the switch is still refused if the player
				// car is within 6 units.
				if (i == points.Length) {
					float distancecar = Vector3.Distance (transform.position, play_car.transform.position);
					if (distancecar < 6 && is_clear) {
						print ("aya");
						is_clear = false;
					}
				}
			}
			if (is_clear) {
				is_track1 = !is_track1;
				print ("track change done");
			}

		} else {
			is_track1 = !is_track1;
		}
	}

	void turnspeed()
	{
		if (is_track1) {
			nav.speed += 0.65f;
			if (nav.speed > 4.2f) {
				nav.speed = 4.2f;
			}
		} else {
			// Only the increase is capped at 4.2; the decrease has no lower bound.
			nav.speed -= 0.65f;
		}
	}
	/// <summary>
	/// Adds 0.2 per call until the speed reaches 4.1, then cancels its own repeating invoke; from
	/// 3.4 the steps are 3.6, 3.8, 4.0, 4.2, then stop. The new speed is written back to
	/// Handler.speed.
	/// </summary>
	void changespeed()
	{
		if (nav.speed >= 4.1f) {
			CancelInvoke ("changespeed");
		} else {
			nav.speed += 0.2f;
		}
		Handler.speed = nav.speed;
	}
}
