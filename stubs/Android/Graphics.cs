// Stand-in for Android.Graphics (Mono.Android): colours; drawing is left to a renderer that is not here.
namespace Android.Graphics
{
	public struct Color
	{
		public byte R { get; }
		public byte G { get; }
		public byte B { get; }
		public byte A { get; }

		public Color(int r, int g, int b) : this(r, g, b, 255)
		{
		}

		public Color(int r, int g, int b, int a)
		{
			R = (byte)r;
			G = (byte)g;
			B = (byte)b;
			A = (byte)a;
		}

		public static Color Black { get { return new Color(0, 0, 0); } }
		public static Color White { get { return new Color(255, 255, 255); } }
		public static Color Red { get { return new Color(255, 0, 0); } }
		public static Color Blue { get { return new Color(0, 0, 255); } }
		public static Color Cyan { get { return new Color(0, 255, 255); } }
		public static Color Transparent { get { return new Color(0, 0, 0, 0); } }

		public override string ToString()
		{
			return string.Format("#{0:x2}{1:x2}{2:x2}{3:x2}", A, R, G, B);
		}
	}
}
