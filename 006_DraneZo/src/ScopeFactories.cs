/// <summary>
/// Gathers static entry points that each open an IDisposable scope. Each one forwards its arguments
/// unchanged to a single static call on another type and returns that call's result. SessionScopes
/// start from a tom owner, ContextScopes take a tuple context or a flag, and StreamScopes cover
/// streams, byte handlers, bit arrays and indexed flags, most of them alongside a ServiceLocator.
/// No method here checks its arguments, so null handling is whatever the target call does.
/// </summary>
internal static class ScopeFactories {
	internal static class SessionScopes
	{
		public static global::System.IDisposable BeginSession(global::tom owner, global::pys settings, global::svu<global::tjb, global::vkb> options)
		{
			return global::nen.dprg(owner, settings, options);
		}

		public static global::System.IDisposable BeginMemorySession(global::tom owner, global::System.IO.MemoryStream stream)
		{
			return global::evf.bgns(owner, stream);
		}

		public static global::System.IDisposable BeginListSession(global::tom owner, global::System.Collections.Generic.List<global::System.Tuple<string, global::efq, string>> entries)
		{
			return global::koy.cycx(owner, entries);
		}
	}

	internal static class ContextScopes
	{
		/// <summary>
		/// The owner here is any object rather than a tom, and the tuple pairs an object with a
		/// ServiceLocator.
		/// </summary>
		public static global::System.IDisposable BeginTupleScope(object owner, global::System.Tuple<object, global::ServiceLocator> context)
		{
			return global::aatl.gulk(owner, context);
		}

		public static global::System.IDisposable BeginFlagScope(global::tom owner, bool flag)
		{
			return global::wem.ftiq(owner, flag);
		}
	}

	internal static class StreamScopes
	{
		public static global::System.IDisposable BeginStreamScope(global::tom owner, global::System.IO.Stream stream)
		{
			return global::xil.fzke(owner, stream);
		}

		public static global::System.IDisposable BeginByteScope(global::ServiceLocator locator, global::emh<global::lcy, global::dux, global::rku, byte[]> handler)
		{
			return global::qnu.ejsw(locator, handler);
		}

		public static global::System.IDisposable BeginStreamWithFlag(global::tom owner, global::ServiceLocator locator, global::System.IO.Stream stream, bool flag)
		{
			return global::ewo.bgus(owner, locator, stream, flag);
		}

		/// <summary>
		/// Takes the same parameters as BeginStreamWithFlag but forwards to tzo.fhvb instead of
		/// ewo.bgus.
		/// </summary>
		public static global::System.IDisposable BeginStreamWithOptions(global::tom owner, global::ServiceLocator locator, global::System.IO.Stream stream, bool flag)
		{
			return global::tzo.fhvb(owner, locator, stream, flag);
		}

		/// <summary>
		/// Unlike the other methods, this one takes the bits container first and the locator last.
		/// </summary>
		public static global::System.IDisposable BeginBitsScope(global::svu<bool, uint[]> bits, global::ServiceLocator locator)
		{
			return global::fzq.bwcw(bits, locator);
		}

		public static global::System.IDisposable BeginIndexedScope(bool flag, int index, global::ServiceLocator locator)
		{
			return global::dgq.azes(flag, index, locator);
		}
	}
}
