/*
 * Downloads an RSS feed on a thread pool thread, turns each item into a NewsItem and shows the
 * items in a list that can be pulled down to reload. FetchNewsItems runs when the view is created,
 * on each swipe refresh, and when a row without a usable link is tapped. It turns the refresh
 * spinner on, parses the feed, and then, on the UI thread, swaps in the new list and a fresh
 * adapter. Tapping a row that has a link opens it in whatever app handles the URI. The first time
 * the list is shown, a one-off message dialog appears.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

using Android.App;
using Android.Content;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Java.Net;

namespace Android
{
    public class NewsListFragment : BaseFragment
    {
        private SwipeRefreshLayout _swipeRefreshLayout;
        private ListView _listView;
        private Android.Support.V4.App.FragmentActivity _activity;
        private List<NewsItem> _newsItems = new List<NewsItem> ();

        public NewsListFragment ()
        {
        }

        public override void OnCreate (Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            HasOptionsMenu = true;
            // The activity is kept in a field because the background fetch reaches the UI thread
            // through it with RunOnUiThread.
            _activity = Activity;
        }

        public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            View rootView = inflater.Inflate (Resource.Layout.NewsListFragmentLayout, container, false);

            ((BaseActivity) Activity).SupportActionBar.Title = "News";

            _swipeRefreshLayout = rootView.FindViewById (Resource.Id.NewsListSwipeLayout) as SwipeRefreshLayout;
            // Takes four colours for the spinner.
            _swipeRefreshLayout.SetColorScheme (Resource.Color.refresh_green,
                Resource.Color.refresh_blue,
                Resource.Color.refresh_red,
                Resource.Color.refresh_orange);
            _swipeRefreshLayout.Refresh += delegate(object sender, System.EventArgs e) {
                FetchNewsItems ();
            };

            _listView = rootView.FindViewById (Resource.Id.newsListView) as ListView;
            _listView.ItemClick += OnClickListItem;

            FetchNewsItems ();

            LinearLayout mainLayout = rootView.FindViewById<LinearLayout> (Resource.Id.MainLayout);
            var prefs = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences (Activity);

            // The flag defaults to true, so the dialog shows on first run. It is cleared right
            // after Show, before any tap, so the dialog does not come back even if the app closes
            // while it is open.
            if (prefs.GetBoolean ("firstRunNewsList", true)) {
                Dialog dialog = new Dialog (Activity, Resource.Style.Theme_Transparent);
                dialog.SetContentView (Resource.Layout.FirstRunMessageLayout);
                ImageView ack = dialog.FindViewById<ImageView> (Resource.Id.AckImageView);
                ack.SetImageDrawable (Resources.GetDrawable (Resource.Drawable.ack));
                // Looks up the dialog's root layout; tapping anywhere on it closes the dialog.
                var dialogLayout = (LinearLayout)dialog.FindViewById (Resource.Id.newsDialogLayout);
                dialogLayout.Click += delegate {
                    dialog.Dismiss ();
                };
                dialog.Show ();
                prefs.Edit ().PutBoolean ("firstRunNewsList", false).Commit ();
            }
            return rootView;
        }

        public override void OnCreateOptionsMenu (IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate (Resource.Menu.news_menu, menu);
        }

        private void OnClickListItem (object sender, AdapterView.ItemClickEventArgs args)
        {
            // A position at or past the end of the current list does nothing.
            if (_newsItems.Count > args.Position) {
                NewsItem clickedNewsItem = _newsItems [args.Position];
                Android.Net.Uri url = clickedNewsItem.Link == null ? null : Android.Net.Uri.Parse (clickedNewsItem.Link);
                if (url != null) {
                    var intent = new Intent (Intent.ActionView, url);
                    StartActivity (intent);
                } else {
                    // The failure row has no link; it, or a link that fails to parse, triggers a
                    // reload instead of opening a browser.
                    FetchNewsItems ();
                }
            }
        }

        private void FetchNewsItems (bool clear = true)
        {
            ThreadPool.QueueUserWorkItem (async o => {
                // Each fetch fills its own list, handed to the click handler and the adapter
                // together on the UI thread, so clicks during a fetch still match the rows shown.
                var newsItems = new List<NewsItem> ();
                try {
                    // The spinner is switched on here as well, because fetches started at view
                    // creation or from a row tap do not come from a swipe.
                    _activity.RunOnUiThread (() => _swipeRefreshLayout.Refreshing = true);
                    var client = new System.Net.Http.HttpClient ();
                    var xmlDocument = new XmlDocument ();
                    // With no resolver, LoadXml does not fetch external DTDs or entities named in
                    // the feed.
                    xmlDocument.XmlResolver = null;
                    var content = await client.GetStringAsync ("http://news.newssite.example/posts.rss");
                    xmlDocument.LoadXml (content);
                    foreach (XmlNode itemNode in xmlDocument.SelectNodes("/rss/channel/item")) {
                        var newsItem = new NewsItem ();
                        var titleNode = itemNode.SelectSingleNode ("title");
                        newsItem.Title = (titleNode == null) ? "???" : titleNode.InnerText;
                        // Author and image are read from attributes of the item element, not from
                        // child elements; a missing one becomes "???".
                        var authorNode = itemNode.Attributes ["author"];
                        newsItem.Author = (authorNode == null) ? "???" : authorNode.InnerText;
                        var dateNode = itemNode.SelectSingleNode ("pubDate");
                        // DateTime.Parse uses the current culture and throws on text it cannot
                        // read, which sends the whole fetch into the catch block.
                        newsItem.PublishDate = (dateNode == null) ? DateTime.Today : DateTime.Parse (dateNode.InnerText);
                        var linkNode = itemNode.SelectSingleNode ("link");
                        newsItem.Link = (linkNode == null) ? "http://www.newssite.example" : linkNode.InnerText;
                        var imageNode = itemNode.Attributes ["image"];
                        newsItem.ImageURL = (imageNode == null) ? "???" : imageNode.InnerText;
                        newsItems.Add (newsItem);
                    }
                } catch (Exception e) {
                    // Items parsed before the failure stay in the list. For example, if the third
                    // item's date cannot be parsed, two news rows are shown and the failure row
                    // comes third.
                    newsItems.Add (new NewsItem () { Title = "Loading News failed, swipe down to try again"});
                }
                _activity.RunOnUiThread (() => {
                    _newsItems = newsItems;
                    // A new adapter is built on every fetch rather than updating the old one, so
                    // the rows always match the list the click handler reads.
                    NewsListAdapter adapter = new NewsListAdapter (Activity, _newsItems);
                    _listView.Adapter = adapter;
                    _swipeRefreshLayout.Refreshing = false;
                });
            });
        }
    }
}
