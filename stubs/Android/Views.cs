// Stand-in for Android.Views (Mono.Android): the view tree, its events and state, the inflater and menus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Views
{
	public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

	[Flags]
	public enum GravityFlags { NoGravity = 0, Top = 48, Bottom = 80, Left = 3, Right = 5, CenterVertical = 16, CenterHorizontal = 1, Center = 17, Start = 8388611, End = 8388613 }

	public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
	public enum DragAction { Started = 1, Location = 2, Drop = 3, Ended = 4, Entered = 5, Exited = 6 }
	public enum MeasureSpecMode { Unspecified = 0, AtMost = -2147483648, Exactly = 1073741824 }

	[Flags]
	public enum SoftInput { StateUnspecified = 0, StateHidden = 2, AdjustResize = 16, AdjustNothing = 48 }

	public enum WindowFeatures { NoTitle = 1 }

	public class View : Java.Lang.Object
	{
		ViewStates visibility;
		ViewGroup.LayoutParams layoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);

		protected View(IntPtr javaReference, Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public View(Context context)
		{
			Context = context;
		}

		public View(Context context, IAttributeSet attrs) : this(context)
		{
		}

		public View(Context context, IAttributeSet attrs, int defStyle) : this(context)
		{
		}

		public Context Context { get; internal set; }
		public Resources Resources { get { return Context == null ? Resources.Instance : Context.Resources; } }
		/// <summary>
		/// Ids default to 0 here, unlike Android, where a view has no id (View.NO_ID, -1) until one
		/// is set, so FindViewById(0) here matches the first view that has no id.
		/// </summary>
		public int Id { get; set; }
		public ViewGroup Parent { get; internal set; }
		public Java.Lang.Object Tag { get; set; }
		public bool Clickable { get; set; }
		public bool Enabled { get; set; } = true;
		public Drawable Background { get; private set; }
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }
		public float X { get; private set; }
		public float Y { get; private set; }
		/// <summary>
		/// Always a Binder here, even for a view in no window, unlike Android, where WindowToken is
		/// null until the view is attached.
		/// </summary>
		public IBinder WindowToken { get; } = new Binder();

		public ViewStates Visibility {
			get { return visibility; }
			set { visibility = value; }
		}

		public ViewGroup.LayoutParams LayoutParameters {
			get { return layoutParameters; }
			set { layoutParameters = value; }
		}

		public event EventHandler Click;
		public event EventHandler<LongClickEventArgs> LongClick;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<DragEventArgs> Drag;
		public event EventHandler<FocusChangeEventArgs> FocusChange;

		public bool HasClickHandler { get { return Click != null; } }
		public bool HasDragHandler { get { return Drag != null; } }

		public virtual bool PerformClick()
		{
			if (Click == null)
				return false;
			Click(this, EventArgs.Empty);
			return true;
		}

		public bool PerformLongClick()
		{
			if (LongClick == null)
				return false;
			LongClick(this, new LongClickEventArgs(true));
			return true;
		}

		public bool DispatchTouch(MotionEvent e)
		{
			var args = new TouchEventArgs(false, e);
			if (Touch != null)
				Touch(this, args);
			return args.Handled;
		}

		public bool DispatchDrag(DragEvent e)
		{
			var args = new DragEventArgs(false, e);
			if (Drag != null)
				Drag(this, args);
			return args.Handled;
		}

		public bool RequestFocus()
		{
			// Any view takes focus and the method always returns true here, unlike Android, which
			// returns false and leaves focus alone for a view that is not focusable or not
			// visible.
			var activity = Context as App.Activity;
			var old = activity == null ? null : activity.CurrentFocus;
			if (old == this)
				return true;
			if (activity != null)
				activity.CurrentFocus = this;
			if (old != null && old.FocusChange != null)
				old.FocusChange(old, new FocusChangeEventArgs(false, false));
			if (FocusChange != null)
				FocusChange(this, new FocusChangeEventArgs(false, true));
			return true;
		}

		public View FindViewById(int id)
		{
			return Find(v => v.Id == id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		/// <summary>The first view of this tree, depth first, that matches.</summary>
		public virtual View Find(Func<View, bool> match)
		{
			return match(this) ? this : null;
		}

		public void SetBackgroundColor(Color color)
		{
			Background = new ColorDrawable(color);
		}

		public void SetBackgroundDrawable(Drawable drawable)
		{
			Background = drawable;
		}

		public void SetBackgroundResource(int resid)
		{
			Background = Resources.GetDrawable(resid);
		}

		public void SetPadding(int left, int top, int right, int bottom)
		{
		}

		public void SetX(float x)
		{
			X = x;
		}

		public void SetY(float y)
		{
			Y = y;
		}

		public void SetMinimumHeight(int minHeight)
		{
		}

		public void SetMinimumWidth(int minWidth)
		{
		}

		public void RequestLayout()
		{
		}

		public void Invalidate()
		{
		}

		public void Measure(int widthMeasureSpec, int heightMeasureSpec)
		{
			OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			// Takes the spec's size whatever its mode, so an Unspecified spec gives its size bits
			// (often 0), unlike Android, whose default measure uses the suggested minimum size for
			// Unspecified.
			SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
		}

		protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		protected virtual void OnDraw(Canvas canvas)
		{
		}

		/// <summary>The drag in progress: its local state, started by StartDrag.</summary>
		public static Java.Lang.Object DragLocalState { get; set; }

		public bool StartDrag(ClipData data, DragShadowBuilder shadowBuilder, Java.Lang.Object myLocalState, int flags)
		{
			// Only records the local state (a new object when it is null); no drag starts and no
			// DragEvent reaches any view, unlike Android, which delivers drag events to listening
			// views.
			DragLocalState = myLocalState ?? new Java.Lang.Object();
			return true;
		}

		public class DragShadowBuilder : Java.Lang.Object
		{
			public DragShadowBuilder(View view)
			{
			}
		}

		public interface IOnClickListener : Runtime.IJavaObject
		{
			void OnClick(View v);
		}

		public static class MeasureSpec
		{
			public static MeasureSpecMode GetMode(int measureSpec)
			{
				return (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
			}

			public static int GetSize(int measureSpec)
			{
				return measureSpec & 0x3FFFFFFF;
			}
		}

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs(bool handled)
			{
				Handled = handled;
			}

			public bool Handled { get; set; }
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs(bool handled, MotionEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public class DragEventArgs : EventArgs
		{
			public DragEventArgs(bool handled, DragEvent e)
			{
				Handled = handled;
				Event = e;
			}

			public bool Handled { get; set; }
			public DragEvent Event { get; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs(bool handled, bool hasFocus)
			{
				Handled = handled;
				HasFocus = hasFocus;
			}

			public bool Handled { get; set; }
			public bool HasFocus { get; }
		}

		class Binder : Java.Lang.Object, IBinder
		{
		}
	}

	public class ViewGroup : View
	{
		readonly List<View> children = new List<View>();

		public ViewGroup(Context context) : base(context)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		public int ChildCount { get { return children.Count; } }
		public IReadOnlyList<View> Children { get { return children; } }

		public View GetChildAt(int index)
		{
			return children[index];
		}

		public virtual void AddView(View child)
		{
			// InvalidOperationException here, unlike Android, which throws
			// Java.Lang.IllegalStateException with this message.
			if (child.Parent != null)
				throw new InvalidOperationException("The specified child already has a parent.");
			children.Add(child);
			child.Parent = this;
		}

		public void AddView(View child, LayoutParams layoutParams)
		{
			child.LayoutParameters = layoutParams;
			AddView(child);
		}

		public void RemoveView(View child)
		{
			if (children.Remove(child))
				child.Parent = null;
		}

		public void RemoveAllViews()
		{
			foreach (var child in children)
				child.Parent = null;
			children.Clear();
		}

		public override View Find(Func<View, bool> match)
		{
			if (match(this))
				return this;
			foreach (var child in children.ToList()) {
				var found = child.Find(match);
				if (found != null)
					return found;
			}
			return null;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;
			public const int FillParent = -1;
			public const int WrapContent = -2;

			public LayoutParams(int width, int height)
			{
				Width = width;
				Height = height;
			}

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams(int width, int height) : base(width, height)
			{
			}
		}
	}

	public class MotionEvent : Java.Lang.Object
	{
		public MotionEvent(MotionEventActions action)
		{
			Action = action;
		}

		public MotionEventActions Action { get; }
	}

	public class DragEvent : Java.Lang.Object
	{
		public DragEvent(DragAction action, Java.Lang.Object localState)
		{
			Action = action;
			LocalState = localState;
		}

		public DragAction Action { get; }
		public Java.Lang.Object LocalState { get; }
	}

	public class Window : Java.Lang.Object
	{
		public SoftInput SoftInputMode { get; private set; }

		public void SetSoftInputMode(SoftInput mode)
		{
			SoftInputMode = mode;
		}
	}

	public interface IMenuItem
	{
		int ItemId { get; }
		bool IsVisible { get; }
		IMenuItem SetVisible(bool visible);
	}

	public static class IMenuItemExtensions
	{
		public static IMenuItem SetTitle(this IMenuItem item, string title)
		{
			((MenuItem)item).Title = title;
			return item;
		}
	}

	public class MenuItem : Java.Lang.Object, IMenuItem
	{
		public int ItemId { get; set; }
		public string Title { get; set; }
		public bool IsVisible { get; private set; } = true;

		public IMenuItem SetVisible(bool visible)
		{
			IsVisible = visible;
			return this;
		}
	}

	public interface IMenu
	{
		IMenuItem FindItem(int id);
		IMenuItem Add(int groupId, int itemId, int order, string title);
		IList<IMenuItem> Items { get; }
	}

	public class Menu : Java.Lang.Object, IMenu
	{
		public IList<IMenuItem> Items { get; } = new List<IMenuItem>();

		public IMenuItem FindItem(int id)
		{
			return Items.FirstOrDefault(i => i.ItemId == id);
		}

		public IMenuItem Add(int groupId, int itemId, int order, string title)
		{
			// groupId and order are ignored and items keep the order they were added in, unlike
			// Android, which sorts items by their order value.
			var item = new MenuItem { ItemId = itemId, Title = title };
			Items.Add(item);
			return item;
		}
	}

	/// <summary>Adds the items of a menu XML file (res/menu) to a menu.</summary>
	public class MenuInflater : Java.Lang.Object
	{
		readonly Context context;

		public MenuInflater(Context context)
		{
			this.context = context;
		}

		public void Inflate(int menuRes, IMenu menu)
		{
			var xml = ResourceFiles.Load("menu", Resources.Instance.GetResourceName(menuRes, "Menu"));
			// Only each direct item's id and title are read; icons, showAsAction, groups and
			// submenus are skipped, unlike Android's MenuInflater.
			foreach (var item in xml.Root.Elements("item"))
				menu.Add(0, ResourceFiles.IdOf(ResourceFiles.Attr(item, "id")), 0, context.Resources.Text(ResourceFiles.Attr(item, "title")));
		}
	}

	/// <summary>Builds views from layout XML: framework classes by name, the app's own by full name.</summary>
	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context context;

		public LayoutInflater(Context context)
		{
			this.context = context;
		}

		public View Inflate(int resource, ViewGroup root, bool attachToRoot)
		{
			var view = Build(ResourceFiles.Load("layout", context.Resources.GetResourceName(resource, "Layout")).Root);
			if (root != null && attachToRoot)
				root.AddView(view);
			// Returns the inflated view even when it was attached to root, unlike Android, which
			// returns root in that case.
			return view;
		}

		View Build(XElement element)
		{
			if (element.Name.LocalName == "include") {
				var included = Build(ResourceFiles.Load("layout", ResourceFiles.Name(element.Attribute("layout").Value)).Root);
				var includedId = ResourceFiles.Attr(element, "id");
				if (includedId != null)
					included.Id = ResourceFiles.IdOf(includedId);
				Apply(included, element);
				return included;
			}
			var type = ResourceFiles.ViewType(element.Name.LocalName);
			var attrs = new AttributeSet(element);
			var ctor = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
			var view = ctor != null ? (View)ctor.Invoke(new object[] { context, attrs }) : (View)Activator.CreateInstance(type, context);
			Apply(view, element);
			var group = view as ViewGroup;
			foreach (var child in element.Elements())
				group.AddView(Build(child));
			return view;
		}

		void Apply(View view, XElement element)
		{
			var resources = context.Resources;
			var id = ResourceFiles.Attr(element, "id");
			if (id != null)
				view.Id = ResourceFiles.IdOf(id);
			var width = ResourceFiles.Attr(element, "layout_width");
			var height = ResourceFiles.Attr(element, "layout_height");
			if (width != null || height != null)
				view.LayoutParameters = new Widget.LinearLayout.LayoutParams(Size(width), Size(height));
			var visibility = ResourceFiles.Attr(element, "visibility");
			if (visibility != null)
				view.Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
			var background = ResourceFiles.Attr(element, "background");
			if (background != null && background.StartsWith("@"))
				view.SetBackgroundDrawable(resources.GetDrawable(resources.GetIdentifier(ResourceFiles.Name(background), background.Contains("color/") ? "color" : "drawable", null)));
			var text = view as Widget.TextView;
			if (text != null) {
				var value = ResourceFiles.Attr(element, "text");
				if (value != null)
					text.Text = resources.Text(value);
				var hint = ResourceFiles.Attr(element, "hint");
				if (hint != null)
					text.Hint = resources.Text(hint);
			}
			var image = view as Widget.ImageView;
			var src = ResourceFiles.Attr(element, "src");
			if (image != null && src != null)
				image.SetImageResource(resources.GetIdentifier(ResourceFiles.Name(src), "drawable", null));
			var orientation = ResourceFiles.Attr(element, "orientation");
			var linear = view as Widget.LinearLayout;
			if (linear != null && orientation != null)
				linear.Orientation = orientation == "horizontal" ? Widget.Orientation.Horizontal : Widget.Orientation.Vertical;
		}

		int Size(string value)
		{
			if (value == null || value == "wrap_content")
				return ViewGroup.LayoutParams.WrapContent;
			if (value == "match_parent" || value == "fill_parent")
				return ViewGroup.LayoutParams.MatchParent;
			return (int)context.Resources.Dimension(value);
		}

		class AttributeSet : Java.Lang.Object, IAttributeSet
		{
			readonly XElement element;

			public AttributeSet(XElement element)
			{
				this.element = element;
			}

			public string GetAttributeValue(string name)
			{
				return ResourceFiles.Attr(element, name);
			}
		}
	}

	/// <summary>Reads the app's resource files (Resources/ beside the app) and its Resource ids.</summary>
	public static class ResourceFiles
	{
		public static string Root { get; set; } = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		static readonly Dictionary<string, XDocument> cache = new Dictionary<string, XDocument>();
		static Dictionary<string, Type> viewTypes;

		public static XDocument Load(string folder, string name)
		{
			var path = System.IO.Path.Combine(Root, folder, name + ".xml");
			lock (cache) {
				XDocument document;
				if (!cache.TryGetValue(path, out document)) {
					if (!File.Exists(path))
						throw new Resources.NotFoundException("No " + folder + " resource " + name);
					cache[path] = document = XDocument.Load(path);
				}
				return document;
			}
		}

		/// <summary>An attribute by its local name, whatever its namespace.</summary>
		public static string Attr(XElement element, string name)
		{
			var attribute = element.Attributes().FirstOrDefault(a => a.Name.LocalName == name);
			return attribute == null ? null : attribute.Value;
		}

		/// <summary>"@+id/name", "@drawable/name"… to "name".</summary>
		public static string Name(string reference)
		{
			return reference.Substring(reference.IndexOf('/') + 1);
		}

		public static int IdOf(string reference)
		{
			return Resources.Instance.GetIdentifier(Name(reference), "id", null);
		}

		public static Type ViewType(string tag)
		{
			if (viewTypes == null) {
				var types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
				foreach (var type in AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
					.Where(t => typeof(View).IsAssignableFrom(t) && !t.IsAbstract)) {
					types[type.FullName.Replace('+', '.')] = type;
					if (type.Namespace == "Android.Widget" || type.Namespace == "Android.Views")
						types[type.Name] = type;
				}
				viewTypes = types;
			}
			Type found;
			if (!viewTypes.TryGetValue(tag, out found))
				throw new InvalidOperationException("Unknown view class " + tag);
			return found;
		}
	}
}
