/*
 * Immutable single-int wrapper whose Value field is hidden from debugger views.
 */
using System.Diagnostics;

[ReservedMarker]
internal struct IntegerHolder
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] public readonly int Value;

    public IntegerHolder(int value)
    {
        this.Value = value;
    }
}
