/*
 * Logs this GameObject's name at start, then prints the distance from this object to play_car each
 * time A is pressed.
 */
using UnityEngine;

public class Test : MonoBehaviour {
	public Transform play_car;
	public Transform point1;
	public Transform point2;
	public Transform point3;
    public Transform point4;
    public Transform point5;
    public Transform point6;
    public Transform point7;
    public Transform point8;
    public Transform point9;
    public Transform[] points;

    void Start(){
		Debug.Log ("name " + gameObject.name);
	}

	void Update(){
		if (Input.GetKeyDown (KeyCode.A)) {
			// Vector3.Distance gives the straight-line distance in world units.
			print (Vector3.Distance(transform.position,play_car.position));
			
		}
	}

}
