/*
 * Three styles: Any as zero, then Block and Flow.
 */
using System.Runtime.CompilerServices;

    internal enum NodeStyle
    {
        Any = 0,
        Block,
        Flow
    }
