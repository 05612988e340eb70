/// <summary>
/// Function kinds, numbered 0 to 3: plain, async, generator, and async generator.
/// </summary>
internal enum FunctionKind
{
	Normal,
	Async,
	Generator,
	AsyncGenerator
}
