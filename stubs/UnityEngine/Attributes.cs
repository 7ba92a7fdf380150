// Stand-ins for the Unity engine's editor attributes ExecuteInEditMode, RequireComponent and
// AddComponentMenu; no editor runs here, so they only mark the class.
using System;

namespace UnityEngine
{
	public class ExecuteInEditMode : Attribute
	{
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent)
		{
		}
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
