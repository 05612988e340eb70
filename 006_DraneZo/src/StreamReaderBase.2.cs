/*
 * Abstract ChangeEventArgs subclass exposing an input resource stream, a position and a total
 * size.
 */
#pragma warning disable 1591
internal abstract class StreamReaderBase : ChangeEventArgs
{
	public abstract IResourceStream2 Input { get; }

	public abstract int Position { get; }

	public abstract int TotalSize { get; }
}
