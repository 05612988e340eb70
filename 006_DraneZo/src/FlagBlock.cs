/*
 * FlagBlock holds four independent byte fields, each with a plain getter and setter. Nothing links
 * the four values, and no checks or conversions run on them.
 */
using System.Diagnostics;

internal sealed class FlagBlock
{
    /// <summary>
    /// DebuggerBrowsable Never hides these fields from debugger variable windows, so their values
    /// show up only through the getters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte flagOne;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte flagTwo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte flagThree;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private byte flagFour;

    internal byte GetFlagOne()
    {
        return flagOne;
    }

    internal void SetFlagOne(byte value)
    {
        flagOne = value;
    }

    internal byte GetFlagTwo()
    {
        return flagTwo;
    }

    internal void SetFlagTwo(byte value)
    {
        flagTwo = value;
    }

    internal byte GetFlagThree()
    {
        return flagThree;
    }

    internal void SetFlagThree(byte value)
    {
        flagThree = value;
    }

    internal byte GetFlagFour()
    {
        return flagFour;
    }

    internal void SetFlagFour(byte value)
    {
        flagFour = value;
    }
}
