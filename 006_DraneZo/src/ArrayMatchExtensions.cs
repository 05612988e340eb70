/*
 * Reports whether an item source holds a descriptor whose name and value both ordinally equal two
 * fixed table strings. The match delegate is created once from a shared instance and cached
 * statically for later calls.
 */
using System;

internal static class ArrayMatchExtensions
{
	public static bool ContainsMatchingEntry(this ItemSource source)
	{
		// A null descriptor array returns false, since Array.Exists throws on null.
		if (source.GetDescriptors() != null)
		{
			ItemDescriptor[] widget = source.GetDescriptors();
			if (PredicateCache.MatchPredicate == null)
			{
				PredicateCache.MatchPredicate = PredicateCache.Instance.MatchesKey;
			}
			return global::System.Array.Exists(widget, PredicateCache.MatchPredicate);
		}
		return false;
	}

	[Serializable]
	private sealed class PredicateCache
	{
		public static Predicate<ItemDescriptor> MatchPredicate;

		public static readonly PredicateCache Instance = new PredicateCache();

		internal bool MatchesKey(ItemDescriptor descriptor)
		{
			return string.Equals(descriptor.GetName(), StringTable3.GetString(-1479907190), StringComparison.Ordinal)
				&& string.Equals(descriptor.GetValue(), StringTable3.GetString(-1479664876), StringComparison.Ordinal);
		}
	}
}
