/// <summary>
/// Declares one abstract ReadByte that every concrete subclass must implement.
/// </summary>
internal abstract class ByteReaderBase
{
	public abstract byte ReadByte();
}
