/*
 * Wraps a single double in a struct whose field is hidden from debugger views.
 */
using System.Diagnostics;

internal struct DoubleHolder
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal double Value;

    internal DoubleHolder(double value)
    {
        Value = value;
    }
}
