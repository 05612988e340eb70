/*
 * Sealed mutable holder of three separate int fields: Start, Length and End.
 */
using System.Runtime.CompilerServices;

       internal sealed class Extent
    {
        internal int Start;
        internal int Length;
        internal int End;
    }
