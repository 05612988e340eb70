internal sealed partial class WildcardKey : KeyBase
{
	internal sealed partial class KeyCanonicalizer : CanonicalizerBase
	{
		public override KeyBase Canonicalize(KeyBase key, FilterContext context, ContextRef2 reference)
		{
			// An existing WildcardKey is returned as is. Any other key is replaced by a new
			// WildcardKey built from this canonicalizer's options; context and reference are
			// ignored.
			if (key is WildcardKey)
			{
				return key;
			}
			WildcardKey wildcardKey = new WildcardKey(GetOptions());
			return wildcardKey;
		}
	}

	public override int GetHashCode()
	{
		// Every instance hashes to 0, and Equals returns true for any object.
		return 0;
	}

	public override bool Equals(object obj)
	{
		return true;
	}
}
