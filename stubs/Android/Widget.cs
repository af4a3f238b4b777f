// Stand-in for Android.Widget (Mono.Android): widgets keep the state the code sets and reads
// back, and raise the events the code handles.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
	public enum Orientation { Horizontal = 0, Vertical = 1 }
	public enum ToastLength { Short = 0, Long = 1 }

	public class TextView : View
	{
		string text = "";

		protected TextView(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TextView(Context context) : base(context)
		{
		}

		public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		public string Text {
			get { return text; }
			set {
				var changed = text != (value ?? "");
				text = value ?? "";
				// TextChanged fires only when the text differs, unlike Android, which runs its
				// text watchers on every SetText even with the same text.
				if (changed && TextChanged != null)
					TextChanged(this, new TextChangedEventArgs(text));
			}
		}

		public string Hint { get; set; }
		public float TextSize { get; set; }
		public GravityFlags Gravity { get; set; }
		public Color TextColor { get; private set; }
		public Typeface Typeface { get; private set; }

		public event EventHandler<TextChangedEventArgs> TextChanged;
		public event EventHandler<EditorActionEventArgs> EditorAction;

		public void SetText(int resid)
		{
			Text = Resources.GetString(resid);
		}

		public void SetTextColor(Color color)
		{
			TextColor = color;
		}

		public void SetTypeface(Typeface tf, TypefaceStyle style)
		{
			// The style is ignored and the typeface kept as given, unlike Android, which applies
			// the style, faking bold or italic where the typeface lacks it.
			Typeface = tf;
		}

		public void SetMaxLines(int maxlines)
		{
		}

		public void SetLines(int lines)
		{
		}

		public bool OnEditorAction(ImeAction action)
		{
			var args = new EditorActionEventArgs(false, action);
			if (EditorAction != null)
				EditorAction(this, args);
			return args.Handled;
		}

		public class EditorActionEventArgs : EventArgs
		{
			public EditorActionEventArgs(bool handled, ImeAction actionId)
			{
				Handled = handled;
				ActionId = actionId;
			}

			public bool Handled { get; set; }
			public ImeAction ActionId { get; }
		}
	}

	public class EditText : TextView
	{
		public EditText(Context context) : base(context)
		{
		}

		public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class Button : TextView
	{
		protected Button(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public Button(Context context) : base(context)
		{
		}

		public Button(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public Button(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}
	}

	public class ImageView : View
	{
		public ImageView(Context context) : base(context)
		{
		}

		public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>What the view shows: a drawable's name, a URL or a file.</summary>
		public string Shown { get; set; }

		public void SetImageDrawable(Drawable drawable)
		{
			Shown = drawable == null ? null : drawable.Name ?? drawable.GetType().Name;
		}

		public void SetImageBitmap(Bitmap bm)
		{
			Shown = bm == null ? null : "bitmap";
		}

		public void SetImageResource(int resId)
		{
			Shown = Resources.GetDrawable(resId).Name;
		}

		public void SetScaleType(ScaleType scaleType)
		{
		}

		public void SetAlpha(int alpha)
		{
		}

		public sealed class ScaleType : Java.Lang.Object
		{
			public static readonly ScaleType FitXy = new ScaleType();
			public static readonly ScaleType CenterCrop = new ScaleType();
		}
	}

	public class ImageButton : ImageView
	{
		public ImageButton(Context context) : base(context)
		{
		}

		public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class LinearLayout : ViewGroup
	{
		public LinearLayout(Context context) : base(context)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		public Orientation Orientation { get; set; }
		public GravityFlags Gravity { get; private set; }

		public void SetGravity(GravityFlags gravity)
		{
			Gravity = gravity;
		}

		public new class LayoutParams : ViewGroup.MarginLayoutParams
		{
			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public LayoutParams(int width, int height, float weight) : base(width, height)
			{
				Weight = weight;
			}

			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; }
		}
	}

	public class RelativeLayout : ViewGroup
	{
		public RelativeLayout(Context context) : base(context)
		{
		}

		public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class FrameLayout : ViewGroup
	{
		public FrameLayout(Context context) : base(context)
		{
		}

		public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class ScrollView : FrameLayout
	{
		public ScrollView(Context context) : base(context)
		{
		}

		public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}
	}

	public class SearchView : LinearLayout
	{
		public SearchView(Context context) : base(context)
		{
		}
	}

	public interface IAdapter : Runtime.IJavaObject
	{
		int Count { get; }
		View GetView(int position, View convertView, ViewGroup parent);
	}

	public interface IListAdapter : IAdapter
	{
	}

	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		public event EventHandler DataSetChanged;

		public abstract int Count { get; }
		public abstract long GetItemId(int position);
		public abstract View GetView(int position, View convertView, ViewGroup parent);

		public void NotifyDataSetChanged()
		{
			if (DataSetChanged != null)
				DataSetChanged(this, EventArgs.Empty);
		}
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this[int position] { get; }
	}

	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ItemClickEventArgs> ItemClick;

		public bool PerformItemClick(int position)
		{
			if (ItemClick == null)
				return false;
			// The clicked view is null and the id is the position here, unlike Android, which
			// passes the item's view and the adapter's GetItemId.
			ItemClick(this, new ItemClickEventArgs(this, null, position, position));
			return true;
		}

		public class ItemClickEventArgs : EventArgs
		{
			public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
			{
				Parent = parent;
				View = view;
				Position = position;
				Id = id;
			}

			public AdapterView Parent { get; }
			public View View { get; }
			public int Position { get; }
			public long Id { get; }
		}
	}

	public abstract class AbsListView : AdapterView
	{
		protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

		public class ScrollStateChangedEventArgs : EventArgs
		{
			public ScrollStateChangedEventArgs(AbsListView view, int scrollState)
			{
				View = view;
				ScrollState = scrollState;
			}

			public AbsListView View { get; }
			public int ScrollState { get; }
		}
	}

	public class ListView : AbsListView
	{
		public ListView(Context context) : this(context, null)
		{
		}

		public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		/// <summary>
		/// Setting an adapter builds no rows here, unlike Android's ListView, which asks the
		/// adapter for a view for each visible position.
		/// </summary>
		public IListAdapter Adapter { get; set; }
	}

	public interface IExpandableListAdapter : Runtime.IJavaObject
	{
		int GroupCount { get; }
		int GetChildrenCount(int groupPosition);
		View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
	}

	public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
	{
		public event EventHandler DataSetChanged;

		public abstract int GroupCount { get; }
		public abstract int GetChildrenCount(int groupPosition);
		public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
		public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
		public abstract long GetGroupId(int groupPosition);
		public abstract long GetChildId(int groupPosition, int childPosition);
		public abstract bool HasStableIds { get; }
		public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
		public abstract Java.Lang.Object GetGroup(int groupPosition);
		public abstract bool IsChildSelectable(int groupPosition, int childPosition);

		public void NotifyDataSetChanged()
		{
			if (DataSetChanged != null)
				DataSetChanged(this, EventArgs.Empty);
		}
	}

	public class ExpandableListView : ListView
	{
		public ExpandableListView(Context context) : this(context, null)
		{
		}

		public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public IExpandableListAdapter ExpandableListAdapter { get; private set; }

		public event EventHandler<GroupClickEventArgs> GroupClick;

		public void SetAdapter(IExpandableListAdapter adapter)
		{
			ExpandableListAdapter = adapter;
		}

		public bool PerformGroupClick(int groupPosition)
		{
			var args = new GroupClickEventArgs(false, this, null, groupPosition, groupPosition);
			// An unhandled click leaves the group as it was, unlike Android, where a click the
			// listener does not handle expands or collapses the group.
			if (GroupClick != null)
				GroupClick(this, args);
			return args.Handled;
		}

		public class GroupClickEventArgs : EventArgs
		{
			public GroupClickEventArgs(bool handled, ExpandableListView parent, View clickedView, int groupPosition, long id)
			{
				Handled = handled;
				Parent = parent;
				ClickedView = clickedView;
				GroupPosition = groupPosition;
				Id = id;
			}

			public bool Handled { get; set; }
			public ExpandableListView Parent { get; }
			public View ClickedView { get; }
			public int GroupPosition { get; }
			public long Id { get; }
		}
	}

	public class NumberPicker : LinearLayout
	{
		public NumberPicker(Context context) : base(context)
		{
		}

		public int MinValue { get; set; }
		public int MaxValue { get; set; }
		/// <summary>
		/// Stored as given, unlike Android, where setting Value clamps it to MinValue..MaxValue or
		/// wraps it when WrapSelectorWheel is on.
		/// </summary>
		public int Value { get; set; }
		public bool WrapSelectorWheel { get; set; }
		public string[] DisplayedValues { get; private set; }

		public event EventHandler<ValueChangeEventArgs> ValueChanged;

		/// <summary>As on Android, fewer values than the range from MinValue to MaxValue fail.</summary>
		public void SetDisplayedValues(string[] displayedValues)
		{
			if (displayedValues != null && displayedValues.Length < MaxValue - MinValue + 1)
				throw new IndexOutOfRangeException(displayedValues.Length + " values for the range " + MinValue + " to " + MaxValue);
			DisplayedValues = displayedValues;
		}

		/// <summary>Picks a value as a user would, raising ValueChanged.</summary>
		public void Pick(int newVal)
		{
			if (newVal < MinValue || newVal > MaxValue)
				throw new ArgumentOutOfRangeException("newVal", newVal + " is not between " + MinValue + " and " + MaxValue);
			int old = Value;
			Value = newVal;
			if (old != newVal && ValueChanged != null)
				ValueChanged(this, new ValueChangeEventArgs(this, old, newVal));
		}

		public class ValueChangeEventArgs : EventArgs
		{
			public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal)
			{
				Picker = picker;
				OldVal = oldVal;
				NewVal = newVal;
			}

			public NumberPicker Picker { get; }
			public int OldVal { get; }
			public int NewVal { get; }
		}
	}

	public class Toast : Java.Lang.Object
	{
		/// <summary>The toasts shown, oldest first; the device prints and clears them.</summary>
		public static readonly List<string> Shown = new List<string>();

		string text;

		public static Toast MakeText(Context context, string text, ToastLength duration)
		{
			// The context and duration are ignored and Show only records the text; nothing appears
			// on screen.
			return new Toast { text = text };
		}

		public void Show()
		{
			lock (Shown)
				Shown.Add(text);
		}
	}
}
