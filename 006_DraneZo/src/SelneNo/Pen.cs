/*
 * Describes how a stroke is drawn: a Pen pairs a Brush, which supplies the fill, with a width and
 * line settings such as caps, joins, dashes, alignment, a compound array and a transform matrix.
 * Every color overload of the constructor ends in the brush-based one, so a color pen holds a new
 * SolidBrush. Most setters store their value without checks; only SetTransform and SetDashPattern
 * reject input. Array and matrix fields are held by reference, so the transform helpers and any
 * caller holding one of these objects all act on the same instance.
 */
using System;
using SelneNo.Brushes;

namespace SelneNo
{
    /// <summary>
    /// Binary serialization walks every field below, so the brush, matrix and custom cap objects a
    /// pen holds are serialized along with it.
    /// </summary>
    [Serializable()]
    sealed class Pen : TransparencySupporter
    {
        #region [Fields...]

        /// <summary>
        /// May be null, because neither the brush constructor nor SetBrush checks it. In that case
        /// GetPenType reports SolidColor.
        /// </summary>
        Brush brush;
        float width;
        /// <summary>
        /// Enum fields without an initializer start at the zero value of their enum.
        /// </summary>
        LineCap startCap;
        LineCap endCap;
        DashCap dashCap;
        LineJoin lineJoin;
        CustomLineCap customStartCap;
        CustomLineCap customEndCap;
        PenAlignment alignment;

        /// <summary>
        /// Starts at 10. SetMiterLimit accepts any value, including zero or negative ones.
        /// </summary>
        float miterLimit = 10.0f;
        /// <summary>
        /// Each pen creates its own matrix at construction, and the transform helpers below change
        /// this object in place.
        /// </summary>
        Matrix transform = new Matrix();

        DashStyle dashStyle;
        float dashOffset;
        /// <summary>
        /// Stored and returned by reference, so editing an array passed to or returned from the pen
        /// changes the pen's pattern.
        /// </summary>
        float[] dashPattern = new float[] { 1f };
        float[] compoundArray = new float[] { 1f };
        #endregion

        #region [Constructors...]

        /// <summary>
        /// Width defaults to 1. For example, Pen(color) runs Pen(color, 1f), which runs Pen(new
        /// SolidBrush(color), 1f).
        /// </summary>
        public Pen(Color color) : this(color, 1f) { }

        public Pen(Color color, float width)
            : this(new SelneNo.Brushes.SolidBrush(color), width)
        {
        }

        public Pen(Brush brush) : this(brush, 1f) { }

        public Pen(Brush brush, float width)
        {
            this.brush = brush;
            this.width = width;
        }
        #endregion

        #region [Methods...]

        public float GetWidth()
        {
            return width;
        }

        public void SetWidth(float width)
        {
            this.width = width;
        }

        public LineCap GetStartCap()
        {
            return startCap;
        }

        public void SetStartCap(LineCap startCap)
        {
            this.startCap = startCap;
        }

        public LineCap GetEndCap()
        {
            return endCap;
        }

        public void SetEndCap(LineCap endCap)
        {
            this.endCap = endCap;
        }

        public DashCap GetDashCap()
        {
            return dashCap;
        }

        public void SetDashCap(DashCap dashCap)
        {
            this.dashCap = dashCap;
        }

        public LineJoin GetLineJoin()
        {
            return lineJoin;
        }

        public void SetLineJoin(LineJoin lineJoin)
        {
            this.lineJoin = lineJoin;
        }

        public CustomLineCap GetCustomStartCap()
        {
            return customStartCap;
        }

        public void SetCustomStartCap(CustomLineCap customStartCap)
        {
            this.customStartCap = customStartCap;
        }

        public CustomLineCap GetCustomEndCap()
        {
            return customEndCap;
        }

        public void SetCustomEndCap(CustomLineCap customEndCap)
        {
            this.customEndCap = customEndCap;
        }

        public float GetMiterLimit()
        {
            return miterLimit;
        }

        public void SetMiterLimit(float miterLimit)
        {
            this.miterLimit = miterLimit;
        }

        public PenAlignment GetAlignment()
        {
            return alignment;
        }

        public void SetAlignment(PenAlignment alignment)
        {
            this.alignment = alignment;
        }

        public Matrix GetTransform()
        {
            return transform;
        }

        /// <summary>
        /// Stores the caller's matrix itself rather than a copy, so later transform helper calls
        /// act on the caller's object.
        /// </summary>
        public void SetTransform(Matrix transform)
        {
            if (transform == null)
            {
                throw new ArgumentNullException("transform");
            }

            this.transform = transform;
        }

