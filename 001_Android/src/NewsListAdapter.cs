/*
 * Backs a ListView of news items. The adapter holds the caller's list and an Activity and reports
 * the list's size and items. GetView inflates a row or reuses a recycled one, caches the row's
 * child views in a ViewHolder kept on the row's Tag, and fills them from the item. Row backgrounds
 * alternate by position, and images load through the Fit extension.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Squareup.Picasso;
using Android.Norsarex.Picassotransformations;
using Android.Extensions;

namespace Android
{
	public class NewsListAdapter : BaseAdapter<NewsItem> 
	{
		private List<NewsItem> _newsItems;
		private Activity _context;

		public NewsListAdapter(Activity context, List<NewsItem> newsItems)
		{
			_context = context;
			_newsItems = newsItems;
		}

		public List<NewsItem> NewsItems
		{
			get { return _newsItems; }
		}

		public override NewsItem this[int position]
		{
			get { return NewsItems[position];}
		}

		public override int Count
		{
			// A null list reports zero rows, so the ListView never asks the indexer or GetView for
			// an item.
			get { return NewsItems == null ? 0 : NewsItems.Count; }
		}

		public override long GetItemId(int position)
		{
			// The row position doubles as the id, so an id follows the position, not the item,
			// when the list changes.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			View view = convertView; // re-use an existing view, if one is available

			ViewHolder holder;

			if (view == null) 
			{
				view = _context.LayoutInflater.Inflate (Resource.Layout.News_List_Item, parent, false);
				holder = new ViewHolder 
				{
					Title = view.FindViewById<TextView> (Resource.Id.news_item_title),
					Author = view.FindViewById<TextView> (Resource.Id.news_item_author),
					PublishDate = view.FindViewById<TextView> (Resource.Id.news_item_publish_date),
					NewsImage = view.FindViewById<ImageView> (Resource.Id.news_item_image)
				};
				// Keeping the holder on Tag lets a recycled row skip the FindViewById lookups; the
				// else branch reads it back.
				view.Tag = holder;
			}
			else 
				holder = view.Tag as ViewHolder;

			// Odd positions get card_darker and even ones card; this is set on every call because
			// a recycled row still has the color of the position it last showed.
			view.SetBackgroundColor(position % 2 == 1 ? 
				_context.Resources.GetColor (Resource.Color.card_darker) : 
				_context.Resources.GetColor (Resource.Color.card));

			var item = NewsItems [position];
			holder.Title.Text = item.Title;
			// A null or whitespace-only author leaves the field empty; otherwise an author of
			// "Ann" is shown as "by Ann".
			holder.Author.Text = string.IsNullOrWhiteSpace (item.Author) ? string.Empty : string.Format ("by {0}", item.Author);
			// An unset date, equal to DateTime's default, shows as empty; "D" is the current
			// culture's long date pattern.
			holder.PublishDate.Text = item.PublishDate == default(System.DateTime) ? string.Empty : item.PublishDate.ToString ("D");

			// Picasso replaces any pending request on a recycled ImageView, so an image loading
			// for an earlier row does not land in this one.
			holder.NewsImage.Fit (item.ImageURL);

			return view;
		}

		/// <summary>
		/// Derives from Java.Lang.Object so it can be stored in the Java-side View.Tag.
		/// </summary>
		private class ViewHolder : Java.Lang.Object 
		{
			public ImageView NewsImage { get; set; }
			public TextView Title { get; set; }
			public TextView Author { get; set; }
			public TextView PublishDate { get; set; }
		}
	}

	public class NewsItem 
	{
		public string Title { get; set; }
		public string Author { get; set; }
		public System.DateTime PublishDate { get; set; }
		public string Link { get; set; }
		public string ImageURL{ get; set; }
	}
}
