/*
 * Predicate over a text span given by long start and end positions together with its string.
 */
using System.Runtime.CompilerServices;

internal delegate bool RangeMatchDelegate(long start, long end, string text);