        #endregion

        #region [Functions...]

        /// <summary>
        /// The first matching check wins. Because 'is' is false for null, a null brush falls
        /// through to SolidColor, as does any brush type not listed here.
        /// </summary>
        public PenType GetPenType()
        {
            if (brush is HatchBrush)
            {
                return PenType.HatchFill;
            }
            else if (brush is LinearGradientBrushBase)
            {
                return PenType.LinearGradient;
            }
            else if (brush is PathGradientBrushBase)
            {
                return PenType.PathGradient;
            }
            else if (brush is TextureBrush)
            {
                return PenType.TextureFill;
            }
            else
            {
                return PenType.SolidColor;
            }
        }

        public Color GetColor()
        {
            SolidBrush sb = brush as SolidBrush;
            if (sb != null)
            {
                return sb.GetColor();
            }

            throw new NotImplementedException();
        }

        public void SetColor(Color color)
        {
            SolidBrush sb = brush as SolidBrush;
            if (sb != null)
            {
                // Changes the brush object itself, so anything else that references the same brush
                // also sees the new color.
                sb.SetColor(color);
                return;
            }

            throw new NotImplementedException();
        }

        public Brush GetBrush()
        {
            return brush;
        }

        public void SetBrush(Brush brush)
        {
            this.brush = brush;
        }

        public DashStyle GetDashStyle()
        {
            return dashStyle;
        }

        public void SetDashStyle(DashStyle dashStyle)
        {
            this.dashStyle = dashStyle;

        }

        public float GetDashOffset()
        {
            return dashOffset;
        }

        public void SetDashOffset(float dashOffset)
        {
            this.dashOffset = dashOffset;
        }

        public float[] GetDashPattern()
        {
            return dashPattern;
        }

        /// <summary>
        /// Null and empty arrays are rejected, so the pattern keeps at least one entry. Element
        /// values are not checked: { 3f, 1f } and { -1f } are both accepted.
        /// </summary>
        public void SetDashPattern(float[] dashPattern)
        {
            if (dashPattern == null)
            {
                throw new ArgumentNullException("dashPattern");
            }
            if (dashPattern.Length == 0)
            {
                throw new ArgumentException("Empty 'dashPattern' not valid.");
            }


            this.dashPattern = dashPattern;
        }

        public float[] GetCompoundArray()
        {
            return compoundArray;
        }

        /// <summary>
        /// Unlike SetDashPattern, nothing is checked here. A null or empty array is stored as
        /// given, and GetCompoundArray then returns it unchanged.
        /// </summary>
        public void SetCompoundArray(float[] compoundArray)
        {
            this.compoundArray = compoundArray;
        }

        /// <summary>
        /// Sets the three cap fields in one call. The custom start and end caps are left as they
        /// were.
        /// </summary>
        public void SetLineCap(LineCap startCap, LineCap endCap, DashCap dashCap)
        {
            this.startCap = startCap;
            this.endCap = endCap;
            this.dashCap = dashCap;
        }
        /// <summary>
        /// This helper and the ones below forward to the pen's current matrix, which is either the
        /// one created with the pen or the one last passed to SetTransform.
        /// </summary>
        public void ResetTransform()
        {
            this.transform.Reset();
        }

        public void MultiplyTransform(Matrix matrix)
        {
            this.transform.Multiply(matrix);
        }

        /// <summary>
        /// The overloads that take a MatrixOrder pass it on to the matrix. The shorter overloads
        /// call the matrix's own overload without an order.
        /// </summary>
        public void MultiplyTransform(Matrix matrix, MatrixOrder order)
        {
            this.transform.Multiply(matrix, order);
        }

        public void ScaleTransform(float sx, float sy)
        {
            this.transform.Scale(sx, sy);
        }

        public void ScaleTransform(float sx, float sy, MatrixOrder order)
        {
            this.transform.Scale(sx, sy, order);
        }

        public void TranslateTransform(float dx, float dy)
        {
            this.transform.Translate(dx, dy);
        }

        public void TranslateTransform(float dx, float dy, MatrixOrder order)
        {
            this.transform.Translate(dx, dy, order);
        }

        public void ShearTransform(float sx)
        {
            this.transform.Shear(sx);
        }

        public void ShearTransform(float sx, MatrixOrder order)
        {
            this.transform.Shear(sx, order);
        }
        #endregion
    }
}
