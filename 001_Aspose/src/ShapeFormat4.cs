/*
 * Current drawing state for an ImageReader: bounds, fill and line settings, alignment, transforms,
 * and the selected brush object, fill format and font source. ApplyElementAt swaps in objects from
 * the reader's element table. Pen, brush and font are built lazily and cached, and the setters
 * that affect them clear the cache. Points pass through the world transform first, then through a
 * base transform built from scaleMode, the reader's sas() rectangle and its saq() resolution;
 * GetCombinedTransform returns that product as a new matrix. ResetDefaults, called by the
 * constructor, resets every field except reader, baseTransform and colorTable.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
internal sealed class ShapeFormat4
{
    [FieldFlagAttribute]
    private readonly ImageReader reader;
    /// <summary>
    /// Source rectangle that scale modes 7 and 8 map onto the reader's sas() rectangle.
    /// </summary>
    private RectangleF bounds;
    private FillKind2 fillType;
    private ObjectIndex scaleMode;
    private Color fillColor;
    private Color lineColor;
    private AlignmentFlags alignment;
    private int sequence;
    private FillRule lineDash;
    private LineCapKind2 lineCap;
    private PolyFillMode visibility;
    private ShapeKind3 shapeKind;
    private WrapKind wrapMode;
    private BlendKind blendMode;
    private GradientKind3 gradientKind;
    private DashKind dashKind;
    private JoinKind joinKind;
    private int arrowSize;
    private int repeatCount;
    private Matrix transform;
    private Matrix baseTransform;
    private BrushObject brushObject;
    private FillFormat4 fillFormat;
    private FontSource fontSource;
    private LinePen pen;
    private Brush brush;
    private MeasuredFont font;
    /// <summary>
    /// Target size for scale mode 7. It is used only while hasSize is true; SetSize sets hasSize,
    /// and SetScaleMode and ResetDefaults clear it.
    /// </summary>
    private SizeF normalizedSize;
    private bool hasSize;
    private float widthScale = 1f;
    /// <summary>
    /// Only the sign of heightScale is read here, to flip the vertical alignment offset in
    /// CreateAlignmentMatrix.
    /// </summary>
    private float heightScale = 1f;
    private uint[] colorTable;
    internal ShapeFormat4(ImageReader reader)
    {
        this.reader = reader;
        this.ResetDefaults();
    }
    [BoolFlagAttribute(true)]
    internal void ApplyElementAt(uint index)
    {
        // A null entry is ignored; any kind outside the handled set throws below.
        FormatElement element = this.reader.sau()[index];
        if (element == null)
        {
            return;
        }
        switch (element.qmj())
        {
            case (ElementKind3)2:
                {
                    this.brushObject = (element as BrushObject);
                    // Clearing the pen lets GetPen rebuild it from the new brush object.
                    this.pen = null;
                    return;
                }
            case (ElementKind3)1:
                {
                    this.fillFormat = (element as FillFormat4);
                    this.InvalidateBrush();
                    return;
                }
            // Kinds 10 and 11 are accepted and ignored.
            case (ElementKind3)10:
            case (ElementKind3)11:
                {
                    return;
                }
            case (ElementKind3)6:
                {
                    this.fontSource = (element as FontSource);
                    this.font = null;
                    return;
                }
        }
        throw new InvalidOperationException(StringTable.xjd(-301239223));
    }
    internal void SetLocation(PointF location)
    {
        this.bounds.Location = location;
    }
    internal void SetSize(SizeF size)
    {
        this.bounds.Size = size;
        this.hasSize = true;
    }
    internal void SetNormalizedSize(SizeF size)
    {
        // Example: (4, -10) is stored as (4, -4).
        this.normalizedSize = ShapeFormat4.ToSquareSize(size);
    }
    internal ShapeFormat4 Clone2()
    {
        // MemberwiseClone shares references. Both matrices are copied because ApplyTransform
        // changes transform in place; the brush, pen, font and fill format stay shared.
        ShapeFormat4 copy = (ShapeFormat4)this.MemberwiseClone();
        if (this.transform != null)
        {
            copy.transform = this.transform.Clone();
        }
        if (this.baseTransform != null)
        {
            copy.baseTransform = this.baseTransform.Clone();
        }
        return copy;
    }
    private float GetHorizontalOffset(SizeF size)
    {
        // Only the bits in mask 6 matter: 2 gives the full width, 6 gives half of it, and anything
        // else gives 0.
        switch ((AlignmentFlags)6 & this.alignment)
        {
            case (AlignmentFlags)2:
                {
                    return size.Width;
                }
            case (AlignmentFlags)6:
                {
                    return size.Width / 2f;
                }
        }
        return 0f;
    }
    private float GetVerticalOffset(MeasuredFont measuredFont)
    {
        // Only the bits in mask 24 matter: 0 shifts by the ascent, 8 shifts by the negated
        // descent, and other values give 0.
        switch ((AlignmentFlags)24 & this.alignment)
        {
            case (AlignmentFlags)0:
                {
                    return measuredFont.GetAscent();
                }
            case (AlignmentFlags)8:
                {
                    return -measuredFont.GetDescent();
                }
        }
        return 0f;
    }
    internal Matrix CreateAlignmentMatrix(ref PointF location, SizeF size, MeasuredFont measuredFont)
    {
        Matrix offset = this.GetCombinedTransform();
        // The text offsets are applied inside the combined transform; the vertical offset follows
        // the sign of heightScale.
        offset.Translate(-this.GetHorizontalOffset(size), this.GetVerticalOffset(measuredFont) * (float)Math.Sign(this.GetHeightScale()));
        float[] elements = offset.Elements;
        // Signs of m11, m22, dx and dy, taken from the elements array [m11, m12, m21, m22, dx,
        // dy].
        float[] signs = new float[]
        {
            (float)Math.Sign(elements[0]),
            (float)Math.Sign(elements[3]),
            (float)Math.Sign(elements[4]),
            (float)Math.Sign(elements[5])
        };
        // An offset keeps its sign only on a mirrored axis; otherwise its factor is 1.
        signs[2] = ((signs[0] < 0f) ? signs[2] : 1f);
        signs[3] = ((signs[1] < 0f) ? signs[3] : 1f);
        location = new PointF(signs[0] * location.X, signs[1] * location.Y);
        // Mirroring is moved out of the matrix: the scale entries become their magnitudes, the
        // location is negated instead, and mirrored offsets become positive. Example: elements
        // (-2, 0, 0, 3, -10, 5) with location (4, 6) give location (-4, 6) and matrix (2, 0, 0, 3,
        // 10, 5).
        Matrix result = new Matrix(signs[0] * elements[0], elements[1], elements[2], signs[1] * elements[3], signs[2] * elements[4], signs[3] * elements[5]);
        // Rotates by minus the font source's bdwg() around the location moved back by the vertical
        // offset. The negated location is also returned through ref.
        result.RotateAt(-this.fontSource.bdwg(), new PointF(location.X, location.Y - this.GetVerticalOffset(measuredFont) * (float)Math.Sign(this.GetHeightScale())));
        return result;
    }
    public void ResetDefaults()
    {
        this.bounds = RectangleF.Empty;
        this.fillType = (FillKind2)2;
        this.scaleMode = (ObjectIndex)8;
        this.fillColor = Color.White;
        this.lineColor = Color.Black;
        this.alignment = (AlignmentFlags)0;
        this.sequence = 0;
        this.lineDash = FillRule.Alternate;
        this.lineCap = (LineCapKind2)1;
        this.visibility = (PolyFillMode)13;
        this.shapeKind = (ShapeKind3)3;
        this.wrapMode = (WrapKind)0;
        this.blendMode = (BlendKind)1;
        this.gradientKind = (GradientKind3)0;
        this.dashKind = (DashKind)0;
        this.joinKind = (JoinKind)0;
        this.arrowSize = 4;
        this.repeatCount = 1;
        this.transform = new Matrix();
        this.brushObject = new BrushObject();
        this.fillFormat = new FillFormat4();
        this.fontSource = new FontSource();
        this.pen = new LinePen(this.lineColor);
        this.pen.auma(LineCap.Round);
        this.pen.aumb(LineCap.Round);
        this.pen.aumb(LineJoin.Round);
        this.brush = new SolidBrush(this.fillColor);
        // The default font is a 12-point regular face named by a string-table lookup.
        this.font = MeasuredFont.Create(StringTable.xjd(-301239284), 12f, FontStyle.Regular);
        this.normalizedSize = DefaultSizes.bpic();
        this.hasSize = false;
        this.widthScale = 1f;
        this.heightScale = 1f;
    }
    private void InvalidateBrush()
    {
        // Only hatch (2) and image (240) fills take a back color: the fill color when fillType is
        // 2, otherwise Color.Empty.
        if ((this.fillFormat != null && this.fillFormat.GetFillKind() == (FillStyle)2) || this.fillFormat.GetFillKind() == (FillStyle)240)
        {
            this.fillFormat.SetBackColor((this.GetFillType() == (FillKind2)2) ? this.fillColor : Color.Empty);
        }
        // Nulling the brush makes the next GetBrush rebuild it with the current settings.
        this.brush = null;
    }
    internal LinePen GetPen()
    {
        // Visibility 11 means no outline, so callers get null.
        if (this.visibility == (PolyFillMode)11)
        {
            return null;
        }
        if (this.pen == null)
        {
            // The pen is built from the brush object using the fill color, then cached until
            // ApplyElementAt picks another brush object.
            this.pen = this.brushObject.azwd(this.GetFillColor());
        }
        return this.pen;
    }
    internal Brush GetBrush()
    {
        if (this.brush == null)
        {
            Matrix matrix = new Matrix();
            // In display mode 2 the texture is scaled by aohm()/96. Otherwise it is scaled by
            // 1/m11 and 1/m22 of the combined transform; for example, m11 = 2 and m22 = -4 give
            // Scale(0.5, -0.25).
            if (this.reader.saq().aohw() == (DisplayMode)2)
            {
                float scale = this.reader.saq().aohm() / 96f;
                matrix.Scale(scale, scale);
            }
            else
            {
                matrix.Scale(1f / this.GetCombinedTransform().Elements[0], 1f / this.GetCombinedTransform().Elements[3]);
            }
            // A null result from CreateBrush is not cached, so every call tries to build the brush
            // again.
            this.brush = this.fillFormat.CreateBrush(matrix);
        }
        return this.brush;
    }
    internal MeasuredFont GetFont()
    {
        if (this.font == null)
        {
            this.font = this.fontSource.bdwc();
        }
        return this.font;
    }
    internal RectangleF GetBounds()
    {
        return this.bounds;
    }
    internal Color GetFillColor()
    {
        if (this.fillType == (FillKind2)1)
        {
            // Fill type 1 keeps the RGB values but makes the color fully transparent.
            return Color.FromArgb(0, this.fillColor);
        }
        return this.fillColor;
    }
    internal void SetFillColor(Color color)
    {
        this.fillColor = color;
        this.InvalidateBrush();
    }
    internal FillKind2 GetFillType()
    {
        return this.fillType;
    }
    internal void SetFillType(FillKind2 type)
    {
        this.fillType = type;
        this.InvalidateBrush();
    }
    internal Color GetLineColor()
    {
        return this.lineColor;
    }
    internal void SetLineColor(Color color)
    {
        this.lineColor = color;
    }
    internal AlignmentFlags GetAlignment()
    {
        return this.alignment;
    }
    internal void SetAlignment(AlignmentFlags value)
    {
        this.alignment = value;
    }
    internal ObjectIndex GetScaleMode()
    {
        return this.scaleMode;
    }
    internal void SetScaleMode(ObjectIndex mode)
    {
        this.scaleMode = mode;
        // The normalized size and hasSize are reset here, but the cached base transform stays
        // until UpdateBaseTransform runs.
        this.normalizedSize = DefaultSizes.bpic();
        this.hasSize = false;
    }
    internal FillRule GetLineDash()
    {
        return this.lineDash;
    }
    internal void SetLineDash(FillRule value)
    {
        this.lineDash = value;
    }
    internal LineCapKind2 GetLineCap()
    {
        return this.lineCap;
    }
    internal void SetLineCap(LineCapKind2 value)
    {
        this.lineCap = value;
    }
    internal ShapeKind3 GetShapeKind()
    {
        return this.shapeKind;
    }
    internal void SetShapeKind(ShapeKind3 value)
    {
        this.shapeKind = value;
    }
    internal int GetSequence()
    {
        return this.sequence;
    }
    internal void SetSequence(int value)
    {
        this.sequence = value;
    }
    internal WrapKind GetWrapMode()
    {
        return this.wrapMode;
    }
    internal void SetWrapMode(WrapKind value)
    {
        this.wrapMode = value;
    }
    internal BlendKind GetBlendMode()
    {
        return this.blendMode;
    }
    internal void SetBlendMode(BlendKind value)
    {
        this.blendMode = value;
    }
    internal GradientKind3 GetGradientKind()
    {
        return this.gradientKind;
    }
    internal void SetGradientKind(GradientKind3 value)
    {
        this.gradientKind = value;
    }
    internal DashKind GetDashKind()
    {
        return this.dashKind;
    }
    internal void SetDashKind(DashKind value)
    {
        this.dashKind = value;
    }
    internal int GetArrowSize()
    {
        return this.arrowSize;
    }
    internal void SetArrowSize(int value)
    {
        this.arrowSize = value;
    }
    internal JoinKind GetJoinKind()
    {
        return this.joinKind;
    }
    internal void SetJoinKind(JoinKind value)
    {
        this.joinKind = value;
    }
    internal int GetRepeatCount()
    {
        return this.repeatCount;
    }
    internal void SetRepeatCount(int value)
    {
        this.repeatCount = value;
    }
    internal PolyFillMode GetVisibility()
    {
        return this.visibility;
    }
    internal void SetVisibility(PolyFillMode value)
    {
        this.visibility = value;
    }
    internal Matrix GetBaseTransform()
    {
        if (this.baseTransform == null)
        {
            this.UpdateBaseTransform();
        }
        return this.baseTransform;
    }
    internal void UpdateBaseTransform()
    {
        this.baseTransform = new Matrix();
        // Resolution factors relative to 72, read from saq(): aohm for x and aohn for y.
        float scaleX = this.reader.saq().aohm() / 72f;
        float scaleY = this.reader.saq().aohn() / 72f;
        switch (this.scaleMode)
        {
            case (ObjectIndex)2:
                {
                    // Mode 2 is the only fixed-scale mode that also moves the origin to the sas()
                    // corner.
                    this.baseTransform.Translate(this.reader.sas().X, this.reader.sas().Y);
                    // Each fixed-scale mode negates the y factor, so the y axis points the other
                    // way.
                    this.baseTransform.Scale(0.28346458f * scaleX, -0.28346458f * scaleY);
                    return;
                }
            case (ObjectIndex)3:
                {
                    this.baseTransform.Scale(0.028346457f * scaleX, -0.028346457f * scaleY);
                    return;
                }
            case (ObjectIndex)4:
                {
                    this.baseTransform.Scale(0.71999997f * scaleX, -0.71999997f * scaleY);
                    return;
                }
            case (ObjectIndex)5:
                {
                    this.baseTransform.Scale(0.072000004f * scaleX, -0.072000004f * scaleY);
                    return;
                }
            case (ObjectIndex)6:
                {
                    this.baseTransform.Scale(0.05f * scaleX, -0.05f * scaleY);
                    return;
                }
            case (ObjectIndex)7:
                {
                    // Zero sizes are raised to 1 first, so the ratios below never divide by zero.
                    this.EnsureNonZeroSize();
                    if (!this.hasSize)
                    {
                        // Without a SetSize call, this uses the mode 2 scale but no translation.
                        this.baseTransform.Scale(0.28346458f * scaleX, -0.28346458f * scaleY);
                        return;
                    }
                    SizeF squareSize = ShapeFormat4.ToSquareSize(this.bounds.Size);
                    float ratioX = this.normalizedSize.Width / squareSize.Width;
                    float ratioY = this.normalizedSize.Height / squareSize.Height;
                    // Translate and Scale both prepend, so points are scaled first and then
                    // shifted, which puts the bounds corner on the sas() corner.
                    this.baseTransform.Translate(-this.GetBounds().X * ratioX + this.reader.sas().X, -this.GetBounds().Y * ratioY + this.reader.sas().Y);
                    this.baseTransform.Scale(ratioX, ratioY);
                    return;
                }
            case (ObjectIndex)8:
                {
                    float factorX;
                    float factorY;
                    // If any side is zero, both factors stay 1.
                    if (this.reader.sas().Width == 0f || this.reader.sas().Height == 0f || this.bounds.Width == 0f || this.bounds.Height == 0f)
                    {
                        factorX = 1f;
                        factorY = 1f;
                    }
                    else
                    {
                        // The factor maps bounds onto sas(); Max(..., 1) keeps the target at least
                        // one unit wide while keeping its sign. Example: sas width 200 and bounds
                        // width 50 give 4. With bounds X = 10 and sas X = 5, the translation is
                        // -35, so x = 10 maps to 10 × 4 - 35 = 5.
                        factorX = Math.Max((float)Math.Abs(this.reader.sas().Width), 1f) * (float)Math.Sign(this.reader.sas().Width) / this.bounds.Width;
                        factorY = Math.Max((float)Math.Abs(this.reader.sas().Height), 1f) * (float)Math.Sign(this.reader.sas().Height) / this.bounds.Height;
                    }
                    this.baseTransform.Translate(-this.GetBounds().X * factorX + this.reader.sas().X, -this.GetBounds().Y * factorY + this.reader.sas().Y);
                    this.baseTransform.Scale(factorX, factorY);
                    return;
                }
            case (ObjectIndex)1:
                {
                    // Mode 1 keeps the identity matrix.
                    return;
                }
        }
        // Any other mode throws.
        throw new InvalidOperationException(StringTable.xjd(-301238870));
    }
    private void EnsureNonZeroSize()
    {
        if (this.bounds.Width == 0f)
        {
            this.bounds.Width = 1f;
        }
        if (this.bounds.Height == 0f)
        {
            this.bounds.Height = 1f;
        }
        if (this.reader.sas().Height == 0f)
        {
            // This changes the reader's own rectangle, which is shared with every other user of
            // the reader.
            this.reader.sao(new RectangleF(this.reader.sas().Location, new SizeF(this.reader.sas().Width, 1f)));
        }
    }
    internal Matrix GetCombinedTransform()
    {
        // The clone keeps the cached base transform unchanged. Multiply prepends, so the world
        // transform applies to points before the base one. The caller owns the returned matrix.
        Matrix matrix = this.GetBaseTransform().Clone();
        matrix.Multiply(this.transform);
        return matrix;
    }
    internal void SetTransform(Matrix matrix)
    {
        // The reference itself is stored, so later in-place ApplyTransform calls also change the
        // caller's matrix.
        this.transform = matrix;
    }
    internal void ApplyTransform(Matrix matrix, MatrixOrderKind order)
    {
        // 1 resets to identity, 2 prepends, 3 appends and 4 replaces; any other value leaves the
        // transform unchanged.
        switch (order)
        {
            case (MatrixOrderKind)1:
                {
                    this.transform = new Matrix();
                    return;
                }
            case (MatrixOrderKind)2:
                {
                    this.transform.Multiply(matrix, MatrixOrder.Prepend);
                    return;
                }
            case (MatrixOrderKind)3:
                {
                    this.transform.Multiply(matrix, MatrixOrder.Append);
                    return;
                }
            case (MatrixOrderKind)4:
                {
                    this.SetTransform(matrix);
                    return;
                }
        }
    }
    private static SizeF ToSquareSize(SizeF size)
    {
        float width = Math.Abs(size.Width);
        float height = Math.Abs(size.Height);
        float side = (width < height) ? width : height;
        width = Math.Sign(size.Width) * side;
        height = Math.Sign(size.Height) * side;
        return new SizeF(width, height);
    }
    internal void SetWidthScale(float value)
    {
        this.widthScale = value;
    }
    internal float GetWidthScale()
    {
        return this.widthScale;
    }
    internal void SetHeightScale(float value)
    {
        this.heightScale = value;
    }
    internal float GetHeightScale()
    {
        return this.heightScale;
    }
    internal void SetColorTable(uint[] table)
    {
        this.colorTable = table;
    }
    internal uint[] GetColorTable()
    {
        return this.colorTable;
    }
    internal FontSource GetFontSource()
    {
        return this.fontSource;
    }
}
