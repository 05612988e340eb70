/*
 * A parser context with nothing in it: the default level, a new empty child list on each call, a
 * count of zero, and -1 for every child index.
 */
using System.Collections.Generic;

internal class EmptyLayoutContext : ParserBase
{
    public override int GetLevel()
    {
        return ParserBase.DefaultLevel;
    }

    public override List<object> GetChildren()
    {
        return new List<object>();
    }

    public override int GetCount2()
    {
        return 0;
    }

    public override int GetChildIndex(int index)
    {
        return -1;
    }
}
