using UnityEngine;

/// <summary>
/// Holds the PlayerPrefs key of the player's coin total, which the race adds to and the showroom
/// spends from.
/// </summary>
public class GameManager : MonoBehaviour {

	public static string CoinsCounterKey = "CoinsEarned";
}
