/// <summary>
/// Graphics element contract extending the graphics node, document node and node base interfaces.
/// It exposes named items, a text node, bounds, style, three attribute collections and twelve
/// numbered measure getters. Only the label, mode and context have setters, and IsReady reports
/// readiness.
/// </summary>
internal interface IGraphicsElement : IGraphicsNode, IDocumentNode, INodeBase
{
    INamedItem GetItem();
    INamedItem GetLabel();
    void SetLabel(INamedItem _viewbox);
    string GetReference();
    ITextNode GetTextNode();
    INamedItem GetExtent();
    IMeasurable2 GetMeasure1();
    wtr GetStyle();
    IBounds GetBounds();
    IMeasurable2 GetMeasure2();
    IMeasurable2 GetMeasure3();
    IMeasurable2 GetMeasure4();
    IMeasurable2 GetMeasure5();
    IMeasurable2 GetMeasure6();
    IMeasurable2 GetMeasure7();
    IMeasurable2 GetMeasure8();
    IMeasurable2 GetMeasure9();
    IMeasurable2 GetMeasure10();
    IMeasurable2 GetMeasure11();
    IMeasurable2 GetMeasure12();
    IAttributeCollection GetAttributes1();
    IAttributeCollection GetAttributes2();
    IAttributeCollection GetAttributes3();
    tbs GetMode();
    void SetMode(tbs _mode);
    INamedNodeCollection GetNodes();
    INamedItem GetDimension();
    INamedNodeCollection GetChildNodes();
    aaez GetContext();
    void SetContext(aaez _context);
    bool IsReady();
}
