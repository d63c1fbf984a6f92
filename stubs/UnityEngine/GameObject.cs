// Stand-in for UnityEngine.GameObject: a named, tagged node holding its components, the
// Transform first. SetActive sends OnEnable/OnDisable down the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;

		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (register) Engine.Register(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get; internal set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
			activeSelf = value;
			if (!parentActive || !Engine.IsInScene(this)) return;
			if (value) Engine.Activate(transform);
			else Engine.Deactivate(transform);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			// Only m_Type0 is honoured here, while Unity also adds the types in m_Type1 and
			// m_Type2.
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour mb && activeInHierarchy && Engine.IsInScene(this)) Engine.Wake(mb);
			return component;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		/// <summary>Calls the method on each script of the object; an inactive object gets no message.</summary>
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !c.destroyed) mb.Call(methodName, value);
		}

		/// <summary>The first active object of the loaded scene with this name.</summary>
		public static GameObject Find(string name)
		{
			// A name with '/' is not read as a path here, unlike Unity's Find.
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
