/// <summary>
/// Four function kinds valued 0 to 3; AsyncGenerator's 3 equals Async plus Generator numerically.
/// </summary>
internal enum FunctionKind : int

{
	Normal = 0,

	Async = 1,

	Generator = 2,

	AsyncGenerator = 3,

}
