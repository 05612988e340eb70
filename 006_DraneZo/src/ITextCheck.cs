/// <summary>
/// Reports validity and normalizes a given string.
/// </summary>
internal interface ITextCheck {
    bool IsValid();
    string Normalize(string text);
}
