// Stand-in for the Unity engine (not Unity's code): cameras, meshes, materials, textures and the
// audio listener only keep their values. There is no renderer and no sound.
using System;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public Rect rect = new Rect(0, 0, 1, 1);
		public bool orthographic;
		public float orthographicSize = 5f;
		public int cullingMask = -1;
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;

		/// <summary>
		/// Returns the shared material itself, unlike Unity, which gives the renderer its own copy
		/// the first time material is read.
		/// </summary>
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		Mesh current;

		public Mesh mesh { get { return current ?? (current = new Mesh()); } set { current = value; } }
	}

	public sealed class Mesh : Object
	{
		Vector3[] meshVertices = new Vector3[0];
		Vector2[] meshUV = new Vector2[0];
		int[] meshTriangles = new int[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])meshVertices.Clone(); }
			set { meshVertices = (Vector3[])value.Clone(); }
		}

		// As in Unity, UVs and triangles that do not fit the vertices are refused with an error.
		public Vector2[] uv
		{
			get { return (Vector2[])meshUV.Clone(); }
			set
			{
				if (value.Length != meshVertices.Length)
				{
					Debug.LogError("Mesh.uv is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
					return;
				}
				meshUV = (Vector2[])value.Clone();
			}
		}

		public int[] triangles
		{
			get { return (int[])meshTriangles.Clone(); }
			set
			{
				if (value.Length % 3 != 0 || Array.Exists(value, i => i < 0 || i >= meshVertices.Length))
				{
					Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices.");
					return;
				}
				meshTriangles = (int[])value.Clone();
			}
		}

		public void Clear(bool keepVertexLayout = true)
		{
			meshVertices = new Vector3[0];
			meshUV = new Vector2[0];
			meshTriangles = new int[0];
		}

		public void RecalculateBounds()
		{
		}
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, which returns null when no shader has
		/// that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);

		public Material(Shader shader) { this.shader = shader; }

		public void CopyPropertiesFromMaterial(Material source) { mainTexture = source.mainTexture; }
	}

	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}
}
