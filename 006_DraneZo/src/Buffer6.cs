/*
 * Fixed six-slot inline buffer of T, stored in the struct itself; valid indexes are 0 to 5.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Auto)]
[InlineArray(6)]
internal struct Buffer6<T> {
    private T element;
}
