/// <summary>
/// Forwards a list and a context to ijf.cksc, together with a tuple of the index and string.Empty,
/// and returns its IDisposable.
/// </summary>
internal static class ListSubscriptions {
	internal static class IndexedListSubscriptions {
		public static System.IDisposable SubscribeListIndexed(System.Collections.Generic.List<ply> items, nha context, int index) {
			return ijf.cksc(items, context, new System.Tuple<int, string>(index, string.Empty));
		}
	}
}
