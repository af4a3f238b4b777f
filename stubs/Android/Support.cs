// Stand-in for the Android support libraries (v4 fragments and widgets, v7 AppCompat).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
	public class Fragment : Java.Lang.Object
	{
		bool hasOptionsMenu;

		public FragmentActivity Activity { get; internal set; }
		public View View { get; internal set; }
		internal bool Created;
		internal int ContainerId;
		/// <summary>The text of each EditText with an id, kept while the view is down on the back stack.</summary>
		internal Dictionary<int, string> SavedTexts;

		/// <summary>
		/// With no activity this falls back to Resources.Instance, unlike the support library,
		/// where a fragment not attached to an activity throws IllegalStateException.
		/// </summary>
		public Resources Resources { get { return Activity == null ? Resources.Instance : Activity.Resources; } }

		public bool HasOptionsMenu {
			get { return hasOptionsMenu; }
			set {
				hasOptionsMenu = value;
				if (Activity != null)
					Activity.InvalidateOptionsMenu();
			}
		}

		public void StartActivity(Intent intent)
		{
			Activity.StartActivity(intent);
		}

		public virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return null;
		}

		public virtual void OnViewCreated(View view, Bundle savedInstanceState)
		{
		}

		public virtual void OnResume()
		{
		}

		public virtual void OnPause()
		{
		}

		public virtual void OnDestroyView()
		{
		}

		public virtual void OnDestroy()
		{
		}

		public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}
	}

	public class FragmentActivity : Android.App.Activity
	{
		public FragmentActivity()
		{
			SupportFragmentManager = new FragmentManager(this);
		}

		public FragmentManager SupportFragmentManager { get; }

		public override void OnBackPressed()
		{
			if (SupportFragmentManager.BackStackEntryCount > 0)
				SupportFragmentManager.PopBackStack();
			else
				base.OnBackPressed();
		}

		/// <summary>The menu of the activity, then of each fragment on screen with HasOptionsMenu.</summary>
		public override void InvalidateOptionsMenu()
		{
			var menu = new Menu();
			OnCreateOptionsMenu(menu);
			foreach (var fragment in MenuFragments())
				fragment.OnCreateOptionsMenu(menu, MenuInflater);
			OptionsMenu = menu;
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			foreach (var fragment in MenuFragments())
				if (fragment.OnOptionsItemSelected(item))
					return true;
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>The fragments with an options menu whose views are on screen.</summary>
		List<Fragment> MenuFragments()
		{
			return SupportFragmentManager.Fragments.Where(f => f.HasOptionsMenu && f.View != null && ContentView.Find(v => v == f.View) != null).ToList();
		}
	}

	/// <summary>
	/// Fragments on screen and the back stack. Transactions run posted, after the current call,
	/// as on Android.
	/// </summary>
	public class FragmentManager : Java.Lang.Object
	{
		readonly FragmentActivity activity;
		readonly List<Fragment> fragments = new List<Fragment>();
		readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();

		internal FragmentManager(FragmentActivity activity)
		{
			this.activity = activity;
		}

		/// <summary>The fragments on screen, oldest first.</summary>
		public IList<Fragment> Fragments { get { return fragments.ToList(); } }
		public int BackStackEntryCount { get { return backStack.Count; } }

		public interface IBackStackEntry
		{
			string Name { get; }
		}

		public FragmentTransaction BeginTransaction()
		{
			return new FragmentTransaction(this);
		}

		public const int PopBackStackInclusive = 1;

		public event EventHandler BackStackChanged;

		public IBackStackEntry GetBackStackEntryAt(int index)
		{
			return backStack[index];
		}

		public void PopBackStack()
		{
			Pop(1);
		}

		/// <summary>With no name and PopBackStackInclusive, the whole stack in one step.</summary>
		public void PopBackStack(string name, int flags)
		{
			// Any name is ignored here, so a named pop undoes only the top entry, unlike Android,
			// which pops back to the named entry (and that entry too with PopBackStackInclusive).
			Pop(name == null && (flags & PopBackStackInclusive) != 0 ? int.MaxValue : 1);
		}

		/// <summary>Undoes the top entries; only the screens left on top are built again.</summary>
		void Pop(int count)
		{
			Looper.MainLooper.Post(() => {
				if (backStack.Count == 0)
					return;
				var restore = new List<Fragment>();
				for (; count > 0 && backStack.Count > 0; count--) {
					var transaction = backStack[backStack.Count - 1];
					backStack.RemoveAt(backStack.Count - 1);
					foreach (var fragment in Enumerable.Reverse(transaction.Added)) {
						restore.Remove(fragment);
						Remove(fragment, false);
					}
					restore.InsertRange(0, transaction.Removed);
				}
				foreach (var fragment in restore)
					Attach(fragment, fragment.ContainerId);
				activity.InvalidateOptionsMenu();
				OnBackStackChanged();
			});
		}

		void OnBackStackChanged()
		{
			if (BackStackChanged != null)
				BackStackChanged(this, EventArgs.Empty);
		}

		internal void Execute(FragmentTransaction transaction)
		{
			foreach (var op in transaction.Ops) {
				if (op.Item1 != "add")
					foreach (var old in fragments.Where(f => op.Item1 == "replace" ? f.ContainerId == op.Item2 : f == op.Item3).ToList()) {
						Remove(old, transaction.OnBackStack);
						transaction.Removed.Add(old);
					}
				if (op.Item1 != "remove") {
					Attach(op.Item3, op.Item2);
					transaction.Added.Add(op.Item3);
				}
			}
			activity.InvalidateOptionsMenu();
			if (transaction.OnBackStack) {
				backStack.Add(transaction);
				OnBackStackChanged();
			}
		}

		void Attach(Fragment fragment, int containerId)
		{
			var container = activity.FindViewById(containerId) as ViewGroup;
			if (container == null)
				throw new InvalidOperationException("No view found for id 0x" + containerId.ToString("x") + " for fragment " + fragment.GetType().Name);
			fragment.Activity = activity;
			fragment.ContainerId = containerId;
			if (!fragment.Created) {
				fragment.Created = true;
				fragment.OnCreate(null);
			}
			fragments.Add(fragment);
			var view = fragment.OnCreateView(activity.LayoutInflater, container, null);
			fragment.View = view;
			if (view != null) {
				container.AddView(view);
				fragment.OnViewCreated(view, null);
				if (fragment.SavedTexts != null)
					foreach (var saved in fragment.SavedTexts)
						if (view.FindViewById(saved.Key) is Android.Widget.EditText edit)
							edit.Text = saved.Value;
			}
			fragment.OnResume();
		}

		/// <summary>
		/// Takes the fragment off the screen; kept ones (on the back stack) stay attached and keep
		/// their EditTexts' text, as Android saves a view's state. Fragments
		/// added into containers inside its view stay added, as on Android, until their container
		/// is used again.
		/// </summary>
		void Remove(Fragment fragment, bool keep)
		{
			if (fragments.Remove(fragment)) {
				fragment.OnPause();
				var view = fragment.View;
				if (view != null) {
					if (keep) {
						fragment.SavedTexts = new Dictionary<int, string>();
						view.Find(v => {
							if (v is Android.Widget.EditText edit && v.Id != 0)
								fragment.SavedTexts[v.Id] = edit.Text;
							return false;
						});
					}
					if (view.Parent != null)
						view.Parent.RemoveView(view);
					fragment.OnDestroyView();
					fragment.View = null;
				}
			} else if (fragment.Activity == null)
				return;
			if (!keep) {
				fragment.OnDestroy();
				fragment.Activity = null;
				fragment.Created = false;
				fragment.SavedTexts = null;
			}
		}
	}

	public class FragmentTransaction : Java.Lang.Object, FragmentManager.IBackStackEntry
	{
		readonly FragmentManager manager;
		internal readonly List<Tuple<string, int, Fragment>> Ops = new List<Tuple<string, int, Fragment>>();
		internal readonly List<Fragment> Added = new List<Fragment>();
		internal readonly List<Fragment> Removed = new List<Fragment>();
		internal bool OnBackStack;

		internal FragmentTransaction(FragmentManager manager)
		{
			this.manager = manager;
		}

		public FragmentTransaction Add(int containerViewId, Fragment fragment)
		{
			Ops.Add(Tuple.Create("add", containerViewId, fragment));
			return this;
		}

		public FragmentTransaction Replace(int containerViewId, Fragment fragment)
		{
			Ops.Add(Tuple.Create("replace", containerViewId, fragment));
			return this;
		}

		public FragmentTransaction Remove(Fragment fragment)
		{
			Ops.Add(Tuple.Create("remove", 0, fragment));
			return this;
		}

		public string Name { get; private set; }

		public FragmentTransaction AddToBackStack(string name)
		{
			OnBackStack = true;
			Name = name;
			return this;
		}

		public int Commit()
		{
			Looper.MainLooper.Post(() => manager.Execute(this));
			// Always 0 here, unlike Android, which returns the back stack entry's identifier for a
			// transaction added to the back stack and a negative number otherwise.
			return 0;
		}
	}
}

