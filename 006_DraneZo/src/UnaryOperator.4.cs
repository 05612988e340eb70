/*
 * Lists unary operators, from sign and negation to delete, void, typeof, increment and decrement;
 * Plus is the zero value.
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
