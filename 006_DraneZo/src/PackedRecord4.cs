/*
 * An ArrayObject that refers into a ByteBuffer4 through unsigned offset and length fields.
 */
using DraneZo;

internal sealed class PackedRecord4 : ArrayObject
{
	internal ByteBuffer4 Handle;

	internal uint Offset;
	internal uint Length;
}
