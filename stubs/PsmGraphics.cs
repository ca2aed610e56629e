// Stand-in for the PSM SDK's graphics library (Sce.PlayStation.Core.Graphics) and the font map of
// GameEngine2D.Base: plain objects that keep what the game sets and draw nothing. Shaders and
// textures loaded from a path need that file to exist, as on the device. SwapBuffers presents
// the frame at the display's pace (Display in Device.cs).
using System;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;

namespace Sce.PlayStation.Core.Graphics
{
	public enum PixelFormat { Rgba, Rgb565, Depth16, Depth24Stencil8 }
	public enum PixelBufferOption { None, Renderable }
	public enum MultiSampleMode { None, Msaa4x }
	public enum EnableMode { Blend, CullFace, DepthTest, ScissorTest }
	public enum BlendFuncMode { Add }
	public enum BlendFuncFactor { SrcAlpha, OneMinusSrcAlpha }
	public enum CullFaceMode { Back }
	public enum CullFaceDirection { Ccw }
	public enum DepthFuncMode { Less }
	[Flags] public enum ClearMask { Color = 1, Depth = 2, Stencil = 4, All = 7 }
	public enum DrawMode { Triangles, TriangleStrip, Lines }
	public enum VertexFormat { Float, Float2, Float3, Half2, UByte4N }

	public class GraphicsContext
	{
		FrameBuffer m_frameBuffer;

		public GraphicsContext(int width, int height)
		{
			Screen = new FrameBuffer(width, height);
			m_frameBuffer = Screen;
		}

		public FrameBuffer Screen { get; private set; }

		public void SetFrameBuffer(FrameBuffer frameBuffer) { m_frameBuffer = frameBuffer; }
		public FrameBuffer GetFrameBuffer() { return m_frameBuffer; }

		/// <summary>
		/// Every state setter and draw call of this context has an empty body in this stub, so
		/// nothing is cleared, bound or drawn, unlike the SDK, where these calls reach the GPU.
		/// Only the chosen frame buffer is kept.
		/// </summary>
		public void Enable(EnableMode mode, bool status = true) { }
		public void Disable(EnableMode mode) { }
		public void SetBlendFunc(BlendFuncMode mode, BlendFuncFactor src, BlendFuncFactor dst) { }
		public void SetCullFace(CullFaceMode mode, CullFaceDirection direction) { }
		public void SetDepthFunc(DepthFuncMode mode, bool writeMask) { }
		public void SetViewport(int x, int y, int width, int height) { }
		public void SetClearColor(float r, float g, float b, float a) { }
		public void Clear(ClearMask mask = ClearMask.All) { }
		public void SetShaderProgram(ShaderProgram program) { }
		public void SetVertexBuffer(int index, VertexBuffer buffer) { }
		public void SetTexture(int index, Texture2D texture) { }
		public void DrawArrays(DrawMode mode, int first, int count) { }

		public void SwapBuffers() { Sce.PlayStation.Core.Environment.Display.Present(); }
	}

	public class FrameBuffer : IDisposable
	{
		public FrameBuffer() { }
		internal FrameBuffer(int width, int height) { Width = width; Height = height; }

		public int Width { get; private set; }
		public int Height { get; private set; }

		public void SetColorTarget(Texture2D texture, int level)
		{
			Width = texture.Width;
			Height = texture.Height;
		}

		public void SetDepthTarget(DepthBuffer buffer) { }
		public void Dispose() { }
	}

	public class Texture2D : IDisposable
	{
		public Texture2D(int width, int height, bool mipmap, PixelFormat format, PixelBufferOption option = PixelBufferOption.None)
		{
			Width = width;
			Height = height;
		}

		/// <summary>
		/// The image bytes are not decoded in this stub, so Width and Height stay 0, unlike the
		/// SDK, which takes the size from the image.
		/// </summary>
		public Texture2D(byte[] fileImage, bool mipmap, PixelFormat format) { }

		public int Width { get; private set; }
		public int Height { get; private set; }
		public void Dispose() { }
	}

	public class DepthBuffer : IDisposable
	{
		public DepthBuffer(int width, int height, PixelFormat format) { }
		public void Dispose() { }
	}

	public class VertexBuffer : IDisposable
	{
		public VertexBuffer(int vertexCount, int indexCount, params VertexFormat[] formats) { }
		public VertexBuffer(int vertexCount, params VertexFormat[] formats) { }

		public int IndexCount { get; private set; }

		public void SetVertices(int stream, Array vertices, int to = 0, int from = 0, int count = -1) { }

		public void SetIndices(ushort[] indices, int to = 0, int from = 0, int count = -1)
		{
			IndexCount = count < 0 ? indices.Length : count;
		}

		public void Dispose() { }
	}

	public class ShaderProgram : IDisposable
	{
		public ShaderProgram(string filename)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Shader not found", filename);
		}

		public ShaderProgram(byte[] fileImage) { }

		public void SetUniformBinding(int index, string name) { }
		public void SetAttributeBinding(int index, string name) { }
		public void SetUniformValue(int index, ref Matrix4 value) { }
		public void SetUniformValue(int index, float value) { }
		public void Dispose() { }
	}
}

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
}

namespace Sce.PlayStation.HighLevel.GameEngine2D.Base
{
	public struct Bounds2
	{
		public Vector2 Min;
		public Vector2 Max;
	}

	/// <summary>
	/// Glyph atlas of a font: each character gets a cell whose size is in proportion to the font
	/// size, laid out left to right in rows across a square texture of the given width.
	/// </summary>
	public class FontMap : IDisposable
	{
		public struct CharData
		{
			public Bounds2 UV;
			public Vector2 PixelSize;
		}

		const string kDefaultCharset = " !\"#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";

		readonly System.Collections.Generic.Dictionary<char, CharData> m_chars = new System.Collections.Generic.Dictionary<char, CharData>();

		public FontMap(Font font, int fontmapWidth = 512) : this(font, kDefaultCharset, fontmapWidth) { }

		public FontMap(Font font, string charset, int fontmapWidth = 512)
		{
			float height = font.Size;
			float x = 0.0f, y = 0.0f;
			foreach (char c in charset)
			{
				if (m_chars.ContainsKey(c))
					continue;
				// In this stub, glyph widths are a fixed share of the font size and the texture
				// stays blank, unlike GameEngine2D, which measures each glyph and renders it with
				// the font.
				float width = c < 0x2E80 ? font.Size * 0.55f : font.Size;
				if (x + width > fontmapWidth)
				{
					x = 0.0f;
					y += height;
				}
				CharData data;
				data.PixelSize = new Vector2(width, height);
				data.UV.Min = new Vector2(x / fontmapWidth, y / fontmapWidth);
				data.UV.Max = new Vector2((x + width) / fontmapWidth, (y + height) / fontmapWidth);
				m_chars[c] = data;
				x += width;
			}
			Texture = new Sce.PlayStation.Core.Graphics.Texture2D(fontmapWidth, fontmapWidth, false, Sce.PlayStation.Core.Graphics.PixelFormat.Rgba);
		}

		public Sce.PlayStation.Core.Graphics.Texture2D Texture { get; private set; }

		public bool TryGetCharData(char c, out CharData data)
		{
			return m_chars.TryGetValue(c, out data);
		}

		public void Dispose() { }
	}
}
