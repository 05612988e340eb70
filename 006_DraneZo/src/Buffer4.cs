/*
 * Fixed four-slot inline buffer of T, stored in the struct itself; valid indexes are 0 to 3.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
[StructLayout(LayoutKind.Auto)]
[InlineArray(4)]
internal struct Buffer4<T> {
    private T element;
}
