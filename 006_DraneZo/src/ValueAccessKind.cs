/// <summary>
/// Three access kinds, Data, Get and Set, numbered 0 to 2.
/// </summary>
internal enum ValueAccessKind
{
    Data = 0,
    Get = 1,
    Set = 2
}
