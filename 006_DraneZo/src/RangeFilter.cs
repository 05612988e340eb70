/*
 * Delegate testing a long start, a long end and a name, returning bool.
 */
using System.Runtime.CompilerServices;

    internal delegate bool RangeFilter(long start , long end , string name);
