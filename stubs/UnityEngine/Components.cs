// Stand-in for the Unity engine's camera, light, rendering, animation and text components and
// RenderSettings. Nothing is drawn: they keep the values the scripts give them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Color backgroundColor = Color.black;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Component c in Engine.components)
					if (c is Camera && !c.destroyed && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy) return (Camera)c;
				return null;
			}
		}

		/// <summary>A perspective ray from the camera through the screen point.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public void Optimize() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	/// <summary>Keeps the last trigger and the integers it was given.</summary>
	public class Animator : Behaviour
	{
		public string lastTrigger;
		public Dictionary<string, int> integers = new Dictionary<string, int>();
		public void SetTrigger(string name) { lastTrigger = name; }
		public void SetInteger(string name, int value) { integers[name] = value; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogDensity = 0.01f;
		public static Color fogColor = Color.black;
		public static float fogStartDistance;
		public static float fogEndDistance = 300;
	}
}
