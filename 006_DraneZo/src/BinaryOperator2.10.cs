/// <summary>
/// Lists twenty-five binary operators, from arithmetic and comparison through bitwise shifts and
/// type tests to logical, exponentiation and nullish coalescing, numbered 0 to 24 in declaration
/// order.
/// </summary>
internal enum BinaryOperator2
{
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
