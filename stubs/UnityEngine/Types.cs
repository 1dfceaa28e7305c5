// Stand-in for the Unity engine (namespace UnityEngine): the values, services and components that
// the scripts call, plain. Sound, pages and drawing are written to standard output or kept.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return (float)Math.Sqrt(Dot(this, this)); }
		}

		public Vector3 normalized {
			// A zero vector gives NaN components here, whereas Unity's normalized returns the zero
			// vector when the length is too small.
			get { return this * (1 / magnitude); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public enum KeyCode { A, Z, Escape }

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280 × 720, where Unity reports the real window size.
		/// </summary>
		public const int width = 1280, height = 720;
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) {
			return Engine.key == key;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.tap;
		}
	}

	public static class Time {
		public static float timeScale = 1;

		public static float timeSinceLevelLoad {
			get { return (float)Engine.time; }
		}
	}

	/// <summary>Kept in memory for the process; a missing key reads 0 or "".</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) {
			return values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}

		public static string GetString(string key) {
			return values.TryGetValue(key, out object value) && value is string text ? text : "";
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		public static void OpenURL(string url) {
			Console.WriteLine("open " + url);
		}

		public static void Quit() {
			Engine.quit = true;
		}
	}

	public static class GUI {
		public static List<Texture> drawn = new List<Texture>();

		public static void DrawTexture(Rect position, Texture image) {
			drawn.Add(image);
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class AudioClip : Object {
	}

	public class Material {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	/// <summary>No animation is played here.</summary>
	public class Animator : Component {
		public void SetInteger(string name, int value) {
		}
	}

	public class AudioSource : Component {
		public float volume = 1;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound " + clip + " at volume " + volume);
		}
	}

	/// <summary>Moves its object toward the destination at speed, facing the way it goes.</summary>
	public class NavMeshAgent : Component {
		public float speed;
		Vector3 target;
		bool going, stopped;

		public Vector3 destination {
			get { return target; }
			set { target = value; going = true; }
		}

		public void Stop() {
			stopped = true;
		}

		public void Resume() {
			stopped = false;
		}

		/// <summary>
		/// Moves in a straight line at full speed with no navigation mesh, acceleration or stopping
		/// distance, whereas Unity's agent plans a path on the baked mesh.
		/// </summary>
		internal void Move(float step) {
			Vector3 way = target - transform.position;
			float length = way.magnitude;
			if (going && !stopped && length > 0) {
				transform.forward = way.normalized;
				transform.position = length <= speed * step ? target : transform.position + way * (speed * step / length);
			}
		}
	}

	/// <summary>A sphere of the radius around its object's position.</summary>
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>The nearest active collider on a layer of layerMask that the ray meets within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			Vector3 way = direction.normalized;
			foreach (Collider collider in Object.FindObjectsOfType<Collider>()) {
				Vector3 to = collider.transform.position - origin;
				float along = Vector3.Dot(to, way);
				float miss = collider.radius * collider.radius - (Vector3.Dot(to, to) - along * along);
				float distance = along - (float)Math.Sqrt(Math.Max(miss, 0));
				if ((layerMask & 1 << collider.gameObject.layer) != 0 && miss >= 0 && distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo.collider = collider;
				}
			}
			return hitInfo.collider != null;
		}
	}
}
