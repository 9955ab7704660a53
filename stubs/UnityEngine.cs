// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game's scripts
// call, plus Host, the engine's part that runs frames and sets serialized fields. There is no renderer, physics
// or sound device; AudioSource only keeps whether it plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal bool destroyed;

		/// <summary>
		/// False once destroyed.
		/// </summary>
		public static implicit operator bool (Object exists)
		{
			return !ReferenceEquals(exists, null) && !exists.destroyed;
		}

		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				GameObject.scene.Remove(gameObject);
				gameObject.components.ForEach(component => component.destroyed = true);
			}
		}

		/// <summary>
		/// Places a new object with the original's name and tag; its components are not copied.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.tag = original.tag;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();

		public string tag = "Untagged";

		public bool activeSelf { get; private set; }

		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			scene.Add(this);
			transform = AddComponent<Transform>();
		}

		/// <summary>
		/// Awake runs at once on an active object, else when the object is activated.
		/// </summary>
		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeSelf)
			{
				Awake(component);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
			if (value)
			{
				components.ToList().ForEach(Awake);
			}
		}

		private static void Awake (Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null && !behaviour.awake)
			{
				behaviour.awake = true;
				behaviour.Send("Awake", null);
			}
		}

		public static GameObject FindWithTag (string tag)
		{
			return scene.FirstOrDefault(gameObject => gameObject.activeSelf && gameObject.tag == tag);
		}

		/// <summary>
		/// Calls the method on every script of this object; the value goes to a method that takes one.
		/// </summary>
		public void SendMessage (string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				behaviour.Send(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal object Send (string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method == null ? null : method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		private class Call
		{
			public string methodName;
			public float time;
			public float repeatRate;
		}

		private class Routine
		{
			public string methodName;
			public IEnumerator steps;
		}

		private readonly List<Call> calls = new List<Call>();

		private readonly List<Routine> routines = new List<Routine>();

		internal bool awake;

		internal bool started;

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating(methodName, time, -1f);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			calls.Add(new Call { methodName = methodName, time = Time.realtimeSinceStartup + time, repeatRate = repeatRate });
		}

		public void CancelInvoke (string methodName)
		{
			calls.RemoveAll(call => call.methodName == methodName);
		}

		/// <summary>
		/// Runs the coroutine to its first yield at once; the host's frames run the rest.
		/// </summary>
		public void StartCoroutine (string methodName, object value = null)
		{
			Routine routine = new Routine { methodName = methodName, steps = (IEnumerator)Send(methodName, value) };
			if (routine.steps.MoveNext())
			{
				routines.Add(routine);
			}
		}

		public void StopCoroutine (string methodName)
		{
			routines.RemoveAll(routine => routine.methodName == methodName);
		}

		internal void RunDueInvokes ()
		{
			foreach (Call call in calls.ToList())
			{
				if (calls.Contains(call) && call.time <= Time.realtimeSinceStartup)
				{
					if (call.repeatRate < 0f)
					{
						calls.Remove(call);
					}
					else
					{
						call.time += call.repeatRate;
					}
					Send(call.methodName, null);
				}
			}
		}

		/// <summary>
		/// Steps each coroutine once; one that yielded a WWW waits until it is done.
		/// </summary>
		internal void StepCoroutines ()
		{
			foreach (Routine routine in routines.ToList())
			{
				WWW www = routine.steps.Current as WWW;
				if (routines.Contains(routine) && (www == null || www.isDone) && !routine.steps.MoveNext())
				{
					routines.Remove(routine);
				}
			}
		}
	}

	/// <summary>
	/// The engine's part: runs frames over the scene's objects and sets serialized fields, as a scene
	/// load does.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// One frame: Start once for each new script, FixedUpdate, Update, the due Invokes, one step of
		/// each coroutine, LateUpdate, for active objects and enabled scripts only.
		/// </summary>
		public static void RunFrame ()
		{
			Time.realtimeSinceStartup += Time.deltaTime;
			Each(behaviour =>
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Send("Start", null);
				}
			});
			Each(behaviour => behaviour.Send("FixedUpdate", null));
			Each(behaviour => behaviour.Send("Update", null));
			Each(behaviour => behaviour.RunDueInvokes());
			Each(behaviour => behaviour.StepCoroutines());
			Each(behaviour => behaviour.Send("LateUpdate", null));
		}

		public static void Run (float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
			{
				RunFrame();
			}
		}

		private static void Each (Action<MonoBehaviour> step)
		{
			foreach (MonoBehaviour behaviour in GameObject.scene.ToList().SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList())
			{
				if (behaviour && behaviour.enabled && behaviour.gameObject.activeSelf)
				{
					step(behaviour);
				}
			}
		}

		public static void Set (object target, string fieldName, object value)
		{
			FieldInfo field = target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			field.SetValue(target, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, value) : value);
		}

		/// <summary>
		/// Destroys every object of the scene.
		/// </summary>
		public static void Clear ()
		{
			GameObject.scene.ToList().ForEach(Object.Destroy);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 localScale = Vector3.one;

		public Quaternion rotation = Quaternion.identity;

		/// <summary>
		/// Objects have no parents here, so local and world position are one.
		/// </summary>
		public Vector3 localPosition
		{
			get { return position; }
			set { position = value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public void Rotate (Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler(eulers);
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public static readonly Vector3 zero = new Vector3(0f, 0f, 0f);

		public static readonly Vector3 one = new Vector3(1f, 1f, 1f);

		public static readonly Vector3 up = new Vector3(0f, 1f, 0f);

		public static readonly Vector3 right = new Vector3(1f, 0f, 0f);

		public static readonly Vector3 forward = new Vector3(0f, 0f, 1f);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y + z * z); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return a + b * -1f;
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator * (float d, Vector3 a)
		{
			return a * d;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Quaternion
	{
		public float x;

		public float y;

		public float z;

		public float w;

		public static readonly Quaternion identity = new Quaternion(0f, 0f, 0f, 1f);

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		/// <summary>
		/// Rotates about z, then x, then y, in degrees, as Unity does.
		/// </summary>
		public static Quaternion Euler (Vector3 euler)
		{
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double half = angle * Math.PI / 360.0;
			Vector3 v = axis * (float)Math.Sin(half);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 t = 2f * Vector3.Cross(axis, point);
			return point + rotation.w * t + Vector3.Cross(axis, t);
		}
	}

	public static class Mathf
	{
		public static int Abs (int value)
		{
			return Math.Abs(value);
		}

		public static float Clamp01 (float value)
		{
			return Math.Max(0f, Math.Min(1f, value));
		}

		public static float Lerp (float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// From min, up to but not including max.
		/// </summary>
		public static int Range (int min, int max)
		{
			return random.Next(min, max);
		}
	}

	/// <summary>
	/// The host's clock: each frame is one step of deltaTime, 1/64 s, which adds up exactly.
	/// </summary>
	public static class Time
	{
		public static float deltaTime = 1f / 64f;

		public static float realtimeSinceStartup;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static int loadedLevel;

		/// <summary>
		/// There are no scenes to load: the current one is destroyed and the level recorded.
		/// </summary>
		public static void LoadLevel (int index)
		{
			Host.Clear();
			loadedLevel = index;
		}
	}

	/// <summary>
	/// Saved values, kept in memory.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt (string key, int defaultValue = 0)
		{
			return values.ContainsKey(key) ? (int)values[key] : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return values.ContainsKey(key) ? (string)values[key] : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value;
		}

		public static void SetString (string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear();
		}
	}

	/// <summary>
	/// A GET of the url: text once done, or error when it failed.
	/// </summary>
	public class WWW
	{
		private readonly Task<string> download;

		public WWW (string url)
		{
			download = new WebClient().DownloadStringTaskAsync(url);
		}

		public bool isDone
		{
			get { return download.IsCompleted; }
		}

		public string text
		{
			get { return download.Status == TaskStatus.RanToCompletion ? download.Result : string.Empty; }
		}

		public string error
		{
			get { return download.IsFaulted ? download.Exception.InnerException.Message : null; }
		}
	}

	public enum ShadowQuality
	{
		Disable,
		All
	}

	public enum ShadowProjection
	{
		CloseFit
	}

	public static class QualitySettings
	{
		public static ShadowQuality shadows = ShadowQuality.All;

		public static ShadowProjection shadowProjection;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public float volume = 1f;

		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play ()
		{
			isPlaying = true;
		}

		public void Pause ()
		{
			isPlaying = false;
		}

		public void Stop ()
		{
			isPlaying = false;
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
	}

	public class Rigidbody : Component
	{
	}

	public class Collider : Component
	{
		public Rigidbody attachedRigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}
	}

	public class SerializeField : Attribute
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute (float min, float max)
		{
		}
	}
}
