/*
 * Fixed inline buffer that holds exactly two T elements and is indexed like an array.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Auto)]
[InlineArray(2)]
internal struct InlinePair<T>
{
    private T element;
}
