/// <summary>
/// IsMatch returns a bool, and Replace maps one string to another.
/// </summary>
internal interface ITextMatcher
{
    bool IsMatch();

    string Replace(
        string p0);
}
