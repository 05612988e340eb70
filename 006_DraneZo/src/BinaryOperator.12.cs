/// <summary>
/// Twenty-five binary operator kinds, numbered from zero in declaration order: Plus is 0 and
/// NullishCoalescing is 24, so inserting a member renumbers every member after it.
/// </summary>
internal enum BinaryOperator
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
    NullishCoalescing,
}
