/// <summary>
/// Declares the formatting and layout context of a workbook, giving access to styles, five border
/// sides, font, fill, colors, indent, number format, alignment, header, footer, page setup,
/// margins, comments, and operations to write elements, resize, refresh and recalculate.
/// </summary>
internal interface IWorkbookContext
{
    ITimestamped GetTimestamp();
    IPropertyBag2 GetStyles();
    BoundedItem GetTopBorder();
    BoundedItem GetBottomBorder();
    BoundedItem GetLeftBorder();
    BoundedItem GetRightBorder();
    BoundedItem GetInsideBorder();
    IPropertyMap GetFont();
    PdfObject GetFill();
    INumericValue GetColor();
    IPropertyMap GetFormat();
    ISheetNode GetRange();
    INodeList2 GetCellRange();
    INumericValue GetBackColor();
    IScopeDictionary GetValidation();
    /// <summary>
    /// Validation, table and printer are the only members with setters here; every other property
    /// is read-only through this interface.
    /// </summary>
    void SetValidation(IScopeDictionary validation);
    INodeList2 GetTable();
    void SetTable(INodeList2 table);
    IPropertyMap GetHeader();
    ISheetNode GetCondition();
    IPropertyMap GetFooter();
    INumericValue GetIndent();
    ITextBuffer GetNumberFormat();
    INumericValue GetHighlightColor();
    IPropertyMap GetAlignment();
    ITextValue GetPrinter();
    void SetPrinter(ITextValue printer);
    ITextValue GetPageSetup();
    IPropertyMap GetMargin();
    INumericValue GetShadow();
    INodeList2 GetComment();
    /// <summary>
    /// Write and WriteAt both take a visual element; WriteAt also takes an explicit index.
    /// </summary>
    void Write(IVisualElement element);
    void WriteAt(int index, IVisualElement element);
    /// <summary>
    /// Resize takes width and height as two doubles, while ResizeTo takes them bundled in a
    /// SizeInfo.
    /// </summary>
    void Resize(double width, double height);
    void ResizeTo(SizeInfo size);
    void Refresh();
    void Recalculate();
}
