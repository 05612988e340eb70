/// <summary>
/// Pairs a jmg value with a byte array in two public mutable fields, with no checks, so either
/// field may be null.
/// </summary>
internal sealed class BinaryBlock
{
	public jmg Kind;

	public byte[] Data;
}
