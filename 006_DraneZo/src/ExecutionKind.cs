/// <summary>
/// Tells apart normal, async, generator and async-generator execution; default value 0 is Normal.
/// </summary>
internal enum ExecutionKind : int
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3
}
