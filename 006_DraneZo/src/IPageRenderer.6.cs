/// <summary>
/// Decodes a text node stream into cww, optionally ignoring flate decode errors, with an optional
/// allocator.
/// </summary>
internal interface IPageRenderer
{
	cww Decode(ITextNode stream, bool ignoreFlateDecodeErrors);

	cww Decode(ITextNode stream, bool ignoreFlateDecodeErrors, zsv allocator);
}
