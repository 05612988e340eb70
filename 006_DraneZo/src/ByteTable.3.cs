/// <summary>
/// Holds a jagged array of byte arrays in one mutable field, Tables. No constructor sets it, so it
/// is null until a caller assigns it.
/// </summary>
internal sealed class ByteTable
{
	internal byte[][] Tables;
}
