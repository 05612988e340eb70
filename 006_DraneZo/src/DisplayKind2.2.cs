/// <summary>
/// Two display kinds, Block as 0 and Line as 1.
/// </summary>
internal enum DisplayKind2
{
    Block = 0,
    Line = 1,
}
