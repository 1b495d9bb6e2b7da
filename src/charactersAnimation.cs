using UnityEngine;
using System.Collections;

public class charactersAnimation : MonoBehaviour {

	Quaternion SitRotation;
	public float TimeToWait = 1.5f;
	public float Angle = 90.0f;
	public float ChangeTime = 0.2f;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Animator>().SetBool("Walk",true);
		SitRotation = gameObject.transform.localRotation;
		SitRotation = Quaternion.Euler (new Vector3 (SitRotation.eulerAngles.x, Angle, SitRotation.eulerAngles.z));

		StartCoroutine (ChangeAnim ());
	}
	
	/// <summary>
	/// Walk for TimeToWait, stop, turn 45 degrees about world up, walk for ChangeTime, snap to
	/// SitRotation, then sit.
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
		gameObject.transform.rotation = SitRotation;
		yield return new WaitForSeconds (0.2f);
		gameObject.GetComponent<Animator>().SetBool ("Sitting", true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
