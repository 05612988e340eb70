internal sealed partial class SpanWrapper : EntryContainer
{
	internal sealed class WrapperFactory : ArgumentEvaluator
	{
		public override EntryContainer Rewrap(EntryContainer entry, DisplayInfo info, FunctionLibrary library)
		{
			// An entry that is already a SpanWrapper is returned as is; any other entry yields a
			// new SpanWrapper built from djfe(), not from the entry.
			if (entry is global::SpanWrapper)
			{
				return entry;
			}
			global::SpanWrapper wrapper = new global::SpanWrapper(djfe());
			return wrapper;
		}
	}
}
