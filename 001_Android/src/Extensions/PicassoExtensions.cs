/*
 * Extension methods on ImageView that each start a Picasso request from the view's own Context,
 * load a URL, a resource id or a file, size it to the view with Fit, and deliver it into the view.
 * The overloads differ only in the extra steps they add: a RoundedTransformation with arguments
 * 15,5 or 25,15, a center crop, an error image or a placeholder.
 */
using Squareup.Picasso;
using Android.Views;
using Android.Norsarex.Picassotransformations;
using Java.IO;
using Android.Widget;

namespace Android.Extensions
{
	public static class PicassoExtensions
	{
		public static void RoundedFit(this ImageView target, string url, int errorResource = Resource.Color.card)
		{
			// The errorResource default is a color resource id, which Picasso shows if the URL
			// fails to load; of these overloads only RoundedFit and MoreRoundedFit with a URL set
			// an error image.
			Picasso.With (target.Context).Load (url).Fit().Transform (new RoundedTransformation (15, 5)).Error(errorResource).Into (target);
		}

		public static void RoundedFit(this ImageView target, int imageResource)
		{
			Picasso.With (target.Context).Load (imageResource).Fit().Transform (new RoundedTransformation (15, 5)).Into (target);
		}

		public static void MoreRoundedFit(this ImageView target, string url, int errorResource)
		{
			Picasso.With (target.Context).Load (url).Fit().Transform (new RoundedTransformation (25, 15)).Error(errorResource).Into (target);
		}

		public static void CenterFit(this ImageView target, string url)
		{
			// Picasso's CenterCrop needs target dimensions, and Fit supplies them from the view's
			// measured size.
			Picasso.With (target.Context).Load (url).CenterCrop().Fit().Into (target);
		}

		public static void CenterFit(this ImageView target, int imageResource)
		{
			Picasso.With (target.Context).Load (imageResource).CenterCrop().Fit().Into (target);
		}

		public static void Fit(this ImageView target, string url)
		{
			Picasso.With (target.Context).Load (url).Fit().Into (target);
		}

		public static void Fit(this ImageView target, File file)
		{
			Picasso.With (target.Context).Load (file).Fit().Into (target);
		}

		public static void Fit(this ImageView target, string url, int placeholder)
		{
			// The placeholder shows while the URL downloads; no error image is set here.
			Picasso.With (target.Context).Load (url).Fit().Placeholder(placeholder).Into (target);
		}

		public static void Fit(this ImageView target, int imageResource)
		{
			Picasso.With (target.Context).Load (imageResource).Fit().Into (target);
		}
	}
}
