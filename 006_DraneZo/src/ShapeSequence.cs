/*
 * Presents an editable image as a path node whose bounds start at the image's location and size.
 * Changing the location moves only these bounds, while ApplyStyle and GetData still read the image
 * itself. Cursor enumeration is not supported, and Dispose frees the image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Path node backed by an editable image placed at the image's location.
/// </summary>
internal sealed class ShapeSequence : PathNode2
{
    private bool marked;
    private EditableImage image;
    private RectangleF bounds;
    /// <summary>
    /// Stays -1 unless the second constructor supplies an index.
    /// </summary>
    private int index = -1;

    internal ShapeSequence(EditableImage image)
    {
        this.image = image;
        SizeF size = image.GetSize();
        // Dividing by 1 leaves the size unchanged.
        size.Width /= 1f;
        size.Height /= 1f;
        bounds = new RectangleF(image.GetLocation(), size);
    }

    internal ShapeSequence(EditableImage image, int index) : this(image)
    {
        this.index = index;
    }

    internal override PointF GetLocation()
    {
        return bounds.Location;
    }

    internal override void SetLocation(PointF location)
    {
        bounds.Location = location;
    }

    internal override RectangleF GetBounds2()
    {
        return bounds;
    }

    internal override string GetLabel()
    {
        return string.Empty;
    }

    internal override void Refresh()
    {
        Console.Out.WriteLine(StringDecoder2.GetString(1580687925));
        Console.Out.WriteLine(StringDecoder2.GetString(1580688069));
    }

    internal override float GetScale()
    {
        return 0f;
    }

    internal override PointF GetOffset()
    {
        RectangleF area = GetBounds2();
        // Returns the centre of the bounds: bounds at (10, 20) sized 40 by 30 give (30, 35).
        return new PointF(area.Width / 2f + area.X, area.Height / 2f + area.Y);
    }

    internal override float GetRotation()
    {
        return 0f;
    }

    internal override ElementFlags2 GetContext()
    {
        return ElementFlags2.None;
    }

    internal override string GetTitle()
    {
        return string.Empty;
    }

    internal override float GetOpacity()
    {
        return 1f;
    }

    public override IEnumerator<GridCursor> GetEnumerator()
    {
        // Every enumeration member throws, so callers must not iterate this node.
        throw new InvalidOperationException(StringDecoder2.GetString(1580687536));
    }

    public override bool MoveNext()
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1580687536));
    }

    public override void Reset()
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1580687536));
    }

    internal override void ApplyStyle(SizedItem item)
    {
        SizeF size = image.GetSize();
        size.Width /= 1f;
        size.Height /= 1f;
        // The copy uses the image's own location rather than the bounds, so a location set through
        // SetLocation is not carried over.
        item.AddChild(new EditableImage(image.GetLocation(), size, image.GetBytes()));
    }

    internal override bool IsSelected()
    {
        return false;
    }

    public override GridCursor Current
    {
        get
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580687536));
        }
    }

    public byte[] GetData()
    {
        return image.GetBytes();
    }

    internal override float __n611c9a8794f051bcab77dcbd()
    {
        return 0f;
    }

    internal override bool IsVisible()
    {
        return false;
    }

    /// <summary>
    /// The marked flag is only stored and returned here; no other member of this class reads it.
    /// </summary>
    internal bool IsMarked()
    {
        return marked;
    }

    internal void SetMarked(bool value)
    {
        marked = value;
    }

    public int GetIndex()
    {
        return index;
    }

    /// <summary>
    /// Frees the image once and then nulls the field, so repeated calls do nothing more. After
    /// disposal, GetData and ApplyStyle have no image to use.
    /// </summary>
    public override void Dispose()
    {
        if (image != null)
        {
            image.Free();
        }
        image = null;
    }
}
