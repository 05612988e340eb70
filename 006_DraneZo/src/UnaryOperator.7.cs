/// <summary>
/// Nine operators numbered 0 to 8, with Plus as the default value 0.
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
