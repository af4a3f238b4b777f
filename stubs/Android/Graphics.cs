// Stand-in for Android.Graphics (Mono.Android): colours keep their values; drawing is left to a
// renderer that is not here, so Paint, Path, Canvas and shapes only keep what they are given.
using System;
using Android.Content.Res;
using Android.Graphics.Drawables.Shapes;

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

	public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

	public class Typeface : Java.Lang.Object
	{
		public TypefaceStyle Style { get; private set; }

		/// <summary>A font file from the assets; throws when there is none.</summary>
		public static Typeface CreateFromAsset(AssetManager mgr, string path)
		{
			// The asset is only opened to check that it exists; its font is not read, and the
			// style stays Normal.
			mgr.Open(path).Dispose();
			return new Typeface();
		}
	}

	public class Paint : Java.Lang.Object
	{
		public Color Color { get; set; }
		public float StrokeWidth { get; set; }
		public Join StrokeJoin { get; set; }
		public Cap StrokeCap { get; set; }
		public bool Dither { get; set; }
		public bool AntiAlias { get; set; }
		public Style PaintStyle { get; private set; }

		public void SetStyle(Style style)
		{
			PaintStyle = style;
		}

		/// <summary>
		/// Only colour, stroke width and style are copied here; Android's Paint.set copies every
		/// attribute, such as join, cap and anti-aliasing.
		/// </summary>
		public void Set(Paint src)
		{
			Color = src.Color;
			StrokeWidth = src.StrokeWidth;
			PaintStyle = src.PaintStyle;
		}

		public sealed class Style : Java.Lang.Object
		{
			public static readonly Style Fill = new Style();
			public static readonly Style Stroke = new Style();
		}

		public sealed class Join : Java.Lang.Object
		{
			public static readonly Join Round = new Join();
		}

		public sealed class Cap : Java.Lang.Object
		{
			public static readonly Cap Round = new Cap();
		}
	}

	public class Path : Java.Lang.Object
	{
		public void MoveTo(float x, float y)
		{
		}

		public void LineTo(float x, float y)
		{
		}

		public void ArcTo(RectF oval, float startAngle, float sweepAngle, bool forceMoveTo)
		{
		}

		public void Close()
		{
		}

		public void Reset()
		{
		}
	}

	public class RectF : Java.Lang.Object
	{
		public float Left, Top, Right, Bottom;

		public void Set(float left, float top, float right, float bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public float CenterX()
		{
			return (Left + Right) / 2;
		}

		public float CenterY()
		{
			return (Top + Bottom) / 2;
		}
	}

	public class Canvas : Java.Lang.Object
	{
		public void DrawPath(Path path, Paint paint)
		{
		}
	}

	public class Bitmap : Java.Lang.Object
	{
	}
}

namespace Android.Graphics.Drawables
{
	public class Drawable : Java.Lang.Object
	{
		/// <summary>The resource name it was loaded from, if any.</summary>
		public string Name { get; set; }
		public int Alpha { get; set; } = 255;

		public void Draw(Canvas canvas)
		{
		}

		public void SetBounds(int left, int top, int right, int bottom)
		{
		}
	}

	public class ColorDrawable : Drawable
	{
		public ColorDrawable(Color color)
		{
			Color = color;
		}

		public Color Color { get; }
	}

	public class ShapeDrawable : Drawable
	{
		public ShapeDrawable(Shape shape)
		{
		}

		public Paint Paint { get; } = new Paint();
	}
}

namespace Android.Graphics.Drawables.Shapes
{
	public abstract class Shape : Java.Lang.Object
	{
	}

	public class PathShape : Shape
	{
		public PathShape(Path path, float stdWidth, float stdHeight)
		{
		}
	}

	public class RectShape : Shape
	{
	}

	public class RoundRectShape : Shape
	{
		public RoundRectShape(float[] outerRadii, RectF inset, float[] innerRadii)
		{
		}
	}
}
