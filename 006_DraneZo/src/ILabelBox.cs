/// <summary>
/// Document node that holds label text and a width as a double.
/// </summary>
internal interface ILabelBox : IDocumentNode3
{
    double GetWidth();

    void SetWidth(double width);

    string GetText();

    void SetText(string text);
}
