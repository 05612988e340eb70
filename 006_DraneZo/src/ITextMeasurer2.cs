/// <summary>
/// Returns a char taken from the given text.
/// </summary>
internal interface ITextMeasurer2 {
    char GetCharAt(string text);
}
