/// <summary>
/// Twenty-five binary operators with explicit values 0 through 24. Stored numbers keep their
/// meaning even if members are reordered. An integer outside 0 to 24 still casts to this type, but
/// as an unnamed value.
/// </summary>
internal enum BinaryOperator
{
    Plus = 0,
    Minus = 1,
    Times = 2,
    Divide = 3,
    Modulo = 4,
    Equal = 5,
    NotEqual = 6,
    Greater = 7,
    GreaterOrEqual = 8,
    Less = 9,
    LessOrEqual = 10,
    StrictlyEqual = 11,
    StrictlyNotEqual = 12,
    BitwiseAnd = 13,
    BitwiseOr = 14,
    BitwiseXor = 15,
    LeftShift = 16,
    RightShift = 17,
    UnsignedRightShift = 18,
    InstanceOf = 19,
    In = 20,
    LogicalAnd = 21,
    LogicalOr = 22,
    Exponentiation = 23,
    NullishCoalescing = 24
}
