/// <summary>
/// Enumeration of four function kinds; AsyncGenerator's value 3 equals Async (1) combined with
/// Generator (2).
/// </summary>
internal enum FunctionKind : int
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3
}
