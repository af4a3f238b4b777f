/*
 * Binds the Java interface com/squareup/picasso/Transformation to C#, so a managed class can
 * implement key and transform; handlers named on ITransformationInvoker in ElnoNex route Java
 * calls to them.
 */
using System;
using Android.Runtime;
using Java.Interop;

using Android.Graphics;

namespace Squareup.Picasso
{
	[global::Android.Runtime.Register("com/squareup/picasso/Transformation", "", "Squareup.Picasso.ITransformationInvoker")]
	public interface ITransformation : IJavaObject
	{
		[global::Android.Runtime.Register ("key", "()Ljava/lang/String;", "GetKeyHandler:Squareup.Picasso.ITransformationInvoker, ElnoNex")]
		string Key ();

		[global::Android.Runtime.Register ("transform", "(Landroid/graphics/Bitmap;)Landroid/graphics/Bitmap;", "GetTransform_Landroid_graphics_Bitmap_Handler:Squareup.Picasso.ITransformationInvoker, ElnoNex")]
		Bitmap Transform (Bitmap source);
	}
}
