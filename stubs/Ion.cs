// Stand-in for the studio's engine library (namespace ion and the ion.* namespaces the game
// imports): the graphics device, audio banks, models, materials, profiler and the plane math.
// Nothing is drawn or heard: a model records where it was drawn for the device's `show`, and a
// sound prints `sound: <file>`. Files loaded by path must exist, as on the device. Plane computes
// for real.
using System;
using System.Collections.Generic;
using System.IO;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

namespace ion
{
	public static class Engine
	{
		public static void Initialise() { }
	}

	public class GfxDevice
	{
		public static Vector3 light0Pos;

		public static GfxDevice Instance { get; private set; }

		public static void Create(PixelFormat colorFormat, PixelFormat depthFormat, MultiSampleMode multiSampleMode)
		{
			Instance = new GfxDevice();
			Instance.Context = new GraphicsContext(Sce.PlayStation.Core.Environment.Display.Width, Sce.PlayStation.Core.Environment.Display.Height);
		}

		public GraphicsContext Context { get; private set; }
		public int Width { get { return Context.Screen.Width; } }
		public int Height { get { return Context.Screen.Height; } }
		public bool RecommendOffScreenBuffer { get { return false; } }

		public void Initialise() { }
		public void Disable(EnableMode mode) { Context.Disable(mode); }
		public void SetCamera(ref Matrix4 view, ref Matrix4 proj) { }
		public void SwapBuffers() { Context.SwapBuffers(); }
	}

	public class AudioSource
	{
		public Vector3 Position;

		public void Play(int bank) { AudioSystem.Play(bank); }
	}

	public static class AudioSystem
	{
		static readonly Dictionary<int, string[]> ms_banks = new Dictionary<int, string[]>();
		static readonly Random ms_random = new Random();

		public static void Initialize() { }

		public static void LoadSoundBank(int bank, string[] files)
		{
			foreach (string file in files)
				if (!File.Exists(file))
					throw new FileNotFoundException("Sound not found", file);
			lock (ms_banks)
				ms_banks[bank] = files;
		}

		/// <summary>Plays one file of the bank, picked at random.</summary>
		public static void Play(int bank, bool loop = false, float volume = 1.0f)
		{
			string file;
			lock (ms_banks)
			{
				string[] files;
				if (!ms_banks.TryGetValue(bank, out files))
					return;
				file = files[ms_random.Next(files.Length)];
			}
			Console.WriteLine("sound: " + file);
		}

		public static AudioSource NextSource { get { return new AudioSource(); } }

		public static void LookAt(Vector3 position, Vector3 target, Vector3 up) { }
	}

	public class ModelLoader
	{
		public ModelLoader(string filename)
		{
			if (!File.Exists(filename))
				throw new FileNotFoundException("Model not found", filename);
			FileName = filename;
		}

		public string FileName { get; private set; }
	}

	public class Material
	{
		public void SetDiffuseColor(float r, float g, float b) { }
		public void SetSpecularColor(float r, float g, float b) { }
		public void SetDiffuseMap(int textureIndex) { }
	}

	public class Model
	{
		readonly ModelLoader m_resource;

		public Model(ModelLoader resource) { m_resource = resource; }

		public Vector3 Position;

		public Model Clone(ref Material material) { return new Model(m_resource); }

		public void Render()
		{
			Sce.PlayStation.Core.Environment.Display.Draw("model " + m_resource.FileName + " " + Position);
		}
	}

	public enum ProfileColor { PROFILE_ALL, PROFILE_APP_UPDATE, PROFILE_APP_RENDER, PROFILE_UI }

	public class Profiler
	{
		public static Profiler Instance { get; private set; }

		public static void Create() { Instance = new Profiler(); }

		public void BeginBlock(ProfileColor color) { }
		public void Render() { }
	}

	/// <summary>
	/// Plane n.p + W = 0 kept as m_equation = (n, W); DistanceToPoint is the signed distance and
	/// D = -W, so that n.p = D on the plane.
	/// </summary>
	public class Plane
	{
		public Vector4 m_equation;

		public Plane() { }

		/// <summary>Normal = normalize((b - a) x (c - a)), through a.</summary>
		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			Vector3 normal = Vector3.Cross(b - a, c - a).Normalize();
			m_equation = new Vector4(normal.X, normal.Y, normal.Z, -Vector3.Dot(normal, a));
		}

		public Plane(Vector3 normal, float d)
		{
			m_equation = new Vector4(normal.X, normal.Y, normal.Z, -d);
		}

		public Vector3 Normal { get { return m_equation.Xyz; } }
		public float D { get { return -m_equation.W; } }

		public float DistanceToPoint(ref Vector3 point)
		{
			return Vector3.Dot(Normal, point) + m_equation.W;
		}
	}
}

namespace ion.Core { }
namespace ion.Core.Sound { }
namespace ion.Math { }
namespace ion.Debug { }
namespace ion.Graphics { }
namespace ion.Physics { }
