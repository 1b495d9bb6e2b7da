using UnityEngine;
using System.Collections;

public class charactersAnimation : MonoBehaviour {

	Quaternion Temp;
	public float TimeToWait = 1.5f;
	public float Angle = 90.0f;
	public float ChangeTime = 0.2f;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Animator>().SetBool("Walk",true);
		Temp = new Quaternion ();
		Temp = gameObject.transform.localRotation;
		Temp = Quaternion.Euler (new Vector3 (Temp.eulerAngles.x, Angle, Temp.eulerAngles.z));

		StartCoroutine (ChangeAnim ());
	}
	
	/// <summary>
	/// Walk for TimeToWait, stop, turn 45 degrees about world up, walk for ChangeTime, snap to
	/// Temp, then sit.
	/// </summary>
	IEnumerator ChangeAnim()
	{
		yield return new WaitForSeconds (TimeToWait);
		gameObject.GetComponent<Animator>().SetBool ("Walk", false);
		yield return new WaitForSeconds (0.6f);

		transform.Rotate(Vector3.up * 45, Space.World);
		gameObject.GetComponent<Animator>().SetBool("Walk",true);
		yield return new WaitForSeconds(ChangeTime);
		gameObject.GetComponent<Animator>().SetBool ("Walk", false);
		gameObject.transform.rotation = Temp;
		yield return new WaitForSeconds (0.2f);
		gameObject.GetComponent<Animator>().SetBool ("Sitting", true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
