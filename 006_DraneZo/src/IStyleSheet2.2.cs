/// <summary>
/// Drawing context and document node that exposes named values for state, label, kind and id. It
/// holds integer values for flags and for effects such as shadow, blur, spread, offsets, opacity,
/// rotation, size, glow and border. It also provides fill, stroke and font sources, a matrix, a
/// range, property and extension dictionaries, settable options and owner info, and a hidden flag.
/// </summary>
internal interface IStyleSheet2 : IDrawingContext, IDocumentNode2, IDocumentNode
{
    INamedValue GetState();
    INamedValue GetLabel();
    void SetLabel(INamedValue label);
    string GetText();
    ContentObject GetTitle();
    INamedValue GetKind();
    IntegerValue2 GetFlags();
    TransformMatrix GetMatrix();
    INumericRange GetRange();
    IntegerValue2 GetShadow();
    IntegerValue2 GetBlur();
    IntegerValue2 GetSpread();
    IntegerValue2 GetOffsetX();
    IntegerValue2 GetOffsetY();
    IntegerValue2 GetOpacity();
    IntegerValue2 GetRotation();
    IntegerValue2 GetWidth();
    IntegerValue2 GetHeight();
    IntegerValue2 GetGlow();
    IntegerValue2 GetBorder();
    IStyleSource2 GetFill();
    IStyleSource2 GetStroke();
    IStyleSource2 GetFont();
    DisplayOptions GetOptions();
    void SetOptions(DisplayOptions options);
    IObjectDictionary GetProperties();
    INamedValue GetId();
    IObjectDictionary GetExtensions();
    OwnerInfo GetOwnerInfo();
    void SetOwnerInfo(OwnerInfo owner);
    bool IsHidden();
}
