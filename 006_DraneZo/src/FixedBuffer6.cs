/*
 * Value type that holds six T0 elements inline and can be indexed like a span without a heap
 * allocation.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
[InlineArray(6)]
internal struct FixedBuffer6<T0>
{
    private T0 element;
}
