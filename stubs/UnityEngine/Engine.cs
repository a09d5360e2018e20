// Stand-in for the rest of Unity's core module that the game's scripts call: time, touch input, screen, saved
// preferences, logging, quitting, IMGUI drawing, cameras, canvases, textures, sprites, clips, animation, sound and
// renderers. Members marked "host" are the host's side, not Unity's.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		// host: the fingers on the screen this frame.
		public static readonly List<Touch> touches = new List<Touch>();

		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen
	{
		// host: the screen's size in pixels.
		public static int width = 1920, height = 1080;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Application
	{
		public static void Quit() => Host.Record("application quit");
	}

	public static class GUI
	{
		// host: the rectangles drawn this frame.
		public static readonly List<Rect> drawn = new List<Rect>();
		public static Color color = Color.white;

		public static void DrawTexture(Rect position, Texture image) => drawn.Add(position);
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main => Host.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

		// x and y from 0 to 1 across the view, z the depth in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfHeight = MathF.Tan(fieldOfView * MathF.PI / 360) * p.z;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			return new Vector3(0.5f + p.x / halfWidth / 2, 0.5f + p.y / halfHeight / 2, p.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Rect pixelRect => new Rect(0, 0, Screen.width, Screen.height);
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	// Not Unity's: what AnimationClip and AudioClip share here, their length in seconds.
	public class Clip : Object
	{
		public float length;
	}

	public class AnimationClip : Clip { }

	public class AudioClip : Clip { }

	// Not Unity's: what Animation and AudioSource share here. Play starts the clip, which then plays for its length
	// in game time.
	public class ClipPlayer<T> : Behaviour where T : Clip
	{
		public T clip;
		T playing;
		float startTime;

		public bool isPlaying => playing != null && Time.time - startTime < playing.length;

		public void Play()
		{
			playing = clip;
			startTime = Time.time;
		}

		public void Stop() => playing = null;
	}

	public class Animation : ClipPlayer<AnimationClip> { }

	public class AudioSource : ClipPlayer<AudioClip> { }

	public struct AnimatorStateInfo { }

	public class Animator : Behaviour
	{
		Dictionary<string, int> integers = new Dictionary<string, int>();

		// Copied on write, so that a clone made by Instantiate never shares it.
		public void SetInteger(string name, int value) => integers = new Dictionary<string, int>(integers) { [name] = value };
		public int GetInteger(string name) => integers.TryGetValue(name, out int v) ? v : 0;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
	}

	public class Renderer : Behaviour { }

	public class MeshRenderer : Renderer { }
}
