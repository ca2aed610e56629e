// Stand-in for the PSM SDK's core library (Sce.PlayStation.Core and its Imaging, Input and Audio
// namespaces): the vector and matrix math the game's rules run on, half floats, fonts and touch
// data. Only the members the game calls; the math computes for real (OpenGL conventions).
using System;
using System.IO;

namespace Sce.PlayStation.Core
{
	public struct Vector2
	{
		public float X, Y;

		public Vector2(float x, float y) { X = x; Y = y; }
	}

	public struct Vector3
	{
		public float X, Y, Z;

		public static readonly Vector3 Zero = new Vector3(0.0f, 0.0f, 0.0f);

		public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

		public Vector4 Xyz0 { get { return new Vector4(X, Y, Z, 0.0f); } }
		public Vector4 Xyz1 { get { return new Vector4(X, Y, Z, 1.0f); } }

		public float Length() { return (float)Math.Sqrt(X * X + Y * Y + Z * Z); }

		/// <summary>Returns the unit vector and leaves this one as it is; zero stays zero.</summary>
		public Vector3 Normalize()
		{
			float len = Length();
			return len > 0.0f ? this * (1.0f / len) : Zero;
		}

		public static float Length(Vector3 v) { return v.Length(); }
		public static Vector3 Normalize(Vector3 v) { return v.Normalize(); }
		public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
		public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
		public static Vector3 operator *(float s, Vector3 a) { return a * s; }

		public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", X, Y, Z); }
	}

	public struct Vector4
	{
		public float X, Y, Z, W;

		public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

		public Vector3 Xyz
		{
			get { return new Vector3(X, Y, Z); }
			set { X = value.X; Y = value.Y; Z = value.Z; }
		}

		public static float Dot(Vector4 a, Vector4 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z + a.W * b.W; }
	}

	/// <summary>Column-major 4x4 matrix (M[column * 4 + row]) that multiplies column vectors.</summary>
	public struct Matrix4
	{
		float[] m;

		float this[int row, int col]
		{
			// An element of a matrix whose array was never allocated, such as new Matrix4(), reads
			// as the identity's in this stub, unlike the SDK, whose default Matrix4 is all zeros.
			// The setter first fills in the identity, so setting one element of such a matrix
			// keeps ones on the rest of the diagonal.
			get { return m == null ? (row == col ? 1.0f : 0.0f) : m[col * 4 + row]; }
			set { if (m == null) m = Identity().m; m[col * 4 + row] = value; }
		}

		static Matrix4 Identity()
		{
			Matrix4 r = new Matrix4();
			r.m = new float[16];
			r.m[0] = r.m[5] = r.m[10] = r.m[15] = 1.0f;
			return r;
		}

		public static Matrix4 operator *(Matrix4 a, Matrix4 b)
		{
			Matrix4 r = Identity();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
				{
					float s = 0.0f;
					for (int k = 0; k < 4; k++)
						s += a[i, k] * b[k, j];
					r[i, j] = s;
				}
			return r;
		}

		public static Vector4 operator *(Matrix4 a, Vector4 v)
		{
			float[] c = { v.X, v.Y, v.Z, v.W };
			float[] o = new float[4];
			for (int i = 0; i < 4; i++)
				o[i] = a[i, 0] * c[0] + a[i, 1] * c[1] + a[i, 2] * c[2] + a[i, 3] * c[3];
			return new Vector4(o[0], o[1], o[2], o[3]);
		}

		/// <summary>Transforms the point and divides by w.</summary>
		public static Vector4 TransformProjection(Matrix4 a, Vector4 v)
		{
			Vector4 r = a * v;
			return new Vector4(r.X / r.W, r.Y / r.W, r.Z / r.W, 1.0f);
		}

		public static Matrix4 Frustum(float left, float right, float bottom, float top, float near, float far)
		{
			Matrix4 r = Identity();
			r[0, 0] = 2.0f * near / (right - left);
			r[0, 2] = (right + left) / (right - left);
			r[1, 1] = 2.0f * near / (top - bottom);
			r[1, 2] = (top + bottom) / (top - bottom);
			r[2, 2] = -(far + near) / (far - near);
			r[2, 3] = -2.0f * far * near / (far - near);
			r[3, 2] = -1.0f;
			r[3, 3] = 0.0f;
			return r;
		}

