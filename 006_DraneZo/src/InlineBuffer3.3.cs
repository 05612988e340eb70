/*
 * A fixed buffer of five T0 values stored inline; InlineArray repeats the single field five times,
 * and that field is element 0.
 */
using System.Runtime.CompilerServices;
using DraneZo;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
[InlineArray(5)]
internal struct InlineBuffer3<T0>
{
    private T0 element;
};
