/// <summary>
/// Token kinds, with Unknown as the zero default, then Identifier and Text.
/// </summary>
internal enum TokenKind3 : int
{
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}
