/// <summary>
/// Counter state with an integer font size and indent, value scaling and range formatting.
/// </summary>
internal interface ITextStyle : ICounterState
{
    int GetFontSize();

    void SetFontSize(int fontSize);

    int GetIndent();

    void SetIndent(int indent);

    int Scale(int value);

    string FormatRange(int start, int end);
}
