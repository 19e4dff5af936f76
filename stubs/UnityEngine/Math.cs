// Stand-in for the Unity engine: vectors, rotations, colours, rects and Unity's maths helpers.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }

		public static float Distance(Vector3 a, Vector3 b)
		{
			var d = a - b;
			return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static implicit operator Color(Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", x, y, width, height);
		}
	}

	// Unity's order: a rotation by Euler(x, y, z) turns about Z, then X, then Y.
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		N.Quaternion Unit { get { return N.Quaternion.Normalize(new N.Quaternion(x, y, z, w)); } }

		static Quaternion From(N.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

		public static Quaternion Euler(float x, float y, float z)
		{
			return From(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public Vector3 eulerAngles
		{
			get
			{
				var m = N.Matrix4x4.CreateFromQuaternion(Unit);
				// System.Numerics keeps row vectors: element Mrc here is Unity's matrix element [c, r].
				var sx = System.Math.Clamp(-m.M32, -1f, 1f);
				float ex = Mathf.Asin(sx), ey, ez = 0;
				if (System.Math.Abs(sx) > 0.9999f) ey = Mathf.Atan2(-m.M13, m.M11);
				else
				{
					ey = Mathf.Atan2(m.M31, m.M33);
					ez = Mathf.Atan2(m.M12, m.M22);
				}
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
			set { this = Euler(value.x, value.y, value.z); }
		}

		static float Degrees(float rad)
		{
			var d = (rad * Mathf.Rad2Deg) % 360;
			return d < 0 ? d + 360 : d;
		}

		/// <summary>
		/// Both operands are normalized here before multiplying; Unity multiplies the components as
		/// they stand.
		/// </summary>
		public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.Unit * b.Unit); }

		/// <summary>
		/// The quaternion is normalized before rotating here; Unity applies it unnormalized.
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.Unit);
			return new Vector3(r.X, r.Y, r.Z);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180);
		public const float Rad2Deg = (float)(180 / System.Math.PI);

		public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static float Cos(float f) { return (float)System.Math.Cos(f); }
		public static float Asin(float f) { return (float)System.Math.Asin(f); }
		public static float Atan(float f) { return (float)System.Math.Atan(f); }
		public static float Atan2(float y, float x) { return (float)System.Math.Atan2(y, x); }
		// 1 for zero or more, else -1.
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		// The shortest turn from one angle to another, in -180..180.
		public static float DeltaAngle(float current, float target) { var d = (target - current) % 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }

		/// <summary>
		/// The result never reaches max here, since NextDouble stays below 1, whereas Unity's float
		/// Range includes max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
