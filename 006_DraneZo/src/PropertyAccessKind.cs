/// <summary>
/// Says whether a property is a data value, a getter or a setter.
/// </summary>
internal enum PropertyAccessKind
{
    Data = 0,
    Get = 1,
    Set = 2,
}
