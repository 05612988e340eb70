/*
 * Token kinds numbered by count: Invalid at -1, Empty at 0, then Single at 1 through Sext at 6.
 */
using System;
internal enum TokenKind
{
    Invalid = -1,
    Empty = 0,
    Single = 1,
    Pair = 2,
    Triple = 3,
    Quad = 4,
    Quint = 5,
    Sext = 6,
}
