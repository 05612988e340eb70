/*
 * Mutable SVG rectangle of four floats that converts to and from System.Drawing.RectangleF. Each
 * setter first calls ThrowHelper.ThrowError7 when IsReadOnly reports true. It then passes the
 * field by reference to CssBaseObject.Changes.FieldChange with a string-table name, instead of
 * assigning the field directly. ToRectangle and Duplicate both build new objects from the current
 * four values.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGRect")]
[ApiVersion(ApiVersionKind.Svg)]
internal sealed class SvgRect : SvgObjectBase
{
    private float x;
    private float y;
    private float width;
    private float height;

    internal SvgRect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    internal SvgRect(RectangleF rect)
    {
        // Copies the four values at construction, so later edits to the caller's rectangle do not
        // reach this object.
        x = rect.X;
        y = rect.Y;
        width = rect.Width;
        height = rect.Height;
    }

    internal RectangleF ToRectangle()
    {
        // Builds a new struct from the current fields on every call; changing the result does not
        // change this rectangle.
        return new RectangleF(x, y, width, height);
    }

    [DomName("x")]
    public float X
    {
        get => x;
        set
        {
            if (IsReadOnly())
                ThrowHelper.ThrowError7();
            // The field goes to FieldChange by reference, so the shared change path performs the
            // write.
            CssBaseObject.Changes.FieldChange(this, ref x, value, StringTable2.Get(936799466));
        }
    }

    [DomName("y")]
    public float Y
    {
        get => y;
        set
        {
            if (IsReadOnly())
                ThrowHelper.ThrowError7();
            CssBaseObject.Changes.FieldChange(this, ref y, value, StringTable2.Get(936799458));
        }
    }

    [DomName("width")]
    public float Width
    {
        get => width;
        set
        {
            if (IsReadOnly())
                ThrowHelper.ThrowError7();
            CssBaseObject.Changes.FieldChange(this, ref width, value, StringTable2.Get(936648897));
        }
    }

    [DomName("height")]
    public float Height
    {
        get => height;
        set
        {
            if (IsReadOnly())
                ThrowHelper.ThrowError7();
            CssBaseObject.Changes.FieldChange(this, ref height, value, StringTable2.Get(936656417));
        }
    }

    internal override object Duplicate()
    {
        // Builds a new rectangle from the current four values; later edits to either object do not
        // affect the other.
        return new SvgRect(x, y, width, height);
    }

    public override string ToString()
    {
        return ObjectFormatter.Format(this);
    }
}
