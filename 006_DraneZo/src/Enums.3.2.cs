/// <summary>
/// Integer-backed enums whose values are written out and start at 0. Code or stored data that
/// depends on these numbers keeps working only while the values stay the same. AssignmentOperator
/// runs from plain Assign through OrAssign, in a fixed order numbered 0 to 15.
/// </summary>
internal enum FitMode : int
{
	Default = 0,
	FitHeight = 1,
	FitWidth = 2,
	FitRect = 3,
}

internal enum AssignmentOperator : int
{
	Assign = 0,
	PlusAssign = 1,
	MinusAssign = 2,
	TimesAssign = 3,
	DivideAssign = 4,
	ModuloAssign = 5,
	BitwiseAndAssign = 6,
	BitwiseOrAssign = 7,
	BitwiseXorAssign = 8,
	LeftShiftAssign = 9,
	RightShiftAssign = 10,
	UnsignedRightShiftAssign = 11,
	ExponentiationAssign = 12,
	NullishAssign = 13,
	AndAssign = 14,
	OrAssign = 15,
}

internal enum NodeKind : int
{
	Alias = 0,
	Mapping = 1,
	Scalar = 2,
	Sequence = 3,
}

internal enum AccessorKind : int
{
	Data = 0,
	Get = 1,
	Set = 2,
}

internal enum CompressionMode3 : int
{
	Compress = 0,
	Decompress = 1,
}

internal enum EncryptionAlgorithm : int
{
	Rc4Bits40 = 0,
	Rc4Bits128 = 1,
}

internal enum CompressionLevel2 : int
{
	None = 0,
	Single = 1,
	Double = 2,
}
