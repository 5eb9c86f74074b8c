// Stand-in for the car-physics asset's controller (RCC_CarControllerV3), which can't run here:
// whoever drives the car sets NowShowDriftingText.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	/// <summary>
	/// True while the car drifts.
	/// </summary>
	public static bool NowShowDriftingText;
}
