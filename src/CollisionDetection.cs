using UnityEngine;

/// <summary>
/// On the player's car: a collision during a drift flags it, so LapManager shows that drift red
/// and pays nothing for it.
/// </summary>
public class CollisionDetection : MonoBehaviour {

	public static bool NoDrifting = false;

	void OnCollisionEnter(Collision collision){
		if (RCC_CarControllerV3.NowShowDriftingText) {
			NoDrifting = true;
		}
	}
}
