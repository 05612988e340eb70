/// <summary>
/// Classifies a function as ordinary, async, generator, or both async and generator.
/// </summary>
internal enum FunctionKind : int {
	Normal = 0,
	Async = 1,
	Generator = 2,
	AsyncGenerator = 3,
}
