// Stand-in for the Unity engine's GameObject, which is not on this machine and is not rebuilt. It keeps
// its components and delivers messages to them by name, as Unity does.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class GameObject : Object
	{
		private readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
		}

		internal List<Component> Components
		{
			get { return components; }
		}

		public Transform transform
		{
			get { return GetComponent<Transform>(); }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		/// <summary>
		/// Adds the component and calls its Awake, as Unity does.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			Invoke(component, "Awake", null, false);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
					return (T)component;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on each component; logs an error where
		/// no component has it.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				received |= Invoke(component, methodName, value, true);
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		private static bool Invoke(Component component, string methodName, object value, bool withArgument)
		{
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int count = method.GetParameters().Length;
					if (method.Name != methodName || count > 1 || (count == 1 && !withArgument))
						continue;
					try
					{
						method.Invoke(component, count == 0 ? null : new object[] { value });
					}
					catch (TargetInvocationException e)
					{
						ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
					return true;
				}
			}
			return false;
		}
	}
}
