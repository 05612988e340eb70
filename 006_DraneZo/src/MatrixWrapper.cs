/*
 * Wraps a six-element affine matrix (four linear terms plus an X and Y offset) in a TreeNode4 so
 * it can be built from XML, transformed, compared and cloned. The static FromXml overloads either
 * parse an attribute value directly or find exactly one child element that carries the matrix
 * attribute, and both paths end in SvgParser.ParseMatrix. The query, transform and multiply
 * members forward to the inner matrix field. Equality and ToString both walk the six elements in
 * the same fixed order. Duplicate goes through CreateChild to build a new wrapper around the
 * current matrix.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

internal sealed partial class MatrixWrapper : TreeNode4
{
    /// <summary>
    /// The arguments follow row order: m11 and m12 form the first row, m21 and m22 form the second,
    /// and dx and dy are the translation.
    /// </summary>
    internal MatrixWrapper(ResourceRegistry4 schema, float m11, float m12, float m21, float m22, float dx, float dy) : base(schema)
    {
        matrix = new(m11, m12, m21, m22, dx, dy);
    }

    static MatrixWrapper()
    {
        // Computed once for the type, from a default-constructed TransformMatrix4.
        defaultHash = new TransformMatrix4().GetHashCode();
    }

    /// <summary>
    /// Both checks throw the same ArgumentException format, filled with a fixed name and the parent
    /// node's name, so the message does not tell a wrong element name apart from a missing
    /// attribute.
    /// </summary>
    internal static IElementInfo FromXml(XmlElement element, ResourceRegistry4 schema)
    {
        if (element.Name != StringDecoder2.GetString(1581241963))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), StringDecoder2.GetString(1580238741), element.ParentNode.Name));
        }

        if (!element.HasAttribute(StringDecoder2.GetString(1580336656)))
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), StringDecoder2.GetString(1580238741), element.ParentNode.Name));
        }

        var matrix = SvgParser.ParseMatrix(element.GetAttribute(StringDecoder2.GetString(1580336656)), schema);
        return matrix;
    }

    /// <summary>
    /// An attribute is parsed straight from its value. Any other node must have children and must
    /// yield exactly one match for the selection, which uses the current document's namespace
    /// manager, so both zero matches and two matches throw.
    /// </summary>
    internal static IElementInfo FromXml(XmlNode node, ResourceRegistry4 schema)
    {
        if (node is XmlAttribute attribute)
        {
            return SvgParser.ParseMatrix(attribute.Value, schema);
        }

        if (!node.HasChildNodes)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), StringDecoder2.GetString(1581241963), node.ParentNode.Name));
        }

        var matrixElements = ((XmlElement)node).SelectNodes(StringDecoder2.GetString(1581241969), schema.GetCurrentOtherStack().Value.GetDocument().GetNamespaceManager());
        if (matrixElements.Count == 0 || matrixElements.Count > 1)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450), StringDecoder2.GetString(1581241963), node.ParentNode.Name));
        }

        var matrixElement = (XmlElement)matrixElements[0];
        // Delegates to the element overload, which checks the element's name and attribute again
        // before parsing.
        var matrix = FromXml(matrixElement, schema);

        return matrix;
    }

    /// <summary>
    /// Does nothing; the matrix comes only from a constructor or from FromXml.
    /// </summary>
    internal override void LoadFromXml(XmlElement parentNode) { }

    /// <summary>
    /// These six accessors, and the transform methods below, forward straight to the inner matrix
    /// with the same arguments.
    /// </summary>
    public float M11()
    {
        var result = matrix.M11();
        return result;
    }

    public float M12()
    {
        var result = matrix.M12();
        return result;
    }

    public float M21()
    {
        var result = matrix.M21();
        return result;
    }

    public float M22()
    {
        var result = matrix.M22();
        return result;
    }

    public float OffsetX()
    {
        var result = matrix.OffsetX();
        return result;
    }

    public float OffsetY()
    {
        var result = matrix.OffsetY();
        return result;
    }

    public bool IsInvertible()
    {
        var result = matrix.IsInvertible();
        return result;
    }

    public void TransformPoints(PointF[] pts, int offset, int numberOfPoints)
    {
        matrix.TransformPoints(pts, offset, numberOfPoints);
    }

    public PointF TransformPoint(PointF pt)
    {
        var result = matrix.TransformPoint(pt);
        return result;
    }

    public void TransformPoints(PointF[] pts)
    {
        matrix.TransformPoints(pts);
    }

    public RectangleF TransformRectangle(RectangleF rect)
    {
        var result = matrix.TransformRectangle(rect);
        return result;
    }

    public void Translate(float offsetX, float offsetY, MatrixOrder order)
    {
        matrix.Translate(offsetX, offsetY, order);
    }

    public void Translate(float offsetX, float offsetY)
    {
        matrix.Translate(offsetX, offsetY);
    }

    public void Scale(float scaleX, float scaleY, MatrixOrder order)
    {
        matrix.Scale(scaleX, scaleY, order);
    }

    public void Scale(float scaleX, float scaleY)
    {
        matrix.Scale(scaleX, scaleY);
    }

    /// <summary>
    /// The parameter shadows the field, hence the use of this.matrix. The System.Drawing matrix is
    /// copied element by element: indices 0 to 3 of Elements are M11, M12, M21 and M22, and the
    /// offsets are read separately.
    /// </summary>
    public void Multiply(Matrix matrix, MatrixOrder order)
    {
        this.matrix.Multiply(new IElementInfo(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.OffsetX, matrix.OffsetY), order);
    }

    public void Multiply(Matrix matrix)
    {
        this.matrix.Multiply(new IElementInfo(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.OffsetX, matrix.OffsetY));
    }

    /// <summary>
    /// A wrapper argument supplies its stored inner matrix, as returned by AsNativeMatrix, with no
    /// element-by-element copy.
    /// </summary>
    public void Multiply(MatrixWrapper matrix, MatrixOrder order)
    {
        this.matrix.Multiply(matrix.AsNativeMatrix(), order);
    }

    public void Multiply(MatrixWrapper matrix)
    {
        this.matrix.Multiply(matrix.AsNativeMatrix());
    }

    public void Shear(double x, double y)
    {
        matrix.Shear(x, y);
    }

    public void Rotate(float angle, MatrixOrder order)
    {
        matrix.Rotate(angle, order);
    }

    public void Rotate(float angle)
    {
        matrix.Rotate(angle);
    }

    public void RotateAt(float angle, PointF center, MatrixOrder order)
    {
        matrix.RotateAt(angle, center, order);
    }

    public void RotateAt(float angle, PointF center)
    {
        matrix.RotateAt(angle, center);
    }

    public void Invert()
    {
        matrix.Invert();
    }

    public override int GetHashCode()
    {
        var result = matrix.GetHashCode();
        return result;
    }

    /// <summary>
    /// Any object that is not a MatrixWrapper, including null, compares unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
        var matrix = obj as MatrixWrapper;
        if (matrix == null) {
            return false;
        }

        var result = AreEqual(this, matrix);
        return result;
    }

    /// <summary>
    /// Reference equality is tested first and covers two nulls or the same instance. Otherwise the
    /// six elements are compared in order, and the first mismatch ends the check. float.Equals is
    /// used, so two NaN elements count as equal, whereas == would return false for NaN.
    /// </summary>
    public static bool AreEqual(MatrixWrapper matrix1, MatrixWrapper matrix2)
    {
        bool result;
        float firstElem;
        if (ReferenceEquals(matrix1, matrix2))
        {
            result = true;
        }
        else if (matrix1 is null)
        {
            result = false;
        }
        else if (matrix2 is null)
        {
            result = false;
        }
        else
        {
            firstElem = matrix1.M11();
            if (firstElem.Equals(matrix2.M11()))
            {
                firstElem = matrix1.M12();
                if (firstElem.Equals(matrix2.M12()))
                {
                    firstElem = matrix1.M21();
                    if (firstElem.Equals(matrix2.M21()))
                    {
                        firstElem = matrix1.M22();
                        if (firstElem.Equals(matrix2.M22()))
                        {
                            firstElem = matrix1.OffsetX();
                            if (firstElem.Equals(matrix2.OffsetX()))
                            {
                                firstElem = matrix1.OffsetY();
                                result = firstElem.Equals(matrix2.OffsetY());
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// Both operators go through AreEqual, which tests for null with is and ReferenceEquals, so the
    /// overloaded operators never call themselves.
    /// </summary>
    public static bool operator ==(MatrixWrapper matrix1, MatrixWrapper matrix2)
    {
        var result = AreEqual(matrix1, matrix2);
        return result;
    }

    public static bool operator !=(MatrixWrapper matrix1, MatrixWrapper matrix2)
    {
        var result = !AreEqual(matrix1, matrix2);
        return result;
    }

    /// <summary>
    /// Writes the six elements in the same order that AreEqual compares them, each formatted by
    /// ValueConverter5.FormatFloatRound and separated by a single comma with no spaces.
    /// </summary>
    public override string ToString()
    {
        var nstring = new System.Text.StringBuilder();
        nstring.Append(ValueConverter5.FormatFloatRound(M11()))
            .Append(',')
            .Append(ValueConverter5.FormatFloatRound(M12()))
            .Append(',')
            .Append(ValueConverter5.FormatFloatRound(M21()))
            .Append(',')
            .Append(ValueConverter5.FormatFloatRound(M22()))
            .Append(',')
            .Append(ValueConverter5.FormatFloatRound(OffsetX()))
            .Append(',')
            .Append(ValueConverter5.FormatFloatRound(OffsetY()));
        var result = nstring.ToString();
        return result;
    }

    /// <summary>
    /// Dispatches to the visitor's OnClip with this wrapper.
    /// </summary>
    internal override void Accept(ContentVisitorBase visitor)
    {
        visitor.OnClip(this);
    }

    internal IElementInfo AsNativeMatrix()
    {
        var result = matrix;
        return result;
    }

    /// <summary>
    /// Clones through CreateChild with strict set to true and the context3 registry.
    /// </summary>
    public MatrixWrapper Duplicate()
    {
        var result = (MatrixWrapper)CreateChild(true, context3);
        return result;
    }

    /// <summary>
    /// EnsureValid runs before the inner matrix is read. The strict flag plays no part in this
    /// override.
    /// </summary>
    internal override TreeNode4 CreateChild(bool strict, ResourceRegistry4 schema)
    {
        EnsureValid();
        TreeNode4 result = new MatrixWrapper(schema, matrix);
        return result;
    }

    /// <summary>
    /// Does nothing; a MatrixWrapper takes no children through this method.
    /// </summary>
    internal override void AddChild(TreeNode4 clone) { }
}
