/*
 * A positioned run of text with fore and back colors, a size, a text measurer and an optional
 * transform, geometry, hyperlink parent and tag. Vertical extents are derived from location.Y and
 * the measurer: GetBaseline is Y minus ascent, GetBottom is Y plus descent, and GetBounds and
 * GetAnchorPoint use GetBaseline as their top. When the visitor is not a ShapeRenderer and the
 * measurer reports underline, Apply also builds and visits a line geometry along the text's
 * bottom.
 */
using System;
using System.Drawing;
using Aspose.Diagram;

sealed class TextShape : GeometrySegment, IDocumentSource
{
    private bool hidden;

    private object tag;

    /// <summary>
    /// textStyle, backColor and lineSpacing are fixed at construction; foreColor stays settable.
    /// </summary>
    private readonly TextMeasurer textStyle;

    private ArgbColor foreColor;

    private readonly ArgbColor backColor;

    /// <summary>
    /// Both start empty but are always overwritten by the constructor.
    /// </summary>
    private System.Drawing.PointF location = System.Drawing.PointF.Empty;

    private System.Drawing.SizeF size = System.Drawing.SizeF.Empty;

    private string text;

    /// <summary>
    /// transform, geometry and parent stay null until their setters run.
    /// </summary>
    private TransformMatrix transform;

    private ShapeGeometry geometry;

    private ShapeHyperlink parent;

    private readonly float lineSpacing;

    private bool selected;

    private bool locked;

    public TextShape(TextMeasurer measurer, ArgbColor fore, ArgbColor back, System.Drawing.PointF position, string value, System.Drawing.SizeF
         extent, float spacing)
    {
        // Only the measurer, both colors and the text are null-checked; position, extent and
        // spacing are taken as given.
        if (measurer == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231458152));
        }
        if (fore == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231458157));
        }
        if (back == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231458458));
        }
        if (value == null)
        {
            throw new System.ArgumentNullException(StringTable.GetString2(-231458439));
        }
        textStyle = measurer;
        foreColor = fore;
        backColor = back;
        location = position;
        text = value;
        size = extent;
        lineSpacing = spacing;
    }
    
    public override void Apply(NodeVisitor visitor)
    {
        // The shape itself is always visited first; any underline follows.
        visitor.Visit(this);
        if (!(visitor is ShapeRenderer) && textStyle.IsUnderline())
        {
            // Thickness is font size / 25.4. For size 12 it is ≈0.472; bold multiplies it by 1.65,
            // giving ≈0.780.
            float thickness = textStyle.FontSize() / 25.4f;
            if (textStyle.IsBold())
            {
                thickness *= 1.65f;
            }
            // The line's start and end both sit half a thickness above the bottom.
            ShapeGeometry underline = ShapeGeometry.FromLine(new System.Drawing.PointF(GetLeft(), GetBottom() - thickness / 2f
                ), new System.Drawing.PointF(GetLeft() + GetSize().Width, GetBottom() - thickness / 2f));
            // The underline takes this shape's transform and a LineStyle2 in the current fore
            // color. For example, Y = 100, descent 3 and thickness 0.78 put the line at y ≈
            // 102.61, running from the left edge across the stored width.
            underline.SetTransform(GetDocument());
            underline.SetOwner(new LineStyle2(GetForeColor(), thickness));
            underline.Apply(visitor);
        }
    }
    public TextMeasurer GetTextStyle()
    {
        return textStyle;
    }
    
    public ArgbColor GetForeColor()
    {
        return foreColor;
    }
    
    public void SetForeColor(ArgbColor value)
    {
        foreColor = value;
    }
    
    public ArgbColor GetBackColor()
    {
        return backColor;
    }
    
    public System.Drawing.PointF GetLocation()
    {
        return location;
    }
    
    public void SetLocation(System.Drawing.PointF value)
    {
        location = value;
    }
    
    public string GetText()
    {
        return text;
    }
    
    public void SetText(string value)
    {
        text = value;
    }
    
    public TransformMatrix GetDocument()
    {
        return transform;
    }
    
    /// <summary>
    /// This setter and GetDocument share the transform field; SetChild and GetFormat share the
    /// geometry field.
    /// </summary>
    public void SetBrush(TransformMatrix value)
    {
        transform = value;
    }
    
    public ShapeGeometry GetFormat()
    {
        return geometry;
    }
    
    public void SetChild(ShapeGeometry value)
    {
        geometry = value;
    }
    
    public PointF GetAnchorPoint()
    {
        return new System.Drawing.PointF(GetLeft(), GetBaseline());
    }
    
    public SizeF GetSize()
    {
        return size;
    }
    
    public void SetSize(System.Drawing.SizeF value)
    {
        size = value;
    }
    
    /// <summary>
    /// For Y = 100 and ascent 9 this gives 91.
    /// </summary>
    public float GetBaseline()
    {
        return (location.Y - textStyle.Ascent());
    }
    
    public float GetBottom()
    {
        return (location.Y + textStyle.Descent());
    }
    
    public float GetLeft()
    {
        return location.X;
    }
    
    public ShapeHyperlink GetParent()
    {
        return parent;
    }
    
    public void SetParent(ShapeHyperlink value)
    {
        parent = value;
    }
    
    public float GetLineSpacing()
    {
        return lineSpacing;
    }
    
    /// <summary>
    /// The width grows by the caller's figure and is not re-measured; the height is unchanged.
    /// </summary>
    public void AppendText(string value, float width)
    {
        text += value;
        size = new System.Drawing.SizeF(size.Width + width, size.Height);
    }
    
    /// <summary>
    /// Afterwards GetBounds has zero width and height at the same left and top.
    /// </summary>
    public void ClearText()
    {
        text = string.Empty;
        size = System.Drawing.SizeF.Empty;
    }
    
    public System.Drawing.RectangleF GetBounds()
    {
        // For location (10, 100), ascent 9 and size (50, 12), the result is (10, 91, 50, 12).
        return new System.Drawing.RectangleF(GetLeft(), GetBaseline(), GetSize().Width, GetSize()
            .Height);
    }
    
    public bool IsSelected()
    {
        return selected;
    }
    
    public void SetSelected(bool value)
    {
        selected = value;
    }
    
    public bool IsHidden()
    {
        return hidden;
    }
    
    public void SetHidden(bool value)
    {
        hidden = value;
    }
    
    public bool IsLocked()
    {
        return locked;
    }
    
    public void SetLocked(bool value)
    {
        locked = value;
    }
    
    public object GetTag()
    {
        return tag;
    }
    
    public void SetTag(object value)
    {
        tag = value;
    }
}
