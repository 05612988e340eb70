/// <summary>
/// Three token kinds; Unknown is first, so it is the enum's default value.
/// </summary>
internal enum TokenKind
{
    Unknown,
    Identifier,
    Text
}
