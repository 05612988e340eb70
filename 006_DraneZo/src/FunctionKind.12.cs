/// <summary>
/// Function kinds whose values read as two bits: AsyncGenerator (3) equals Async (1) OR Generator
/// (2).
/// </summary>
internal enum FunctionKind : int
{
    Normal = 0,
    Async = 1,
    Generator = 2,
    AsyncGenerator = 3,
}
