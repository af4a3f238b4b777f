// Stand-in for the Picasso image loader (compiled into 002_Squareup beside its binding
// interfaces): loads a URL through HttpClient, a file or a drawable, applies the transformation,
// and records on the ImageView what it shows, or the error or placeholder drawable when loading
// fails.
using System;
using System.Collections.Generic;
using System.Net.Http;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Widget;

namespace Squareup.Picasso
{
	public class Picasso : Java.Lang.Object
	{
		/// <summary>The memory cache: URLs loaded once show at once (used on the UI thread).</summary>
		internal static readonly HashSet<string> Memory = new HashSet<string>();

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

		/// <summary>Named by the binding's ITarget.</summary>
		public sealed class LoadedFrom : Java.Lang.Object
		{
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
			} else if (Picasso.Memory.Contains(Url)) {
				Show(target, () => Url);
			} else {
				// A client a load, so that it takes the proxy of the moment (none while offline).
				var url = Url;
				var loading = System.Threading.Tasks.Task.Run(async () => {
					using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
						return await client.GetByteArrayAsync(url);
				});
				loading.ContinueWith(t => new Handler(Looper.MainLooper).Post(() => {
					if (!t.IsFaulted)
						Picasso.Memory.Add(url);
					Show(target, () => t.IsFaulted ? null : url);
				}));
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