		public static Matrix4 Ortho(float left, float right, float bottom, float top, float near, float far)
		{
			Matrix4 r = Identity();
			r[0, 0] = 2.0f / (right - left);
			r[0, 3] = -(right + left) / (right - left);
			r[1, 1] = 2.0f / (top - bottom);
			r[1, 3] = -(top + bottom) / (top - bottom);
			r[2, 2] = -2.0f / (far - near);
			r[2, 3] = -(far + near) / (far - near);
			return r;
		}

		/// <summary>Right-handed view matrix looking from eye to target.</summary>
		public static Matrix4 LookAt(Vector3 eye, Vector3 target, Vector3 up)
		{
			Vector3 f = (target - eye).Normalize();
			Vector3 s = Vector3.Cross(f, up).Normalize();
			Vector3 u = Vector3.Cross(s, f);
			Matrix4 r = Identity();
			r[0, 0] = s.X; r[0, 1] = s.Y; r[0, 2] = s.Z; r[0, 3] = -Vector3.Dot(s, eye);
			r[1, 0] = u.X; r[1, 1] = u.Y; r[1, 2] = u.Z; r[1, 3] = -Vector3.Dot(u, eye);
			r[2, 0] = -f.X; r[2, 1] = -f.Y; r[2, 2] = -f.Z; r[2, 3] = Vector3.Dot(f, eye);
			return r;
		}

		/// <summary>Gauss-Jordan inverse with partial pivoting.</summary>
		public static Matrix4 Inverse(Matrix4 a)
		{
			double[,] w = new double[4, 8];
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
					w[i, j] = a[i, j];
				w[i, 4 + i] = 1.0;
			}
			for (int c = 0; c < 4; c++)
			{
				int p = c;
				for (int i = c + 1; i < 4; i++)
					if (Math.Abs(w[i, c]) > Math.Abs(w[p, c]))
						p = i;
				for (int j = 0; j < 8; j++)
				{
					double t = w[c, j]; w[c, j] = w[p, j]; w[p, j] = t;
				}
				double d = w[c, c];
				for (int j = 0; j < 8; j++)
					w[c, j] /= d;
				for (int i = 0; i < 4; i++)
				{
					if (i == c) continue;
					double f = w[i, c];
					for (int j = 0; j < 8; j++)
						w[i, j] -= f * w[c, j];
				}
			}
			Matrix4 r = Identity();
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					r[i, j] = (float)w[i, 4 + j];
			return r;
		}
	}

	public static class FMath
	{
		public static float Abs(float x) { return Math.Abs(x); }
		public static float Sin(float x) { return (float)Math.Sin(x); }
		public static float Sqrt(float x) { return (float)Math.Sqrt(x); }
		public static float Radians(float degrees) { return degrees * (float)Math.PI / 180.0f; }
	}

	/// <summary>16-bit float; Bits holds the IEEE half-precision pattern.</summary>
	public struct Half
	{
		public ushort Bits;

		public Half(float value) { Bits = BitConverter.HalfToUInt16Bits((System.Half)value); }
	}
}

namespace Sce.PlayStation.Core.Audio
{
}

namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias { System }

	public enum FontStyle { Regular, Bold }

	/// <summary>A font from a file (which must exist) or the system font, at a pixel size.</summary>
	public class Font : IDisposable
	{
		public readonly string Name;
		public readonly int Size;
		public readonly FontStyle Style;

		public Font(string filename, int size, FontStyle style)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Font not found", filename);
			Name = Path.GetFileNameWithoutExtension(filename);
			Size = size;
			Style = style;
		}

		public Font(FontAlias alias, int size, FontStyle style)
		{
			Name = alias.ToString();
			Size = size;
			Style = style;
		}

		public void Dispose() { }
	}
}

namespace Sce.PlayStation.Core.Input
{
	public enum TouchStatus { None, Down, Up, Move, Canceled }

	/// <summary>One finger: X and Y run from -0.5 to 0.5 across the screen, top left first.</summary>
	public struct TouchData
	{
		public int ID;
		public TouchStatus Status;
		public float X;
		public float Y;
	}

	public static class Touch
	{
		/// <summary>
		/// The device index is ignored in this stub. The list holds the fingers that the device's
		/// input script made current for this frame, unlike the SDK, which reads the touch panel.
		/// </summary>
		public static System.Collections.Generic.List<TouchData> GetData(int deviceIndex)
		{
			return Sce.PlayStation.Core.Environment.SystemEvents.Touches();
		}
	}
}
