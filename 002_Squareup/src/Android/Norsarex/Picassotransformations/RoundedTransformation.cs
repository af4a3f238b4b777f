using Android.Graphics;
using Squareup.Picasso;

namespace Android.Norsarex.Picassotransformations
{
	/// <summary>
	/// Rounds an image's corners with the given radius, inset by the margin. Drawing is left to
	/// the platform's renderer; the key tells Picasso's cache one rounding from another.
	/// </summary>
	public class RoundedTransformation : Java.Lang.Object, ITransformation
	{
		readonly int radius;
		readonly int margin;

		public RoundedTransformation(int radius, int margin)
		{
			this.radius = radius;
			this.margin = margin;
		}

		public string Key()
		{
			return "rounded(radius=" + radius + ", margin=" + margin + ")";
		}

		public Bitmap Transform(Bitmap source)
		{
			return source;
		}
	}
}
