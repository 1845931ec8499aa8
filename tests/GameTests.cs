using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine's state is global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the start program's scene on game time, with the commands a player would type.
public class GameTests
{
	// What the commands print.
	static string Screen(Program game, params string[] commands)
	{
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var command in commands) game.Command(command);
		return output.ToString();
	}

	static Program Game()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
		var game = new Program();
		Screen(game, "play", "wait 4");
		return game;
	}

	// Answers each phase right or wrong for the piece it asks about, clicking the first answer a second time in
	// the pause before the next phase and double-tapping the last, and plays on until the build controls are back.
	static string Date(Program game, bool right)
	{
		Screen(game, "build", "wait 2", "build", "build", "build", "date", "wait 1");
		string Answer(bodypart part) => "answer" + Enumerable.Range(1, 3).First(answer => part.questionAnswer.Contains(answer) == right);
		var generator = game.generator;
		var screen = Screen(game, Answer(generator.legs1Script), Answer(generator.legs1Script), "wait 1", Answer(generator.torso1Script), "wait 1");
		DoubleTap(Answer(generator.head1Script));
		return screen + Screen(game, "wait 1", "wait 8", "wait 3");
	}

	// Taps the button while it is on screen, twice within a tenth of a second.
	static void DoubleTap(string name)
	{
		for (int tap = 0; tap < 2; tap++) {
			foreach (var shown in Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ToList())
				shown.GetComponent<buttonScript>().Button();
			Engine.Run(0.04);
		}
	}

	[Fact]
	public void EachBuildClickStopsOnePieceAndTheCardNamesThem()
	{
		var game = Game();
		Assert.DoesNotContain("date: [button]", Screen(game, "build", "build", "wait 2"));
		Screen(game, "build", "build");
		var screen = Screen(game, "build");
		var generator = game.generator;
		Assert.Contains($"name: {generator.head1Script.partName} {generator.torso1Script.partName} {generator.legs1Script.partName}\n", screen);
		Assert.Contains($"job: {generator.torso1Script.jobTitle} at {generator.legs1Script.jobTitle} (Part-time {generator.head1Script.jobTitle})", screen);
		Assert.Contains("date: [button]", screen);
		Assert.DoesNotContain("build: [button]", screen);
		// Each piece sits on the connector 2 above the piece below it.
		Assert.Equal(generator.legs1.transform.position + new Vector3(0, 2, 0), generator.torso1.transform.position);
		Assert.Equal(generator.torso1.transform.position + new Vector3(0, 2, 0), generator.head1.transform.position);
	}

	[Fact]
	public void PlayShowsTheBuildButtonAfterFourSecondsAndBackHidesIt()
	{
		var game = new Program();
		Assert.DoesNotContain("build: [button]", Screen(game, "play", "wait 2"));
		Assert.Contains("build: [button]", Screen(game, "wait 1.1"));
		Assert.DoesNotContain("build: [button]", Screen(game, "back"));
	}

	[Fact]
	public void ThreeRightAnswersWinTheDate()
	{
		var screen = Date(Game(), true);
		Assert.Contains("heart3: heartFull", screen);
		Assert.Contains("datesWon: Boys Captured: 1 of 1 dated", screen);
		Assert.Contains("streak: Streak: 1", screen);
		Assert.Contains("status: Status: Dater Level 2", screen);
	}

	[Fact]
	public void ThreeWrongAnswersBreakTheHeartsAndTheStreak()
	{
		var game = Game();
		Date(game, true);
		var screen = Date(game, false);
		Assert.Contains(" is not on screen", screen);
		Assert.Contains("heart1: heartBroken", screen);
		Assert.Contains("datesWon: Boys Captured: 1 of 2 dated", screen);
		Assert.Contains("datesLost: Streak: 0  Hearts Broken : 1", screen);
	}

	[Fact]
	public void TheCountsOfADateAreLoadedInTheNextGame()
	{
		Date(Game(), true);
		var screen = Screen(new Program(), "wait 1");
		Assert.Contains("datesWon: Boys Captured: 1 of 1 dated", screen);
		Assert.Contains("wins: Save Info Wins : 1", screen);
	}

	[Fact]
	public void AnAdvertFollowsTheThirdDateAndNotBefore()
	{
		var game = Game();
		Assert.DoesNotContain("Advert shown", Date(game, true) + Date(game, false));
		var screen = Date(game, true);
		int advert = screen.IndexOf("Advert shown");
		Assert.InRange(screen.IndexOf("adReactionSound: "), 0, advert);
		Assert.Contains("build: [button]", screen.Substring(advert));
	}

	[Fact]
	public void TheButtonsRunTheMixerAndTheGameSwitchesTheClips()
	{
		var game = new Program();
		Assert.Contains("VolumeMain -80", Screen(game, "mute"));
		Assert.Contains("VolumeMain 0", Screen(game, "mute"));
		Assert.Contains("LowPass 1100", Screen(game, "pause"));
		Assert.Contains("LowPass 22000", Screen(game, "unpause"));
		Assert.Contains("music: music2", Screen(game, "music 1", "wait 1"));
		Assert.Contains("voice: voice3", Screen(game, "voice 2", "wait 1"));
		Assert.Contains("voice: voice6", Screen(game, "hiccup on", "wait 1"));
	}
}
