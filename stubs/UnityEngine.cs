// A plain stand-in for the Unity engine: only the members that src/ calls. It draws nothing and
// plays no sound; an AudioSource keeps the time of its clip and prints each sound that starts.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class Component : Object {
		public Transform transform = new Transform();
		public Renderer renderer;
		public AudioSource audio;
		public Camera camera;
	}

	public class MonoBehaviour : Component {
	}

	public class Transform {
		public Vector3 position;
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled;
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class Camera : Component {
		public float aspect;
		public Rect rect;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public float pitch = 1f;
		public float volume = 1f;
		private float position;
		public bool isPlaying { get; private set; }

		public float time {
			get { return position; }
			set { position = Math.Max(value, 0f); }
		}

		public void Play(){
			time = 0f;
			isPlaying = true;
			Heard(clip, 1f);
		}

		public void Pause(){
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale = 1f){
			Heard(clip, volumeScale);
		}

		/// <summary>
		/// The engine's clock: a playing clip moves on at the source's pitch and stops at its end.
		/// </summary>
		public void Advance(float seconds){
			if(isPlaying){
				time += seconds * pitch;
				isPlaying = time < clip.length;
			}
		}

		private void Heard(AudioClip sound, float volumeScale){
			Console.WriteLine(FormattableString.Invariant($"sound: {name} {sound.name} {volumeScale}"));
		}
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public static class Time {
		/// <summary>
		/// Settable here, unlike Unity, where Time.deltaTime is read-only and set by the engine.
		/// </summary>
		public static float deltaTime;
	}

	public static class Mathf {
		public static float Min(float a, float b){
			return Math.Min(a, b);
		}

		public static float Sqrt(float f){
			return (float)Math.Sqrt(f);
		}
	}

	public enum KeyCode {
		UpArrow,
		DownArrow,
		Escape
	}

	public static class Input {
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>
		/// An axis name not in axes gives 0 in this stub, unlike Unity, which throws an
		/// ArgumentException for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName){
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static bool GetKey(KeyCode key){
			return keys.Contains(key);
		}
	}

	public static class Application {
		public static bool hasQuit;

		public static void Quit(){
			hasQuit = true;
		}
	}
}
