/// <summary>
/// Abstract wez cursor exposing input, position and total size.
/// </summary>
internal abstract class StreamCursor : wez
{
	public abstract IReaderWriter Input { get; }

	public abstract int Position { get; }

	public abstract int TotalSize { get; }
}
