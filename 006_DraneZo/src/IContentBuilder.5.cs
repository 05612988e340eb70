/*
 * Builder with getters for many parts of the content, setters for layout, items and text, node
 * insertion, translation, and a Begin/End pair.
 */
#pragma warning disable 1591

internal interface IContentBuilder
{
    ITimestampedResource GetTimestamp();

    IElementLookup2 GetResources();

    IDoubleSet GetFillColors();

    IDoubleSet GetStrokeColors();

    IDoubleSet GetDashArray();

    IDoubleSet GetBounds();

    IDoubleSet GetMatrix();

    IPropertyDictionary GetProperties();

    IDomNode GetRoot();

    INumericValue2 GetWidth();

    IPropertyDictionary GetAttributes();

    IAttributeMap2 GetAttributeMap();

    INodeList GetChildren();

    INumericValue2 GetHeight();

    ILayoutSet GetLayout();

    void SetLayout(ILayoutSet layout);

    INodeList GetItems();

    void SetItems(INodeList items);

    IPropertyDictionary GetOptions();

    IAttributeMap2 GetAttributeEntries();

    IPropertyDictionary GetExtensions();

    INumericValue2 GetRotation();

    IElementNode GetElement();

    INumericValue2 GetIndex();

    IPropertyDictionary GetStyles();

    ITextValue2 GetText();

    void SetText(ITextValue2 text);

    ITextValue2 GetTitle();

    IPropertyDictionary GetAnnotations();

    INumericValue2 GetCount();

    INodeList GetKids();

    /// <summary>
    /// The second overload takes an int position as well as the node.
    /// </summary>
    void Add(IShapeNode node);

    void Add(int index, IShapeNode node);

    void Translate(double x, double y);

    /// <summary>
    /// Same operation as the x/y overload, with the offset packed into a PointValue.
    /// </summary>
    void Translate(PointValue offset);

    void Begin();

    void End();
}
