/*
 * Drives the desert, city and jungle scenes with start-button, slider and wait commands, and
 * checks train speed, UI panels, cameras and station events. Speed reads a car's splineMove
 * getCurrentSpeed, and several tests compare the engine with its cars. Settings such as maxSpeed
 * are changed on the live component right after start, before any time passes.
 */
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TrainTests : Scene
{
	static float Speed (string name)
	{
		return Get<splineMove> (name).getCurrentSpeed ();
	}

	static float Z (string name)
	{
		return Get<Transform> (name).position.z;
	}

	[Fact]
	public void StartButtonAndSliderDriveTheTrain ()
	{
		Do ("load desert", "button start");
		// Straight after start the cars move at 3.5, and the start button gives way to the in-game
		// UI.
		Assert.Equal (3.5f, Speed ("Oil Tank 2"));
		Assert.True (Active ("InGameUI"));
		Assert.False (Active ("Start Button"));
		Do ("slider 0.8", "wait 5");
		Assert.True (int.Parse (Get<Text> ("Speed Text").text) > 4);
		Assert.Equal (Speed ("Train Engine"), Speed ("Oil Tank 1"), 0.1f);
		Assert.False (Active ("Slider Hint"));
	}

	[Fact]
	public void DesertStopsAtMaxSpeedWhileTheCityHasNoCap ()
	{
		Do ("load city", "button start");
		Get<TrainMechinaics> ("Train Engine").maxSpeed = 8;
		Do ("slider 0.8", "wait 4");
		// Under the same cap of 8 the city train reaches 11 to 12 in four seconds, while the
		// desert train stops at 8 with its cars matching.
		Assert.InRange (Speed ("Train Engine"), 11, 12);
		Do ("load desert", "button start");
		Get<TrainMechinaics> ("Train Engine").maxSpeed = 8;
		Do ("slider 0.8", "wait 4");
		Assert.InRange (Speed ("Train Engine"), 8, 8.1f);
		Assert.Equal (Speed ("Train Engine"), Speed ("Oil Tank 2"), 0.1f);
	}

	[Fact]
	public void ClimbHoldsACreepingTrainAndDescentSpeedsItUp ()
	{
		// Without start, a 0.05 slider keeps the train below 0.1.
		Do ("load desert", "slider 0.05", "wait 2");
		Assert.True (Speed ("Train Engine") < 0.1f);
		Do ("load desert", "button start", "slider 0.8", "wait 3");
		float before = Speed ("Train Engine");
		Do ("wait 0.5");
		// Half a second later speed has risen by about 3.
		Assert.InRange (Speed ("Train Engine") - before, 2.9f, 3.1f);
	}

	[Fact]
	public void WaypointsSendMoveCartAndWait ()
	{
		Do ("load desert", "button start", "wait 9");
		Assert.Equal (15, Get<splineMove> ("Kart 2").speed);
		Assert.False (Active ("EndPoint"));
		Do ("wait 10");
		Assert.True (Active ("EndPoint"));
	}

	[Fact]
	public void PassingTheDesertStationDerails ()
	{
		Do ("load desert", "button start", "slider 0.8");
		// Polls in 0.05 second steps until the fail camera shows, then expects time slowed to 0.25
		// and the cars under physics.
		while (!Active ("FailCamera"))
			Do ("wait 0.05");
		Assert.Equal (0.25f, Time.timeScale);
		Assert.False (Get<Rigidbody> ("Oil Tank 1").isKinematic);
		Assert.False (Get<AudioSource> ("Train Movement").enabled);
		Assert.False (Active ("Train Camera"));
		// A later slider move ends the game: the tween is gone, the cars are kinematic again and
		// time is back to 1.
		Do ("wait 2", "slider 0.1", "wait 1");
		Assert.True (FailCamera.isGameOver);
		Assert.Null (Get<splineMove> ("Oil Tank 1").tween);
		Assert.True (Get<Rigidbody> ("Oil Tank 1").isKinematic);
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("23", Get<Text> ("Speed Text").text);
	}

	[Fact]
	public void HaltingInTheDesertStationHoldsTheTrainUntilTheSliderMoves ()
	{
		// Halting at the desert station shows the progress bar, and moving the slider again lets
		// the train pass z 120 without failing.
		Do ("load desert", "button start", "slider 0.8", "wait 5", "slider 0", "wait 6");
		Assert.True (Active ("ProgressBar"));
		Assert.False (Active ("OnScreenButtons"));
		Do ("slider 0.5", "wait 4");
		Assert.False (FailCamera.isGameOver);
		Assert.True (Z ("Train Engine") > 120);
	}

	[Fact]
	public void HaltingAtACityStationRunsThePassengerCutaway ()
	{
		// A city halt switches to the passenger camera, puts Train Full at z 500 and disables
		// Barrier 1's animator; three seconds later the train camera, buttons and hint return and
		// the tween runs.
		Do ("load city", "button start", "slider 0.5", "wait 3", "slider 0", "wait 4");
		Assert.False (Active ("Train Camera"));
		Assert.True (Active ("Passenger Camera 1"));
		Assert.Equal (500, Z ("Train Full"));
		Assert.False (Get<Animator> ("Barrier 1").enabled);
		Do ("wait 3");
		Assert.True (Get<Animator> ("Barrier 1").enabled);
		Assert.True (Active ("Train Camera"));
		Assert.False (Active ("Passenger Camera 1"));
		Assert.True (Active ("OnScreenButtons"));
		Assert.True (Active ("Slider Hint"));
		Assert.False (Get<splineMove> ("Train Engine").tween.isPaused);
	}

	[Fact]
	public void PassengerWalksTurnsAndSits ()
	{
		Do ("load city");
		// Turning the passenger camera on starts the walk: at 2.2 seconds the passenger faces 45
		// degrees, and by 2.6 it sits facing 90.
		Engine.objects.Find (o => o.name == "Passenger Camera 1").SetActive (true);
		Do ("wait 1");
		Assert.Equal (true, Get<Animator> ("Passenger 1").values["Walk"]);
		Do ("wait 1.2");
		Assert.Equal (45, Get<Transform> ("Passenger 1").eulerAngles.y, 0.1f);
		Do ("wait 0.4");
		Assert.Equal (false, Get<Animator> ("Passenger 1").values["Walk"]);
		Assert.Equal (true, Get<Animator> ("Passenger 1").values["Sitting"]);
		Assert.Equal (90, Get<Transform> ("Passenger 1").eulerAngles.y, 0.1f);
	}

	[Fact]
	public void HaltingAtTheGameEndStationShowsCongrats ()
	{
		Do ("load city", "button start", "slider 0.8", "wait 28", "slider 0", "wait 24");
		Assert.True (Active ("CongratesDialog"));
	}

	[Fact]
	public void JungleStationShiftsTheCarsBack ()
	{
		Do ("load jungle", "button start", "slider 0.5", "wait 3", "slider 0", "wait 4");
		// A jungle halt puts Car 1 at z 445 and Train Full at 0.
		Assert.Equal (445, Z ("Car 1"));
		Assert.Equal (0, Z ("Train Full"));
		Do ("wait 3", "slider 0.5", "wait 1");
		Assert.False (Active ("Slider Hint"));
	}
}
