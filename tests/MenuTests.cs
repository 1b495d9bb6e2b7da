/*
 * Sets stored preferences, then loads the menu and checks music playback, level locks and the
 * address opened by the policy button.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
	[Fact]
	public void MusicPlaysUnlessTheSoundPrefIsOff ()
	{
		Do ("pref Sound 1", "load menu", "wait 0.1");
		Assert.True (Get<AudioSource> ("Music").isPlaying);
		Do ("pref Sound 0", "load menu", "wait 0.1");
		Assert.False (Get<AudioSource> ("Music").isPlaying);
	}

	[Fact]
	public void UnlockedLevelsLoseTheirLocks ()
	{
		// Unlocking level 2 hides Lock 2 while Lock 3 stays.
		Do ("pref UnlockLevel 2", "load menu", "wait 0.1");
		Assert.False (Active ("Lock 2"));
		Assert.True (Active ("Lock 3"));
	}

	[Fact]
	public void PolicyButtonOpensThePolicyAddress ()
	{
		Do ("load menu", "wait 0.1", "button policy");
		Assert.Equal ("http://www.studio.example/privacy.html", Application.openedURL);
	}
}
