// Stand-in for the Unity engine's rendering parts, plain: they hold their values; nothing is drawn.
// GUI keeps what OnGUI drew in the last frame so that it can be read back.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class TrailRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
	}

	public class ParticleEmitter : Component
	{
		public void Emit() { }
	}

	public class Projector : Behaviour
	{
		public Material material;
	}

	public enum TextureFormat { RGB24 }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class GUIStyle { }

	public static class GUI
	{
		/// <summary>One thing drawn by OnGUI: a texture or a label, with the colour it was drawn in.</summary>
		public class Drawing
		{
			public Color color;
			public Texture texture;
			public string text;
		}

		public static Color color = Color.white;
		public static readonly List<Drawing> drawn = new List<Drawing>();

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add(new Drawing { color = color, texture = image });
		}

		public static void Label(Rect position, string text)
		{
			drawn.Add(new Drawing { color = color, text = text });
		}
	}
}
