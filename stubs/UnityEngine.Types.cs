/*
 * Stand-in for the rest of the Unity engine that the scripts call (UnityEngine): vectors and colours,
 * time, input axes, random numbers, levels, saved settings, and the built-in components. There is no
 * renderer, sound device or physics engine: clips only time, agents walk straight, colliders are
 * spheres, and sounds are only remembered. The members marked as the host's are for the start and
 * the tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);
		public static readonly Vector3 one = new Vector3 (1, 1, 1);
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude {
			get { return MathF.Sqrt (x * x + y * y + z * z); }
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Only the turn about each axis, in degrees.
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public static readonly Color black = new Color (0, 0, 0);
		public static readonly Color red = new Color (1, 0, 0);
		public static readonly Color white = new Color (1, 1, 1);
		public float r;
		public float g;
		public float b;

		public Color (float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Input
	{
		private static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string axisName)
		{
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}

		// The host's: the keyboard.
		public static void SetAxis (string axisName, float value)
		{
			axes [axisName] = value;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return random.Next (min, max);
		}
	}

	public static class Application
	{
		// The host's: the level last asked for, and whether Quit was called.
		public static string loadedLevelName;
		public static bool quitRequested;

		// Unloads the scene: every object is destroyed.
		public static void LoadLevel (string name)
		{
			foreach (GameObject g in GameObject.all.ToList ()) {
				Object.Destroy (g);
			}
			loadedLevelName = name;
		}

		public static void Quit ()
		{
			quitRequested = true;
		}
	}

	// The saved game: key=value lines in a file of the working folder.
	public static class PlayerPrefs
	{
		private const string path = "PlayerPrefs.txt";

		private static Dictionary<string, string> Load ()
		{
			if (!File.Exists (path)) {
				return new Dictionary<string, string> ();
			}
			return File.ReadAllLines (path).Select (line => line.Split ('=')).ToDictionary (pair => pair [0], pair => pair [1]);
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			string value;
			return Load ().TryGetValue (key, out value) ? int.Parse (value) : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, string> prefs = Load ();
			prefs [key] = value.ToString ();
			File.WriteAllLines (path, prefs.Select (pair => pair.Key + "=" + pair.Value));
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent (Type requiredComponent)
		{
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		// The clip played last.
		public AudioClip clip;

		public void PlayOneShot (AudioClip clip)
		{
			this.clip = clip;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public enum WrapMode
	{
		Once,
		Loop,
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> states = new List<AnimationState> ();
		private AnimationState playing;
		private float time;

		// The host's: a clip of that length.
		public void AddClip (string name, float length, WrapMode wrapMode = WrapMode.Once)
		{
			states.Add (new AnimationState { name = name, length = length, wrapMode = wrapMode });
		}

		public void CrossFade (string animation, float fadeLength)
		{
			playing = states.Find (s => s.name == animation);
			time = 0;
		}

		public bool IsPlaying (string name)
		{
			return playing != null && playing.name == name && (playing.wrapMode == WrapMode.Loop || time < playing.length);
		}

		public IEnumerator GetEnumerator ()
		{
			return states.GetEnumerator ();
		}

		private void Update ()
		{
			time += Time.deltaTime;
		}
	}

	public class Animator : Behaviour
	{
		private Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void SetFloat (string name, float value)
		{
			floats [name] = value;
		}

		public float GetFloat (string name)
		{
			float value;
			floats.TryGetValue (name, out value);
			return value;
		}

		internal override Component Copy ()
		{
			Animator copy = (Animator)base.Copy ();
			copy.floats = new Dictionary<string, float> (floats);
			return copy;
		}
	}

	// A sphere about the object's position.
	public class Collider : Behaviour
	{
		private static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>> ();
		public float radius = 0.5f;
		public bool isTrigger;

		// Sends OnTriggerEnter, OnTriggerStay and OnTriggerExit to each trigger's object, with the
		// other collider.
		internal static void Step ()
		{
			touching.RemoveWhere (pair => !pair.Item1.isActiveAndEnabled || !pair.Item2.isActiveAndEnabled);
			Collider[] colliders = Object.FindObjectsOfType<Collider> ().Where (c => c.enabled).ToArray ();
			foreach (Collider trigger in colliders.Where (c => c.isTrigger)) {
				foreach (Collider other in colliders.Where (c => c.gameObject != trigger.gameObject)) {
					Tuple<Collider, Collider> pair = Tuple.Create (trigger, other);
					bool was = touching.Contains (pair);
					if (Vector3.Distance (trigger.transform.position, other.transform.position) <= trigger.radius + other.radius) {
						touching.Add (pair);
						trigger.gameObject.SendMessage (was ? "OnTriggerStay" : "OnTriggerEnter", other);
					} else if (was) {
						touching.Remove (pair);
						trigger.gameObject.SendMessage ("OnTriggerExit", other);
					}
				}
			}
		}
	}

	public class CharacterController : Collider
	{
	}

	// Walks the object straight to its destination.
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		public Vector3 destination;
		public bool isStopped = true;

		public void SetDestination (Vector3 target)
		{
			destination = target;
			isStopped = false;
		}

		public void Stop ()
		{
			isStopped = true;
		}

		private void Update ()
		{
			if (isStopped) {
				return;
			}
			Vector3 way = destination - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = way.magnitude <= step ? destination : transform.position + way * (step / way.magnitude);
		}
	}
}
