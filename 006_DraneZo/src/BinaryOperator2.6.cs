/// <summary>
/// Lists binary operators: arithmetic, equality and relational, strict equality, bitwise and shift,
/// instanceof and in, logical, exponentiation and nullish coalescing. Values are implicit and
/// counted from zero in declaration order.
/// </summary>
internal enum BinaryOperator2 : int
{
    /// <summary>
    /// Plus is 0, so inserting or reordering members renumbers every later operator.
    /// </summary>
    Plus,
    Minus,
    Times,
    Divide,
    Modulo,
    Equal,
    NotEqual,
    Greater,
    GreaterOrEqual,
    Less,
    LessOrEqual,
    StrictlyEqual,
    StrictlyNotEqual,
    BitwiseAnd,
    BitwiseOr,
    BitwiseXor,
    LeftShift,
    RightShift,
    UnsignedRightShift,
    InstanceOf,
    In,
    LogicalAnd,
    LogicalOr,
    Exponentiation,
    NullishCoalescing
}
