/// <summary>
/// Classifies an access as getter, setter, init, constructor, method or property, with None (0) as
/// the default.
/// </summary>
internal enum AccessorKind
{
    None = 0,
    Get = 1,
    Set = 2,
    Init = 3,
    Constructor = 4,
    Method = 5,
    Property = 6,
}
