/// <summary>
/// Name builder that ignores its decoder and always returns string.Empty.
/// </summary>
internal sealed class NullNameResolver : NameBuilderBase
{
	public string ResolveName(GuardedDecoder decoder)
	{
		return string.Empty;
	}
}
