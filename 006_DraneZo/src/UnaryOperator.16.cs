/// <summary>
/// Unary operator kinds, from the sign and negation forms through delete, void, typeof, increment
/// and decrement.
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
