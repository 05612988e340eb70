/*
 * Object kinds numbered 0 to 13, running from None through primitive values, arrays, dictionaries
 * and streams to trailer, FDF trailer and header.
 */
using System;

namespace DraneZo
{
    internal enum ObjectKind
    {
        None = 0,
        Null = 1,
        String = 2,
        Name = 3,
        Comment = 4,
        Boolean = 5,
        Array = 6,
        Dictionary = 7,
        Object = 8,
        Stream = 9,
        Number = 10,
        Trailer = 11,
        FdfTrailer = 12,
        Header = 13,
    }
}
