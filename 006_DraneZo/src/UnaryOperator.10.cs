/// <summary>
/// Script unary operators, including delete, void, typeof, increment and decrement.
/// </summary>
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
