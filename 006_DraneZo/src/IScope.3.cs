/// <summary>
/// Page positioner giving cells, rows, fonts, and text between two indices or two layout items.
/// </summary>
internal interface IScope : IPagePositioner
{
    ILayoutOptions GetCell(int index);

    ILayoutOptions GetRow(int index);

    IFontSource2 GetFonts();

    string GetText(int start, int end);

    string GetText(ILayoutOptions first, ILayoutOptions second);
}
