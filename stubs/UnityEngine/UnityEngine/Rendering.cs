// Stand-in of the Unity engine's renderers and assets: they hold their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		internal byte[] bytes;
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		// Reads the size of a PNG from its header; other images keep 0 x 0.
		public bool LoadImage(byte[] data)
		{
			bytes = data;
			if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			// Any image that is not a PNG, JPG included, returns false here, where Unity decodes
			// JPG too.
			return false;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
		public float GetBlendShapeWeight(int index) { return weights.TryGetValue(index, out var w) ? w : 0; }
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position)
		{
			// An index past the end grows the array here, whereas Unity logs an out-of-bounds
			// error unless the vertex count was set first.
			if (index >= positions.Length) Array.Resize(ref positions, index + 1);
			positions[index] = position;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying, isPaused;
		public void Play() { isPlaying = true; isPaused = false; }
		public void Pause() { isPlaying = false; isPaused = true; }
	}

	// Legacy particles: only declared by the scripts.
	public class ParticleEmitter : Component { }
}
