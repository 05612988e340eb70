/*
 * Immutable holder of a boolean flag and two non-null BigNumber values, read only through getters.
 */
using System;
internal sealed class FlaggedPair
{
    private readonly bool flag;
    private readonly BigNumber first;
    private readonly BigNumber second;
    public FlaggedPair(bool flag, BigNumber first, BigNumber second)
    {
        // Both values are checked before any field is set, so construction either completes or
        // throws ArgumentNullException.
        if (first == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231418213));
        }

        if (second == null)
        {
            throw new ArgumentNullException(StringTable.GetString2(-231418519));
        }

        this.flag = flag;
        this.first = first;
        this.second = second;
    }

    public bool GetFlag()
    {
        return flag;
    }

    public BigNumber GetFirst()
    {
        return first;
    }

    public BigNumber GetSecond()
    {
        return second;
    }
}
