// Stand-in for UnityEngine.Camera: a perspective (fieldOfView) or orthographic projection onto
// the fixed Screen, looking down its forward axis. main is the one tagged MainCamera.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float depth;

		public static Camera main
		{
			get
			{
				foreach (Camera camera in Engine.Live<Camera>())
					if (camera.tag == "MainCamera") return camera;
				return null;
			}
		}

		float aspect { get { return (float)Screen.width / Screen.height; } }
		float halfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }

		/// <summary>The visible half extents at one unit of depth (perspective) or in all (orthographic).</summary>
		Vector2 Extent { get { float h = orthographic ? orthographicSize : halfHeight; return new Vector2(h * aspect, h); } }

		Vector2 Ndc(Vector3 screen) { return new Vector2(screen.x / Screen.width * 2 - 1, screen.y / Screen.height * 2 - 1); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector2 ndc = Ndc(position), e = Extent;
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(ndc.x * e.x, ndc.y * e.y, 0), transform.forward);
			return new Ray(transform.position, transform.rotation * new Vector3(ndc.x * e.x, ndc.y * e.y, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 e = Extent;
			float scale = orthographic ? 1 : local.z;
			return new Vector3((local.x / (e.x * scale) + 1) / 2 * Screen.width, (local.y / (e.y * scale) + 1) / 2 * Screen.height, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector2 ndc = Ndc(position), e = Extent;
			float scale = orthographic ? 1 : position.z;
			return transform.position + transform.rotation * new Vector3(ndc.x * e.x * scale, ndc.y * e.y * scale, position.z);
		}
	}
}
