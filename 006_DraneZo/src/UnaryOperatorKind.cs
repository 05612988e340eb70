/// <summary>
/// Nine unary operator kinds with implicit values from Plus at 0 to Decrement at 8.
/// </summary>
internal enum UnaryOperatorKind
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
