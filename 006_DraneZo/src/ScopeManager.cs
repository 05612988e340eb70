/*
 * Wraps a Stopwatch for timing: StartNew starts it at once, while Create leaves it stopped.
 * MeasureScope times from the call until the returned object is disposed, then passes the elapsed
 * milliseconds to the callback.
 */
using global::System;
using global::System.Diagnostics;
using global::System.Threading;
internal sealed class ScopeManager {
	private readonly Stopwatch stopwatch;
	private ScopeManager() {
		stopwatch = new Stopwatch();
	}
	[DebuggerStepThrough]
	public static ScopeManager StartNew() {
		ScopeManager manager = new ScopeManager();
		manager.Start();
		return manager;
	}
	[DebuggerStepThrough]
	public static ScopeManager Create() {
		return new ScopeManager();
	}
	[DebuggerStepThrough]
	public void Start() {
		stopwatch.Start();
	}
	[DebuggerStepThrough]
	public void Stop() {
		stopwatch.Stop();
	}
	[DebuggerStepThrough]
	public void Reset() {
		stopwatch.Reset();
	}
	internal long GetElapsedMilliseconds() {
		return stopwatch.ElapsedMilliseconds;
	}
	internal TimeSpan GetElapsed() {
		return stopwatch.Elapsed;
	}
	public static IDisposable MeasureScope(Action<int> onElapsed) {
		Action<int> callback = onElapsed;
		Stopwatch watch = Stopwatch.StartNew();
		return new OnceDisposable(delegate {
			watch.Stop();
			// The long is cast to int, so a span past int.MaxValue milliseconds, about 24.8 days,
			// no longer fits.
			callback((int)watch.ElapsedMilliseconds);
		});
	}
	private sealed class OnceDisposable : IDisposable {
		private Action action;
		public OnceDisposable(Action action) {
			this.action = action;
		}
		public void Dispose() {
			// Interlocked.Exchange takes the action and clears it in one step, so it runs at most
			// once even under repeated or concurrent Dispose calls.
			Action pending = Interlocked.Exchange(ref action, null);
			if (pending != null)
				pending();
		}
	}
}
