/*
 * Drives a Scene through Command as the console does and checks the state line by its labels, or
 * the scripts' fields directly. xUnit builds a new GameTests, and so a new Scene, for each test,
 * but AudioListener.volume, Input and Application.hasQuit are static and outlive it; the assembly
 * attribute runs the tests one at a time. Type fails the test on any command that Command rejects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	
	/// <summary>
	/// Twelve pin clicks, one per column; the test expects the speaker to answer this pattern with
	/// its right clip.
	/// </summary>
	private const string Pattern = "down both both both down both up up both up down both";
	private readonly Scene scene = new Scene();
	
	private void Type(string commands){
		foreach(string command in commands.Split(", ")){
			Assert.True(scene.Command(command), command);
		}
	}
	
	/// <summary>
	/// The words after a label in the state line that the start prints.
	/// </summary>
	private string Shown(string label, int count = 1){
		string[] words = scene.State().Split(' ');
		// A missing label gives index -1, so Skip(0) returns the first words instead;
		// Shown("rect", 4) on "... rect 0 0.125 1 0.75" gives "0 0.125 1 0.75".
		return string.Join(" ", words.Skip(Array.IndexOf(words, label) + 1).Take(count));
	}
	
	private static string Holes(string punched){
		return punched.PadRight(24, '.');
	}
	
	[Fact]
	public void PowerTogglesOnAndOff(){
		Type("power");
		Assert.Equal("on", Shown("power"));
		Assert.True(scene.power.renderer.enabled);
		Type("power");
		Assert.Equal("off", Shown("power"));
		Assert.False(scene.power.renderer.enabled);
	}
	
	[Fact]
	public void LampShowsWhetherTheSpeakerPlays(){
		Type("power, wait 0.1");
		Assert.Equal("0.3611111", Shown("lamp"));
		// Recieve is called straight, bypassing Send, with 24 false flags; the wait 3 after it
		// outlasts either clip the speaker holds (3 s and 2 s).
		scene.speaker.Recieve(new bool[24]);
		Type("wait 0.1");
		Assert.Equal("0.1111111", Shown("lamp"));
		Type("wait 3");
		Assert.Equal("0.3611111", Shown("lamp"));
	}
	
	[Fact]
	public void TapeFeedsOnlyWithPower(){
		Type("wait 1");
		Assert.Equal("68", Shown("x"));
		Type("power");
		Assert.Equal("63", Shown("x"));
	}
	
	[Fact]
	public void PinsPunchTheirRowsAndStepOn(){
		Type("power, up, down, both");
		// Each column is two points, up's first: up gives o., down .o and both oo; three clicks
		// move x from 63 to 48, 5 per column.
		Assert.Equal(Holes("o..ooo"), Shown("holes"));
		Assert.Equal("48", Shown("x"));
	}
	
	[Fact]
	public void DeleteClearsAndFeedsAgain(){
		Type("power, up, both, delete");
		Assert.Equal(Holes(""), Shown("holes"));
		Type("wait 1");
		Assert.Equal("63", Shown("x"));
		Type("up");
		Assert.Equal(Holes("o"), Shown("holes"));
	}
	
	[Fact]
	public void SendPlaysRightForTheSpeakersPattern(){
		Type("power, " + Pattern.Replace(" ", ", ") + ", send, wait 1");
		Assert.Equal("right playing", Shown("speaker", 2));
		Type("wait 1");
		Assert.Equal("68", Shown("x"));
		Type("wait 3");
		Assert.Equal("63", Shown("x"));
	}
	
	[Fact]
	public void SendPlaysWrongForAnotherPatternAndFeeds(){
		Type("power, " + string.Join(", ", Enumerable.Repeat("up", 12)) + ", send, wait 1");
		Assert.Equal("wrong playing", Shown("speaker", 2));
		Type("wait 0.5");
		Assert.Equal("63", Shown("x"));
	}
	
	[Fact]
	public void SpeakerFadesWithPower(){
		Type("wait 1");
		Assert.Equal("0", Shown("pitch"));
		Assert.Equal(0f, scene.speaker.audio.volume);
		Type("power, wait 1");
		Assert.Equal("1", Shown("pitch"));
		Assert.Equal(1f, scene.speaker.audio.volume);
	}
	
	[Fact]
	public void VolumeFollowsArrowsAndWheelWithinZeroToOne(){
		// The listener volume is static, so this test starts wherever the last one left it;
		// quieter 2 first brings it to 0.
		Type("quieter 2");
		Assert.Equal(0f, AudioListener.volume);
		Type("wheel 0.25, louder 0.5");
		Assert.Equal(0.75f, AudioListener.volume, 3);
		Type("wheel 2");
		Assert.Equal(1f, AudioListener.volume);
		Type("wheel -2");
		Assert.Equal(0f, AudioListener.volume);
		Type("louder 2");
		Assert.Equal(1f, AudioListener.volume);
	}
	
	[Fact]
	public void EscapeQuits(){
		Application.hasQuit = false;
		Type("wait 0.1");
		Assert.False(Application.hasQuit);
		Type("quit");
		Assert.True(Application.hasQuit);
	}
	
	[Fact]
	public void CameraIsBoxedToTheWindowsAspect(){
		Assert.Equal("0 0 1 1", Shown("rect", 4));
		// A narrower window boxes the view: at 1.2 the height is 0.75, and y = (1 - 0.75) / 2 =
		// 0.125 centres it.
		Type("aspect 1.2");
		Assert.Equal("0 0.125 1 0.75", Shown("rect", 4));
		Type("aspect 2");
		Assert.Equal(0.0555556f, scene.aspect.camera.rect.x, 5);
		Assert.Equal(0.8888889f, scene.aspect.camera.rect.width, 5);
		Type("aspect 1.7");
		Assert.Equal("0 0 1 1", Shown("rect", 4));
	}
	
	[Fact]
	public void NoPunchWithoutPowerNorPastTheTwelfthColumn(){
		Type("up, wait 1");
		Assert.Equal(Holes(""), Shown("holes"));
		Type("power, " + string.Join(", ", Enumerable.Repeat("down", 13)));
		// The thirteenth down punches nothing: twelve columns of .o and x at 3, which is 63 less
		// 12 steps of 5.
		Assert.Equal(string.Concat(Enumerable.Repeat(".o", 12)), Shown("holes"));
		Assert.Equal("3", Shown("x"));
	}
	
	[Fact]
	public void SendWaitsForTheTwelfthColumn(){
		Type("power, " + string.Join(", ", Enumerable.Repeat("up", 11)) + ", send, wait 2");
		// Eleven columns leave x at 63 - 55 = 8, and send starts no clip.
		Assert.Equal("8", Shown("x"));
		Assert.Equal("none", Shown("speaker"));
	}
	
	[Fact]
	public void DeleteOnlyOnAReadyTape(){
		Type("power, up, power, delete, wait 1");
		Assert.Equal(Holes("o"), Shown("holes"));
		Type("power");
		// Holding both down without its mouse-up punches column 1 but leaves the tape not ready,
		// so the delete after it clears nothing.
		Scene.Message(scene.both, "OnMouseDown");
		Type("delete, wait 1");
		Assert.Equal(Holes("o.oo"), Shown("holes"));
	}
	
	[Fact]
	public void LeavingAHeldPinReleasesIt(){
		Type("power");
		Scene.Message(scene.up, "OnMouseDown");
		// Leaving the held pin ends the press, so the tape steps one column, from 63 to 58.
		Scene.Message(scene.up, "OnMouseExit");
		Type("wait 1");
		Assert.Equal("58", Shown("x"));
	}
}
