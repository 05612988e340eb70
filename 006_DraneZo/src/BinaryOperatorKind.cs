/// <summary>
/// Values follow declaration order, so inserting a member shifts every later value, including
/// Unknown.
/// </summary>
internal enum BinaryOperatorKind
{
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
/// <summary> n1 &lt;&lt; n2 </summary>
LeftShift,
/// <summary> signed n1 &gt;&gt; n2 </summary>
RightShift,
/// <summary> unsigned n1 &gt;&gt; n2 </summary>
UnsignedRightShift,
/// <summary> n1 instanceof n2 (in C#: n1 is n2) </summary>
InstanceOf,
In,
/// <summary> Unknown operator </summary>
Unknown
} // END enum
