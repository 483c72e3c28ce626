// Stand-in for the parts of the Unity engine that the game's scripts call, so that they run here. It is not
// Unity: nothing is drawn, there are no meshes and no solid collisions (colliders are spheres that only
// report OnTriggerEnter), and Engine.Frame does the engine's own part, for which Unity has no call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's own part: the scene's objects, and one frame at a time.</summary>
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Empties the scene, as loading another one does.</summary>
		public static void Clear()
		{
			scene.Clear();
			doomed.Clear();
			touching.Clear();
		}

		/// <summary>Runs one frame: Start where due, Update, a physics step, LateUpdate, then Destroy.</summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (!script.started && IsLive(script))
				{
					script.started = true;
					script.Send("Start");
				}
			Send("Update");
			foreach (Rigidbody body in Live<Rigidbody>())
				body.transform.position += body.velocity * deltaTime;
			Collider[] colliders = Live<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					// Any overlapping pair with a rigidbody on either side raises OnTriggerEnter
					// here. Unity also needs isTrigger set on one of the two colliders.
					if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (!touching.Contains((a, b)))
					{
						Trigger(a, b);
						Trigger(b, a);
					}
				}
			touching = now;
			Send("LateUpdate");
			// Destroyed objects leave the scene without OnDestroy being sent. Unity calls
			// OnDestroy on their scripts.
			foreach (GameObject gone in doomed)
			{
				gone.transform.parent = null;
				scene.RemoveAll(gone.Subtree().ToList().Contains);
			}
			doomed.Clear();
		}

		/// <summary>Calls Awake on the scripts under root that are active and have not had it.</summary>
		internal static void Wake(GameObject root)
		{
			foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>())
				if (!script.awake)
				{
					script.awake = true;
					script.Send("Awake");
				}
		}

		static bool IsLive(Component c) => c.gameObject.activeInHierarchy && (c as Behaviour)?.enabled != false && (c as Collider)?.enabled != false;

		static T[] Live<T>() => scene.SelectMany(g => g.components).OfType<T>().Where(c => IsLive(c as Component)).ToArray();

		static void Send(string message)
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				if (script.started && IsLive(script))
					script.Send(message);
		}

		static void Trigger(Collider self, Collider other)
		{
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToList())
				if (IsLive(self) && IsLive(other) && IsLive(script))
					script.Send("OnTriggerEnter", other);
		}
	}

	/// <summary>Anything the scene holds.</summary>
	public class Object
	{
		public string name;

		/// <summary>Copies a hierarchy: new scripts with their public fields, references inside it pointed at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject source = (GameObject)original;
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<object, object> pair in copies)
				for (Type type = pair.Key.GetType(); pair.Key is Component && !(pair.Key is Transform) && type != typeof(Component); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (field.IsPublic || !typeof(MonoBehaviour).IsAssignableFrom(type))
							field.SetValue(pair.Value, Map(field.GetValue(pair.Key), copies));
			copy.active = source.active;
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> copies)
		{
			GameObject copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, active = parent != null && source.active };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copies[source] = copy;
			foreach (Component c in source.components.Skip(1))
				copies[c] = copy.AddComponent(c.GetType());
			copies[source.transform] = copy.transform;
			foreach (Transform child in source.transform)
				Copy(child.gameObject, copy.transform, copies);
			return copy;
		}

		static object Map(object value, Dictionary<object, object> copies)
		{
			if (value != null && copies.TryGetValue(value, out object copy))
				return copy;
			if (value is Material material)
				return new Material { color = material.color };
			if (value is Array array)
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++)
					result.SetValue(Map(array.GetValue(i), copies), i);
				return result;
			}
			if (value is IList list)
			{
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					result.Add(Map(item, copies));
				return result;
			}
			return value;
		}

		/// <summary>Takes the object out of the scene at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
	}

	/// <summary>An object of the scene, with its components.</summary>
	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
			foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
			Engine.scene.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			// Only Awake is sent on activation here. Unity also calls OnEnable when an object
			// becomes active and OnDisable when it is deactivated.
			Engine.Wake(this);
		}

		/// <summary>
		/// Only the plain name is matched here. Unity's Find also accepts a path of names separated
		/// by slashes.
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
				Engine.Wake(this);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

		internal IEnumerable<GameObject> Subtree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Subtree()));
	}

	/// <summary>A part of a GameObject.</summary>
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	/// <summary>A component that can be switched off.</summary>
	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>A script: Awake, Start, Update, LateUpdate and OnTriggerEnter are found by name.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		internal void Send(string message, params object[] args) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	/// <summary>Place and turn, under a parent; foreach gives the children.</summary>
	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	/// <summary>The transform of a UI object; position is in screen pixels.</summary>
	public class RectTransform : Transform { }

	/// <summary>Moves its object by velocity × deltaTime each physics step.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	/// <summary>A sphere of the given radius (a stand-in size) that reports overlaps as triggers.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public float radius = 1f;
	}

	/// <summary>Draws its object, when enabled.</summary>
	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// This is a plain field here. Unity's Renderer.material gives each renderer its own copy
		/// of the material on first access.
		/// </summary>
		public Material material = new Material();
	}

	/// <summary>Draws a skinned mesh.</summary>
	public class SkinnedMeshRenderer : Renderer { }

	/// <summary>Draws a line through its positions.</summary>
	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	/// <summary>A renderer's colour.</summary>
	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	/// <summary>A colour with alpha.</summary>
	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator *(Color x, Color y) => new Color(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
	}

	/// <summary>Plays an object's animation at speed.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
	}

	/// <summary>A full-screen picture.</summary>
	public class GUITexture : Behaviour { }

	/// <summary>The view into the scene: a perspective of 60° vertical field over the whole screen.</summary>
	public class Camera : Behaviour
	{
		static readonly float tanHalf = (float)Math.Tan(Math.PI / 6);

		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		static float aspect => (float)Screen.width / Screen.height;

		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * new Vector3((position.x / Screen.width * 2 - 1) * tanHalf * aspect, (position.y / Screen.height * 2 - 1) * tanHalf, 1));

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(0.5f + p.x / (p.z * tanHalf * aspect) / 2, 0.5f + p.y / (p.z * tanHalf) / 2, p.z);
		}
	}

	/// <summary>A point or direction in space.</summary>
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : current + (target - current) / distance * maxDistanceDelta;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => Dot(a - b, a - b) < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object other) => other is Vector3 v && this == v;
		public override int GetHashCode() => (x, y, z).GetHashCode();
		public override string ToString() => string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
	}

	/// <summary>A rotation.</summary>
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 v = axis.normalized * (float)Math.Sin(angle * Math.PI / 360);
			return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(angle * Math.PI / 360));
		}

		/// <summary>Turns forward toward the direction, keeping up above.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			if (forward == Vector3.zero)
				return identity;
			double toDegrees = 180 / Math.PI;
			float yaw = (float)(Math.Atan2(forward.x, forward.z) * toDegrees);
			float pitch = (float)(Math.Atan2(-forward.y, Math.Sqrt(forward.x * forward.x + forward.z * forward.z)) * toDegrees);
			return AngleAxis(yaw, Vector3.up) * AngleAxis(pitch, Vector3.right);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			double angle = Math.Acos(Math.Min(dot, 1));
			if (angle < 1e-4)
				return b;
			float fa = (float)(Math.Sin((1 - t) * angle) / Math.Sin(angle)), fb = (float)(Math.Sin(t * angle) / Math.Sin(angle));
			return new Quaternion(a.x * fa + b.x * fb, a.y * fa + b.y * fb, a.z * fa + b.z * fb, a.w * fa + b.w * fb);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
	}

	/// <summary>A half-line from origin along a unit direction.</summary>
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance) => origin + direction * distance;
	}

	/// <summary>An endless plane.</summary>
	public struct Plane
	{
		Vector3 normal;
		float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			normal = inNormal.normalized;
			distance = -Vector3.Dot(normal, inPoint);
		}

		/// <summary>True where the ray meets the plane ahead of its origin, enter being how far along.</summary>
		public bool Raycast(Ray ray, out float enter)
		{
			float facing = Vector3.Dot(ray.direction, normal);
			enter = Math.Abs(facing) < 1e-6f ? 0 : (-Vector3.Dot(ray.origin, normal) - distance) / facing;
			return enter > 0;
		}
	}

	/// <summary>What a physics ray hit.</summary>
	public struct RaycastHit { }

	/// <summary>Float helpers.</summary>
	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	/// <summary>The device's screen, in pixels.</summary>
	public static class Screen
	{
		/// <summary>
		/// These are fixed values here, while Unity reports the real screen of the device.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	/// <summary>The length of the current frame.</summary>
	public static class Time
	{
		public static float deltaTime;
	}

	/// <summary>The device's sensors.</summary>
	public static class Input
	{
		/// <summary>
		/// This is a field set by the caller here. Unity reads it from the device's accelerometer.
		/// </summary>
		public static Vector3 acceleration;
	}

	/// <summary>The device.</summary>
	public static class SystemInfo
	{
		/// <summary>
		/// This is a settable field here. Unity's property is read-only and reports the device's
		/// own identifier.
		/// </summary>
		public static string deviceUniqueIdentifier = "";
	}

	/// <summary>The console.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>The app's folders.</summary>
	public static class Application
	{
		/// <summary>
		/// This is the working directory here, while Unity gives a folder belonging to the app on
		/// the device.
		/// </summary>
		public static string persistentDataPath = Environment.CurrentDirectory;
	}
}

namespace UnityEngine.UI
{
	/// <summary>A UI picture.</summary>
	public class Graphic : Behaviour { }

	/// <summary>A UI text.</summary>
	public class Text : Graphic
	{
		public string text = "";
	}
}
