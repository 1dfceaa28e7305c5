/*
 * Every 10 seconds, activates one random coin object, but only when none is active. When the
 * stored "mahol" value is a multiple of 3, it also activates one random gift once, after 60
 * seconds.
 */
using UnityEngine;

public class Coins : MonoBehaviour {


	public GameObject[] coin_objects;
	public GameObject[] gifts;
	int index;

	// Use this for initialization
	void Start () {
		index = 0;
		InvokeRepeating ("create", 10, 10);
		if (PlayerPrefs.GetInt ("mahol") % 3 == 0) {
			Invoke ("creategift", 60);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void creategift()
	{   
		int t = Random.Range (0, gifts.Length);
		gifts [t].SetActive (true);

	}
	void create()
	{
		int i = 0;
		bool is_active = false;
			// The scan stops at the first active coin.
			for( ;i < coin_objects.Length && !is_active; i++)
			{
				if (coin_objects [i].activeSelf) {
					is_active = true;
				}
			}
			if (!is_active) {
				if (index == coin_objects.Length) {
					index = 0;
				}
				coin_objects [Random.Range (0, coin_objects.Length)].SetActive (true);
				index++;
			}
	}
}
