/*
 * Hides the first UnlockLevel lock objects on load; with no saved key, none are hidden.
 */
using UnityEngine;

public class UnlockLevels : MonoBehaviour 
{
	public GameObject[] LevelsLock;

	void Awake () 
	{
		for(int i = 0 ; i < PlayerPrefs.GetInt("UnlockLevel");i++)
		{
			LevelsLock[i].SetActive (false);

		}
	}
	
	void Update () 
	{
	
	}
}
