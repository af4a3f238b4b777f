// Stand-in for Android.OS (Mono.Android): the UI thread's message queue, its Handler and Bundle.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	/// <summary>
	/// The main looper runs posted actions one at a time on the UI thread, which the host starts
	/// with StartMainThread. Until then, posted actions run at once on the caller's thread.
	/// </summary>
	public class Looper
	{
		public static Looper MainLooper { get; } = new Looper();
		/// <summary>Exceptions that escaped an action on the UI thread, for the device to show.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		readonly Queue<Action> queue = new Queue<Action>();
		readonly List<Tuple<DateTime, Action>> delayed = new List<Tuple<DateTime, Action>>();
		Thread thread;
		int running;

		public bool IsCurrentThread { get { return thread == Thread.CurrentThread; } }

		/// <summary>Starts the UI thread, with a SynchronizationContext that posts to it.</summary>
		public void StartMainThread()
		{
			var started = new ManualResetEventSlim();
			thread = new Thread(() => {
				SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(this));
				started.Set();
				Loop();
			}) { IsBackground = true, Name = "UI" };
			thread.Start();
			started.Wait();
		}

		void Loop()
		{
			while (true) {
				Action action;
				lock (queue) {
					while (queue.Count == 0) {
						var due = NextDue();
						if (due != null) {
							queue.Enqueue(due);
							break;
						}
						Monitor.Wait(queue, delayed.Count > 0 ? 10 : Timeout.Infinite);
					}
					action = queue.Dequeue();
					running++;
				}
				try {
					action();
				} catch (Exception ex) {
					Console.Error.WriteLine("Uncaught exception on the UI thread: " + ex);
					lock (Errors)
						Errors.Add(ex);
				} finally {
					lock (queue) {
						running--;
						Monitor.PulseAll(queue);
					}
				}
			}
		}

		Action NextDue()
		{
			var now = DateTime.UtcNow;
			var index = delayed.FindIndex(d => d.Item1 <= now);
			if (index < 0)
				return null;
			var action = delayed[index].Item2;
			delayed.RemoveAt(index);
			return action;
		}

		public void Post(Action action)
		{
			if (thread == null) {
				action();
				return;
			}
			lock (queue) {
				queue.Enqueue(action);
				Monitor.PulseAll(queue);
			}
		}

		public void PostDelayed(Action action, long delayMillis)
		{
			if (thread == null) {
				action();
				return;
			}
			lock (queue) {
				delayed.Add(Tuple.Create(DateTime.UtcNow.AddMilliseconds(delayMillis), action));
				Monitor.PulseAll(queue);
			}
		}

		/// <summary>Runs the action on the UI thread and waits for it.</summary>
		public void Send(Action action)
		{
			if (thread == null || IsCurrentThread) {
				action();
				return;
			}
			Exception error = null;
			using (var done = new ManualResetEventSlim()) {
				Post(() => {
					try {
						action();
					} catch (Exception ex) {
						error = ex;
					} finally {
						done.Set();
					}
				});
				done.Wait();
			}
			if (error != null)
				throw error;
		}

		/// <summary>True when nothing is queued, running or due within the given time.</summary>
		public bool IsIdle(int withinMillis)
		{
			lock (queue) {
				var limit = DateTime.UtcNow.AddMilliseconds(withinMillis);
				return queue.Count == 0 && running == 0 && !delayed.Exists(d => d.Item1 <= limit);
			}
		}

		class LooperSynchronizationContext : SynchronizationContext
		{
			readonly Looper looper;

			public LooperSynchronizationContext(Looper looper)
			{
				this.looper = looper;
			}

			public override void Post(SendOrPostCallback d, object state)
			{
				looper.Post(() => d(state));
			}

			public override void Send(SendOrPostCallback d, object state)
			{
				looper.Send(() => d(state));
			}

			public override SynchronizationContext CreateCopy()
			{
				return this;
			}
		}
	}

	public class Handler
	{
		readonly Looper looper;

		public Handler() : this(Looper.MainLooper)
		{
		}

		public Handler(Looper looper)
		{
			this.looper = looper;
		}

		public bool Post(Action action)
		{
			looper.Post(action);
			return true;
		}

		public bool PostDelayed(Action action, long delayMillis)
		{
			looper.PostDelayed(action, delayMillis);
			return true;
		}
	}

	public class Bundle
	{
	}
}
