// Stand-in for UnityEngine.Object: the base of everything the engine owns. An object is false
// once destroyed; Instantiate clones a whole hierarchy, its references pointing at the clone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = a, bAlive = b;
			if (!aAlive || !bAlive) return aAlive == bAlive;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = source.transform.position;
			clone.transform.rotation = source.transform.rotation;
			foreach (var pair in map)
				if (pair.Value is Component component && !(component is Transform)) Remap(component, map);
			Engine.RegisterTree(clone);
			if (clone.activeInHierarchy && Engine.IsInScene(clone)) Engine.Activate(clone.transform);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParentLocal(parent);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components)
			{
				if (component is Transform) continue;
				// Copies every field, private and unserialized ones included, whereas Unity's
				// Instantiate carries over only serialized fields.
				var copy = (Component)component.MemberwiseClone();
				copy.gameObject = go;
				if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
				go.components.Add(copy);
				map[component] = copy;
			}
			foreach (Transform child in source.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component component, Dictionary<Object, Object> map)
		{
			for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(component);
					if (value is Delegate) field.SetValue(component, null);
					else if (value is Object o && map.TryGetValue(o, out Object mapped)) field.SetValue(component, mapped);
					else if (value is Object[] array)
					{
						// Only plain Object arrays are remapped, so a List of Unity objects keeps
						// pointing at the originals; Unity also remaps references inside
						// serialized lists.
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (!ReferenceEquals(copy[i], null) && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
						field.SetValue(component, copy);
					}
				}
			}
		}
	}
}
