/// <summary>
/// Enumeration of three property access kinds, data, getter and setter, numbered 0 to 2.
/// </summary>
internal enum PropertyAccessKind : int
{
    Data = 0,
    Get = 1,
    Set = 2
}
