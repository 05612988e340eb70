/// <summary>
/// Token classes: unknown, identifier or text.
/// </summary>
internal enum TokenKind
{
    Unknown,
    Identifier,
    Text
}
