/*
 * Document element wrapping an AffineMatrix of six numbers: scale X, shear Y, shear X, scale Y,
 * translate X and translate Y. Nearly every public method forwards to that matrix, and scale,
 * translate, rotate, skew, multiply and reset change it in place. The static FromElement and
 * FromNode read a matrix from XML, either from an attribute's text or from a single matching child
 * element. Equality compares the six components. ToString writes them comma-separated in the same
 * order the constructor takes them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Xml;

internal sealed partial class TransformElement : IElement
{
    /// <summary>
    /// Set once by the static constructor from the hash code of a new TransformBase.
    /// </summary>
    internal static readonly int hashSeed;
    private AffineMatrix matrix;

    #region Constructors

    /// <summary>
    /// The six values are passed to AffineMatrix in the same order they are received.
    /// </summary>
    internal TransformElement(Document document, float scaleX, float shearY, float shearX, float scaleY, float translateX, float translateY) : base(document)
    {
        matrix = new AffineMatrix(scaleX, shearY, shearX, scaleY, translateX, translateY);
    }

    static TransformElement()
    {
        hashSeed = new TransformBase().GetHashCode();
    }

    #endregion

    #region Methods

    internal static AffineMatrix FromElement(XmlElement destElem, Document doc)
    {
        // The element must have the expected name and carry the matrix attribute. Either failure
        // throws ArgumentException, formatted with the parent element's name.
        if (destElem.Name != StringTable.Lookup(-1427682552))
        {
            throw new ArgumentException(String.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427629349), destElem.ParentNode.Name));
        }

        if (!destElem.HasAttribute(StringTable.Lookup(-1427465399)))
        {
            throw new ArgumentException(String.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427629349), destElem.ParentNode.Name));
        }

        AffineMatrix initValue = XmlHelper.ParseMatrix(destElem.GetAttribute(StringTable.Lookup(-1427465399)), doc);
        return initValue;
    }

    internal static AffineMatrix FromNode(XmlNode destElem, Document doc)
    {
        // An attribute node is parsed straight from its text. An element instead must contain
        // exactly one child matched by the query below.
        bool isAttribute = destElem is XmlAttribute;

        if (isAttribute)
        {
            AffineMatrix result = XmlHelper.ParseMatrix(((XmlAttribute) destElem).Value, doc);
            return result;
        }

        if (!destElem.HasChildNodes)
        {
            throw new ArgumentException(String.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427682552), destElem.ParentNode.Name));
        }

        // The query runs with the namespace manager from the document's load context, so prefixes
        // resolve the same way they did while loading.
        XmlNodeList destNode = ((XmlElement) destElem).SelectNodes(StringTable.Lookup(-1427682522), doc.GetLoadContext().Value.GetSettings().GetNamespaceManager());
        // Zero matches and more than one match throw the same error. With exactly one match,
        // FromElement still checks that child's name and attribute.
        if (destNode.Count == 0 || destNode.Count > 1)
        {
            throw new ArgumentException(String.Format(StringTable.Lookup(-1427701511), StringTable.Lookup(-1427682552), destElem.ParentNode.Name));
        }

        XmlElement destinationElement = (XmlElement) destNode[0];
        AffineMatrix initValue = FromElement(destinationElement, doc);

        return initValue;
    }

    internal override void ReadXml(XmlElement destContent)
    {

    }

    public float ScaleX()
    {
        return matrix.ScaleX();
    }

    public float ShearY()
    {
        return matrix.ShearY();
    }

    public float ShearX()
    {
        return matrix.ShearX();
    }

    public float ScaleY()
    {
        return matrix.ScaleY();
    }

    public float TranslateX()
    {
        return matrix.TranslateX();
    }

    public float TranslateY()
    {
        return matrix.TranslateY();
    }

    public bool IsIdentity()
    {
        return matrix.IsIdentity();
    }

    public void TransformPoints(PointF[] points, int offset, int count)
    {
        matrix.TransformPoints(points, offset, count);
    }

    public PointF TransformPoint(PointF point)
    {
        return matrix.TransformPoint(point);
    }

    public void TransformPoints(PointF[] points)
    {
        matrix.TransformPoints(points);
    }

    public RectangleF TransformRectangle(RectangleF rectangle)
    {
        return matrix.TransformRectangle(rectangle);
    }

    public void Scale(float scaleX, float scaleY, MatrixOrder order)
    {
        matrix.Scale(scaleX, scaleY, order);
    }

    public void Scale(float scaleX, float scaleY)
    {
        matrix.Scale(scaleX, scaleY);
    }

    public void Translate(float offsetX, float offsetY, MatrixOrder order)
    {
        matrix.Translate(offsetX, offsetY, order);
    }

    public void Translate(float offsetX, float offsetY)
    {
        matrix.Translate(offsetX, offsetY);
    }

    /// <summary>
    /// A System.Drawing Matrix is converted by taking Elements[0] to Elements[3] as the linear part
    /// and OffsetX and OffsetY as the translation, in the constructor's order.
    /// </summary>
    public void Multiply(Matrix other, MatrixOrder order)
    {
        matrix.Multiply(new AffineMatrix(other.Elements[0], other.Elements[1], other.Elements[2], other.Elements[3], other.OffsetX, other.OffsetY), order);
    }

    public void Multiply(Matrix other)
    {
        matrix.Multiply(new AffineMatrix(other.Elements[0], other.Elements[1], other.Elements[2], other.Elements[3], other.OffsetX, other.OffsetY));
    }

    public void Multiply(TransformElement other, MatrixOrder order)
    {
        matrix.Multiply(other.GetMatrix(), order);
    }

    public void Multiply(TransformElement other)
    {
        matrix.Multiply(other.GetMatrix());
    }

    public void Skew(double angleX, double angleY)
    {
        matrix.Skew(angleX, angleY);
    }

    public void Rotate(float angle, MatrixOrder order)
    {
        matrix.Rotate(angle, order);
    }

    public void Rotate(float angle)
    {
        matrix.Rotate(angle);
    }

    public void RotateAt(float angle, PointF point, MatrixOrder order)
    {
        matrix.RotateAt(angle, point, order);
    }

    public void RotateAt(float angle, PointF point)
    {
        matrix.RotateAt(angle, point);
    }

    public void Reset()
    {
        matrix.Reset();
    }

    #endregion

    #region Operators

    /// <summary>
    /// The hash is taken from the matrix itself, not from the six floats that ValueEquals compares.
    /// </summary>
    public override int GetHashCode()
    {
        return matrix.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        var m = obj as TransformElement;
        if (m == null)
            return false;

        return TransformElement.ValueEquals(this, m);
    }

    public static bool ValueEquals(TransformElement a, TransformElement b)
    {
        // The same reference is equal, and this includes two nulls.
        if (ReferenceEquals(a, b))
            return true;
        // The casts to object skip the overloaded == operator, which would otherwise call back
        // into ValueEquals without end. If exactly one side is null, the result is false.
        if ((object)a == null || (object)b == null)
            return false;
        // float.Equals is used, so a NaN component equals NaN, unlike with ==, while 0 and -0
        // still compare equal.
        return a.ScaleX().Equals(b.ScaleX()) && a.ShearY().Equals(b.ShearY()) && a.ShearX().Equals(b.ShearX()) && a.ScaleY().Equals(b.ScaleY()) && a.TranslateX().Equals(b.TranslateX()) && a.TranslateY().Equals(b.TranslateY());
    }

    public static bool operator ==(TransformElement a, TransformElement b)
    {
        // Both operators delegate to ValueEquals, so a null on either side is handled without
        // throwing.
        return ValueEquals(a, b);
    }

    public static bool operator !=(TransformElement a, TransformElement b)
    {
        return !ValueEquals(a, b);
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        // The components follow the constructor's order, so a matrix with components 1, 0, 0, 1,
        // 10, 5 is written as those six values, each formatted by FormatNumber and joined by
        // commas.
        sb.Append(FormatUtil.FormatNumber(ScaleX())).Append(',');
        sb.Append(FormatUtil.FormatNumber(ShearY())).Append(',');
        sb.Append(FormatUtil.FormatNumber(ShearX())).Append(',');
        sb.Append(FormatUtil.FormatNumber(ScaleY())).Append(',');
        sb.Append(FormatUtil.FormatNumber(TranslateX())).Append(',');
        sb.Append(FormatUtil.FormatNumber(TranslateY()));
        return sb.ToString();
    }

    #endregion

    #region Copying

    internal override void Accept(IVisitor visitor)
    {
        visitor.VisitTransform(this);
    }

    internal AffineMatrix GetMatrix()
    {
        return matrix;
    }

    public TransformElement Clone()
    {
        // Clone always requests a deep copy within the same owner document.
        return (TransformElement) Copy(true, OwnerDocument);
    }

    internal override IElement CreateCopy(bool deep, Document document)
    {
        VerifyAccess();
        // The deep flag is not consulted here: every copy is an element constructed from this
        // matrix for the target document.
        return new TransformElement(document, matrix);
    }

    internal override void CopyStateFrom(IElement source)
    {
    }

    #endregion
}