namespace Android.Support.V4.Widget
{
	public class SwipeRefreshLayout : ViewGroup
	{
		public SwipeRefreshLayout(Context context) : base(context)
		{
		}

		public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public bool Refreshing { get; set; }

		public event EventHandler Refresh;

		/// <summary>
		/// Empty here: the colors are not kept, unlike Android, where they tint the progress
		/// spinner.
		/// </summary>
		public void SetColorScheme(params int[] colorResIds)
		{
		}

		/// <summary>A swipe down: the spinner shows and the listener runs.</summary>
		public void PerformRefresh()
		{
			Refreshing = true;
			if (Refresh != null)
				Refresh(this, EventArgs.Empty);
		}
	}

	/// <summary>A content view with a side menu: the child after the first is the drawer.</summary>
	public class DrawerLayout : ViewGroup
	{
		public DrawerLayout(Context context) : base(context)
		{
		}

		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public bool IsOpen { get; private set; }
		public View Drawer { get { return ChildCount > 1 ? GetChildAt(1) : null; } }

		public void OpenDrawer(View drawerView)
		{
			// The drawerView argument is ignored and nothing moves on screen; only IsOpen changes,
			// unlike Android, which opens the given drawer.
			IsOpen = true;
		}

		public void CloseDrawers()
		{
			IsOpen = false;
		}
	}
}

namespace Android.Support.V7.App
{
	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		public ActionBar SupportActionBar { get; } = new ActionBar();
	}

	public class ActionBar : Java.Lang.Object
	{
		public string Title { get; set; }
		public bool HomeAsUp { get; private set; }

		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
		{
			HomeAsUp = showHomeAsUp;
		}
	}
}
