using System;

/// <summary>
/// Creates scopes for print sessions.
/// </summary>
internal static class ScopeFactory
	{
		/// <summary>
		///     Begins a scope for the specified session and condition.
		/// </summary>
		/// <param name="session">The session.</param>
		/// <param name="condition">The condition.</param>
		/// <returns>The scope.</returns>
		public static IDisposable BeginScope(IPrintSession session, Func<bool> condition)
		{
			// The factory is looked up anew on each call; the short type argument selects the
			// entry.
			Func<IPrintSession, Func<bool>, IDisposable> factory =
				TypeRegistry7<Func<IPrintSession, Func<bool>, IDisposable>>.Get<short>();
			// Disposing the returned scope ends it.
			return factory(session, condition);
		}
	}
