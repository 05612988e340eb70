/// <summary>
/// Abstract filter that Configure sets up from psj metadata and whose Decode returns a Stream for
/// an input stream; both members carry Cached(true).
/// </summary>
internal abstract class StreamFilter
{
	[Cached(true)]
	internal abstract System.IO.Stream Decode(System.IO.Stream stream);

	[Cached(true)]
	internal abstract void Configure(psj metadata);
}
