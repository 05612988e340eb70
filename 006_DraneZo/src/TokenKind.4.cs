/// <summary>
/// Three token kinds, where Unknown is 0 and so the default value.
/// </summary>
internal enum TokenKind
{
    Unknown,
    Identifier,
    Text
}
