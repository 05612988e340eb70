/*
 * Node context combining paragraph-state, PDF-object and document-node roles. It reaches up to
 * root, parent, owner and group nodes. It supplies box measures as numeric values, covering edges,
 * size, margin, padding, border, spacing and indent, and point maps for start, end and control
 * points. Parent, transform and dash are the only settable members.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Vector;

internal interface IDocumentContext : IParagraphState, IPdfObject, IDocumentNode
{
    ITextLabel GetRootNode();

    ITextLabel GetParentNode();

    void SetParentNode(ITextLabel parent);

    string GetId();

    IDocumentNode5 GetKind();

    ITextLabel GetOwner2();

    INumericValue2 GetFontSet();

    IFontResource GetResourceMap();

    IMatrix2 GetMatrix();

    INumericValue2 GetLeft();

    INumericValue2 GetTop();

    INumericValue2 GetRight();

    INumericValue2 GetBottom();

    INumericValue2 GetWidthValue();

    INumericValue2 GetHeightValue();

    INumericValue2 GetMargin();

    INumericValue2 GetPadding();

    INumericValue2 GetBorder();

    INumericValue2 GetSpacing();

    INumericValue2 GetIndent();

    INamedNodeMap GetStartPoint();

    INamedNodeMap GetEndPoint();

    INamedNodeMap GetControlPoint();

    ITransform GetTransform();

    void SetTransform(ITransform transform);

    BorderStyle2 GetClipPath();

    ITextLabel GetGroup();

    BorderStyle2 GetSelection();

    IDashPattern GetDash();

    void SetDash(IDashPattern dash);

    bool IsHidden();
}
