/*
 * Drives a spline-following train's speed from a UI slider. Awake finds the engine by tag and
 * nearly halts it, and desert oil tanks too, at speed 0.00001; StartEngine gives it a 3.5 start.
 * changeMyTrainSpeed records the slider's previous and new values, and while FailCamera.isGameOver
 * is false each Update ramps speed up or down depending on which is larger. In the "desert" scene
 * every splineMove under "Train Full" is set from the engine's speed; in "city" only the engine is
 * changed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SWS;

public class TrainMechinaics : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake from the "Train Engine" tag; static, so the last Awake to run sets it for every
	/// instance.
	/// </summary>
	public static GameObject train;
	public float previousSpeed;
	public float nextSpeed;
	public float intialSpeed;
	/// <summary>
	/// Slider value sampled each Update while speedChanged is false; it becomes previousSpeed on
	/// the next slider change.
	/// </summary>
	public float temp;
	private bool speedChanged;
	/// <summary>
	/// Braking runs only while this is at least the slider value and raises it; accelerating lowers
	/// it by 0.07 or 0.05, so with 1.0 and slider 0.6 the flags change on six frames (1.0 down to
	/// 0.58).
	/// </summary>
	public float timeDelay = 1.0f;
	private bool increased;
	private bool decreased;

	private splineMove[] splineMoves;
	private int childernCount;
	private float updatedSpeed;
	private GamePlayScript GPS;

	public GameObject trainControlsSlider;
	public GameObject slider;

	public Text speedTextTrain;
	public static GameObject[] OilTanks;
	public string sceneName;
	
	public bool Jungle;

	public GameObject SliderHint;

	/// <summary>
	/// Desert acceleration stops once the engine reaches this; the city branch has no such cap.
	/// </summary>
	public float maxSpeed = 23.0f;

	public GameObject[] karts;

	public GameObject EndPoint;

	private bool once;

	/// <summary>
	/// Gives the engine, and desert oil tanks, a 3.5 start, shows GamePlayScript's in-game UI and
	/// hides the sender; Awake must already have set train and GPS.
	/// </summary>
	public void StartEngine(GameObject Sender){
		train.GetComponent<splineMove>().ChangeSpeed(3.5f);
		if(sceneName == "desert"){
			OilTanks = GameObject.FindGameObjectsWithTag("Oil Tank");
			foreach(GameObject OilTank in OilTanks){
				OilTank.GetComponent<splineMove>().ChangeSpeed(3.5f);
			}

		}
		GPS.InGameUI.SetActive(true);
		Sender.SetActive(false);
	}

	/// <summary>
	/// After ten seconds, activates EndPoint if one is assigned.
	/// </summary>
	IEnumerator Wait(){
		print ("Yes");
		yield return new WaitForSeconds (10);
		print ("waited");
		if (EndPoint != null) {
			print ("trueEnd");
			EndPoint.SetActive(true);
		}
	}

	/// <summary>
	/// Sets two karts to speed 15 at 0.3 s and then 0.8 s; karts needs at least two entries.
	/// </summary>
	IEnumerator MoveCart(){
		yield return new WaitForSeconds (0.3f);
		karts [0].GetComponent<splineMove> ().ChangeSpeed (15);
		yield return new WaitForSeconds (0.5f);
		karts [1].GetComponent<splineMove> ().ChangeSpeed (15);
	}

	/// <summary>
	/// Caches GamePlayScript and the engine, then pins the movers at 0.00001 so they barely move
	/// until StartEngine.
	/// </summary>
	void Awake(){
		GPS = FindObjectOfType<GamePlayScript> ();
		train = GameObject.FindGameObjectWithTag("Train Engine");
		previousSpeed = 0.0f;
		intialSpeed = 0.0f;
		nextSpeed = 0.0f;


		if(sceneName == "desert"){
			OilTanks = GameObject.FindGameObjectsWithTag("Oil Tank");

			foreach(GameObject OilTank in OilTanks){
				OilTank.GetComponent<splineMove>().ChangeSpeed(0.00001f);
			}
		}

		if (sceneName == "city") {
			splineMove maincomp = train.GetComponent<splineMove>();
			maincomp.ChangeSpeed (0.00001f);
		}

		train.GetComponent<splineMove>().ChangeSpeed(0.00001f);

	}

	void Start () {
	}

	void Update () {

		if (!FailCamera.isGameOver) {
			// RoundToInt rounds halves to even, so 3.5 shows "4" and 2.5 shows "2".
			speedTextTrain.text = Mathf.RoundToInt (train.GetComponent<splineMove> ().getCurrentSpeed ()).ToString ();
			if (slider.GetComponent<Slider> ().value > 0.1) {
					SliderHint.SetActive (false);
			}			

			// In either scene, a slider above 0.1 with the engine below speed 1 sets every
			// splineMove under "Train Full" to 4.
			if (slider.GetComponent<Slider> ().value > 0.1 && train.GetComponent<splineMove> ().getCurrentSpeed () < 1.0f) {
					Component[] child = GameObject.Find ("Train Full").GetComponentsInChildren<splineMove> ();
				foreach (splineMove spline in child) {
						spline.ChangeSpeed (4.0f);
					}
			}

			if (!speedChanged) {
				temp = slider.GetComponent<Slider> ().value;
			}

			// Both values change only in changeMyTrainSpeed, so the chosen ramp repeats every
			// frame until the next slider change; equal values run neither, and moving the slider
			// from 0.4 to 0.6 keeps accelerating.
			if (nextSpeed > previousSpeed) {
				startIncreasingMySpeed ();
			}

			// Hides the hint once, the first time the engine passes speed 1.
			if (train.GetComponent<splineMove>().getCurrentSpeed () > 1.0f && !once) {
					SliderHint.SetActive (false);
					once = true;
			}

			if (nextSpeed < previousSpeed) {
					startDecreasingMySpeed ();
			}

			// Re-pins a near-stopped train at 0.00001: all desert cars, or only the city engine.
			if (train.GetComponent<splineMove> ().getCurrentSpeed () < 0.00001f) {
					if (sceneName == "desert") {
							Component[] child = GameObject.Find ("Train Full").GetComponentsInChildren<splineMove> ();
							foreach (splineMove spline in child) {
									spline.ChangeSpeed (0.00001f);	
							}
					} else if(sceneName == "city"){
							splineMove maincomp = GameObject.FindGameObjectWithTag("Train Engine").GetComponent<splineMove>();
							maincomp.ChangeSpeed (0.00001f);
					}
					
			}

			if (increased && train.GetComponent<splineMove> ().getCurrentSpeed () < updatedSpeed) {
					if (sceneName == "desert") {
							Component[] child = GameObject.Find ("Train Full").GetComponentsInChildren<splineMove> ();
							foreach (splineMove spline in child) {
									spline.ChangeSpeed (train.GetComponent<splineMove> ().getCurrentSpeed () + 1f * Time.deltaTime);	
							}
					} else if(sceneName == "city"){

						print("Here it comes");
						splineMove maincomp = GameObject.FindGameObjectWithTag("Train Engine").GetComponent<splineMove>();
						maincomp.ChangeSpeed (train.GetComponent<splineMove> ().getCurrentSpeed () + 1f * Time.deltaTime);	
					}
			}

			if (decreased && train.GetComponent<splineMove> ().getCurrentSpeed () < updatedSpeed) {
					if (sceneName == "desert") {
							Component[] child = GameObject.Find ("Train Full").GetComponentsInChildren<splineMove> ();
							foreach (splineMove spline in child) {
									spline.ChangeSpeed (train.GetComponent<splineMove> ().getCurrentSpeed () + 8f * -Time.deltaTime);	
							}
					} else if(sceneName == "city"){
							splineMove maincomp = GameObject.FindGameObjectWithTag("Train Engine").GetComponent<splineMove>();
							maincomp.ChangeSpeed (train.GetComponent<splineMove> ().getCurrentSpeed () + 8f * -Time.deltaTime);	
					}
			}
		}
	}



	/// <summary>
	/// A lower slider brakes harder: desert cars lose 5, 4 or 3 per second for slider at or below
	/// 0.25, at or below 0.6, or above, and the city engine loses 3, 2 or 1. With engine 10, slider
	/// 0.2 and deltaTime 0.02, desert cars become 9.9.
	/// </summary>
	void startDecreasingMySpeed(){
		if(timeDelay >= slider.GetComponent<Slider>().value){
			if(train.GetComponent<splineMove>().getCurrentSpeed () > 0.2){
				// Raising timeDelay keeps it at or above the slider, so braking continues on later
				// frames; the step is 0.5 above speed 0.2, else 0.1.
				timeDelay = timeDelay + 0.5f;
			}
			else{
				timeDelay = timeDelay + 0.1f;
				


			}
			increased = false;
			decreased = true;

			if(sceneName == "desert")
			{

				Component[] child = GameObject.Find("Train Full").GetComponentsInChildren<splineMove>();
				foreach(splineMove spline in child)
				{
					if(slider.GetComponent<Slider>().value <= 0.25f)
					{

						spline.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 5f * -Time.deltaTime);
					}
					else if(slider.GetComponent<Slider>().value > 0.25f && slider.GetComponent<Slider>().value <= 0.6)
					{
						spline.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 4f * -Time.deltaTime);
					}

					else
					{
						spline.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 3f * -Time.deltaTime);
					}
				}
			}
			else if(sceneName == "city")
			{
				
				splineMove maincomp = GameObject.FindGameObjectWithTag("Train Engine").GetComponent<splineMove>();
				if(slider.GetComponent<Slider>().value <= 0.25f)
				{
					
					maincomp.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 3f * -Time.deltaTime);
				}
				else if(slider.GetComponent<Slider>().value > 0.25f && slider.GetComponent<Slider>().value <= 0.6)
				{
					maincomp.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 2f * -Time.deltaTime);
				}
				
				else
				{
					maincomp.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 1f * -Time.deltaTime);
				}
			}
		}
	}

	void startIncreasingMySpeed(){



		// With SpeedFactors.height set, the engine first loses 3 per second, and the flag is
		// cleared once its speed is at least 3.
		if(SpeedFactors.height)
		{
			splineMove maincomp = GameObject.FindGameObjectWithTag("Train Engine").GetComponent<splineMove>();
			maincomp.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 3f * -Time.deltaTime);
			if(train.GetComponent<splineMove>().getCurrentSpeed () >= 3f)
			{
				SpeedFactors.height = false;
			}
		}

		// Each car is set from the engine's speed: -4/s if height is still set above speed 5, +6/s
		// on a slope, else +2/s, so engine 10 at deltaTime 0.02 gives 10.04 on flat track.
		if (sceneName == "desert" && train.GetComponent<splineMove>().getCurrentSpeed () <= maxSpeed) {
			Component[] child = GameObject.Find ("Train Full").GetComponentsInChildren<splineMove> ();

			foreach (splineMove spline in child) {				
				if(SpeedFactors.height && train.GetComponent<splineMove>().getCurrentSpeed () > 5)
				{
					spline.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 4f * -Time.deltaTime);
					print("Height");
				}
				else if(SpeedFactors.slope)
				{
					spline.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 6f * Time.deltaTime);
				}
				else
				{
					spline.ChangeSpeed(train.GetComponent<splineMove>().getCurrentSpeed () + 2f * Time.deltaTime);
				}
			}
		} else if (sceneName == "city") {
				// City changes only the engine: +6/s on a slope, else +2/s.
				splineMove maincomp = GameObject.FindGameObjectWithTag("Train Engine").GetComponent<splineMove>();
				if(SpeedFactors.slope)
				{
					maincomp.ChangeSpeed (train.GetComponent<splineMove> ().getCurrentSpeed () + 6f * Time.deltaTime);

				}
				else
				{
					maincomp.ChangeSpeed (train.GetComponent<splineMove> ().getCurrentSpeed () + 2f * Time.deltaTime);
				}
		}

		// The step is smaller while the engine is slow: 0.05 below speed 0.5, else 0.07.
		if(timeDelay >= slider.GetComponent<Slider>().value){
			if(train.GetComponent<splineMove>().getCurrentSpeed () < 0.5){
				
				timeDelay = timeDelay - 0.05f;
			} else{
				timeDelay = timeDelay - 0.07f;
			}
			increased = true;
			decreased = false;
		}

	}

	/// <summary>
	/// previousSpeed takes the value Update last sampled into temp and nextSpeed the new slider
	/// value; speedChanged ends false again.
	/// </summary>
	public void changeMyTrainSpeed(){
		speedChanged = true;
		previousSpeedStored(temp);
		nextSpeed = slider.GetComponent<Slider>().value;
	}

	public void previousSpeedStored(float speed){
		previousSpeed = speed;
		speedChanged = false;
	}
}
