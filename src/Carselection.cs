using UnityEngine;

public class Carselection : MonoBehaviour {

	public Texture[] car_color;
	// Use this for initialization
	void Start () {
		// The saved index must be below car_color.Length. An unset key reads as 0.
		GetComponent<Renderer> ().material.mainTexture = car_color [PlayerPrefs.GetInt("car_color")];
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
