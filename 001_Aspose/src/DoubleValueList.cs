/*
 * Exposes a double array through ObjectListBase and boxes each value as it is read. The base is
 * built either from a name array or from a count, which is 1 when single is true and the array
 * length otherwise.
 */
using System.Diagnostics;

internal sealed class DoubleValueList : ObjectListBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double[] m_data;

    internal DoubleValueList(double[] values, string[] names) : base(names)
    {
        this.m_data = values;
    }

    internal DoubleValueList(double[] values, bool single) : base(single ? 1 : values.Length)
    {
        this.m_data = values;
    }

    internal override int ValueCount()
    {
        return this.m_data.Length;
    }

    internal override object ValueAt(int index)
    {
        return this.m_data[index];
    }
}
