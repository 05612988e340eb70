/// <summary>
/// Four function kinds. Normal is the zero value, so an unset FunctionKind reads as Normal.
/// </summary>
internal enum FunctionKind
{
	Normal,
	
	Async,
	
	Generator,
	
	AsyncGenerator
}
