/*
 * Plays the attached audio on wake when saved Sound is 1 or unset.
 */
using UnityEngine;

public class Sounds : MonoBehaviour {

	void Awake()
	{
		if(PlayerPrefs.GetInt("Sound", 1) == 1)
		gameObject.GetComponent<AudioSource>().Play();
	}
}
