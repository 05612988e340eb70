/// <summary>
/// Names a text label and gets or sets its text.
/// </summary>
internal interface ITextLabel : IPdfObject
{
    string GetName();
    string GetText();
    void SetText(string text);
    string ToString();
}
