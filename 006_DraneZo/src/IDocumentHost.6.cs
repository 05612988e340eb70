/// <summary>
/// Document node extension giving a font set, a color set, and a title getter and setter.
/// </summary>
internal interface IDocumentHost : IDocumentNode2
{
    yfg GetFontSet();

    StreamHeader GetColorSet();

    string GetTitle();

    void SetTitle2(string title);
}
