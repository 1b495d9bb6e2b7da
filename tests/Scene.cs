using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from an empty engine, with the game's static fields reset, and plays a scene
// through the example's commands.
public abstract class Scene
{
	protected Scene ()
	{
		foreach (GameObject o in Engine.objects.ToList ())
			Object.Destroy (o);
		Time.timeScale = 1;
		Input.held.Clear ();
		FailCamera.isGameOver = false;
		Stations.BarFilled = false;
		Stations.PassengerStationsCount = 0;
		SpeedFactors.height = SpeedFactors.slope = false;
	}

	protected static void Do (params string[] lines)
	{
		foreach (string line in lines)
			Host.Run (line);
	}

	protected static T Get<T> (string name)
	{
		return Engine.objects.Single (o => o.name == name).GetComponent<T> ();
	}

	protected static bool Active (string name)
	{
		return Engine.objects.Single (o => o.name == name).activeSelf;
	}
}
