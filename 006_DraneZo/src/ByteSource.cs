/// <summary>
/// Abstract source that hands out one byte per NextByte call.
/// </summary>
internal abstract class ByteSource {
	public abstract byte NextByte();
}
