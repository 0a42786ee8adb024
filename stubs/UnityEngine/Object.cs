// Stand-in for the Unity engine (not Unity's code): the object model the game's scripts use.
// Components live on GameObjects; messages (Awake, Start, Update, OnGUI, OnDestroy,
// OnLevelWasLoaded) are sent by the Host, found by reflection at any access level as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keptOnLoad = true;
		}

		// Unity's objects compare equal to null once destroyed.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !(o == null); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		public int layer;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)AddComponent(typeof(Transform));
			Host.objects.Add(this);
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Unity 4: a component by its class name, engine classes first.
		public Component AddComponent(string className)
		{
			Type type = typeof(GameObject).Assembly.GetType("UnityEngine." + className);
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (type != null) break;
				type = assembly.GetType(className);
			}
			return type == null ? null : AddComponent(type);
		}

		Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			Host.Added(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T found && !c.destroyed) return found;
			}
			return null;
		}

		internal bool Kept()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				if (t.gameObject.keptOnLoad) return true;
			}
			return false;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here: changing it sends no OnEnable or OnDisable, unlike Unity, which
		/// sends those messages when a behaviour is enabled or disabled.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Host.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Host.coroutines)
			{
				if (c.owner == this) c.done = true;
			}
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		int resumeFrame;
		float resumeTime;
		Coroutine inner;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready()
		{
			return !done && Host.frameCount >= resumeFrame && Time.time >= resumeTime - 0.0001f
				&& (inner == null || inner.done);
		}

		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Host.Error(e);
				more = false;
			}
			if (!more || owner.destroyed)
			{
				done = true;
				return;
			}
			object wait = routine.Current;
			resumeFrame = Host.frameCount + 1;
			resumeTime = 0;
			inner = null;
			if (wait is WaitForSeconds seconds)
			{
				resumeTime = Time.time + seconds.seconds;
			}
			else if (wait is Coroutine other)
			{
				inner = other;
			}
			else if (wait is IEnumerator nested)
			{
				inner = owner.StartCoroutine(nested);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		/// <summary>
		/// Plain fields in this stub: setting parent does not add the object to the parent's
		/// children, and position is never combined with the parent's, unlike Unity's world-space
		/// position.
		/// </summary>
		public Transform parent;
		public Vector3 position;
	}

	public class Collider : Component
	{
	}
}
