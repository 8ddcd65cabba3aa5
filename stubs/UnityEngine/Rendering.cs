// Stands in for what Unity draws: renderers, materials, textures, sprites, meshes, cameras, particles, colliders and IMGUI.

namespace UnityEngine
{
	public class Texture : Object { }

	/// <summary>Holds no pixels: nothing reads them or the size.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }

		/// <summary>Accepts PNG data only, as the blank placeholder art is.</summary>
		public bool LoadImage(byte[] data)
		{
			byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
			if (data.Length < png.Length) return false;
			for (int i = 0; i < png.Length; i++)
				if (data[i] != png[i]) return false;
			return true;
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector3[] normals { get; set; }
		public Vector4[] tangents { get; set; }
		public Color32[] colors32 { get; set; }
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			normals = null;
			tangents = null;
			colors32 = null;
			triangles = new int[0];
		}

		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get { return material; } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		readonly Vector3[] positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
	}

	public class Camera : Behaviour
	{
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; } = 5f;
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }

		/// <summary>Draws nothing: there is no screen here.</summary>
		public void Render() { }

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.AllObjects)
					if (go.activeInHierarchy && go.tag == "MainCamera")
						foreach (Camera c in go.GetComponents<Camera>())
							if (c.enabled) return c;
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>Viewport (0..1) to world, for an orthographic camera looking along +z.</summary>
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = orthographicSize * 2f, w = h * aspect;
			return transform.TransformPoint(new Vector3((position.x - 0.5f) * w, (position.y - 0.5f) * h, position.z));
		}
	}

	/// <summary>Keeps its state; after Play it counts as playing for Unity's default duration, 5 seconds, or until Stop.</summary>
	public class ParticleSystem : Component
	{
		const float Duration = 5f;
		bool playing;
		double playEnd;

		public float startRotation { get; set; }

		public bool isPlaying
		{
			get { return playing && gameObject.activeInHierarchy && EngineLoop.time < playEnd; }
		}

		public void Play()
		{
			playing = true;
			playEnd = EngineLoop.time + Duration;
		}

		public void Stop() { playing = false; }

		public void Clear() { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	/// <summary>Covers a box in world space: the position plus the scaled center and size, axis-aligned.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>Where along the ray (direction of length 1) it enters the box, when it does.</summary>
		internal bool Hit(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 scale = transform.lossyScale, mid = transform.position + Vector3.Scale(center, scale), half = Vector3.Scale(size, scale) / 2f;
			float near = 0f, far = float.PositiveInfinity;
			Slab(origin.x, direction.x, mid.x, half.x, ref near, ref far);
			Slab(origin.y, direction.y, mid.y, half.y, ref near, ref far);
			Slab(origin.z, direction.z, mid.z, half.z, ref near, ref far);
			distance = near;
			return near <= far;
		}

		/// <summary>Narrows [near, far] to where the ray lies within mid - half and mid + half on one axis.</summary>
		static void Slab(float o, float d, float mid, float half, ref float near, ref float far)
		{
			float lo = mid - Mathf.Abs(half), hi = mid + Mathf.Abs(half);
			if (d == 0f)
			{
				if (o < lo || o > hi) far = -1f;
				return;
			}
			near = Mathf.Max(near, Mathf.Min((lo - o) / d, (hi - o) / d));
			far = Mathf.Min(far, Mathf.Max((lo - o) / d, (hi - o) / d));
		}
	}

	public class SphereCollider : Collider { }

	/// <summary>The stand-in covers a box, as BoxCollider does, in place of the mesh.</summary>
	public class MeshCollider : BoxCollider { }

	public struct RaycastHit
	{
		internal RaycastHit(Collider collider, float distance)
		{
			this.collider = collider;
			this.distance = distance;
		}

		public Collider collider { get; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public float distance { get; }
	}

	public static class Physics
	{
		/// <summary>Every enabled box collider of an active object that the ray passes through, in no set order.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
		{
			var hits = new System.Collections.Generic.List<RaycastHit>();
			foreach (GameObject go in EngineLoop.AllObjects)
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					float distance;
					if (go.activeInHierarchy && box.enabled && box.Hit(origin, direction.normalized, out distance) && distance <= maxDistance)
						hits.Add(new RaycastHit(box, distance));
				}
			return hits.ToArray();
		}
	}

	public enum TextAnchor { MiddleCenter = 4 }

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; } = new GUIStyle();
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		public static void Box(Rect position, string text) { }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { return selected; }
		public static void Space(float pixels) { }
	}
}
