/// <summary>
/// Provides static methods that each forward their arguments unchanged to one call and return the
/// IDisposable that call yields. The methods are grouped into predicate and condition scopes, a
/// service-provider scope, and mixed scopes that pair an owner or owner list with a document, a
/// stream and target, or bytes.
/// </summary>
internal static class ScopeHub {
	internal static class PredicateScopes
	{
		public static global::System.IDisposable BeginPredicateScope(zjq predicate, global::tom owner, global::svu<bool, int> options)
		{
			return global::zyi.gpdy(predicate, owner, options);
		}

		/// <summary>
		/// The condition delegate is handed on without being invoked here.
		/// </summary>
		public static global::System.IDisposable BeginConditionScope(global::xcv owner, global::System.Func<bool> condition)
		{
			return global::jel.cosi(owner, condition);
		}
	}

	internal static class ServiceScopes
	{
		public static global::System.IDisposable BeginServiceScope(object owner, global::System.IServiceProvider provider)
		{
			return global::rxk.ewcm(owner, provider);
		}
	}

	internal static class MixedScopes
	{
		public static global::System.IDisposable BeginDocumentScope(global::xcv owner, global::zjq document)
		{
			return global::mqt.dnee(owner, document);
		}

		public static global::System.IDisposable BeginStreamDocScope(global::tom owner, global::System.IO.Stream stream, global::xcv target)
		{
			return global::ikp.cknv(owner, stream, target);
		}

		/// <summary>
		/// Takes a list of tom owners where BeginStreamDocScope takes one, with the same stream and
		/// target.
		/// </summary>
		public static global::System.IDisposable BeginListStreamScope(global::System.Collections.Generic.List<global::tom> owners, global::System.IO.Stream stream, global::xcv target)
		{
			return global::rl.aflv(owners, stream, target);
		}

		public static global::System.IDisposable BeginBytesScope(global::tom owner, global::ServiceLocator locator, byte[] data)
		{
			return global::cax.aslv(owner, locator, data);
		}
	}
}
