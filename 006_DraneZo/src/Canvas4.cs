/// <summary>
/// Canvas4 keeps layout state for one FontStyle2 source: an origin, an anchor, bounds sized from
/// the source's Left and Top values, a content height, and a current offset with a saved previous
/// offset. The constructor calls Attach, which binds the source, resets ZOrder to 0, and then runs
/// End before Fill, because Fill copies the Anchor that End has just reset. Stroke passes the item
/// to PageGeometry in a fixed order: it shifts along rotation, then aligns horizontally and sets
/// the width, then aligns vertically and sets the height. SetPadding runs Stroke only when the
/// z-order changes. SetSize saves the old offset before it replaces it, and Close restores that
/// saved offset.
/// </summary>
internal sealed class Canvas4 : IShape
{
    /// <summary>
    /// The constructor copies this shared value into Style, so every instance starts with the same
    /// fill until SetFill replaces it.
    /// </summary>
    public static readonly FillStyle DefaultStyle;

    protected internal FillStyle Style;

    protected internal float ZoomLevel;

    protected internal FontStyle2 Source;

    protected internal int ZOrder;

    protected internal System.Drawing.PointF Origin;

    protected internal System.Drawing.PointF Anchor;

    protected internal float ContentHeight;

    protected internal System.Drawing.RectangleF Bounds;

    protected internal System.Drawing.PointF Offset;

    protected internal System.Drawing.PointF PreviousOffset;

    protected internal float Opacity;

    public Canvas4(FontStyle2 source)
    {
        Style = DefaultStyle;
        // This is the starting value that GetAlpha returns, until SetAlpha replaces it.
        ZoomLevel = 300f;
        Opacity = 1f;
        Source = source;
        // Source is already assigned on the line above, but Attach checks the type again and also
        // resets ZOrder and the geometry, so a new instance starts with both offsets at (0, 0).
        Attach(source);
    }


    public void Attach(IDrawingState2 state)
    {
        var style = state as FontStyle2;
        // A null state or one that is not a FontStyle2 throws ArgumentException before anything is
        // changed, so the current Source is kept.
        if (style == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581201367));
        }
        Source = style;
        ZOrder = 0;
        // End must run first, because Fill reads Anchor and End resets it to the origin.
        End();
        Fill();
    }

    public void Update()
    {

    }

    public void End()
    {
        Origin = new System.Drawing.PointF(0f, 0f);
        // The width comes from the source's Left and the height from its Top; for example, Left
        // 200 and Top 50 give a 200×50 rectangle at (0, 0) and a ContentHeight of 50.
        Bounds = new System.Drawing.RectangleF(0f, 0f, Source.get_Left(), Source.get_Top());
        Anchor = Origin;
        ContentHeight = Source.get_Top();
    }

    public void Fill()
    {
        Offset = new System.Drawing.PointF(Anchor.X, Anchor.Y);
        // The previous offset gets a separate copy, so a Close right after Fill leaves Offset
        // where it is.
        PreviousOffset = new System.Drawing.PointF(Offset.X, Offset.Y);
    }

    public void Stroke()
    {
        ApplyRotation();
        AlignHorizontally();
        AlignVertically();
    }

    private void AlignHorizontally()
    {
        PageGeometry.AlignItemHorizontal(this);
        PageGeometry.SetItemBoundsWidth(this);
    }

    private void AlignVertically()
    {
        PageGeometry.AlignItemVertical(this);
        PageGeometry.SetItemBoundsHeight(this);
    }

    private void ApplyRotation()
    {
        PageGeometry.ShiftItemAlongRotation(this, Source);
    }

    public void Close()
    {
        // This undoes only the last SetSize or Fill. PreviousOffset is left unchanged, so a second
        // Close has the same result as the first.
        Offset = PreviousOffset;
    }

    public FillStyle GetFill()
    {
        return Style;
    }

    public void SetFill(FillStyle style)
    {
        Style = style;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetAlpha()
    {
        return ZoomLevel;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetAlpha(float value)
    {
        ZoomLevel = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetScale()
    {
        return 0.0f;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetScale(float value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetRotation()
    {
        return 0f;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetRotation(float value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetZOrder()
    {
        return ZOrder;
    }

    public void SetPadding(int zOrder, float left, float top, float right, float bottom)
    {
        // Only the z-order argument is compared. Passing the same value again skips the re-layout.
        if (ZOrder != zOrder)
        {
            ZOrder = zOrder;
            Stroke();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetOrigin()
    {
        return Origin;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOrigin(System.Drawing.PointF origin)
    {
        Origin = origin;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.RectangleF GetBounds()
    {
        return Bounds;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetBounds(System.Drawing.RectangleF bounds)
    {
        Bounds = bounds;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetWidth()
    {
        return 0f;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetWidth(float value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetHeight()
    {
        return 0f;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetHeight(float value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetLayer()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLayer(int value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetDepth()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetDepth(int value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetIndex()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetIndex(int value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetPriority()
    {
        return 0;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetPriority(int value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetOpacity()
    {
        // This returns ContentHeight, which End sets from the source's Top, not the Opacity field.
        return ContentHeight;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOpacity(float value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetMode(int value)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetLocation()
    {
        // This returns Anchor, which End resets to (0, 0).
        return Anchor;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLocation(System.Drawing.PointF location)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetSize()
    {
        return Offset;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetSize(System.Drawing.PointF size)
    {
        // The old offset is saved so that Close can undo one SetSize; for example, Offset (0, 0)
        // followed by SetSize((10, 5)) gives PreviousOffset (0, 0), and Close brings it back. A
        // second SetSize overwrites the saved value.
        PreviousOffset = new System.Drawing.PointF(Offset.X, Offset.Y);
        Offset = size;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public System.Drawing.PointF GetCenter()
    {
        return PreviousOffset;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetCenter(System.Drawing.PointF center)
    {
        // This changes the value that the next Close restores.
        PreviousOffset = center;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDrawingState2 GetPath()
    {
        return Source;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetPath(IDrawingState2 state)
    {
        // The type check is the same as in Attach, but ZOrder and geometry are not reset here, so
        // Bounds and ContentHeight keep the old source's sizes until End runs.
        var style = state as FontStyle2;
        if (style == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581201367));
        }
        Source = style;
    }

    public float GetOpacity2()
    {
        // The Opacity field starts at 1 in the constructor.
        return Opacity;
    }

    public void SetOpacity2(float value)
    {
        Opacity = value;
    }

    public bool TestHit(WordBlock block, bool exact)
    {
        return false;
    }
}
