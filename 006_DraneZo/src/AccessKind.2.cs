/// <summary>
/// Defines three access kinds with explicit values: Data is 0, Get is 1 and Set is 2.
/// </summary>
internal enum AccessKind
{
    Data = 0,
    Get = 1,
    Set = 2,
}
