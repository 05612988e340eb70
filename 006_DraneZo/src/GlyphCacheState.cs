/// <summary>
/// Process-wide cache of glyph metrics keyed by font and glyph index, off by default and guarded by
/// one lock. SetEnabled returns the previous state and creates the dictionary the first time the
/// cache is enabled; disabling it keeps the entries. While the cache is disabled, GetGlyph returns
/// null and SetGlyph does nothing.
/// </summary>
internal static class GlyphCacheState {
	private static System.Collections.Generic.Dictionary<FontFile2, System.Collections.Generic.Dictionary<uint, GlyphMetrics>> cache;

	private static object syncRoot = new object();

	private static bool enabled = false;

	/// <summary>
	/// Empties the cache but keeps the dictionary, and does nothing if the dictionary was never
	/// created.
	/// </summary>
	public static void Clear() {
		lock (syncRoot) {
			if (cache != null) {
				cache.Clear();
			}
		}
	}

	public static bool SetEnabled(bool A_0) {
		object obj = syncRoot;
		bool lockTaken = false;
		try {
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			bool result = enabled;
			enabled = A_0;
			if (enabled && cache == null) {
				cache = new System.Collections.Generic.Dictionary<FontFile2, System.Collections.Generic.Dictionary<uint, GlyphMetrics>>();
			}
			return result;
		}
		finally {
			if (lockTaken) {
				System.Threading.Monitor.Exit(obj);
			}
		}
	}

	public static bool IsEnabled() {
		return enabled;
	}

	public static GlyphMetrics GetGlyph(FontFile2 A_0, uint A_1) {
		if (!enabled) {
			return null;
		}
		object obj = syncRoot;
		bool lockTaken = false;
		System.Collections.Generic.Dictionary<uint, GlyphMetrics> value;
		GlyphMetrics value2;
		try {
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			// A lookup also creates an empty per-font dictionary, so a read for a new font adds an
			// entry.
			if (!cache.TryGetValue(A_0, out value)) {
				value = (cache[A_0] = new System.Collections.Generic.Dictionary<uint, GlyphMetrics>());
			}
			value.TryGetValue(A_1, out value2);
		}
		finally {
			if (lockTaken) {
				System.Threading.Monitor.Exit(obj);
			}
		}
		return value2;
	}

	public static void SetGlyph(FontFile2 A_0, uint A_1, GlyphMetrics A_2) {
		// Null metrics are ignored, and an existing entry for the same index is overwritten.
		if (enabled && A_2 != null) {
			object obj = syncRoot;
			bool lockTaken = false;
			try {
				System.Threading.Monitor.Enter(obj, ref lockTaken);
				if (!cache.TryGetValue(A_0, out var value)) {
					value = (cache[A_0] = new System.Collections.Generic.Dictionary<uint, GlyphMetrics>());
				}
				value[A_1] = A_2;
			}
			finally {
				if (lockTaken) {
					System.Threading.Monitor.Exit(obj);
				}
			}
		}
	}
}
