// Stand-in for Android.App (Mono.Android): the application, activities and dialogs.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
	public class Application : Context
	{
		public static Context Context { get; set; } = new Application();
	}

	public class Activity : Context
	{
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

		public Context Context { get; }

		public bool IsShowing { get { lock (Showing) return Showing.Contains(this); } }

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
			Dismiss();
		}
	}

	public class AlertDialog : Dialog
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;

		AlertDialog(Context context) : base(context)
		{
		}

		public string Title { get; private set; }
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
