/*
 * Fixed buffer of three T0 values stored inline in the struct and indexed like an array.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[InlineArray(3)]
[StructLayout(LayoutKind.Auto)]
internal struct InlineBuffer3<T0>
{
	private T0 firstElement;
}
