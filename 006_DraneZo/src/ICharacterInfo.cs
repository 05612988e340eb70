/// <summary>
/// Exposes a char, an int code point, a start index and a length.
/// </summary>
internal interface ICharacterInfo
{
    char GetCharacter();
    int GetCodePoint();
    int GetStartIndex();
    int GetLength();
}
