/// <summary>
/// Wraps one jagged byte array in a mutable internal field.
/// </summary>
internal sealed class ByteTable
{
	internal byte[][] Table;
}
