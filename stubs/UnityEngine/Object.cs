// Stand-in for the Unity engine: its object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), with only the members the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		// As in the engine, a missing or destroyed object tests false.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Engine.DestroyAt((GameObject)obj, Engine.now + t);
		}

		// Copies the object with its children and components into the loaded scene; references
		// into the copied object point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var go = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			foreach (var g in go.Tree())
			{
				var copy = (GameObject)g.MemberwiseClone();
				map[g] = copy;
				copy.components = g.components.Select(c => { var k = (Component)c.MemberwiseClone(); map[c] = k; return k; }).ToList();
			}
			foreach (var o in map.Values.ToList())
			{
				if (o is MonoBehaviour mb)
					mb.awoken = mb.started = false;
				for (var t = o.GetType(); t != typeof(object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var v = f.GetValue(o);
						if (v is Object && map.TryGetValue(v, out var m))
							f.SetValue(o, m);
						else if (v is Object[] a)
						{
							var b = (Object[])a.Clone();
							for (int i = 0; i < b.Length; i++)
								if (b[i] != null && map.TryGetValue(b[i], out var n))
									b[i] = (Object)n;
							f.SetValue(o, b);
						}
						else if (v is List<Transform> l)
							f.SetValue(o, l.Select(e => (Transform)map[e]).ToList());
					}
			}
			var root = (GameObject)map[go];
			root.name = go.name + "(Clone)";
			root.transform.parent = null;
			root.transform.position = position;
			root.transform.rotation = rotation;
			Engine.objects.AddRange(root.Tree());
			return (Object)map[original];
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (var g in Tree())
				g.activeSelf = state;
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		// Calls the method of that name on every component, public or not.
		public void SendMessage(string methodName, object value = null)
		{
			var received = false;
			foreach (var c in components.ToList())
				received |= Engine.Call(c, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartRoutine(this, routine);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation(worldPosition - position);
		}
	}
}
