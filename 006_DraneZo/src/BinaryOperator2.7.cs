/// <summary>
/// Names the binary operators of an expression: logical, comparison, arithmetic, bitwise, shift and
/// membership.
/// </summary>
internal 
    enum BinaryOperator2{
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
        /// <summary>
        /// The unnumbered members run from 0 to 23, so Unknown at 24 sits right after In.
        /// </summary>
        Unknown = 24
    }
