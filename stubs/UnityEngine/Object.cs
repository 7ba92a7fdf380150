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

		/// <summary>
		/// A texture's pixels are freed; nothing else holds memory of its own here.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Texture2D texture = obj as Texture2D;
			if (texture != null)
				texture.Resize(0, 0);
		}
	}
}
