using UnityEngine;
using System.Collections;

/// <summary>
/// On the engine's child "FailCamera", which stays inactive until a derail turns it on; coming on
/// ends the game. GameOverTextType tells why the game is over (1, a missed halt).
/// </summary>
public class FailCamera : MonoBehaviour {

	public static bool isGameOver;
	public static int GameOverTextType;

	void Start () {
		isGameOver = true;
	}
}
