/*
 * Document model made mostly of parameterless getters: a timer, resources, five IShearParams,
 * several color dictionaries, fonts, geometry, path, transform, rotation and layouts. Only clip,
 * matrix and layout have setters here.
 */
using System.Runtime.CompilerServices;

internal interface IDocumentModel
{
    IScopedTimer GetTimer();

    IPropertyMap GetResources();

    IShearParams GetPen();

    IShearParams GetOutline();

    IShearParams GetDash();

    IShearParams GetJoin();

    IShearParams GetMiter();

    IPdfDictionary2 GetFill();

    IDocumentNode GetParent();

    AnnotationList GetFont();

    IPdfDictionary2 GetColor();

    IFieldCollection GetGeometry();

    IElementList GetTransform();

    AnnotationList GetTypeface();

    IDocumentCollection GetClip();

    void SetClip(IDocumentCollection value);

    IElementList GetMatrix();

    void SetMatrix(IElementList value);

    IPdfDictionary2 GetBackground();

    IFieldCollection GetPath();

    IPdfDictionary2 GetForeground();

    AnnotationList GetStroke();

    ITextRun GetBlend();

    AnnotationList GetAltFont();

    IPdfDictionary2 GetOutlineColor();

    ITextNode GetLayout();

    void SetLayout(ITextNode value);

    ITextNode GetDocumentLayout();

    IPdfDictionary2 GetHighlight();

    AnnotationList GetHeadingFont();

    IElementList GetRotation();

    /// <summary>
    /// The second Attach overload takes an int index along with the node.
    /// </summary>
    void Attach(IElementNode2 node);
    void Attach(int index, IElementNode2 node);
    /// <summary>
    /// Resize takes either an explicit width and height as doubles or a single PageUnit.
    /// </summary>
    void Resize(double width, double height);
    void Resize(PageUnit unit);
    /// <summary>
    /// Clear and Flush take no arguments and return nothing, so any effect they have happens only
    /// inside the implementation.
    /// </summary>
    void Clear();
    void Flush();
}
