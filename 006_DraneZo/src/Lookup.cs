internal static partial class Config2
{
	internal static class Lookup
	{
		public static readonly StringPool Pool = StringPool.GetInstance();

		public static readonly ReferenceRegistry Registry = ReferenceRegistry.GetInstance();

		static Lookup()
		{
			EnsureInitialized();
		}

		/// <summary>
		/// Returns the pooled instance for the text, so equal strings resolved here share one
		/// reference.
		/// </summary>
		public static string ResolveText(string text)
		{
			return Pool.Intern(text);
		}

		/// <summary>
		/// Interns the wrapped text in the shared registry, so keys built from equal strings are
		/// the same instance and can be matched with Equals across all the key tables.
		/// </summary>
		public static NullableText ToKey(string text)
		{
			return Registry.Intern(NullableText.FromString(text));
		}

		/// <summary>
		/// Does the same as ToKey, through the same registry, so an action key and a catalog key
		/// made from equal text are interchangeable.
		/// </summary>
		public static NullableText ToActionKey(string text)
		{
			return Registry.Intern(NullableText.FromString(text));
		}

		/// <summary>
		/// The combined hash is thrown away. Only the field reads matter, because each one forces
		/// that class's static initializer to run in this order.
		/// </summary>
		private static void EnsureInitialized()
		{
			HashCodeBuilder.Combine(Config2.ActionKeys.ActionKey036, Config2.ActionKeys.ActionNames.ActionName036, Config2.MarkerKeys.MarkerKey1, Config2.CatalogKeys.CatalogKey102, Config2.Sentinels.Sentinel1, Config2.DefaultKey);
		}
	}
}
