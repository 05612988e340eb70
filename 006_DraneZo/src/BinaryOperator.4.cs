/// <summary>
/// Lists the binary operators an expression can use: arithmetic, comparison, strict equality,
/// bitwise, shift, membership, logical, exponentiation and nullish coalescing. Plus is zero, so it
/// is the default value.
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
    NullishCoalescing
}
