using UnityEngine;

public class SubPointsScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

/// <summary>
/// Static flags shared with LapManager: the first sub point must be hit before the second can be
/// set.
/// </summary>
public static bool  FirstSubPoint = false, SecondSubPoint;




	void OnTriggerEnter(Collider other){
		if (tag == "SubPoint") {
			Debug.Log ("1");
			FirstSubPoint = true;

		}
		// Ignores the second sub point unless the first was already passed.
		if (tag == "SubPoint2" && FirstSubPoint == true) {
			Debug.Log ("2");
			SecondSubPoint = true;
		}


	}
}
