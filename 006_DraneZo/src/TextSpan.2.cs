/*
 * A text range given as a start offset and a length, both 32-bit integers.
 */
using System;

internal sealed class TextSpan
{
    public Int32 Start;

    public Int32 Length;
}
