/// <summary>
/// Exposes text as a string, as words and as chars, and maps single characters.
/// </summary>
internal interface ITextTransform2 {
    string GetText();
    char TransformChar(char value);
    string[] GetWords();
    char[] GetChars();
}
