/*
 * Chooses which of three environment objects to show from a saved counter that starts at 1 and
 * goes up on each load. Values 1–2 show the first, 3–4 the second and 5–6 the third, and 7 wraps
 * back to 1, so the cycle repeats every six loads.
 */
using UnityEngine;

public class Environments : MonoBehaviour {

	public GameObject[] mahol;

	void Awake()
	{   
		if (!PlayerPrefs.HasKey ("mahol")) {
			PlayerPrefs.SetInt ("mahol", 1);
		}
	}

	// Use this for initialization
	void Start () {

		if (PlayerPrefs.GetInt ("mahol") < 3) {
			PlayerPrefs.SetInt ("mahol", PlayerPrefs.GetInt ("mahol")+1);
			mahol [0].SetActive (true);
		} else if (PlayerPrefs.GetInt ("mahol") < 5) {
			PlayerPrefs.SetInt ("mahol", PlayerPrefs.GetInt ("mahol")+1);
			mahol [1].SetActive (true); 
		}
		else if (PlayerPrefs.GetInt ("mahol") < 7) {
			mahol [2].SetActive (true);
			PlayerPrefs.SetInt ("mahol", PlayerPrefs.GetInt ("mahol") + 1);
			if (PlayerPrefs.GetInt ("mahol") == 7) {
				PlayerPrefs.SetInt ("mahol", 1);
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
