/// <summary>
/// Numbers binary operators as consecutive values from 0 to 24: logical And and Or, comparisons,
/// arithmetic, bitwise operators, shifts including UnsignedRightShift, Same and NotSame, InstanceOf
/// and In, with Unknown as the last value.
/// </summary>
internal enum BinaryOperator : int
{
    And = 0,
    Or = 1,
    NotEqual = 2,
    LesserOrEqual = 3,
    GreaterOrEqual = 4,
    Lesser = 5,
    Greater = 6,
    Equal = 7,
    Minus = 8,
    Plus = 9,
    Modulo = 10,
    Div = 11,
    Times = 12,
    Pow = 13,
    BitwiseAnd = 14,
    BitwiseOr = 15,
    BitwiseXOr = 16,
    Same = 17,
    NotSame = 18,
    LeftShift = 19,
    RightShift = 20,
    UnsignedRightShift = 21,
    InstanceOf = 22,
    In = 23,
    Unknown = 24
}
