/*
 * Unary operators of a script language numbered 0 to 8, with Plus as the default value.
 */
using System;

internal enum UnaryOperator
{
    Plus,
    Minus,
    BitwiseNot,
    LogicalNot,
    Delete,
    Void,
    TypeOf,
    Increment,
    Decrement,
}
