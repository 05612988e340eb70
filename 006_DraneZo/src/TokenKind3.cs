/// <summary>
/// Token kinds numbered from 0, with Unknown as the default.
/// </summary>
internal enum TokenKind3
{
    Unknown,
    Identifier,
    Text
}
