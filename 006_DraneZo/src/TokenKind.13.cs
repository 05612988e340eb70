/// <summary>
/// Token categories, with Unknown as the zero default, then Identifier and Text.
/// </summary>
enum TokenKind
{
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}
