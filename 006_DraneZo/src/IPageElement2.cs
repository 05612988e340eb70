/// <summary>
/// Name, title and label are settable, while style, bounds, lines, order, padding, owner, content,
/// margin and border are read-only; Measure returns a FontBuilder for a FontProgramType.
/// </summary>
internal interface IPageElement2
{
    FontProgramType GetStyle();
    string GetName();
    void SetName(string name);
    FontFlags GetBounds();
    string GetTitle();
    void SetTitle(string title);
    string GetLabel();
    void SetLabel(string label);
    LineInfo GetLeftLine();
    LineInfo GetRightLine();
    int GetOrder();
    IShapeGeometry GetPadding();
    IGlyphIndexMap GetOwner();
    IGroupCollection GetContent();
    FontFileInfo GetMargin();
    IStreamWriter2 GetBorder();
    FontBuilder Measure(FontProgramType type);
}
