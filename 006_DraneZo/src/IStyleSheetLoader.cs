/// <summary>
/// Loads style sheets into an IStyleSheetHost and parses selectors from a zqc reader, optionally
/// given a terminator char.
/// </summary>
internal interface IStyleSheetLoader
{
    void LoadStyleSheets(IStyleSheetHost host);
    ITextMetrics ParseSelector(zqc reader);
    ITextMetrics ParseSelector(zqc reader, char terminator);
}
