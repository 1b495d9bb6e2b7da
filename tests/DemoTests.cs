/*
 * Plays the demo scene through text commands and checks the walkers, a turning cube and the
 * scene-counting GUI by position, angle, animator values and drawn labels. Each test inherits
 * Scene, whose constructor destroys every engine object and resets shared statics. Do runs its
 * commands in order, so a "wait" moves time on before the next assertion reads state.
 */
using System;
using System.IO;
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class DemoTests : Scene
{
	/// <summary>
	/// True when any recorded draw string contains the text, so "Label" alone matches every label
	/// drawn.
	/// </summary>
	static bool Drawn (string text)
	{
		return GUI.drawn.Any (d => d.Contains (text));
	}

	/// <summary>
	/// Get uses Single, so this throws unless exactly one object has the name.
	/// </summary>
	static Vector3 At (string name)
	{
		return Get<Transform> (name).position;
	}

	[Fact]
	public void CameraWalkerWaitsForTheUpArrow ()
	{
		Do ("load demo", "wait 1");
		Assert.Equal (0, At ("Camera Walker").z);
		Assert.True (Drawn ("Label \"Press the up arrow to walk on\""));
		// A 0.1 second press is enough: two seconds later the walker is between z 3 and 5, and no
		// label is drawn any more.
		Do ("hold up", "wait 0.1", "release up", "wait 2");
		Assert.InRange (At ("Camera Walker").z, 3, 5);
		Assert.False (Drawn ("Label"));
	}

	[Fact]
	public void PathWalkerFollowsTheArrowsAndStopsAtTheEnds ()
	{
		Do ("load demo", "wait 0.1", "hold right", "wait 2");
		// After two seconds holding right the walker is at z 3 with Speed 5. Nine more seconds
		// reach x 10, where Speed falls to 0 even though the key is still held.
		Assert.Equal (3, At ("Path Walker").z, 0.01f);
		Assert.Equal (5f, Get<Animator> ("Path Walker").values["Speed"]);
		Do ("wait 9");
		Assert.Equal (10, At ("Path Walker").x, 0.01f);
		Assert.Equal (0f, Get<Animator> ("Path Walker").values["Speed"]);
		Do ("release right", "hold left", "wait 1");
		// One second of left takes it from x 10 back to 8.5, facing 270 degrees.
		Assert.Equal (8.5f, At ("Path Walker").x, 0.01f);
		Assert.Equal (270, Get<Transform> ("Path Walker").eulerAngles.y, 0.1f);
		Do ("wait 10", "release left");
		Assert.Equal (0, At ("Path Walker").z, 0.01f);
		Assert.Equal (0f, Get<Animator> ("Path Walker").values["Speed"]);
	}

	[Fact]
	public void NavWalkerActsOnItsWaypointMessages ()
	{
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		Do ("load demo", "wait 2.1");
		Assert.Contains ("Hello from the first waypoint", log.ToString ());
		Assert.Equal (90, Get<Transform> ("Nav Walker").eulerAngles.y, 0.1f);
		Do ("wait 4");
		// The walker stays at x 10 from 6.1 to 9.1 seconds, then leaves at speed 1.5.
		Assert.Equal (10, At ("Nav Walker").x);
		Do ("wait 3");
		Assert.Equal (10, At ("Nav Walker").x);
		Do ("wait 1");
		Assert.True (At ("Nav Walker").x < 10);
		Assert.Equal (1.5f, Get<navMove> ("Nav Walker").speed);
		Do ("wait 6");
		Assert.True (Active ("Sign"));
		Do ("wait 6");
		Assert.False (Active ("Sign"));
	}

	[Fact]
	public void RotationHelperTurnsTheCubeOnAndOn ()
	{
		Do ("load demo", "wait 1");
		// 4.5 degrees after one second and 9 after two, so the cube turns 4.5 degrees per second
		// about x.
		Assert.Equal (4.5f, Get<Transform> ("Cube").eulerAngles.x, 0.2f);
		Do ("wait 1");
		Assert.Equal (9, Get<Transform> ("Cube").eulerAngles.x, 0.2f);
	}

	[Fact]
	public void ShowcaseGuiCountsTheScenesAndLoadsTheNext ()
	{
		Do ("load demo", "wait 0.1");
		Assert.True (Active ("Tile 2"));
		Assert.True (Drawn ("Scene: 1 / 8"));
		Do ("click 1250 30", "wait 0.1");
		Assert.True (Drawn ("Scene: 2 / 8"));
		Assert.Equal ("ShowcaseGUI", Engine.objects.Single ().name);
	}

	[Fact]
	public void ShowcaseGuiWrapsAtBothEnds ()
	{
		// Stepping back from scene 1 wraps to 8, and stepping forward from 8 wraps to 1.
		Do ("load demo", "wait 0.1", "click 1160 30", "wait 0.1");
		Assert.True (Drawn ("Scene: 8 / 8"));
		Do ("click 1250 30", "wait 0.1");
		Assert.True (Drawn ("Scene: 1 / 8"));
	}

	[Fact]
	public void SecondShowcaseGuiDestroysItsOwnObject ()
	{
		// Loading the demo twice still leaves one ShowcaseGUI object and one scene counter drawn.
		Do ("load demo", "wait 0.1", "load demo", "wait 0.1");
		Assert.Single (Engine.objects, o => o.name == "ShowcaseGUI");
		Assert.Single (GUI.drawn, d => d.Contains ("Scene:"));
	}
}
