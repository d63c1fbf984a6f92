// Stand-in for UnityEngine.MonoBehaviour: the base of the game's scripts. The frame loop in
// Engine calls their messages (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI, OnDisable)
// by name, as Unity does, private methods included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		/// <summary>Calls the method by name after time seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time); }

		/// <summary>Whether a call of the method by Invoke is still pending.</summary>
		public bool IsInvoking(string methodName) { return Engine.IsInvoking(this, methodName); }

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		public void StartCoroutine(string methodName)
		{
			if (Call(methodName, null) is IEnumerator routine) Engine.StartCoroutine(this, routine);
		}

		internal object Call(string methodName, object value)
		{
			MethodInfo[] found = Find(GetType(), methodName);
			MethodInfo method = null;
			foreach (MethodInfo m in found)
				if (method == null || m.GetParameters().Length == (value == null ? 0 : 1)) method = m;
			if (method == null) return null;
			object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
			try { return method.Invoke(this, args); }
			catch (TargetInvocationException e) { Engine.Report(this, methodName, e.InnerException); return null; }
		}

		static MethodInfo[] Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != typeof(MonoBehaviour) && list.Count == 0; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}
	}
}
