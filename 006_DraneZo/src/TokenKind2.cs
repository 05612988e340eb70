/// <summary>
/// Token categories Unknown, Identifier and Text, numbered from 0 to 2.
/// </summary>
internal enum TokenKind2
{
    Unknown = 0,
    Identifier = 1,
    Text = 2,
}
