/*
 * Holds several separate helpers for a drawing and document pipeline. ViewportLayout derives a
 * text grid (columns, rows, origin, bounds and a writing cursor) from a drawing state's page
 * extents, and every setter that changes a grid input reruns the PageGeometry updates through
 * Stroke or its parts. SessionScope opens a document scope whose returned disposable undoes the
 * setup. BoundsCalculator3 measures an element by running a PipelineBuilder2 over it or over its
 * nearest clip ancestor. The remaining types cover code mapping, glyph lookup, a parser state,
 * indent offsets, attribute holders, a font flag check, a wrapper base and a fixed 16-entry colour
 * palette.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;

internal sealed class ViewportLayout : IShape
{
    /// <summary>
    /// Theme given to every new layout by Initialize; default(FillStyle) is the type's default
    /// value.
    /// </summary>
    public static readonly FillStyle DefaultTheme = default(FillStyle);
    internal FillStyle CurrentTheme;
    internal int ZoomLevel;
    /// <summary>
    /// Drawing state whose extents (InnerLeft, InnerRight, Right, Bottom) feed the grid; SetAlpha
    /// replaces it with a scaled copy.
    /// </summary>
    internal IDrawingState2 Source2;
    internal float OriginX2;
    internal float OriginY2;
    internal Matrix Transform;
    internal int Orientation2;
    internal float LabelWidth2;
    internal float RowHeight2;
    internal int FirstColumn2;
    internal int LastColumn2;
    internal int StartRow2;
    /// <summary>
    /// Y of the grid's last row, computed in End as OriginY2 plus (StartRow2 + RowCount2) row
    /// steps.
    /// </summary>
    internal float BottomEdge2;
    internal int RowCount2;
    internal PointF OriginPoint2;
    internal RectangleF ContentBounds2;
    internal PointF HeaderPoint2;
    internal PointF CursorPoint2;
    /// <summary>
    /// One-level undo slot for the cursor: SetSize saves the old cursor here and Close copies it
    /// back.
    /// </summary>
    internal PointF PreviousCursorPoint2;

    /// <summary>
    /// Initialize runs first so that Transform and ZoomLevel exist, and Attach then derives every
    /// grid field from the margins.
    /// </summary>
    public ViewportLayout(PageMargins margins)
    {
        this.Initialize();
        this.Source2 = margins;
        this.Attach(margins);
    }

    private void Initialize()
    {
        this.Transform = new Matrix();
        this.CurrentTheme = DefaultTheme;
        // Starting zoom; GetAlpha reports it as a float and SetAlpha truncates incoming values to
        // int.
        this.ZoomLevel = 300;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetAlpha()
    {
        return this.ZoomLevel;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetAlpha(float value)
    {
        this.ZoomLevel = (int)value;
        this.Source2 = this.Source2.Scale(value);
        this.Stroke();
    }

    public void SetFill(FillStyle fill)
    {
    }

    public FillStyle GetFill()
    {
        return this.CurrentTheme;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetScale()
    {
        return this.OriginX2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetScale(float value)
    {
        if (this.OriginX2 != value)
        {
            this.OriginX2 = value;
            this.Stroke();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetRotation()
    {
        return this.OriginY2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetRotation(float value)
    {
        if (this.OriginY2 != value)
        {
            this.OriginY2 = value;
            this.Stroke();
        }
    }

    public Matrix GetTransformMatrix()
    {
        return this.Transform;
    }

    public void SetTransformMatrix(Matrix matrix)
    {
        this.Transform = matrix;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetZOrder()
    {
        return this.Orientation2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PointF GetOrigin()
    {
        return this.OriginPoint2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOrigin(PointF value)
    {
        this.OriginPoint2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public RectangleF GetBounds()
    {
        return this.ContentBounds2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetBounds(RectangleF value)
    {
        this.ContentBounds2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetWidth()
    {
        return this.LabelWidth2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetWidth(float value)
    {
        if (this.LabelWidth2 != value)
        {
            this.LabelWidth2 = value;
            this.Stroke();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetHeight()
    {
        return this.RowHeight2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetHeight(float value)
    {
        if (this.RowHeight2 != value)
        {
            this.RowHeight2 = value;
            this.Stroke();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetLayer()
    {
        return this.FirstColumn2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLayer(int value)
    {
        if (this.FirstColumn2 != value)
        {
            this.FirstColumn2 = value;
            this.Stroke();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetDepth()
    {
        return this.LastColumn2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetDepth(int value)
    {
        if (this.LastColumn2 != value)
        {
            this.LastColumn2 = value;
            this.Stroke();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetIndex()
    {
        return this.StartRow2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetIndex(int value)
    {
        if (this.StartRow2 != value && value >= 0 && value <= (int)Math.Round(PageGeometry.ScaleRatioOf48Over72(this.Source2.get_Bottom(), this.RowHeight2)))
        {
            this.StartRow2 = value;
            this.UpdateRows();
            this.UpdateVertical();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public int GetPriority()
    {
        return this.RowCount2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetPriority(int value)
    {
        if (this.RowCount2 != value && value >= 0 && value <= (int)Math.Round(PageGeometry.ScaleRatioOf48Over72(this.Source2.get_Bottom(), this.RowHeight2)) - this.StartRow2)
        {
            this.RowCount2 = value;
            this.UpdateVertical();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public float GetOpacity()
    {
        return this.BottomEdge2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetOpacity(float value)
    {
        this.BottomEdge2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetMode(int count)
    {
        float num = PageGeometry.PointsPerCount48(count);

        if (this.RowHeight2 != num)
        {
            this.RowHeight2 = num;
            this.Stroke();
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PointF GetLocation()
    {
        return this.HeaderPoint2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetLocation(PointF value)
    {
        this.HeaderPoint2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PointF GetSize()
    {
        return this.CursorPoint2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetSize(PointF value)
    {
        this.PreviousCursorPoint2 = new PointF(this.CursorPoint2.X, this.CursorPoint2.Y);
        this.CursorPoint2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public PointF GetCenter()
    {
        return this.PreviousCursorPoint2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetCenter(PointF value)
    {
        this.PreviousCursorPoint2 = value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public IDrawingState2 GetPath()
    {
        return this.Source2;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetPath(IDrawingState2 value)
    {
        this.Source2 = value;
    }

    /// <summary>
    /// Rebinds the layout to a new state and resets it. The order matters: ResetColumns must run
    /// before End because End uses FirstColumn2 and LastColumn2, and Fill must run after End
    /// because it copies HeaderPoint2.
    /// </summary>
    public void Attach(IDrawingState2 state)
    {
        this.Source2 = state;
        this.Transform = new Matrix();
        this.Orientation2 = 0;
        this.OriginX2 = state.get_InnerLeft();
        this.OriginY2 = state.get_InnerRight();
        // Default label width and row height; the column and row counts computed next depend on
        // them.
        this.LabelWidth2 = 12f;
        this.RowHeight2 = 8f;
        this.ResetColumns();
        this.End();
        this.Fill();
    }

    public void ResetColumns()
    {
        this.FirstColumn2 = 0;
        // The last column is the source's right edge converted with the current LabelWidth2 and
        // rounded to the nearest whole column.
        this.LastColumn2 = (int)Math.Round(PageGeometry.ScaleRatioOf120Over72(this.Source2.get_Right(), this.LabelWidth2));
    }

    /// <summary>
    /// Recomputes the grid from the current widths and heights. A 36-unit top band is kept free:
    /// StartRow2 is the number of rows that fit in 36 units, and RowCount2 covers the rows up to 36
    /// units above the bottom. For example, if the bottom converts to 50 rows after subtracting 36
    /// and the 36 units convert to 4, RowCount2 is 46.
    /// </summary>
    public void End()
    {
        this.StartRow2 = (int)Math.Round(PageGeometry.ScaleRatioOf48Over72(36f, this.RowHeight2));
        this.RowCount2 = (int)Math.Round(PageGeometry.ScaleRatioOf48Over72(this.Source2.get_Bottom() - 36f, this.RowHeight2)) - this.StartRow2;
        this.OriginPoint2 = new PointF(this.OriginX2 + (float)this.FirstColumn2 * PageGeometry.TextHeightFactor(this.LabelWidth2), (float)this.StartRow2 * PageGeometry.LineSpacingFactor(this.RowHeight2));
        this.ContentBounds2 = new RectangleF(0f, 0f, (float)(this.LastColumn2 - this.FirstColumn2) * PageGeometry.TextHeightFactor(this.LabelWidth2), (float)this.RowCount2 * PageGeometry.LineSpacingFactor(this.RowHeight2));
        // The header point sits three quarters of a row below the grid origin; Fill places the
        // cursor there.
        this.HeaderPoint2 = new PointF(this.OriginPoint2.X, this.OriginPoint2.Y + 0.75f * PageGeometry.LineSpacingFactor(this.RowHeight2));
        this.BottomEdge2 = this.OriginY2 + (float)(this.StartRow2 + this.RowCount2) * PageGeometry.LineSpacingFactor(this.RowHeight2);
    }

    public void Fill()
    {
        this.CursorPoint2 = new PointF(this.HeaderPoint2.X, this.HeaderPoint2.Y);
        this.PreviousCursorPoint2 = new PointF(this.CursorPoint2.X, this.CursorPoint2.Y);
    }

    public void Stroke()
    {
        this.UpdateRows();
        this.UpdateHorizontal();
        this.UpdateVertical();
    }

    public void Close()
    {
        // Restores the position saved by the last SetSize or Fill; a second Close without a new
        // SetSize leaves the cursor where it is.
        this.CursorPoint2 = this.PreviousCursorPoint2;
    }

    private void UpdateHorizontal()
    {
        PageGeometry.AlignItemHorizontal(this);
        PageGeometry.NudgeItemX(this);
        PageGeometry.SetItemBoundsWidth(this);
    }

    private void UpdateVertical()
    {
        PageGeometry.AlignItemVertical(this);
        PageGeometry.NudgeItemY(this);
        PageGeometry.SetItemBoundsHeight(this);
    }

    private void UpdateRows()
    {
        // RowCount2 is replaced by PageGeometry's rounded extent of the source, so a count set
        // earlier through SetPriority does not survive a Stroke.
        this.RowCount2 = PageGeometry.ComputeRoundedExtent(this, this.Source2);
        PageGeometry.ShiftItemAlongRotation(this, this.Source2);
    }

    public void SetPadding(int orientation, float left, float top, float right, float bottom)
    {
        // Only a change of orientation causes a relayout.
        if (this.Orientation2 != orientation)
        {
            this.Orientation2 = orientation;
            this.Stroke();
        }
    }

    /// <summary>
    /// Applies the values carried by a word block and reports whether the layout changed. Negative
    /// values mean a word is absent, and for U and Z the marker is -32768 or below. The method
    /// starts from the caller's flag and returns true if that flag was set or if C, U or Z changed
    /// a field. Updates made through L, E, F, P or the row-height word do not set the flag.
    /// </summary>
    public bool TestHit(WordBlock block, bool changed)
    {
        if (block.GetWordL() >= 0)
        {
            // The grid is rebuilt first with the current sizes, so the row-height and index words
            // that follow act on a fresh layout.
            this.End();
        }

        if (block.__nece59742d877d59970b2b33c() >= 0)
        {
            float num = PageGeometry.PointsPerCount48(block.__nece59742d877d59970b2b33c());
            if (num != this.RowHeight2)
            {
                this.RowHeight2 = num;
            }
        }

        if (block.GetWordE() >= 0f)
        {
            // The index goes through SetIndex, so an out-of-range start row is dropped.
            this.SetIndex((int)block.GetWordE());
        }

        if (block.GetWordF() >= 0f)
        {
            this.SetPriority((int)block.GetWordF());
        }

        // When both F and P are present, P is applied second and decides the row count, as long as
        // it passes SetPriority's bounds.
        if (block.GetWordP() >= 0)
        {
            this.SetPriority(block.GetWordP());
        }

        if (block.GetWordC() >= 0f && block.GetWordC() != this.RowHeight2)
        {
            this.RowHeight2 = block.GetWordC();
            changed = true;
        }

        if (block.GetWordU() > -32768f)
        {
            // U and Z are passed through PageGeometry.DivideByTen before they are compared with
            // the origin, so the block's units differ from the stored ones.
            float num2 = PageGeometry.DivideByTen(block.GetWordU());
            if (num2 != this.OriginX2)
            {
                this.OriginX2 = num2;
                changed = true;
            }
        }

        if (block.GetWordZ() > -32768f)
        {
            float num3 = PageGeometry.DivideByTen(block.GetWordZ());
            if (num3 != this.OriginY2)
            {
                this.OriginY2 = num3;
                changed = true;
            }
        }

        return changed;
    }

    /// <summary>
    /// Builds a layout attached to the given margins and then copies this layout's settings over
    /// the values Attach derived. The matrix is cloned so the two layouts never share one
    /// Transform. The source state stays the margins passed in, so the copied grid fields may not
    /// match that source until a later Stroke or End.
    /// </summary>
    internal ViewportLayout Clone(PageMargins margins)
    {
        ViewportLayout layout = new ViewportLayout(margins);
        layout.CurrentTheme = this.CurrentTheme;
        layout.LabelWidth2 = this.LabelWidth2;
        layout.FirstColumn2 = this.FirstColumn2;
        layout.OriginX2 = this.OriginX2;
        layout.PreviousCursorPoint2 = this.PreviousCursorPoint2;
        layout.Orientation2 = this.Orientation2;
        layout.LastColumn2 = this.LastColumn2;
        layout.OriginPoint2 = this.OriginPoint2;
        layout.ContentBounds2 = this.ContentBounds2;
        layout.RowCount2 = this.RowCount2;
        layout.StartRow2 = this.StartRow2;
        layout.OriginY2 = this.OriginY2;
        layout.Transform = this.Transform.Clone();
        layout.ZoomLevel = this.ZoomLevel;
        layout.RowHeight2 = this.RowHeight2;
        layout.BottomEdge2 = this.BottomEdge2;
        layout.CursorPoint2 = this.CursorPoint2;
        layout.HeaderPoint2 = this.HeaderPoint2;
        return layout;
    }
}

internal sealed class SessionScope
{
    private readonly PlotSurface surface;

    internal SessionScope(PlotSurface surface)
    {
        this.surface = surface;
    }

    /// <summary>
    /// Opens a scope on the document. Its Context must be a DocumentSession2, or the cast throws
    /// InvalidCastException. Setup runs in a fixed order: the history manager call, PushScope, a
    /// DrawingStateScope bound to the surface, and finally fho.ClearTree. The returned disposable
    /// runs Release.
    /// </summary>
    internal IDisposable Enter(DomDocument document)
    {
        ScopeState state = new ScopeState();
        state.Document = document;
        DocumentSession2 session = (DocumentSession2)state.Document.Context;
        state.Host = session;
        state.Host.GetHistoryManager().falk();
        state.Subscription = state.Host.PushScope();
        state.Lock = new DrawingStateScope(state.Host, this.surface);

        fho.ClearTree(state.Document);
        IDisposable result = Disposables.CreateScope(state.Release);

        return result;
    }

    private sealed class ScopeState
    {
        public DomDocument Document;
        public DrawingStateScope Lock;
        public IDisposable Subscription;
        public DocumentSession2 Host;

        /// <summary>
        /// Clears the tree again and then releases in reverse order of acquisition: the
        /// drawing-state scope, then the pushed scope, then the history manager call that pairs
        /// with the one made in Enter.
        /// </summary>
        internal void Release()
        {
            fho.ClearTree(this.Document);
            this.Lock.Dispose();
            this.Subscription.Dispose();
            this.Host.GetHistoryManager().fall();
        }
    }
}

internal sealed class BoundsCalculator3 : BuilderBase, IGlyphMeasurer
{
    private readonly IGraphicsContext graphicsContext;
    private readonly IBuilderFactory builderFactory;

    public BoundsCalculator3(IGraphicsContext graphicsContext, IBuilderFactory builderFactory)
    {
        this.graphicsContext = graphicsContext;
        this.builderFactory = builderFactory;
    }

    /// <summary>
    /// Measures an element's bounds inside a temporary resource scope and session scope, both
    /// disposed on return. A DocumentType2 element is not measured on its own. It is measured
    /// within the output built for its nearest ClipElement, and the bounds come from the FilterNode
    /// bound to the element. If any step finds nothing, or the built text path has empty bounds,
    /// RectangleF.Empty is returned.
    /// </summary>
    public RectangleF MeasureBounds(SvgGraphicsElement element)
    {
        DocumentSession2 session = (DocumentSession2)element.OwnerDocument.Context;

        using (ResourceScope3 owner = ResourceScope3.Create(null, element.OwnerDocument))
        using (session.PushScope())
        {
            PipelineBuilder2 builder = new PipelineBuilder2(owner);

            RectangleF empty;

            if (element is DocumentType2)
            {
                ClipElement clip = FindClipAncestor(element);
                if (clip == null)
                {
                    empty = RectangleF.Empty;
                }
                else
                {
                    ImageElement4 image = new ImageElement4(this.graphicsContext, (Element6)element);
                    // The clip ancestor is built rather than the element itself; a result that is
                    // not a TextPathElement yields empty bounds.
                    TextPathElement textPath = builder.RunSingle(clip, image) as TextPathElement;
                    if (textPath == null)
                    {
                        empty = RectangleF.Empty;
                    }
                    else
                    {
                        FilterNode node = FindFilterNode(textPath, element);
                        if (node == null)
                        {
                            empty = RectangleF.Empty;
                        }
                        else
                        {
                            empty = (textPath.GetBounds().IsEmpty ? RectangleF.Empty : node.GetBounds());
                        }
                    }
                }
            }
            else
            {
                ImageElement4 image2 = new ImageElement4(this.graphicsContext, (Element6)element);
                // Other elements are built directly, and the result's own bounds are returned.
                empty = builder.RunSingle(element, image2).GetBounds();
            }

            return empty;
        }
    }

    public otw GetMetrics(Element6 element)
    {
        ImageElement4 result = new ImageElement4(this.graphicsContext, element);

        return result;
    }

    public Quantity2 LayoutText(LengthValue value, otw metrics, string unit)
    {
        Quantity2 result = CssValueConverter.ConvertUnit(value, (Canvas)metrics, unit);

        return result;
    }

    /// <summary>
    /// Checks the element itself before walking up through ParentElement, and returns the first
    /// ClipElement found, or null when the root is passed.
    /// </summary>
    private static ClipElement FindClipAncestor(Element6 element)
    {
        ClipElement result;

        while (true)
        {
            if (element == null)
            {
                result = null;
                break;
            }

            ClipElement clip = element as ClipElement;
            if (clip != null)
            {
                result = clip;
                break;
            }

            element = element.ParentElement;
        }

        return result;
    }

    /// <summary>
    /// Depth-first search in pre-order: each node is compared by reference against the element
    /// before its children are searched, so the first match in document order is returned. A node
    /// that is not an ItemCollection16 recurses with null and adds no matches.
    /// </summary>
    private static FilterNode FindFilterNode(ItemCollection16 collection, Element6 element)
    {
        if (collection == null)
        {
            return null;
        }

        foreach (FilterNode node in collection)
        {
            if ((object)node.GetContext() == (object)element)
            {
                return node;
            }

            FilterNode found = FindFilterNode(node as ItemCollection16, element);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
}

internal sealed class HandleWrapper : AlignmentBase
{
    public ManifestIndex Handle;

    public HandleWrapper(ManifestIndex handle)
    {
        this.Handle = handle;
    }

    public static bool operator ==(HandleWrapper left, HandleWrapper right)
    {
        // Equality compares the wrapped handles by reference, so two separate wrappers around the
        // same ManifestIndex are equal.
        return ReferenceEquals(left.Handle, right.Handle);
    }

    public static bool operator !=(HandleWrapper left, HandleWrapper right)
    {
        return !ReferenceEquals(left.Handle, right.Handle);
    }
}

internal static class CodeMapper
{
    /// <summary>
    /// Maps a short code by its characters. A three-character code ending in "MC" gives
    /// StringResource34. A two-character code is chosen only by its second character, so "AT" and
    /// "ZT" both give StringResource55. All other lengths and characters give an empty string.
    /// </summary>
    public static string MapCode(StringBuilder code)
    {
        if (code.Length != 2)
        {
            if (code.Length == 3 && code[2] == 'C' && code[1] == 'M')
            {
                return StringResources.StringResource34;
            }

            return string.Empty;
        }
        return code[1] switch
        {
            'T' => StringResources.StringResource55,
            'I' => StringResources.StringResource29,
            'X' => StringResources.StringResource16,
            _ => string.Empty,
        };
    }
}

internal sealed class GlyphIndexResolver : StreamProcessorBase
{
    /// <summary>
    /// Turns a code into a glyph number in up to three steps, where 0 means not found. The code is
    /// first mapped to a string and its first character is looked up in the first table of the (3,
    /// 1) set. If that gives 0, the whole string is looked up in the eddj table when that table
    /// exists. A string matching the decoded prefix is handled last and can override the earlier
    /// result.
    /// </summary>
    public override GlyphInfo Evaluate(int code)
    {
        uint num = default(uint);
        string unicode = sourceHost.cuka().__nfec7cf153d2d653f908ac3b3(code);
        char num2 = CharacterMapper3.ReadCharLocked(unicode);
        if (num2 != 0)
        {
            num = typedHost.GetTables().eddd().dryf(3, 1)[0].__n1b7f34d7fad25837c3b0ee6a(num2);
        }

        if (num == 0 && typedHost.GetTables().eddj() != null && typedHost.GetTables().eddj() != null)
        {
            num = typedHost.GetTables().eddj().dksa(unicode);
        }

        // The comparison is ordinal on the lowercased string, and index 0 means the string starts
        // with the prefix.
        if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(unicode.ToLower(), StringDecoder2.GetString(1581130591), CompareOptions.Ordinal) == 0)
        {
            try
            {
                // The text after the first three characters is read as hexadecimal and becomes the
                // character to look up. If parsing or the lookup throws, the exception is ignored
                // and the earlier glyph number is kept.
                num2 = (char)int.Parse(unicode.Substring(3, unicode.Length - 3), NumberStyles.HexNumber);
                num = typedHost.GetTables().eddd().dryf(3, 1)[0].__n1b7f34d7fad25837c3b0ee6a(num2);
            }
            catch (Exception ex)
            {
                CommonHelpers.IgnoreException(ex);
            }
        }

        return new SymbolKey(num);
    }
}

internal sealed class PathSeparatorHandler : CommandBase4
{
    /// <summary>
    /// Parser state that handles the character after a path segment. Code points 47 and 92 are '/'
    /// and '\'. A backslash first sends a decoded string to the parser, and either separator then
    /// moves to state etrn when the root token and CharClass.hakd allow it.
    /// </summary>
    public override void Apply(TemplateParser parser, CharCursor3 cursor)
    {
        if (parser.GetRootToken().cqxx() && CharClass.hakd(cursor.CurrentCodePoint(), 47, 92))
        {
            if (cursor.CurrentCodePoint() == 92)
            {
                parser.Send(StringDecoder2.GetString(1580254441));
            }

            parser.SetCurrentState(CommandBase4.etrn);
            return;
        }

        if (cursor.CurrentCodePoint() == 47)
        {
            parser.SetCurrentState(CommandBase4.Handler01);
            return;
        }

        // No separator: the root token takes the parent's values, the state switches to etrg, and
        // the cursor steps back so etrg reads the same character again.
        parser.GetRootToken().cqyb(parser.GetParentToken().cqya());
        parser.GetRootToken().cqyd(parser.GetParentToken().cqyc());
        parser.GetRootToken().cqxo = parser.GetParentToken().cqxo;
        parser.GetRootToken().cqxq = parser.GetParentToken().cqxq;
        parser.SetCurrentState(CommandBase4.etrg);
        cursor.Retreat();
    }
}

internal sealed class ScrollOffsetCursor : IIndentRule
{
    private bool isFirst;
    private double startOffset;
    private double endOffset;

    /// <summary>
    /// The end offset is the width left between the margins. The start offset depends on the
    /// indentation. For example, width 500, left 20 and right 30 give an end of 450; an indentation
    /// of 15 gives a start of 435, while an indentation of 0 or less gives 470.
    /// </summary>
    public ScrollOffsetCursor(ParagraphProperties properties, double width)
    {
        this.endOffset = width - (double)properties.GetLeftMargin() - (double)properties.GetRightMargin();
        this.isFirst = true;
        if (properties.GetTextIndentation() > 0)
        {
            this.startOffset = this.endOffset - (double)properties.GetTextIndentation();
        }
        else
        {
            this.startOffset = this.endOffset + (double)properties.GetLeftMargin();
        }
    }

    /// <summary>
    /// Returns the start offset on the first call only, and the end offset on every later call, so
    /// the first line of a paragraph gets its own width.
    /// </summary>
    public double __n5ceccc00f0e6746b27e1853b()
    {
        if (this.isFirst)
        {
            this.isFirst = false;
            return this.GetStartOffset();
        }
        return this.GetEndOffset();
    }

    public double GetStartOffset()
    {
        return this.startOffset;
    }

    public double GetEndOffset()
    {
        return this.endOffset;
    }
}

internal abstract partial class PropertyHolder2 : ResourceMap, fqx, IAttributeStore
{
    /// <summary>
    /// Each overload runs the parameterless constructor first and then stores its arguments under
    /// OptionKey.Key and OptionKey.Point.
    /// </summary>
    public PropertyHolder2(VectorKey key) : this()
    {
        this.SetAttribute(OptionKey.Key, key);
    }

    public PropertyHolder2(VectorKey key, IntPoint2 point) : this()
    {
        this.SetAttribute(OptionKey.Key, key);
        this.SetAttribute(OptionKey.Point, point);
    }

    public PropertyHolder2(IntPoint2 point) : this()
    {
        this.SetAttribute(OptionKey.Point, point);
    }
}

internal sealed class GraphicsHolder : PropertyHolder2
{
    /// <summary>
    /// The Graphics passed in is held as given and returned by GetGraphics; this class does not
    /// dispose it.
    /// </summary>
    private Graphics graphics;

    public GraphicsHolder(Graphics graphics)
    {
        this.graphics = graphics;
    }

    public Graphics GetGraphics()
    {
        return this.graphics;
    }
}

internal sealed class ValidityChecker : IValidatable
{
    private readonly OpenTypeFont font;

    public ValidityChecker(OpenTypeFont font)
    {
        this.font = font;
    }

    /// <summary>
    /// A placeholder style is always valid. Otherwise the font is valid only when neither the
    /// FlagTwo flag nor the 512 flag is set in its CharacterFlags.
    /// </summary>
    public bool IsValid()
    {
        CharacterFlags flags = CellHelper.GetStyleHandle(this.font);
        if (flags.IsPlaceholder())
        {
            return true;
        }

        return this.HasNoBlockingFlags(flags);
    }

    private bool HasNoBlockingFlags(CharacterFlags flags)
    {
        CharacterFlags first = flags;

        if (first.IsFlagTwoSet())
        {
            return false;
        }

        CharacterFlags second = flags;
        if (second.IsFlag512Set())
        {
            return false;
        }

        return true;
    }
}

internal abstract class ReferenceWrapper<TObject> : njh where TObject : ArrayObject
{
    /// <summary>
    /// The wrapped object, fixed at construction and exposed to callers only as an ArrayObject
    /// through GetInner.
    /// </summary>
    protected readonly TObject Inner;

    protected ReferenceWrapper(TObject shape)
    {
        this.Inner = shape;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ArrayObject GetInner()
    {
        return this.Inner;
    }
}

internal static class PaletteColors
{
    private static Dictionary<int, ColorValue9> palette;

    /// <summary>
    /// Builds the palette on first use and assigns the static field only after all 16 entries have
    /// been added. Entries 8–15 repeat the colours of 0–7.
    /// </summary>
    private static Dictionary<int, ColorValue9> GetPalette()
    {
        if (palette == null)
        {
            Dictionary<int, ColorValue9> built = new Dictionary<int, ColorValue9>();
            built.Add(0, ColorValue9.FromDrawingColor(Color.FromArgb(255, 255, 255)));
            built.Add(1, ColorValue9.FromDrawingColor(Color.FromArgb(0, 255, 0)));
            built.Add(2, ColorValue9.FromDrawingColor(Color.FromArgb(255, 0, 0)));
            built.Add(3, ColorValue9.FromDrawingColor(Color.FromArgb(0, 0, 255)));
            built.Add(4, ColorValue9.FromDrawingColor(Color.FromArgb(0, 255, 255)));
            built.Add(5, ColorValue9.FromDrawingColor(Color.FromArgb(255, 0, 255)));
            built.Add(6, ColorValue9.FromDrawingColor(Color.FromArgb(255, 255, 0)));
            built.Add(7, ColorValue9.FromDrawingColor(Color.FromArgb(0, 0, 0)));
            built.Add(8, ColorValue9.FromDrawingColor(Color.FromArgb(255, 255, 255)));
            built.Add(9, ColorValue9.FromDrawingColor(Color.FromArgb(0, 255, 0)));
            built.Add(10, ColorValue9.FromDrawingColor(Color.FromArgb(255, 0, 0)));
            built.Add(11, ColorValue9.FromDrawingColor(Color.FromArgb(0, 0, 255)));
            built.Add(12, ColorValue9.FromDrawingColor(Color.FromArgb(0, 255, 255)));
            built.Add(13, ColorValue9.FromDrawingColor(Color.FromArgb(255, 0, 255)));
            built.Add(14, ColorValue9.FromDrawingColor(Color.FromArgb(255, 255, 0)));
            built.Add(15, ColorValue9.FromDrawingColor(Color.FromArgb(0, 0, 0)));
            palette = built;
            return built;
        }
        return palette;
    }

    public static ColorValue9 GetColor(int index)
    {
        // Only indices 0–15 exist; any other index makes the Dictionary indexer throw
        // KeyNotFoundException.
        return GetPalette()[index];
    }
}
