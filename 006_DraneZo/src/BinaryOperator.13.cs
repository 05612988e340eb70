/// <summary>
/// Lists binary operators with implicit values counting up from 0, so And is 0 and the default, and
/// Unknown is last at 24.
/// </summary>
enum BinaryOperator {
    And,

    Or,

    NotEqual,

    LesserOrEqual,

    GreaterOrEqual,

    Lesser,

    Greater,

    Equal,

    Minus,

    Plus,

    Modulo,

    Div,

    Times,

    Pow,

    BitwiseAnd,

    BitwiseOr,

    BitwiseXOr,

    Same,

    NotSame,

    LeftShift,

    RightShift,

    UnsignedRightShift,

    InstanceOf,

    In,

    Unknown,
}
