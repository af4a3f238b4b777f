// Stand-in for the Picasso image loader (compiled into 002_Squareup beside its binding
// interfaces): loads a URL through HttpClient, a file or a drawable, applies the transformation,
// and records on the ImageView what it shows, or the error or placeholder drawable when loading
// fails.
using System;
using System.Net.Http;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;

namespace Squareup.Picasso
{
	public class Picasso : Java.Lang.Object
	{
		internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public static Picasso With(Context context)
		{
			return new Picasso();
		}

		public RequestCreator Load(string path)
		{
			return new RequestCreator { Url = path };
		}

		public RequestCreator Load(int resourceId)
		{
			return new RequestCreator { ResourceId = resourceId };
		}

		public RequestCreator Load(Java.IO.File file)
		{
			return new RequestCreator { File = file };
		}

		public sealed class LoadedFrom : Java.Lang.Object
		{
			public static readonly LoadedFrom Disk = new LoadedFrom();
			public static readonly LoadedFrom Memory = new LoadedFrom();
			public static readonly LoadedFrom Network = new LoadedFrom();
		}
	}

	public class RequestCreator : Java.Lang.Object
	{
		internal string Url;
		internal int ResourceId;
		internal Java.IO.File File;
		int errorId, placeholderId;
		ITransformation transformation;

		public RequestCreator Fit()
		{
			return this;
		}

		public RequestCreator CenterCrop()
		{
			return this;
		}

		public RequestCreator Transform(ITransformation transformation)
		{
			this.transformation = transformation;
			return this;
		}

		public RequestCreator Error(int errorResId)
		{
			errorId = errorResId;
			return this;
		}

		public RequestCreator Placeholder(int placeholderResId)
		{
			placeholderId = placeholderResId;
			return this;
		}

		public void Into(ImageView target)
		{
			if (placeholderId != 0)
				target.SetImageResource(placeholderId);
			if (ResourceId != 0) {
				Show(target, () => target.Resources.GetDrawable(ResourceId).Name);
			} else if (File != null) {
				Show(target, () => File.Exists() ? File.Path : null);
			} else {
				var url = Url;
				var loading = System.Threading.Tasks.Task.Run(() => Picasso.Client.GetByteArrayAsync(url));
				loading.ContinueWith(t => new Handler(Looper.MainLooper).Post(() => Show(target, () => t.IsFaulted ? null : url)));
			}
		}

		/// <summary>Shows what was loaded, transformed, or the error drawable when nothing was.</summary>
		void Show(ImageView target, Func<string> load)
		{
			string shown = null;
			try {
				shown = load();
				if (shown != null && transformation != null)
					transformation.Transform(new Bitmap());
			} catch (Exception) {
				shown = null;
			}
			if (shown != null)
				target.Shown = shown;
			else if (errorId != 0)
				target.SetImageResource(errorId);
		}
	}
}
