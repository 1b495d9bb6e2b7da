/*
 * Runs a station trigger that makes the train stop, lets passengers off and punishes passing
 * through without stopping. Entry by the train engine marks arrival, and while the engine stays
 * inside below speed 1, every train car is slowed to a crawl and the progress bar appears. In the
 * city scene PassengersOut then swaps to a passenger camera, places the train, and after three
 * seconds resumes the run or shows the congratulations dialog. In the desert scene, leaving before
 * stopping pushes the cars physically, slows time and shows the fail camera until Waiting restores
 * them. BarFilled, cityStationDone, PassengerStationsCount and AllCameras are static, so all
 * stations share them.
 */
using UnityEngine;
using System.Collections;

public class Stations : MonoBehaviour {
	
	public GameObject GameOverDialog;
	public GameObject ProgressBar;
    public GameObject OnScreenButtons;
    public GameObject CongratesDialog;
    public GameObject SliderHint;
    public static GameObject GameOverCamera = null;
	public static Camera[] AllCameras;  
	public static bool BarFilled = false;
	public string SceneName;
	bool StationDone = false;
	public bool Jungle;
	public GameObject[] PassengerCameras;
	public GameObject[] barriors;
	public static int PassengerStationsCount = 0;
	bool AtStation ;
    int torqueForce = 100;
    bool isCalled = false;


	void Start()
	{
		// Each station's Start overwrites this shared list of every camera under the train.
		AllCameras = TrainMechinaics.train.transform.GetComponentsInChildren<Camera>();
	   GameOverCamera = TrainMechinaics.train.transform.FindChild("FailCamera").gameObject ;
       cityStationDone = false;
    }
 
	void OnTriggerEnter (Collider col)
	{
		if(col.gameObject.tag == "Train Engine"){
			// Cleared on each engine entry so OnTriggerStay can run the stop sequence again.
			BarFilled = false;
			// isCalled is only cleared in the desert exit branch, so elsewhere AtStation is set on
			// the first entry alone.
			if(isCalled)
				return;
			isCalled = true;
            print ("name " + col.gameObject.name);
			AtStation = true;
        }
	}
	    public static bool cityStationDone;
    Vector3 TempPos;
	void OnTriggerStay(Collider col)
	{
		// BarFilled becomes true at the end of PassengersOut, which keeps this block from
		// repeating after the passengers leave.
		if(col.gameObject.tag == "Train Engine" && !FailCamera.isGameOver && col.GetComponent<SWS.splineMove>().getCurrentSpeed() < 1 && BarFilled == false)
		{
			Component[] BreakObj = GameObject.Find("Train Full").GetComponentsInChildren<SWS.splineMove>();
			foreach (SWS.splineMove bp in BreakObj)
			{
				bp.ChangeSpeed(0.00001f);
			}
			StationDone = true;
			OnScreenButtons.SetActive(false);
			ProgressBar.SetActive(true);
			// PassengersOut clears AtStation before its first yield, so only one coroutine starts
			// per arrival.
			if(SceneName == "city" && AtStation)
				StartCoroutine(PassengersOut());
            
        }
        
                
	}

	void OnTriggerExit (Collider col)
	{
		if(col.gameObject.tag == "Train Engine" && SceneName == "desert")
		{
			Debug.Log("StationDone" + StationDone);
            isCalled = false;

			// Leaving without having stopped here counts as a failure.
			if(StationDone == false)
			{
				GameObject.Find("Train Movement").GetComponent<AudioSource>().enabled = false;
				if(SceneName == "desert")
				{
					Component[] forces = GameObject.Find("Train Full").GetComponentsInChildren<Rigidbody>();
					foreach (Rigidbody rp in forces)
					{
						rp.gameObject.GetComponent<SWS.splineMove>().Stop();
						rp.isKinematic=false;
						// Force grows with engine speed: at speed 2 it is (0, 0, 300) × 300 = (0,
						// 0, 90000).
						rp.AddRelativeForce(new Vector3(0,0,300)*(TrainMechinaics.train.GetComponent<SWS.splineMove>().getCurrentSpeed()*150));

					}
				}

				// WaitForSeconds uses scaled time, so Waiting's 0.3 s lasts 1.2 real seconds here.
				Time.timeScale =0.25f;
				for(int i = 0; i< AllCameras.Length ; i ++)
				AllCameras[i].gameObject.SetActive(false);
                Debug.Log("GameOver");
                FailCamera.GameOverTextType = 1;
				GameOverCamera.SetActive(true);
				col.gameObject.GetComponent<SWS.splineMove>().speed = 0;
				OnScreenButtons.SetActive(false);
				StationDone = false;
                                StartCoroutine(Waiting());
            }
		}
	}
    

    IEnumerator PassengersOut()
	{
		if(AtStation == true)
		{
			for(int i =0; i < AllCameras.Length ; i ++)
			AllCameras[i].gameObject.SetActive(false);
			// The shared count indexes this station's array, so it needs more entries than stops
			// reached so far.
			PassengerCameras[PassengerStationsCount].SetActive(true);
			PassengerStationsCount += 1;
			print ("Camera Count" + PassengerStationsCount);
			if(Jungle == false)
			{
				TempPos = TrainMechinaics.train.transform.position;
				TrainMechinaics.train.GetComponent<SWS.splineMove>().Pause ();
				// Counts 1 to 3 pick a fixed z; any other count keeps the current z.
				if(PassengerStationsCount ==1)
				{
					TempPos.z = 500;
				}
				else if(PassengerStationsCount ==2)
				{
					TempPos.z = 1417;
				}
				
				else if(PassengerStationsCount ==3)
				{
					TempPos.z = 1916;
				}
				
				GameObject.Find("Train Full").transform.localPosition = TempPos;
			}
			else // For the trains in the Jungle lvl to adjust to the middle
			{
				TempPos = GameObject.FindGameObjectWithTag("Train Engine").transform.position;
				// Every child of Train Full moves back 5 on z when the engine's z exceeds 137.
				if(TempPos.z-7 > 130)
				{
					foreach(Transform tr in GameObject.Find("Train Full").transform)
					{
						tr.position -= new Vector3(0,0,5);
					}
				}
			}
			AtStation = false;
			
		}
		yield return new WaitForSeconds(3.0f);
		if(SceneName == "city")
		{
			print ("animtion True");
			barriors[0].GetComponent<Animator>().enabled = true;
		}
		cityStationDone = true;
		// A GameEnd-tagged station shows the congratulations dialog and leaves the train paused.
		if(gameObject.tag == "GameEnd")
		{
			CongratesDialog.SetActive(true);
		}
		else
		{
			for(int i =0; i < PassengerCameras.Length ; i ++)
				PassengerCameras[i].SetActive(false);

			TrainMechinaics.train.GetComponent<SWS.splineMove>().Resume();
			AllCameras[0].gameObject.SetActive(true);
			OnScreenButtons.SetActive(true);
			ProgressBar.SetActive(false);
            // Marks this stop finished so OnTriggerStay does not halt the train again.
            BarFilled = true;
            SliderHint.SetActive(true);
        }
    }
    IEnumerator Waiting()
	{
		yield return new WaitForSeconds(0.3f);
		Component[] forces = GameObject.Find("Train Full").GetComponentsInChildren<Rigidbody>();
		foreach (Rigidbody rp in forces)
		{
			// Cars return to kinematic after the push, before normal time resumes.
			rp.isKinematic=true;
		}
		Time.timeScale = 1;
    }
}
