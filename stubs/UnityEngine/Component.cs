// Stand-ins for the Unity engine's Component, Behaviour, MonoBehaviour, Transform and BoxCollider, which
// are not on this machine and are not rebuilt.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		private GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the coroutine to its end at once: each yielded object stands for a frame passing, and
		/// a yielded IEnumerator runs in place.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
				IEnumerator inner = routine.Current as IEnumerator;
				if (inner != null)
					StartCoroutine(inner);
			}
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
	}

	public class BoxCollider : Behaviour
	{
	}
}
