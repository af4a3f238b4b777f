// Stand-in for Android.App (Mono.Android): the application, the activities on the device and
// their lifecycle, and dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }
		public string Icon { get; set; }
		public string Theme { get; set; }
		public bool MainLauncher { get; set; }
		public bool NoHistory { get; set; }
		public Content.PM.ScreenOrientation ScreenOrientation { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
	}

	public class Application : Context
	{
		public static Context Context { get; set; } = new Application();
	}

	public class Activity : Context
	{
		/// <summary>The activities that are running, the one on screen last.</summary>
		public static readonly List<Activity> Stack = new List<Activity>();
		/// <summary>The links opened with an ActionView intent, oldest first.</summary>
		public static readonly List<string> OpenedLinks = new List<string>();

		View focus;
		string title;

		public Activity()
		{
			var attribute = GetType().GetCustomAttribute<ActivityAttribute>();
			title = attribute == null ? GetType().Name : attribute.Label;
		}

		public static Activity Current { get { lock (Stack) return Stack.LastOrDefault(); } }

		public Intent Intent { get; private set; }
		public View ContentView { get; private set; }
		public bool IsFinishing { get; private set; }
		public bool IsResumed { get; private set; }
		public Window Window { get; } = new Window();
		public IMenu OptionsMenu { get; protected set; } = new Menu();
		public LayoutInflater LayoutInflater { get { return new LayoutInflater(this); } }
		public MenuInflater MenuInflater { get { return new MenuInflater(this); } }

		public virtual string Title {
			get { return title; }
			set { title = value; }
		}

		/// <summary>The focused view while it is on screen; null when none has focus.</summary>
		public View CurrentFocus {
			get {
				View shown = focus;
				while (shown != null && shown != ContentView)
					shown = shown.Parent;
				return shown == null ? null : focus;
			}
			internal set { focus = value; }
		}

		/// <summary>Starts an activity, or opens a link for an ActionView intent, as the system would.</summary>
		internal static void Start(Context from, Intent intent)
		{
			if (intent.Action == Intent.ActionView) {
				lock (OpenedLinks)
					OpenedLinks.Add(intent.Data.ToString());
				return;
			}
			Looper.MainLooper.Post(() => {
				var previous = Current;
				var activity = (Activity)Activator.CreateInstance(intent.Component);
				activity.Intent = intent;
				if (previous != null)
					previous.PerformPause();
				lock (Stack)
					Stack.Add(activity);
				activity.OnCreate(null);
				activity.OnPostCreate(null);
				activity.OnStart();
				activity.PerformResume();
				if (previous != null) {
					previous.OnStop();
					var attribute = previous.GetType().GetCustomAttribute<ActivityAttribute>();
					if (attribute != null && attribute.NoHistory)
						previous.Finish();
				}
			});
		}

		void PerformPause()
		{
			if (IsResumed) {
				IsResumed = false;
				OnPause();
			}
		}

		void PerformResume()
		{
			IsResumed = true;
			OnResume();
			InvalidateOptionsMenu();
		}

		public void Finish()
		{
			if (IsFinishing)
				return;
			IsFinishing = true;
			bool wasOnTop = Current == this;
			PerformPause();
			OnStop();
			OnDestroy();
			lock (Stack)
				Stack.Remove(this);
			var next = Current;
			if (wasOnTop && next != null && !next.IsResumed) {
				next.OnStart();
				next.PerformResume();
			}
		}

		protected virtual void OnCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnPostCreate(Bundle savedInstanceState)
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnPause()
		{
		}

		protected virtual void OnStop()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		public virtual void OnBackPressed()
		{
			Finish();
		}

		public virtual bool OnCreateOptionsMenu(IMenu menu)
		{
			return true;
		}

		public virtual bool OnOptionsItemSelected(IMenuItem item)
		{
			return false;
		}

		/// <summary>Builds the options menu anew from the activity and its fragments.</summary>
		public virtual void InvalidateOptionsMenu()
		{
			var menu = new Menu();
			OnCreateOptionsMenu(menu);
			OptionsMenu = menu;
		}

		public bool RequestWindowFeature(WindowFeatures featureId)
		{
			// Gives true for every feature and changes nothing. Android applies the feature to the
			// window and throws when it is requested after content has been added.
			return true;
		}

		public void SetContentView(int layoutResID)
		{
			ContentView = LayoutInflater.Inflate(layoutResID, null, false);
		}

		public void SetContentView(View view)
		{
			ContentView = view;
		}

		public View FindViewById(int id)
		{
			return ContentView == null ? null : ContentView.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void RunOnUiThread(Action action)
		{
			if (Looper.MainLooper.IsCurrentThread)
				action();
			else
				Looper.MainLooper.Post(action);
		}
	}

	public class Dialog : Java.Lang.Object
	{
		/// <summary>The dialogs on screen, oldest first.</summary>
		public static readonly List<Dialog> Showing = new List<Dialog>();

		public Dialog(Context context)
		{
			Context = context;
		}

		/// <summary>
		/// The theme id is ignored here, whereas Android applies that theme to the dialog.
		/// </summary>
		public Dialog(Context context, int themeResId) : this(context)
		{
		}

		public Context Context { get; }
		public View ContentView { get; private set; }
		public string Title { get; protected set; }

		public void SetTitle(string title)
		{
			Title = title;
		}

		public void SetContentView(int layoutResID)
		{
			ContentView = new LayoutInflater(Context).Inflate(layoutResID, null, false);
		}

		public View FindViewById(int id)
		{
			return ContentView == null ? null : ContentView.FindViewById(id);
		}

		public T FindViewById<T>(int id) where T : View
		{
			return (T)FindViewById(id);
		}

		public void Show()
		{
			lock (Showing)
				if (!Showing.Contains(this))
					Showing.Add(this);
		}

		public void Dismiss()
		{
			lock (Showing)
				Showing.Remove(this);
		}

		public void Hide()
		{
			// Here hiding is the same as dismissing and removes the dialog from Showing. In
			// Android, hide only makes the dialog invisible and does not dismiss it.
			Dismiss();
		}
	}

	public class ProgressDialog : Dialog
	{
		public ProgressDialog(Context context) : base(context)
		{
		}

		public string Message { get; private set; }

		/// <summary>
		/// The indeterminate flag is dropped in this stub, whereas Android sets the progress style
		/// from it.
		/// </summary>
		public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
		{
			var dialog = new ProgressDialog(context) { Title = title, Message = message };
			dialog.Show();
			return dialog;
		}
	}

	public class AlertDialog : Dialog
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;

		AlertDialog(Context context) : base(context)
		{
		}

		public string Message { get; private set; }
		/// <summary>The buttons as (which, label, handler), positive first.</summary>
		public List<Tuple<int, string, EventHandler<DialogClickEventArgs>>> Buttons { get; } = new List<Tuple<int, string, EventHandler<DialogClickEventArgs>>>();

		/// <summary>Presses the button: dismisses the dialog, then runs its handler.</summary>
		public void Press(Tuple<int, string, EventHandler<DialogClickEventArgs>> button)
		{
			Dismiss();
			if (button.Item3 != null)
				button.Item3(this, new DialogClickEventArgs(button.Item1));
		}

		public class Builder
		{
			readonly Context context;
			string title;
			string message;
			Tuple<int, string, EventHandler<DialogClickEventArgs>> positive;
			Tuple<int, string, EventHandler<DialogClickEventArgs>> negative;

			public Builder(Context context)
			{
				this.context = context;
			}

			public Builder SetTitle(string title)
			{
				this.title = title;
				return this;
			}

			public Builder SetMessage(string message)
			{
				this.message = message;
				return this;
			}

			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				positive = Tuple.Create(ButtonPositive, text, handler);
				return this;
			}

			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
			{
				negative = Tuple.Create(ButtonNegative, text, handler);
				return this;
			}

			public AlertDialog Create()
			{
				var dialog = new AlertDialog(context) { Title = title, Message = message };
				if (positive != null)
					dialog.Buttons.Add(positive);
				if (negative != null)
					dialog.Buttons.Add(negative);
				return dialog;
			}

			public AlertDialog Show()
			{
				var dialog = Create();
				dialog.Show();
				return dialog;
			}
		}
	}
}
