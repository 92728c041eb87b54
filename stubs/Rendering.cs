// Stand-in for the game engine's rendering and device (Mesh, Material, Shader, Texture, renderers, Light, Animator, RenderSettings, Screen, SystemInfo, Handheld): plain data, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>
		/// Any name gives a shader in this stub, cached per name. Unity's Shader.Find returns null
		/// when no shader has that name.
		/// </summary>
		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				shaders[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		int[] tris = new int[0];

		public int[] triangles
		{
			get { return tris; }
			set
			{
				foreach (int i in value)
				{
					if (i < 0 || i >= vertices.Length)
					{
						Debug.LogError("Mesh.triangles: index " + i + " is past the " + vertices.Length + " vertices; triangles not set.");
						return;
					}
				}
				tris = value;
			}
		}

		public void Optimize()
		{
		}

		/// <summary>
		/// Only positions and triangles are merged here, and normals and uv keep their old arrays.
		/// Unity's CombineMeshes also merges normals, uvs and the other vertex data.
		/// </summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			List<Vector3> verts = new List<Vector3>();
			List<int> indices = new List<int>();
			foreach (CombineInstance c in combine)
			{
				if (c.mesh == null)
					continue;
				int offset = verts.Count;
				foreach (Vector3 v in c.mesh.vertices)
					verts.Add(c.transform.MultiplyPoint3x4(v));
				foreach (int i in c.mesh.triangles)
					indices.Add(i + offset);
			}
			vertices = verts.ToArray();
			tris = indices.ToArray();
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public bool enabled = true;
		public bool castShadows = true;
		public bool receiveShadows = true;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		/// <summary>
		/// mesh and sharedMesh are one reference here. In Unity, reading mesh gives a copy owned by
		/// this filter, so edits to it do not reach the shared mesh.
		/// </summary>
		public Mesh mesh;

		public Mesh sharedMesh
		{
			get { return mesh; }
			set { mesh = value; }
		}
	}

	public class Light : Behaviour
	{
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public float startSize = 1f;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger(string name) { parameters[name] = true; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity, fogStartDistance, fogEndDistance;

		static RenderSettings() { Reset(); }

		// Each scene brings its own render settings: a scene load starts from these.
		internal static void Reset()
		{
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogDensity = 0.01f;
			fogStartDistance = 0f;
			fogEndDistance = 300f;
		}
	}

	public static class SystemInfo
	{
		public static bool supportsStencil = true;
	}

	public static class Handheld
	{
		public static void Vibrate() { Console.WriteLine("Vibrate"); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout;
	}
}
