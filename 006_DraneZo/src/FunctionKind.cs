/// <summary>
/// Four function kinds; AsyncGenerator's 3 happens to equal Async 1 plus Generator 2.
/// </summary>
internal enum FunctionKind
{
Normal = 0,
Async = 1,
Generator = 2,
AsyncGenerator = 3,
}
