/// <summary>Defines binary operators.</summary>
internal enum BinaryOperator2
{
    /// <summary>
    /// The binary &quot;+&quot; (addition) operator.
    /// </summary>
    Plus,
    /// <summary>
    /// The binary &quot;-&quot; (subtraction) operator.
    /// </summary>
    Minus,
    /// <summary>
    /// The binary &quot;*&quot; (multiplication) operator.
    /// </summary>
    Times,
    /// <summary>
    /// The binary &quot;/&quot; (division) operator.
    /// </summary>
    Divide,
    /// <summary>
    /// The binary &quot;%&quot; (modulo) operator.
    /// </summary>
    Modulo,
    /// <summary>
    /// The binary &quot;==&quot; (equals) operator.
    /// </summary>
    Equal,
    /// <summary>
    /// The binary &quot;!=&quot; (not equal) operator.
    /// </summary>
    NotEqual,
    /// <summary>
    /// The binary &quot;&gt;&quot; (greater) operator.
    /// </summary>
    Greater,
    /// <summary>
    /// The binary &quot;&gt;=&quot; (greater or equal) operator.
    /// </summary>
    GreaterOrEqual,
    /// <summary>
    /// The binary &quot;&lt;&quot; (less) operator.
    /// </summary>
    Less,
    /// <summary>
    /// The binary &quot;&lt;=&quot; (less or equal) operator.
    /// </summary>
    LessOrEqual,
    /// <summary>
    /// The binary &quot;===&quot; (strictly equal) operator.
    /// </summary>
    StrictlyEqual,
    /// <summary>
    /// The binary &quot;!==&quot; (strictly not equal) operator.
    /// </summary>
    StrictlyNotEqual,
    /// <summary>
    /// The binary &quot;&amp;&quot; (and) operator.
    /// </summary>
    BitwiseAnd,
    /// <summary>
    /// The binary &quot;|&quot; (or) operator.
    /// </summary>
    BitwiseOr,
    /// <summary>
    /// The binary &quot;^&quot; (xor) operator.
    /// </summary>
    BitwiseXor,
    /// <summary>
    /// The binary &quot;&lt;&lt;&quot; left shift operator.
    /// </summary>
    LeftShift,
    /// <summary>
    /// The binary &quot;&gt;&gt;&quot; right shift operator.
    /// </summary>
    RightShift,
    /// <summary>
    /// The binary &quot;&gt;&gt; unsigned&quot; (right shift) operator.
    /// </summary>
    UnsignedRightShift,
    /// <summary>
    /// The binary &quot;instanceof&quot; operator.
    /// </summary>
    InstanceOf,
    /// <summary>
    /// The binary &quot;in&quot; operator.
    /// </summary>
    In,
    /// <summary>
    /// The binary &quot;&amp;&amp;&quot; (logical and) operator.
    /// </summary>
    LogicalAnd,
    /// <summary>
    /// The binary &quot;||&quot; (logical or) operator.
    /// </summary>
    LogicalOr,
    /// <summary>
    /// The binary &quot;**&quot; exponentiation operator.
    /// </summary>
    Exponentiation,
    /// <summary>
    /// The binary &quot;??&quot; nullish-coalescing operator.
    /// </summary>
    NullishCoalescing
}
