/// <summary>
/// Value kinds from None at -1 through Array at 6, with Undefined as 0.
/// </summary>
internal enum ValueKind2
{
    None = -1,
    Undefined = 0,
    Null = 1,
    Boolean = 2,
    Number = 3,
    String = 4,
    Object = 5,
    Array = 6,
}
