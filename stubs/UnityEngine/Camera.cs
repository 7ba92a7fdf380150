// Stand-in for the Unity engine's Camera, which is not on this machine and is not rebuilt: an
// orthographic camera with no renderer behind it.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Host control: the host names the main camera.
		/// </summary>
		public static Camera main;

		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		/// <summary>
		/// Orthographic projection: the camera's position maps to the centre of its viewport, and
		/// orthographicSize world units to half the viewport's height.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float width = rect.width * Screen.width;
			float height = rect.height * Screen.height;
			float pixelsPerUnit = height / (2f * orthographicSize);
			Vector3 centre = transform.position;
			return new Vector3(rect.x * Screen.width + width / 2f + (position.x - centre.x) * pixelsPerUnit,
				rect.y * Screen.height + height / 2f + (position.y - centre.y) * pixelsPerUnit,
				position.z - centre.z);
		}
	}
}
