/// <summary>
/// Four function kinds, normal, async, generator and async generator, numbered 0 to 3.
/// </summary>
internal enum FunctionKind
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}
