/*
 * Broad PDF document model. Most members are getters for catalog parts such as metadata, page
 * root, resources, names, outline, bookmarks and widgets. Annotation, action and outline are the
 * only parts with setters. It also takes items by append or by index insert, point and move-to
 * drawing input, and BeginScope and EndScope calls.
 */
using DraneZo;

internal interface IPdfDocumentModel
{
    IMetadata GetMetadata();

    IDocumentNodeMap GetCatalog();

    IMatrix2 GetPageRoot();

    IMatrix2 GetNodeA();

    IMatrix2 GetNodeB();

    IMatrix2 GetNodeC();

    IMatrix2 GetNodeD();

    BorderStyle2 GetColorSpace();

    IPdfObject GetFontResource();

    INumericValue2 GetFontName();

    BorderStyle2 GetOptionalContent();

    INamedNodeMap GetEncoding();

    INodeList3 GetFilter();

    INumericValue2 GetContentName();

    IPdfDictionary GetAnnotation();

    void SetAnnotation(IPdfDictionary annotation);

    INodeList3 GetAction();

    void SetAction(INodeList3 actions);

    BorderStyle2 GetShading();

    INamedNodeMap GetMatrix();

    BorderStyle2 GetPattern();

    INumericValue2 GetExtGState();

    IDocumentNode5 GetXObject();

    INumericValue2 GetProperties();

    BorderStyle2 GetNames();

    ITextLabel GetOutline();

    void SetOutline(ITextLabel outline);

    ITextLabel GetBookmark();

    BorderStyle2 GetDestination();

    INumericValue2 GetPageLabels();

    INodeList3 GetWidget();

    void AddItem(IParagraphState item);

    void InsertItem(int index, IParagraphState item);

    void MoveTo(double x, double y);

    void AddPoint(IPoint3 point);

    void BeginScope();

    void EndScope();
}
