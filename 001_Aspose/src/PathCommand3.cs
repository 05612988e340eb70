/*
 * A plain value that holds four integers in the order given to its constructor, with the fields
 * hidden from the debugger view.
 */
using System.Diagnostics;

internal struct PathCommand3
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int second;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int third;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int fourth;

    internal PathCommand3(int a, int b, int c, int d)
    {
        first = a;
        second = b;
        third = c;
        fourth = d;
    }
}
