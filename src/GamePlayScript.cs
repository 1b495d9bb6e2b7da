using UnityEngine;
using System.Collections;

/// <summary>
/// Holds the level's in-game UI, which TrainMechinaics shows when the engine starts.
/// </summary>
public class GamePlayScript : MonoBehaviour {

	public GameObject InGameUI;
}
