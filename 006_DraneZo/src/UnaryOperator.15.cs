/*
 * Nine unary operators with values 0 to 8, from Plus through Decrement.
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
    Decrement
}
