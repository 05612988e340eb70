/// <summary>
/// Script unary operators numbered 0 to 8, from plus and minus to typeof, increment and decrement.
/// An unset value means Plus.
/// </summary>
internal enum UnaryOperator : int
{
    Plus = 0,
    Minus = 1,
    BitwiseNot = 2,
    LogicalNot = 3,
    Delete = 4,
    Void = 5,
    TypeOf = 6,
    Increment = 7,
    Decrement = 8,
}
