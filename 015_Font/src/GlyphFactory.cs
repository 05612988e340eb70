/// <summary>
/// Picks which FontObject to build from the output kind: Timing gives a TimingRecorder and every
/// other kind gives a TableOffsetWriter. Both overloads pass their arguments through unchanged.
/// </summary>
internal sealed class GlyphFactory
{
	public FontObject Create(BinaryStreamWriter writer, StreamWriterState state, OutputKind kind)
	{
		if (kind == OutputKind.Timing)
		{
			return new TimingRecorder(writer, state);
		}
		return new TableOffsetWriter(writer, state);
	}

	public FontObject Create(BinaryStreamWriter writer, StreamWriterState state, CffFont2 font, int count, OutputKind kind)
	{
		if (kind == OutputKind.Timing)
		{
			return new TimingRecorder(writer, state, font, count);
		}
		return new TableOffsetWriter(writer, state, font, count);
	}
}
