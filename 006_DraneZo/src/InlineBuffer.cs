/*
 * Fixed array of twelve T0 elements stored inside the struct itself; firstElement marks where the
 * inline elements begin.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
[InlineArray(12)]
internal struct InlineBuffer<T0>
{
	private T0 firstElement;
}
