using UnityEngine;

/// <summary>
/// Holds no behaviour; rival scoring happens in LapManager.
/// </summary>
public class RivalAi : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame

	void Update () {
	
	}
}
