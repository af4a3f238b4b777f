// Device stand-in: hosts the app in place of a phone. It starts the launcher activity on the UI
// thread, runs the commands of a user one at a time (tap, type, item, menu, back…), waits until
// the app is idle, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Activity = Android.App.Activity;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Net;
using Android.OS;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace DeviceStandIn
{
	public class Device
	{
		static int httpInFlight;
		static bool started;
		int toastsShown, linksShown;

		/// <summary>Starts the app's launcher activity, as a tap on its icon would.</summary>
		public string Start()
		{
			if (!started) {
				started = true;
				// The app's personal folder, which Android always has.
				System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify), "Documents"));
				// The app blocks pool threads (sleeps, waits on results); a phone has threads to spare.
				ThreadPool.SetMinThreads(32, 32);
				Looper.MainLooper.StartMainThread();
				DiagnosticListener.AllListeners.Subscribe(new Listeners());
			}
			Looper.MainLooper.Send(() => {
				foreach (var activity in Activity.Stack.ToList())
					activity.Finish();
				lock (Dialog.Showing)
					Dialog.Showing.Clear();
				ConnectivityManager.Connected = true;
				toastsShown = Toast.Shown.Count;
				linksShown = Activity.OpenedLinks.Count;
				var launcher = Assembly.Load("App").GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
				Application.Context.StartActivity(new Intent(Application.Context, launcher));
			});
			WaitIdle(waitForNetwork: false);
			return Screen();
		}

		/// <summary>Runs one command and returns the screen after it, or the error.</summary>
		public string Run(string command)
		{
			var words = command.Trim().Split(new[] { ' ' }, 2);
			var rest = words.Length > 1 ? words[1].Trim() : "";
			string error = null;
			if (words[0] == "wait") {
				Thread.Sleep(rest == "" ? 1000 : int.Parse(rest));
			} else if (words[0] != "screen" && words[0] != "") {
				Looper.MainLooper.Send(() => {
					try {
						error = Execute(words[0], rest);
					} catch (Exception ex) {
						error = ex.Message;
					}
				});
			}
			WaitIdle();
			return (error == null ? "" : "error: " + error + "\n") + Screen() + (command.Trim() == "menu" ? Menu() : "");
		}

		/// <summary>The options menu: each visible item's title and id.</summary>
		string Menu()
		{
			var text = new StringBuilder("-- menu --\n");
			Looper.MainLooper.Send(() => {
				var activity = Activity.Current;
				foreach (MenuItem item in activity.OptionsMenu.Items.Where(i => i.IsVisible))
					text.AppendLine("  " + item.Title + " (" + activity.Resources.IdName(item.ItemId) + ")");
			});
			return text.ToString();
		}

		string Execute(string verb, string rest)
		{
			var activity = Activity.Current;
			var args = rest.Split(new[] { ' ' }, 2);
			switch (verb) {
			case "tap":
				// A touch that the view doesn't handle goes to the parent that does.
				for (var view = Find(rest); view != null; view = view.Parent)
					if (view.PerformClick())
						return null;
				return rest + " does nothing when tapped";
			case "longtap":
				for (var view = Find(rest); view != null; view = view.Parent)
					if (view.PerformLongClick())
						return null;
				return rest + " does nothing when long-pressed";
			case "type": {
					var field = (TextView)Find(args[0]);
					field.RequestFocus();
					field.Text = args.Length > 1 ? args[1] : "";
					return null;
				}
			case "go":
				((TextView)Find(rest)).OnEditorAction(ImeAction.Go);
				return null;
			case "item": {
					var list = Find(args[0]);
					int position = int.Parse(args[1]);
					var expandable = list as ExpandableListView;
					if (expandable != null)
						expandable.PerformGroupClick(position);
					else
						((AdapterView)list).PerformItemClick(position);
					return null;
				}
			case "pick": {
					var picker = (NumberPicker)Find(args[0]);
					int index = picker.DisplayedValues == null ? -1 : Array.IndexOf(picker.DisplayedValues, args[1]);
					picker.Pick(index >= 0 ? index : int.Parse(args[1]));
					return null;
				}
			case "refresh":
				((SwipeRefreshLayout)Find(rest)).PerformRefresh();
				return null;
			case "drag":
				return Drag(Find(args[0]), Find(args[1]));
			case "menu": {
					if (rest == "")
						return null;
					var item = rest == "home" ? new MenuItem { ItemId = 16908332, Title = "home" }
						: activity.OptionsMenu.Items.FirstOrDefault(i => i.IsVisible && (string.Equals(((MenuItem)i).Title, rest, StringComparison.OrdinalIgnoreCase) || activity.Resources.IdName(i.ItemId) == rest));
					if (item == null)
						return "no menu item " + rest;
					activity.OnOptionsItemSelected(item);
					return null;
				}
			case "drawer": {
					var drawer = activity.ContentView == null ? null : (DrawerLayout)activity.ContentView.Find(v => v is DrawerLayout);
					if (drawer == null)
						return "no side menu here";
					drawer.OpenDrawer(drawer.Drawer);
					return null;
				}
			case "dialog": {
					var dialog = Dialog.Showing.OfType<AlertDialog>().LastOrDefault(d => d.Buttons.Any(b => b.Item2 == rest));
					if (dialog == null)
						return "no dialog button " + rest;
					dialog.Press(dialog.Buttons.First(b => b.Item2 == rest));
					return null;
				}
			case "back": {
					var dialog = Dialog.Showing.LastOrDefault();
					var drawer = activity == null ? null : (DrawerLayout)activity.ContentView?.Find(v => v is DrawerLayout);
					if (dialog != null)
						dialog.Dismiss();
					else if (drawer != null && drawer.IsOpen)
						drawer.CloseDrawers();
					else if (activity != null)
						activity.OnBackPressed();
					return null;
				}
			case "shake":
				SensorManager.Instance.Shake();
				return null;
			case "offline":
			case "online":
				ConnectivityManager.Connected = verb == "online";
				return null;
			default:
				return "unknown command " + verb;
			}
		}

		/// <summary>A touch that moves on the first view starts its drag; it is dropped on the second.</summary>
		string Drag(View from, View to)
		{
			View.DragLocalState = null;
			from.DispatchTouch(new MotionEvent(MotionEventActions.Move));
			var state = View.DragLocalState;
			if (state == null)
				return "nothing to drag";
			var targets = Roots().SelectMany(Views).Where(v => v.HasDragHandler).ToList();
			foreach (var target in targets)
				target.DispatchDrag(new DragEvent(DragAction.Started, state));
			to.DispatchDrag(new DragEvent(DragAction.Entered, state));
			to.DispatchDrag(new DragEvent(DragAction.Drop, state));
			foreach (var target in targets)
				target.DispatchDrag(new DragEvent(DragAction.Ended, state));
			View.DragLocalState = null;
			return null;
		}

		/// <summary>What a user can touch: the top dialog's views, else the side menu and the screen.</summary>
		IEnumerable<View> Roots()
		{
			var dialog = Dialog.Showing.LastOrDefault(d => d.ContentView != null);
			if (dialog != null) {
				yield return dialog.ContentView;
				yield break;
			}
			var activity = Activity.Current;
			if (activity != null && activity.ContentView != null)
				yield return activity.ContentView;
		}

		static IEnumerable<View> Views(View view)
		{
			if (!Visible(view))
				yield break;
			yield return view;
			var group = view as ViewGroup;
			if (group != null)
				foreach (var child in group.Children.ToList())
					foreach (var inner in Views(child))
						yield return inner;
		}

		static bool Visible(View view)
		{
			var drawer = view.Parent as DrawerLayout;
			return view.Visibility == ViewStates.Visible && (drawer == null || view != drawer.Drawer || drawer.IsOpen);
		}

		/// <summary>"name" or "name@N": the N-th visible view with that id, or of that class.</summary>
		View Find(string spec)
		{
			var parts = spec.Split('@');
			int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
			var resources = Android.Content.Res.Resources.Instance;
			var found = Roots().SelectMany(Views).Where(v => resources.IdName(v.Id) == parts[0] || (v.Id == 0 || resources.IdName(v.Id) == null) && v.GetType().Name == parts[0]).Skip(n - 1).FirstOrDefault();
			if (found == null)
				throw new InvalidOperationException("no visible " + spec);
			return found;
		}

		/// <summary>Waits until the UI thread, the thread pool and HTTP have had nothing to do for a while.</summary>
		public static void WaitIdle(int timeoutMillis = 15000, bool waitForNetwork = true)
		{
			var watch = Stopwatch.StartNew();
			int quiet = 0;
			while (quiet < 4 && watch.ElapsedMilliseconds < timeoutMillis) {
				Thread.Sleep(40);
				bool idle = Looper.MainLooper.IsIdle(1500) && (!waitForNetwork || Volatile.Read(ref httpInFlight) == 0 && ThreadPool.PendingWorkItemCount == 0);
				quiet = idle ? quiet + 1 : 0;
			}
		}

		public string Screen()
		{
			string screen = null;
			Looper.MainLooper.Send(() => screen = Draw());
			return screen;
		}

		string Draw()
		{
			var text = new StringBuilder();
			var activity = Activity.Current;
			if (activity == null)
				return "(no activity)\n";
			var compat = activity as AppCompatActivity;
			text.AppendLine("== " + (compat != null && compat.SupportActionBar.Title != null ? compat.SupportActionBar.Title : activity.Title) + " ==");
			if (activity.ContentView != null)
				Print(text, activity.ContentView, 0, false);
			var drawer = activity.ContentView?.Find(v => v is DrawerLayout) as DrawerLayout;
			if (drawer != null && drawer.IsOpen) {
				text.AppendLine("-- side menu --");
				Print(text, drawer.Drawer, 1, true);
			}
			foreach (var dialog in Dialog.Showing.ToList()) {
				text.AppendLine("-- dialog" + (dialog.Title == null ? "" : " \"" + dialog.Title + "\"") + " --");
				var alert = dialog as AlertDialog;
				var progress = dialog as ProgressDialog;
				if (alert != null && alert.Message != null)
					text.AppendLine("  \"" + alert.Message + "\"");
				if (progress != null)
					text.AppendLine("  \"" + progress.Message + "\"");
				if (alert != null && alert.Buttons.Count > 0)
					text.AppendLine("  " + string.Join(" ", alert.Buttons.Select(b => "[" + b.Item2 + "]")));
				if (dialog.ContentView != null)
					Print(text, dialog.ContentView, 1, false);
			}
			lock (Toast.Shown) {
				foreach (var toast in Toast.Shown.Skip(toastsShown))
					text.AppendLine("toast: " + toast);
				toastsShown = Toast.Shown.Count;
			}
			lock (Activity.OpenedLinks) {
				foreach (var link in Activity.OpenedLinks.Skip(linksShown))
					text.AppendLine("browser: " + link);
				linksShown = Activity.OpenedLinks.Count;
			}
			lock (Looper.Errors) {
				foreach (var error in Looper.Errors)
					text.AppendLine("error: " + error.GetType().Name + ": " + error.Message);
				Looper.Errors.Clear();
			}
			return text.ToString();
		}

		/// <summary>One line a view that has an id, text or an image; lists with a line a row.</summary>
		void Print(StringBuilder text, View view, int depth, bool drawerShown)
		{
			var drawerLayout = view.Parent as DrawerLayout;
			if (view.Visibility != ViewStates.Visible || (drawerLayout != null && view == drawerLayout.Drawer && !drawerShown))
				return;
			var line = Describe(view);
			var id = Android.Content.Res.Resources.Instance.IdName(view.Id);
			// Empty text and image views are left out; an empty text field is shown.
			bool empty = line == "" && (view is ImageView || view is TextView) && !view.HasClickHandler;
			bool shown = !empty && (id != null || line != "");
			if (shown)
				text.AppendLine(new string(' ', depth * 2) + view.GetType().Name + (id == null ? "" : " #" + id) + line);
			int inner = shown ? depth + 1 : depth;
			var expandable = view as ExpandableListView;
			var list = view as ListView;
			if (expandable != null && expandable.ExpandableListAdapter != null) {
				for (int i = 0; i < expandable.ExpandableListAdapter.GroupCount; i++)
					text.AppendLine(new string(' ', inner * 2) + "[" + i + "]" + Row(() => expandable.ExpandableListAdapter.GetGroupView(i, false, null, expandable)));
			} else if (list != null && list.Adapter != null) {
				for (int i = 0; i < list.Adapter.Count; i++)
					text.AppendLine(new string(' ', inner * 2) + "[" + i + "]" + Row(() => list.Adapter.GetView(i, null, list)));
			}
			var group = view as ViewGroup;
			if (group != null)
				foreach (var child in group.Children.ToList())
					Print(text, child, inner, drawerShown);
		}

		static string Describe(View view)
		{
			var picker = view as NumberPicker;
			if (picker != null)
				return picker.DisplayedValues == null ? " " + picker.Value : " [" + string.Join(", ", picker.DisplayedValues) + "] = " + (picker.Value >= 0 && picker.Value < picker.DisplayedValues.Length ? picker.DisplayedValues[picker.Value] : "?");
			var textView = view as TextView;
			if (textView != null) {
				// A coloured box around a text is part of what it says: a winner, a stat's band.
				var box = view.Background as Android.Graphics.Drawables.ColorDrawable;
				var background = box == null ? "" : " (background " + box.Color + ")";
				return (textView.Text == "" ? (view is EditText ? " \"\"" : "") : " \"" + textView.Text + "\"") + background;
			}
			var image = view as ImageView;
			if (image != null && image.Shown != null)
				return " [image: " + image.Shown + "]";
			var refresh = view as SwipeRefreshLayout;
			if (refresh != null && refresh.Refreshing)
				return " (refreshing)";
			return "";
		}

		/// <summary>A list row on one line: its texts and images, in order.</summary>
		static string Row(Func<View> getView)
		{
			View row;
			try {
				row = getView();
			} catch (Exception ex) {
				return " error: " + ex.GetType().Name + ": " + ex.Message;
			}
			var parts = Views(row).Select(v => {
				var textView = v as TextView;
				var image = v as ImageView;
				return textView != null ? textView.Text : image != null && image.Shown != null ? "[image: " + image.Shown + "]" : "";
			}).Where(p => p != "");
			return " " + string.Join(" | ", parts);
		}

		class Listeners : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
		{
			public void OnNext(DiagnosticListener listener)
			{
				if (listener.Name == "HttpHandlerDiagnosticListener")
					listener.Subscribe(this, (name, a, b) => true);
			}

			public void OnNext(KeyValuePair<string, object> e)
			{
				if (e.Key == "System.Net.Http.Request")
					Interlocked.Increment(ref httpInFlight);
				else if (e.Key == "System.Net.Http.Response")
					Interlocked.Decrement(ref httpInFlight);
			}

			public void OnCompleted()
			{
			}

			public void OnError(Exception error)
			{
			}
		}
	}

	public static class Program
	{
		/// <summary>Starts the app, then runs a command a line from standard input, echoing each.</summary>
		public static void Main()
		{
			var device = new Device();
			Console.Write(device.Start());
			string line;
			while ((line = Console.ReadLine()) != null) {
				if (line.Trim() == "")
					continue;
				Console.WriteLine("> " + line);
				Console.Write(device.Run(line));
			}
		}
	}
}
