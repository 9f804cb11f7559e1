// Stand-in for NGUI's EventDelegate (NGUI not available): a target and a method name, called by reflection with its parameters.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;

		public Parameter() { }
		public Parameter(UnityEngine.Object obj) { this.obj = obj; }

		internal object value => obj;
	}

	public MonoBehaviour target;
	public string methodName;
	public Parameter[] parameters = new Parameter[0];
	[NonSerialized] MethodInfo _method;

	EventDelegate() { }

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
		var m = Method;
		if (m == null) Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
		else
		{
			parameters = new Parameter[m.GetParameters().Length];
			for (int i = 0; i < parameters.Length; i++) parameters[i] = new Parameter();
		}
	}

	MethodInfo Method
	{
		get
		{
			if (_method != null || target == null) return _method;
			for (Type t = target.GetType(); t != null && _method == null; t = t.BaseType)
				_method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			return _method;
		}
	}

	public bool Execute()
	{
		var m = Method;
		if (m == null || target == null) return false;
		var args = new object[parameters.Length];
		for (int i = 0; i < args.Length; i++) args[i] = parameters[i]?.value;
		try { m.Invoke(target, args); }
		catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
		return true;
	}

	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null || del == null) return;
		foreach (var d in list) if (d.target == del.target && d.methodName == del.methodName) return;
		list.Add(del);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (var del in list.ToArray()) del.Execute();
	}
}
