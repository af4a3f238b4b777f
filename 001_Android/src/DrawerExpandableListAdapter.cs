/*
 * Builds the rows of the navigation drawer. Group 0 is a header showing the signed-in user or an
 * anonymous placeholder, and each later group is one menu item whose icon and title come from
 * parallel lists chosen by UserService.IsLoggedIn. GroupCount, the lists and the position offset
 * must agree, since item rows index the lists at groupPosition - 1. No group has real children,
 * and GetRealChildView fills a row only for group 1. Rows are identified by position alone, with
 * no data objects behind them.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Common;
using Android.Norsarex.Customviews.AnimatedExpandableListView;
using Android.Runtime;
using Xamarin;

namespace Android
{
    class DrawerExpandableListAdapter : AnimatedExpandableListAdapter
    {
        private readonly Activity _context;
        private readonly View.IOnClickListener _clickListener;

        public DrawerExpandableListAdapter(Activity context, View.IOnClickListener listener)
        {
            _context = context;
            _clickListener = listener;            
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            if (_context == null)
            {
                return new View(_context);
            }

            View view;
            if (groupPosition == 0)
            {
                // Recycled views may come from an item row, since header and items share
                // convertView without view types, so only a header row is reused here.
                view = convertView != null && convertView.FindViewById(Resource.Id.tvDrawerHeaderUsername) != null ? convertView : _context.LayoutInflater.Inflate(Resource.Layout.drawer_header, parent, false);
                var title = view.FindViewById<TextView>(Resource.Id.tvDrawerHeaderUsername);
                var sub = view.FindViewById<TextView>(Resource.Id.tvDrawerHeaderStatus);
                if (UserService.IsLoggedIn && UserService.CurrentUser != null)
                {
                    title.Text = UserService.CurrentUser.Username;
                    sub.Text = UserService.CurrentUser.TypeDisplay;
                }
                else
                {
                    title.Text = "Anonymous";
                    sub.Text = "Not Signed In";
                }
                return view;
            }
            // An item row is reused only if it contains the item title, so a recycled header row
            // is replaced by a freshly inflated item row.
            view = convertView != null && convertView.FindViewById(Resource.Id.tv_item_title) != null ? convertView : _context.LayoutInflater.Inflate(Resource.Layout.DrawerItem, parent, false);

            var icon = view.FindViewById<ImageView>(Resource.Id.iv_item_icon);
            var itemTitle = view.FindViewById<TextView>(Resource.Id.tv_item_title);

            // Index i of each icon list pairs with index i of the matching title list. The
            // logged-in lists have one extra leading entry, My Account, so the same group shows a
            // different item when signed in.
            var iconsLoggedOut = new List<int> { Resource.Drawable.menu_login, Resource.Drawable.menu_players, Resource.Drawable.menu_squads, Resource.Drawable.menu_squadBuilder, Resource.Drawable.menu_nexus, Resource.Drawable.menu_news, Resource.Drawable.menu_packopener, Resource.Drawable.menu_tax, Resource.Drawable.menu_help, Resource.Drawable.menu_about_white };
            var iconsLoggedIn = new List<int> { Resource.Drawable.menu_account, Resource.Drawable.menu_login, Resource.Drawable.menu_players, Resource.Drawable.menu_squads, Resource.Drawable.menu_squadBuilder, Resource.Drawable.menu_nexus, Resource.Drawable.menu_news, Resource.Drawable.menu_packopener, Resource.Drawable.menu_tax, Resource.Drawable.menu_help, Resource.Drawable.menu_about_white };

            var titlesLoggedOut = new List<string>
            {
                "Sign In", "Players", "Squads", "Squad Builder", "Nexus", "News", "Pack Opener", "Tax Calculator",
                "Help & Support", "About"
            };

            var titlesLoggedIn = new List<string>
            {
                "My Account", "Sign Out", "Players", "Squads", "Squad Builder", "Nexus", "News", "Pack Opener",
                "Tax Calculator", "Help & Support", "About"
            };
            // Example: signed in, group 2 reads index 1, giving Sign Out with the menu_login icon;
            // signed out, group 1 reads index 0, giving Sign In with the same icon. The icon view
            // may be absent from the layout, but the title view may not.
            if (icon != null) { icon.SetImageResource(UserService.IsLoggedIn ? iconsLoggedIn[groupPosition - 1] : iconsLoggedOut[groupPosition - 1]); }
            itemTitle.Text = UserService.IsLoggedIn ? titlesLoggedIn[groupPosition - 1] : titlesLoggedOut[groupPosition - 1];
            
            return view;
        }

        /// <summary>
        /// Only group 1 gets a filled child row, inflated from the ad-free layout; for any other
        /// group the recycled view is returned unchanged.
        /// </summary>
        public override View GetRealChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            if (groupPosition == 1)
            {
                var view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.DrawerItemAdFree, parent, false);
                var icon = view.FindViewById<ImageView>(Resource.Id.iv_item_icon);
                var title = view.FindViewById<TextView>(Resource.Id.tv_item_title);
				var iconID = 0;
				var titleText = "Remove Ads for FUT 15";
                var bold = false;
				if (iconID != 0) { try { icon.SetImageResource(iconID); } catch (Exception e) { Insights.Report(e, Insights.Severity.Error);} }
                title.Text = titleText;
                // The typeface style is set on every bind, so a recycled row does not keep the
                // style from an earlier bind.
                title.SetTypeface(title.Typeface, bold ? TypefaceStyle.Bold : TypefaceStyle.Normal);
                return view;
            }
            return convertView;
        }

        /// <summary>
        /// One header plus 11 items when signed in, or plus 10 when signed out, matching the list
        /// lengths.
        /// </summary>
        public override int GroupCount { get { return UserService.IsLoggedIn ? 12 : 11; } }

        /// <summary>
        /// Every group reports zero real children.
        /// </summary>
        public override int GetRealChildrenCount(int groupPosition)
        {
            return 0;
        }

        /// <summary>
        /// Ids are just group positions, which the adapter reports as stable.
        /// </summary>
        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override bool HasStableIds
        {
            get { return true; }
        }

        /// <summary>
        /// No data objects back the rows, so both lookups return null.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    
    }
}
