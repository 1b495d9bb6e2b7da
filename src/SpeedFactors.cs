using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger zone on the track. The "Train Engine" entering sets height on a climb, or slope on a
/// descent, as Climb says; leaving clears it.
/// </summary>
public class SpeedFactors : MonoBehaviour {

	public static bool height;
	public static bool slope;
	public bool Climb;

	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "Train Engine"){
			if(Climb)
				height = true;
			else
				slope = true;
		}
	}

	void OnTriggerExit (Collider col)
	{
		if(col.gameObject.tag == "Train Engine"){
			if(Climb)
				height = false;
			else
				slope = false;
		}
	}
}
