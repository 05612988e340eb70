/*
 * Enumerates object kinds: Unknown at 0, then boolean, integer, real, name, string, array,
 * dictionary and stream.
 */
using System;
internal enum ObjectKind
{
    Unknown = 0,
    Boolean = 1,
    Integer = 2,
    Real = 3,
    Name = 4,
    String = 5,
    Array = 6,
    Dictionary = 7,
    Stream = 8,
}
