/// <summary>
/// Abstract byte source; each NextByte call yields one byte chosen by a subclass.
/// </summary>
internal abstract class ByteGenerator
{
	public abstract byte NextByte();
}
