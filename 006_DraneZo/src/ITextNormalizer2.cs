/// <summary>
/// Normalizes or folds strings and single chars; Decompose writes into a caller's buffer passed by
/// ref.
/// </summary>
internal interface ITextNormalizer2
{
    string Normalize(string text);
    string Fold(string text, bool keepCase, bool keepMarks);
    char Normalize(char value);
    char Fold(char value);
    void Decompose(char value, ref CharBuffer buffer);
}
