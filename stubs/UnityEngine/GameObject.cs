// Stand-in for Unity's engine (UnityEngine): GameObject (components, activation, tags, layers).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool selfActive = true;
		public int layer;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null, true) { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, Transform parent, bool active)
		{
			this.name = name;
			selfActive = active;
			transform = new Transform();
			Attach(transform);
			EngineHost.objects.Add(this);
			if (parent != null) transform.SetParentRaw(parent);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			var before = Snapshot();
			selfActive = value;
			EngineHost.ActivationChanged(before);
		}

		public void SetActiveRecursively(bool state)
		{
			var before = Snapshot();
			foreach (var t in transform.SelfAndDescendants()) t.gameObject.selfActive = state;
			EngineHost.ActivationChanged(before);
		}

		// The objects of this tree with their activeInHierarchy before a change.
		internal List<KeyValuePair<GameObject, bool>> Snapshot()
		{
			return transform.SelfAndDescendants().Select(t => new KeyValuePair<GameObject, bool>(t.gameObject, t.gameObject.activeInHierarchy)).ToList();
		}

		// After Instantiate: Awake/OnEnable for the new tree as it stands.
		internal void ActivateNew()
		{
			foreach (var t in transform.SelfAndDescendants())
				if (t.gameObject.activeInHierarchy)
					foreach (var c in t.gameObject.components.ToArray()) EngineHost.Wake(c);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null)
				?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
				.FirstOrDefault(t => t.Name == className && typeof(Component).IsAssignableFrom(t));
			return type == null ? null : AddComponent(type);
		}
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var rt in req.Types)
					if (GetComponent(rt) == null) AddComponent(rt);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (activeInHierarchy) EngineHost.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.SelfAndDescendants().Select(t => t.gameObject)
				.Where(g => includeInactive || g.activeInHierarchy)
				.SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		/// <summary>
		/// An undefined tag gives null here, and an empty array below, whereas Unity throws for a
		/// tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.AllObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}
}
