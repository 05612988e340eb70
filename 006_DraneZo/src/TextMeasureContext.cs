/// <summary>
/// Keeps one TextMeasureContext per managed thread in a locked static table. A redirect table lets
/// a worker thread use the context of the thread that registered it. The measure cache, size cache
/// and line spacing are thread-static, so they belong to the calling thread rather than to the
/// instance used; only the layout settings are per instance. GetCurrent creates contexts on demand,
/// RegisterThread adds redirects, and ResetThreadState clears the calling thread's caches and
/// entries.
/// </summary>
internal sealed class TextMeasureContext
{
	/// <summary>
	/// Created lazily by EnsureContexts, keyed by managed thread id and guarded by contextsLock.
	/// </summary>
	private static System.Collections.Generic.Dictionary<int, TextMeasureContext> contexts;

	/// <summary>
	/// These per-thread caches start null on each thread and are created on first use by the
	/// getters below.
	/// </summary>
	[System.ThreadStatic]
	private static System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>> measureCache;

	[System.ThreadStatic]
	private static System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>> sizeCache;

	private TextLayoutSettings layoutSettings = new TextLayoutSettings();

	private TextMeasureContext()
	{
	}

	/// <summary>
	/// Maps a worker thread id to the id of the thread whose context it shares; guarded by
	/// redirectsLock.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<int, int> threadRedirects = new System.Collections.Generic.Dictionary<int, int>();

	/// <summary>
	/// One font shared by all threads, built when the type is initialised: the decoded family name
	/// at 10 points, regular style.
	/// </summary>
	private static readonly TextFont defaultFont = FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580727311), 10f, System.Drawing.FontStyle.Regular);

	private static readonly object contextsLock = new object();

	private static readonly object redirectsLock = new object();

	/// <summary>
	/// ThreadStatic initialisers run only on the first thread that touches the type; on other
	/// threads lineSpacing starts at 0, so GetLineSpacing gives 1.5 until the thread sets a value.
	/// </summary>
	[System.ThreadStatic]
	private static float lineSpacing = 1.5f;

	/// <summary>
	/// Makes GetLineSpacing return 1.5 until this thread calls SetLineSpacing, whatever lineSpacing
	/// holds.
	/// </summary>
	[System.ThreadStatic]
	private static bool lineSpacingSet;

	internal System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>> GetMeasureCache()
	{
		System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>> dictionary = measureCache;
		if (dictionary == null)
		{
			dictionary = new System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>>();
			measureCache = dictionary;
		}
		return dictionary;
	}

	internal System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>> GetSizeCache()
	{
		System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>> dictionary = sizeCache;
		if (dictionary == null)
		{
			dictionary = new System.Collections.Generic.Dictionary<TextFont, System.Collections.Generic.KeyValuePair<TextFont, float>>();
			sizeCache = dictionary;
		}
		return dictionary;
	}

	internal static TextFont GetDefaultFont()
	{
		return defaultFont;
	}

	internal float GetLineSpacing()
	{
		return lineSpacingSet ? lineSpacing : 1.5f;
	}

	internal void SetLineSpacing(float value)
	{
		lineSpacing = value;
		lineSpacingSet = true;
	}

	internal TextLayoutSettings GetLayoutEngine()
	{
		return layoutSettings;
	}

	internal void SetLayoutEngine(TextLayoutSettings value)
	{
		layoutSettings = value;
	}

	internal void ResetThreadState()
	{
		// Only the calling thread's caches are cleared, because the fields are thread-static.
		if (measureCache != null)
		{
			measureCache.Clear();
		}
		if (sizeCache != null)
		{
			sizeCache.Clear();
		}
		int managedThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		// Removes the redirect where this thread is the worker, then the context stored under its
		// own id. The two locks are taken one after the other and never nested.
		lock (redirectsLock)
		{
			threadRedirects.Remove(managedThreadId);
		}
		lock (contextsLock)
		{
			contexts.Remove(managedThreadId);
		}
	}

	public static void RegisterThread(int workerThreadId)
	{
		object obj = redirectsLock;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			// Call this on the thread that owns the context. The worker id then maps to this
			// thread's id, replacing any earlier redirect.
			threadRedirects[workerThreadId] = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(obj);
			}
		}
	}

	internal static TextMeasureContext GetCurrent()
	{
		int managedThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		int value;
		bool redirected;
		lock (redirectsLock)
		{
			redirected = threadRedirects.TryGetValue(managedThreadId, out value);
		}
		if (redirected)
		{
			// A redirected thread gets the target thread's context and never creates one. The
			// indexer throws KeyNotFoundException if the target thread has no context yet.
			return contexts[value];
		}
		EnsureContexts();
		TextMeasureContext value2;
		object obj = contextsLock;
		lock (obj)
		{
			// Lookup and insert both happen under contextsLock because the table is shared by all
			// threads.
			if (!contexts.TryGetValue(managedThreadId, out value2))
			{
				contexts.Add(managedThreadId, value2 = new TextMeasureContext());
			}
		}
		return value2;
	}

	internal static TextMeasureContext GetForThread(int threadId)
	{
		int value;
		bool redirected;
		lock (redirectsLock)
		{
			redirected = threadRedirects.TryGetValue(threadId, out value);
		}
		if (redirected)
		{
			return contexts[value];
		}
		// Without a redirect for threadId, this returns the calling thread's context, not a
		// context for threadId.
		return GetCurrent();
	}

	private static void EnsureContexts()
	{
		// Double-checked: the unlocked test skips the lock once the table exists, and the locked
		// test ensures only one table is created.
		if (contexts != null)
		{
			return;
		}
		object obj = contextsLock;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			if (contexts == null)
			{
				contexts = new System.Collections.Generic.Dictionary<int, TextMeasureContext>();
			}
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(obj);
			}
		}
	}
}
