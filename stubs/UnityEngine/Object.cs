// Stand-in for the Unity engine's UnityEngine.Object, which is not on this machine and is not rebuilt.
namespace UnityEngine
{
	public class Object
	{
		private string objectName;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		/// <summary>
		/// Copies a GameObject with a copy of each of its components, as Unity does for a prefab.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject;
			if (source == null)
				return (Object)original.MemberwiseClone();
			GameObject copy = new GameObject(source.name + "(Clone)");
			foreach (Component component in source.Components)
			{
				if (component is Transform)
					continue;
				copy.Attach((Component)component.MemberwiseClone());
			}
			return copy;
		}
	}
}
