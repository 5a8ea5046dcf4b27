// The engine's part of the game: builds the scene's objects, wires them as the scene would, calls
// every Start, then runs frames of 1/60 s and turns commands into clicks and key presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every script goes into one list in the order Add meets it. Start, each frame's Update and the
/// audio clock all walk that list in that order, so within a frame an earlier script updates first
/// and every Update runs before any AudioSource advances. Command turns words into Click, Hold, Run
/// or a single Frame, and clears the key or axis it set in the static Input afterwards.
/// </summary>
public class Scene {
	
	public readonly Camera window = new Camera { name = "Window", aspect = 1.6f };
	public readonly Aspect aspect;
	public readonly PinHead pinHead;
	public readonly Power power;
	public readonly Speaker speaker;
	public readonly Tape tape;
	public readonly Pin up, down, both;
	public readonly Delete delete;
	public readonly Send send;
	
	private readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	
	public Scene(){
		// Set before any Start so every script sees frames of 1/60 s, the same rate Run uses to
		// turn seconds into frames.
		Time.deltaTime = 1f / 60f;
		AudioClip press = Clip("press", 0.2f);
		AudioClip release = Clip("release", 0.2f);
		
		aspect = Add(new Aspect { background = window }, "Aspect");
		aspect.camera = new Camera { name = "Aspect" };
		pinHead = Add(new PinHead { pin = Clip("pin", 0.2f) }, "PinHead");
		power = Add(new Power { press = press, release = release }, "Power");
		speaker = Add(new Speaker { pinHead = pinHead, power = power, right = Clip("right", 3f), wrong = Clip("wrong", 2f) }, "Speaker");
		// Add gives each script a new AudioSource, so the speaker's source can only be handed to
		// Power once the speaker has been added.
		power.channel = speaker.audio;
		tape = Add(new Tape { pinHead = pinHead, power = power, speaker = speaker,
			solid = new Material { name = "solid" }, doted = new Material { name = "doted" },
			points = Enumerable.Range(0, 24).Select(i => new MeshRenderer { name = "Point " + i }).ToArray() }, "Tape");
		// Set after Add for the same reason: Add replaces tape.audio.
		tape.audio.clip = Clip("motor", 1f);
		up = Add(new Pin { up = true, tape = tape, press = press, release = release }, "Pin up");
		down = Add(new Pin { down = true, tape = tape, press = press, release = release }, "Pin down");
		both = Add(new Pin { up = true, down = true, tape = tape, press = press, release = release }, "Pin both");
		delete = Add(new Delete { tape = tape, press = press, release = release }, "Delete");
		send = Add(new Send { tape = tape, press = press, release = release }, "Send");
		Add(new Volume(), "Volume");
		
		// Start runs only once every field above is wired.
		foreach(MonoBehaviour script in scripts){
			Message(script, "Start");
		}
	}
	
	private static AudioClip Clip(string name, float length){
		return new AudioClip { name = name, length = length };
	}
	
	/// <summary>
	/// Overwrites the script's renderer and audio with a new MeshRenderer, Material and
	/// AudioSource, all named after it.
	/// </summary>
	private T Add<T>(T script, string name) where T : MonoBehaviour {
		script.name = name;
		script.renderer = new MeshRenderer { name = name, material = new Material { name = name } };
		script.audio = new AudioSource { name = name };
		scripts.Add(script);
		return script;
	}
	
	/// <summary>
	/// Calls a script's method by name, private or not, as the engine's SendMessage does.
	/// </summary>
	public static void Message(MonoBehaviour script, string method){
		MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		// A missing method, such as an Update a script lacks, is passed over; Invoke with null
		// arguments throws if the method takes parameters.
		if(info != null){
			info.Invoke(script, null);
		}
	}
	
	public void Frame(){
		foreach(MonoBehaviour script in scripts){
			Message(script, "Update");
		}
		foreach(MonoBehaviour script in scripts){
			script.audio.Advance(Time.deltaTime);
		}
	}
	
	public void Run(float seconds){
		// Rounds to whole frames: 0.25 s gives 15, 0.1 s gives 6, 1/60 s gives 1, and zero or a
		// negative time gives none.
		for(int i = (int)Math.Round(seconds * 60f); i > 0; i--){
			Frame();
		}
	}
	
	/// <summary>
	/// Mouse down, a quarter second, mouse up, and a quarter second for the tape to move on.
	/// </summary>
	public void Click(MonoBehaviour button){
		Message(button, "OnMouseDown");
		Run(0.25f);
		Message(button, "OnMouseUp");
		Run(0.25f);
	}
	
	public void Hold(KeyCode key, float seconds){
		Input.keys.Add(key);
		Run(seconds);
		Input.keys.Remove(key);
	}
	
	/// <summary>
	/// Carries out one typed command; false when it is not one.
	/// </summary>
	public bool Command(string line){
		// Runs of spaces are dropped, so an empty line has no words and is rejected below.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		Dictionary<string, MonoBehaviour> buttons = new Dictionary<string, MonoBehaviour> {
			{ "power", power }, { "up", up }, { "down", down }, { "both", both }, { "delete", delete }, { "send", send }
		};
		float value;
		if(words.Length == 1 && buttons.ContainsKey(words[0])){
			Click(buttons[words[0]]);
		}else if(words.Length == 1 && words[0] == "quit"){
			// Escape is held for one frame, enough for one round of Updates to read it.
			Hold(KeyCode.Escape, 1f / 60f);
		}else if(words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)){
			return false;
		}else if(words[0] == "wait"){
			Run(value);
		}else if(words[0] == "louder"){
			Hold(KeyCode.UpArrow, value);
		}else if(words[0] == "quieter"){
			Hold(KeyCode.DownArrow, value);
		}else if(words[0] == "wheel"){
			// The wheel value lasts one frame and is then removed, so GetAxis gives 0 again.
			Input.axes["Volume"] = value;
			Frame();
			Input.axes.Remove("Volume");
		}else if(words[0] == "aspect"){
			window.aspect = value;
			Frame();
		}else{
			return false;
		}
		return true;
	}
	
	public string State(){
		// One character per point: o where the point has the doted material, . elsewhere.
		string holes = string.Concat(tape.points.Select(point => point.material == tape.doted ? "o" : "."));
		AudioSource channel = speaker.audio;
		Rect rect = aspect.camera.rect;
		// Invariant formatting keeps dots as decimal separators, which the tests compare as text.
		return FormattableString.Invariant($"x {tape.transform.position.x} holes {holes} power {(power.isOn ? "on" : "off")} lamp {power.renderer.material.mainTextureOffset.y} speaker {(channel.clip == null ? "none" : channel.clip.name)} {(channel.isPlaying ? "playing" : "quiet")} pitch {channel.pitch} volume {AudioListener.volume} rect {rect.x} {rect.y} {rect.width} {rect.height}");
	}
}
