/// <summary>
/// Nine unary operators, Plus through Decrement, valued 0 to 8.
/// </summary>
internal enum UnaryOperator
{
	Plus,
	Minus,
	BitwiseNot,
	LogicalNot,
	Delete,
	Void,
	TypeOf,
	Increment,
	Decrement
}
