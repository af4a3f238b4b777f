using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Norsarex.Customviews.AnimatedExpandableListView
{
	/// <summary>
	/// An expandable list whose groups open and close with an animation; its adapter derives from
	/// AnimatedExpandableListAdapter.
	/// </summary>
	public class AnimatedExpandableListView : ExpandableListView
	{
		public AnimatedExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	/// <summary>
	/// The adapter of AnimatedExpandableListView: subclasses give the real child views and counts,
	/// which the list wraps while a group animates.
	/// </summary>
	public abstract class AnimatedExpandableListAdapter : BaseExpandableListAdapter
	{
		public abstract View GetRealChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);

		public abstract int GetRealChildrenCount(int groupPosition);

		public sealed override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
		{
			return GetRealChildView(groupPosition, childPosition, isLastChild, convertView, parent);
		}

		public sealed override int GetChildrenCount(int groupPosition)
		{
			return GetRealChildrenCount(groupPosition);
		}
	}
}
