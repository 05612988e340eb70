/// <summary>
/// Holds page layout numbers and four lists for a diagram, each read and written through paired get
/// and set methods that store values without checks. The lists are made once in the constructor and
/// handed out by reference, so callers fill and share them directly. The combined margin is worked
/// out once at construction from the default margins.
/// </summary>
internal sealed class StyleSource
{
    private System.Collections.Generic.List<DrawingSettings> items;
    private System.Collections.Generic.List<ParseItem> sections;
    private System.Collections.Generic.List<SheetPartData> rows;
    private System.Collections.Generic.List<NodeScope> notes;
    /// <summary>
    /// Null until SetLabel is called.
    /// </summary>
    private string label;
    /// <summary>
    /// Starts as top plus left plus bottom, 40 + 40 + 30 = 110; the right margin is not part of the
    /// sum.
    /// </summary>
    private int combinedMargin;
    private int pageWidth = 80;
    private int pageHeight = 120;
    private int leftMargin = 40;
    private int topMargin = 40;
    private int bottomMargin = 30;
    private int rightMargin = 40;
    private int gutter = 50;
    private int spacing = 30;
    private int footerHeight = 30;
    public StyleSource()
    {
        items = new System.Collections.Generic.List<DrawingSettings>();
        sections = new System.Collections.Generic.List<ParseItem>();
        rows = new System.Collections.Generic.List<SheetPartData>();
        notes = new System.Collections.Generic.List<NodeScope>();
        // Summed once here, so later calls to SetTopMargin, SetLeftMargin or SetBottomMargin leave
        // it as it was unless SetCombinedMargin is called.
        combinedMargin = topMargin + leftMargin + bottomMargin;
    }
    /// <summary>
    /// Returns the stored list itself, so adding or removing through it changes this object's
    /// contents; the other list getters behave the same way.
    /// </summary>
    public System.Collections.Generic.List<DrawingSettings> GetItems()
    {
        return items;
    }
    public System.Collections.Generic.List<ParseItem> GetSections()
    {
        return sections;
    }
    public System.Collections.Generic.List<SheetPartData> GetRows()
    {
        return rows;
    }
    public System.Collections.Generic.List<NodeScope> GetNotes()
    {
        return notes;
    }
    public string GetLabel()
    {
        return label;
    }
    public void SetLabel(string value)
    {
        label = value;
    }
    public int GetCombinedMargin()
    {
        return combinedMargin;
    }
    /// <summary>
    /// Replaces the sum taken in the constructor; nothing recomputes it from the margins
    /// afterwards.
    /// </summary>
    public void SetCombinedMargin(int value)
    {
        combinedMargin = value;
    }
    public int GetPageWidth()
    {
        return pageWidth;
    }
    public void SetPageWidth(int value)
    {
        pageWidth = value;
    }
    public int GetPageHeight()
    {
        return pageHeight;
    }
    public void SetPageHeight(int value)
    {
        pageHeight = value;
    }
    public int GetLeftMargin()
    {
        return leftMargin;
    }
    public void SetLeftMargin(int value)
    {
        leftMargin = value;
    }
    public int GetBottomMargin()
    {
        return bottomMargin;
    }
    public void SetBottomMargin(int value)
    {
        bottomMargin = value;
    }
    public int GetRightMargin()
    {
        return rightMargin;
    }
    public void SetRightMargin(int value)
    {
        rightMargin = value;
    }
    public int GetGutter()
    {
        return gutter;
    }
    public void SetGutter(int value)
    {
        gutter = value;
    }
    public int GetSpacing()
    {
        return spacing;
    }
    public void SetSpacing(int value)
    {
        spacing = value;
    }
    public int GetFooterHeight()
    {
        return footerHeight;
    }
    public void SetFooterHeight(int value)
    {
        footerHeight = value;
    }
    public int GetTopMargin()
    {
        return topMargin;
    }
    /// <summary>
    /// The combined margin keeps the sum taken at construction whatever is set here.
    /// </summary>
    public void SetTopMargin(int value)
    {
        topMargin = value;
    }
}
