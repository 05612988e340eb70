/// <summary>
/// Holds a reader's mode, format, position and payload. Reset restores the constructor's starting
/// values, including position -1, and also clears the payload.
/// </summary>
internal sealed class ReaderState
{
	internal ReaderState()
	{
		this.Position = -1;
		this.Mode = 0;
		this.Format = 0;
	}

	internal void Reset()
	{
		this.Mode = 0;
		this.Format = 0;
		this.Position = -1;
		this.Payload = null;
	}

	internal StateKind Mode;

	internal int Position;

	internal ValueKind5 Format;

	internal object Payload;
}
