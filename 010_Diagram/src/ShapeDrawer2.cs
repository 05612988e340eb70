/*
 * Abstract player that replays WMF and EMF records onto a Renderer. Create picks the subclass from
 * the format kind. Draw binds the source and renderer, builds the object table for the document's
 * format, and resets the drawing state, bounds and state stack. It then runs the subclass's
 * DrawContent and reports the Finished flag through a ToggleState. During DrawContent, subclasses
 * use the protected helpers to change the current TextLayoutState, the bounds rectangle, the
 * current position, the clip region and the object table. PushState and PopState save and restore
 * bounds, state and the renderer's own state together, and must be called in matched pairs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Base class for replaying drawing records onto a renderer.
/// </summary>
internal abstract class ShapeDrawer2
{
    #region Fields

    /// <summary>
    /// Source document
    /// </summary>
    private ImageReader document;
    /// <summary>
    /// Renderer
    /// </summary>
    protected Renderer Canvas;

    /// <summary>
    /// Drawing state
    /// </summary>
    private TextLayoutState context;
    /// <summary>
    /// Save state stack
    /// </summary>
    private Stack stateStack;

    /// <summary>
    /// Object table
    /// </summary>
    private IdTable commandQueue;

    /// <summary>
    /// Is drawing finished or not
    /// </summary>
    protected bool Finished;

    /// <summary>
    /// Bounds
    /// </summary>
    private RectangleF partPathBox = RectangleF.Empty;
    /// <summary>
    /// Current position
    /// </summary>
    private PointF startPoint = PointF.Empty;

    #endregion


    #region Construcitons

    /// <summary>
    /// Draws the records of the document.
    /// </summary>
    [ConditionalWrite(true)]
    protected abstract void DrawContent();

    /// <summary>
    /// Fields stay at their defaults until Draw sets them up.
    /// </summary>
    protected ShapeDrawer2()
    {
    }

    #endregion
    #region Methods
    internal static ShapeDrawer2 Create(EmfKind c)
    {
        // Both WMF kinds share one subclass and all three EMF kinds the other; any other kind
        // throws InvalidOperationException.
        switch (c)
        {
            case EmfKind.Wmf:
            case EmfKind.WmfPlaceable:
                return new MetafileRecordReader();
            case EmfKind.Emf:
            case EmfKind.EmfPlusDual:
            case EmfKind.EmfPlusOnly:
                return new EmfRecordPlayer();
            default:
                throw new InvalidOperationException(StringTable.GetString2(-231350567));
        }
    }

    /// <summary>
    /// Draws the document
    /// </summary>
    /// <param name="document">Source document</param>
    /// <param name="canvas">Renderer</param>
    internal void Draw(ImageReader document, Renderer canvas)
    {
        // A fresh ToggleState receives the finished flag and is then dropped, so callers of this
        // overload do not see it.
        Draw(document, canvas, new ToggleState());
    }

    /// <summary>
    /// Draws the document
    /// </summary>
    /// <param name="document">Source document</param>
    /// <param name="canvas">Renderer</param>
    /// <param name="toggle">Receives whether drawing has finished</param>
    internal void Draw(ImageReader document, Renderer canvas, ToggleState toggle)
    {
        this.document = document;
        this.Canvas = canvas;

        // The object table follows the document's own format, not the subclass in use.
        switch (this.document.GetFormat())
        {
            case EmfKind.Wmf:
            case EmfKind.WmfPlaceable:
                commandQueue = new IdTable(false);
                AddEmptyEntries();
                break;
            case EmfKind.Emf:
            case EmfKind.EmfPlusDual:
            case EmfKind.EmfPlusOnly:
                commandQueue = new IdTable(true);
                // EMF documents start with 20 default objects already in the table.
                AddDefaultObjects();
                break;
            default:
                throw new InvalidOperationException(StringTable.GetString2(-231350567));
        }

        // State, stack and bounds are rebuilt on every Draw, so nothing carries over from an
        // earlier document; the new state is given this drawer.
        this.context = new TextLayoutState(this);
        this.stateStack = new Stack();

        // Bounds start at the origin with ImageReader.DefaultSize until SetOrigin or SetSize
        // change them.
        this.partPathBox = new RectangleF(PointF.Empty, ImageReader.DefaultSize);

        // Canvas may be null here, in which case Reset is skipped.
        if (this.Canvas != null)
            this.Canvas.Reset();
        DrawContent();

        // Finished holds whatever DrawContent left in it.
        toggle.SetEnabled(IsFinished());
    }

    private void AddEmptyEntries()
    {
        // One null placeholder per page count; with a count of zero, the table starts empty.
        for (uint i = 0; i < document.GetPageCount(); i++)
        {
            commandQueue.Add((IIndexedValue)null);
        }
    }

    /// <summary>
    /// Stores the current drawing attributes.
    /// </summary>
    internal void PushState()
    {
        // Bounds are pushed before the state, and PopState pops in the reverse order. The pushed
        // state is the original object and drawing continues on a clone, so later changes do not
        // reach the saved copy.
        this.stateStack.Push(this.partPathBox);
        this.stateStack.Push(this.context);

        this.context = this.context.Clone();
        this.Canvas.Save();
    }

    /// <summary>
    /// Restores the previously saved drawing attributes.
    /// </summary>
    internal void PopState()
    {
        // Calling this without a matching PushState finds the stack empty, and Stack.Pop throws
        // InvalidOperationException.
        this.Canvas.Restore();

        this.context = (TextLayoutState)this.stateStack.Pop();
        // Bounds come off last because they were pushed first.
        this.partPathBox = (RectangleF)stateStack.Pop();
    }

    internal void SetOrigin(PointF o)
    {
        // Keeps width and height and replaces only X and Y; SetSize does the reverse.
        this.partPathBox = new RectangleF(o.X, o.Y, this.partPathBox.Width, this.partPathBox.Height);
    }

    internal void SetSize(SizeF s)
    {
        this.partPathBox = new RectangleF(this.partPathBox.X, this.partPathBox.Y, s.Width, s.Height);
    }

    private void AddBrush(ArgbColor color)
    {
        FillPattern brush = new FillPattern();
        // ArgbColor.Empty means no colour: it gives a hollow brush here and a null-style pen in
        // AddPen.
        if (color == ArgbColor.Empty)
        {
            brush.SetFillType(FillKind2.Hollow);
        }
        else
        {
            brush.SetForeColor(color);
        }
        commandQueue.Add(brush);
    }

    private void AddPen(ArgbColor color)
    {
        PenRecord pen = new PenRecord();
        if (color == ArgbColor.Empty)
        {
            pen.SetStyle(PenStyle.Null);
        }
        else
        {
            pen.SetColor(color);
        }
        commandQueue.Add(pen);
    }

    private void AddFont(string faceName)
    {
        FontRecord font = new FontRecord();
        font.SetFaceName(faceName);
        commandQueue.Add(font);
    }

    private void AddLevelRecord()
    {
        LevelRecord level = new LevelRecord();
        commandQueue.Add(level);
    }

    private void AddDefaultObjects()
    {
        // The order of these calls fixes the sequence of the 20 entries: six brushes, four pens,
        // five fonts, one RecordTable, two fonts and two level records.
        AddBrush(ArgbColor.White);
        AddBrush(ArgbColor.Black);
        AddBrush(ArgbColor.Goldenrod);
        AddBrush(new ArgbColor(64, 64, 64));
        AddBrush(ArgbColor.Black);
        AddBrush(ArgbColor.Empty);
        AddPen(ArgbColor.White);
        AddPen(ArgbColor.Black);
        AddPen(ArgbColor.Empty);
        AddPen(ArgbColor.Empty);
        AddFont(StringTable.GetString2(-231425166));
        AddFont(StringTable.GetString2(-231461072));
        AddFont(StringTable.GetString2(-231425166));
        AddFont(StringTable.GetString2(-231464819));
        AddFont(StringTable.GetString2(-231425166));
        commandQueue.Add(new RecordTable());
        AddFont(StringTable.GetString2(-231425166));
        AddFont(StringTable.GetString2(-231425166));
        AddLevelRecord();
        AddLevelRecord();
    }

    internal ImageReader GetDocument()
    {
        return this.document;
    }

    internal TextLayoutState GetState()
    {
        return this.context;
    }

    internal RectangleF GetBounds()
    {
        return this.partPathBox;
    }

    /// <summary>
    /// Intersects the current clipping region with the given rectangle.
    /// </summary>
    protected void OpenRectangle(RectangleF clipBox)
    {
        // The rectangle is mapped through the current transform before clipping, as in
        // CloseRectangle.
        this.Canvas.Clip(TransformBounds(clipBox));
    }

    /// <summary>
    /// Excludes the given rectangle from the current clipping region.
    /// </summary>
    protected void CloseRectangle(RectangleF clipBox)
    {
        this.Canvas.ClipOut(TransformBounds(clipBox));
    }

    /// <summary>
    /// Moves the clip region by a given delta.
    /// </summary>
    protected void TranslateBy(SizeF delta)
    {
        // Only the diagonal terms M11 and M22 scale the delta: a delta of (10, 5) with M11 = 2 and
        // M22 = 3 moves the clip region by (20, 15).
        GetState().ClipRegion().Translate(delta.Width * GetState().Transform().GetM11(), delta.Height * GetState().Transform().GetM22());
    }

    protected void SetColor(ArgbColor c)
    {
        GetState().SetColor(c);
    }

    /// <summary>
    /// Unlike SetColor and SetFillColor, the charset, location and scale setters call ApplyChanges
    /// right after the change.
    /// </summary>
    protected void ApplyStyle(CharsetKind charset)
    {
        GetState().SetCharset(charset);
        GetState().ApplyChanges();
    }

    protected void MoveTo(PointF loc)
    {
        GetState().SetLocation(loc);
        GetState().ApplyChanges();
    }

    protected void ScaleTo(SizeF scale)
    {
        GetState().SetScale(scale);
        GetState().ApplyChanges();
    }

    protected void MoveToPoint(PointF o)
    {
        // Changes the drawer's bounds, not the state, and then calls ApplyChanges on the state.
        SetOrigin(o);
        GetState().ApplyChanges();
    }

    protected void ResizeTo(SizeF s)
    {
        SetSize(s);
        GetState().ApplyChanges();
    }

    protected void AddCommand(IIndexedValue value)
    {
        // Appends to the object table that subclasses also reach through GetCommandQueue.
        GetCommandQueue().Add(value);
    }

    protected void SetIndex(int index)
    {
        GetState().SetIndex(index);
    }

    protected void AddIndexedCommand(int index)
    {
        GetCommandQueue().Remove(index);
    }

    protected void ApplyLayer(EnumKind mode)
    {
        GetState().SetMode(mode);
    }

    protected void SetFillColor(ArgbColor c)
    {
        GetState().SetFillColor(c);
    }

    protected void SetFormat(AimKind format)
    {
        GetState().SetFormat(format);
    }

    protected void SetPositionNoClip(PointF p)
    {
        // Stores the position and turns renderer clipping off; SetPositionWithClip instead draws a
        // point at p before storing it.
        SetPosition(p);
        this.Canvas.SetClipping(false);
    }

    protected void SetPositionWithClip(PointF p)
    {
        this.Canvas.DrawPoint(p);
        SetPosition(p);
    }

    protected void ClipRect(RectangleF r)
    {
        this.Canvas.SetClipBounds(r);
    }

    internal PointF GetPosition()
    {
        return this.startPoint;
    }

    internal void SetPosition(PointF p)
    {
        this.startPoint = p;
    }

    internal IdTable GetCommandQueue()
    {
        return this.commandQueue;
    }

    internal static FillMode ToFillMode(FillMode2 mode)
    {
        // Only Alternate and Winding map; any other value throws with the value in the message.
        switch (mode)
        {
            case FillMode2.Alternate:
                return FillMode.Alternate;
            case FillMode2.Winding:
                return FillMode.Winding;
            default:
                throw new InvalidOperationException(string.Format(StringTable.GetString2(-231350679), mode));
        }
    }

    /// <summary>
    /// Transforms a rectangle with the current transformation.
    /// </summary>
    private RectangleF TransformBounds(RectangleF r)
    {
        // Only the top-left and bottom-right corners are transformed. Example: if the transform
        // doubles both axes, (1, 1, 3, 4) gives corners (1, 1) and (4, 5), mapped to (2, 2) and
        // (8, 10), so the result is (2, 2, 6, 8).
        PointF[] p = new PointF[2] { new PointF(r.X, r.Y), new PointF(r.X + r.Width, r.Y + r.Height) };
        GetState().Transform().TransformPoints(p);

        // FromLTRB takes the mapped corners as given, so a transform that flips an axis yields a
        // negative width or height.
        return RectangleF.FromLTRB(
            p[0].X, p[0].Y,
            p[1].X, p[1].Y
            );
    }

    protected void SetSizeAndApply(SizeF s)
    {
        // Updates both the bounds size and the state's extent before ApplyChanges, whereas
        // ResizeTo updates only the bounds.
        SetSize(s);
        GetState().SetExtent(s);
        GetState().ApplyChanges();
    }

    internal bool IsFinished()
    {
        // Never set in this class; Draw copies it into the ToggleState after DrawContent.
        return this.Finished;
    }
    #endregion
}
