/*
 * Exposes an int array through ObjectListBase, returning each element boxed as object. Count
 * always reports the array length, even when the single flag gave the base a count of 1.
 */
using System.Runtime.CompilerServices;
internal sealed class IntArrayCollection : ObjectListBase
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly int[] values;
    internal IntArrayCollection(int[] items, string[] names) : base(names)
    {
        values = items;
    }
    internal IntArrayCollection(int[] items, bool single) : base(single ? 1 : items.Length)
    {
        values = items;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override int Count()
    {
        return this.values.Length;
    }
    internal override object aaiy(int index)
    {
        return this.values[index];
    }
}
