/*
 * Binds the Java interface com/squareup/picasso/Target to C#, so a managed object can receive its
 * three image callbacks; each Register attribute pairs a method with its Java name and JNI
 * signature and names the ITargetInvoker handler in ElnoNex that routes the Java call.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Java.Interop;

namespace Squareup.Picasso
{
	[global::Android.Runtime.Register("com/squareup/picasso/Target", "", "Squareup.Picasso.ITargetInvoker")]
	public interface ITarget : IJavaObject
	{
		[global::Android.Runtime.Register ("onBitmapFailed", "(Landroid/graphics/drawable/Drawable;)V", "GetOnBitmapFailed_Landroid_graphics_drawable_Drawable_Handler:Squareup.Picasso.ITargetInvoker, ElnoNex")]
		void OnBitmapFailed (Drawable errorDrawable);

		/// <summary>
		/// The JNI signature takes a Bitmap and the nested Picasso$LoadedFrom type, in the C#
		/// parameter order, and returns void (V).
		/// </summary>
		[global::Android.Runtime.Register ("onBitmapLoaded", "(Landroid/graphics/Bitmap;Lcom/squareup/picasso/Picasso$LoadedFrom;)V", "GetOnBitmapLoaded_Landroid_graphics_Bitmap_Lcom_squareup_picasso_Picasso_LoadedFrom_Handler:Squareup.Picasso.ITargetInvoker, ElnoNex")]
		void OnBitmapLoaded (Bitmap bitmap, Picasso.LoadedFrom from);

		[global::Android.Runtime.Register ("onPrepareLoad", "(Landroid/graphics/drawable/Drawable;)V", "GetOnPrepareLoad_Landroid_graphics_drawable_Drawable_Handler:Squareup.Picasso.ITargetInvoker, ElnoNex")]
		void OnPrepareLoad (Drawable placeHolderDrawable);
	}
}
