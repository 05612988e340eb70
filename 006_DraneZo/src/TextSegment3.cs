using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;
using Operators = DraneZo.Operators;

internal abstract partial class TextSegment3
{
    // The text showing operator in the content stream
    internal ColorTypes.Color2 ShowOperator;
    /// <summary>
    /// Front anchor of the segment: decoration groups, the opacity graphics state and the
    /// marked-content BDC are inserted before it, and TrySplit passes it unchanged to both new
    /// segments.
    /// </summary>
    internal ColorTypes.Color2 HeadMarker;
    /// <summary>
    /// Rear anchor: ApplyAlpha closes its saved state after it, SetMarkedContent puts EMC after it,
    /// and PaintGroupDecoration ends its clip after the latest one in a group. The constructor does
    /// not set it.
    /// </summary>
    internal ColorTypes.Color2 TailMarker;
    /// <summary>
    /// Text matrix operator that PositionText last inserted before ShowOperator. PositionText
    /// removes it before inserting a new one, and TrySplit clears it once a prefix run has been
    /// inserted in front.
    /// </summary>
    internal ColorTypes.Color2 MatrixOperator;
    /// <summary>
    /// Rectangles whose matching drawn paths FindClosestLine must not pick; see OverlapsExcluded.
    /// </summary>
    internal Rectangle[] ExcludedRects;
    // Contents
    internal ColorTypes Contents;
    /// <summary>
    /// Resource lookup for the content. GetLast() is enumerated for font entries, and the map is
    /// cast to DocumentContext wherever new PDF objects are created.
    /// </summary>
    internal IDocumentNodeMap ResourceMap;
    // X-coordinate
    protected double positionX;
    // Y-coordinate
    protected double positionY;
    // Current text state
    protected GraphicsState5 graphicsState;
    /// <summary>
    /// Background fill drawn behind this segment by SetPendingPaint, or null. Its first operation
    /// is also used as the insertion anchor when group decorations must go in front of the
    /// background.
    /// </summary>
    private PaintState paintState;
    /// <summary>
    /// Stroke flag given to the last RedrawDecoration. It is reused when the underline or strike is
    /// redrawn after a move or a color change.
    /// </summary>
    private bool strokeRendering;
    /// <summary>
    /// Handle of the show operator that holds the text after m, set by TrySplit. While it is set,
    /// PositionText inserts a text matrix before it so that the suffix keeps its place.
    /// </summary>
    private ColorTypes.Color2 savedMarker;
    /// <summary>
    /// Text matrix operator that PositionText placed before savedMarker. It is removed and replaced
    /// on each call, so at most one exists.
    /// </summary>
    private ColorTypes.Color2 tailMatrixOperator;
    /// <summary>
    /// Text matrix operator that PositionText places before the next text-positioning operator
    /// after this run, putting back the state's own position for the text that follows. It is
    /// replaced on each call.
    /// </summary>
    private ColorTypes.Color2 restoreMatrixOperator;
    /// <summary>
    /// Operators inserted before the show to simulate bold: stroke color, line width and render
    /// mode. The field is null when bold is off, and the null check also stops them from being
    /// inserted twice.
    /// </summary>
    private List<ColorTypes.Color2> boldOperators;
    /// <summary>
    /// Operators placed after the show that restore the render mode and line width once the bold
    /// text is drawn. They are removed together with boldOperators.
    /// </summary>
    private List<ColorTypes.Color2> boldRestoreOperators;
    /// <summary>
    /// CharCode entries collected by ResolveText. The field stays null until SetAnnotations stores
    /// a list.
    /// </summary>
    private List<CharCode> annotations;
    /// <summary>
    /// Bounds of the whole primary text, computed on the first GetCachedBounds call and returned as
    /// stored afterwards.
    /// </summary>
    private Rectangle cachedBounds;
    /// <summary>
    /// Optional owner that receives the new segments TrySplit produces, through AddOperand; may be
    /// null.
    /// </summary>
    protected MarkedContentWrapper ShapeCollector;
    // Original text
    protected string text;
    // The truncated text
    protected string PlacedText;
    /// <summary>
    /// Part of the input text that did not fit, set by ApplyRenderedText. It is left unchanged when
    /// everything fits.
    /// </summary>
    protected string OverflowText;
    /// <summary>
    /// Horizontal shear that PositionText applies when it builds the text matrix. ApplyFontStyle
    /// sets it to 0.3 for italic and to 0 otherwise, and a non-zero value also shifts decorations
    /// in GetDecorationOffset.
    /// </summary>
    internal double ItalicSkew;
    /// <summary>
    /// Underline changes the vertical offset in GetDecorationOffset and the extra clip height in
    /// PaintGroupDecoration. Set it through SetUnderline, which also moves the text.
    /// </summary>
    internal bool HasUnderline;
    /// <summary>
    /// Strike flag, with the same effects as HasUnderline; set it through SetStrike, which also
    /// moves the text.
    /// </summary>
    internal bool HasStrike;
    /// <summary>
    /// Record whether the one-time underline and strike shifts are already part of the offset.
    /// GetDecorationOffset uses them to add each shift once and to take it back once the flag is
    /// cleared.
    /// </summary>
    private bool underlineShifted;
    private bool strikeShifted;
    protected bool isFinalized;
    /// <summary>
    /// Consulted when splitting (to take the underline from the source) and when deciding whether
    /// font changes rewrite the nearest font operator or insert new ones; may be null.
    /// </summary>
    internal TextEditOptions EditOptions;
    private bool combined;
    /// <summary>
    /// When true, decoration offsets are not passed through the current matrix, and PositionText
    /// and GetDecorationMatrix take their page-matrix branches.
    /// </summary>
    private bool usesPageMatrix;
    private bool hidden;
    private bool locked;
    private bool marked;
    /// <summary>
    /// Cursor that ApplyStyleChange uses to rebuild the show operands directly, instead of encoding
    /// the text again with the new font.
    /// </summary>
    private ITextCursor sourceText;
    /// <summary>
    /// y position stored by SaveBaseline. RestoreBaseline puts the text back on this baseline after
    /// font changes.
    /// </summary>
    private double savedBaseline;
    private Page ownerPage;
    /// <summary>
    /// Holds the original, primary and transformed forms of the text, used for measuring and
    /// splitting.
    /// </summary>
    private TextEditState characters = new TextEditState();
    /// <summary>
    /// Handles of the operators that draw this segment's underline. RedrawUnderline and
    /// ClearUnderline remove them before drawing again or clearing, and a non-empty list means the
    /// underline is redrawn after each move.
    /// </summary>
    private List<ColorTypes.Color2> underlineOperators = new List<ColorTypes.Color2>();
    /// <summary>
    /// Strike counterpart of underlineOperators, managed by RedrawStrike and ClearStrike.
    /// </summary>
    private List<ColorTypes.Color2> strikeOperators = new List<ColorTypes.Color2>();
    private bool visible = true;
    /// <summary>
    /// Operators for the tab leaders added by PaintTabLeader.
    /// </summary>
    private List<ColorTypes.Color2> leaderOperators = new List<ColorTypes.Color2>();
    protected TextOptions FontInfo = new TextOptions();
    /// <summary>
    /// Per-character widths written by MeasureGlyphs. GetSegmentBounds replaces the cache with a
    /// fresh one before measuring and again afterwards.
    /// </summary>
    protected GlyphCache2 measurements = new GlyphCache2();
    /// <summary>
    /// Origin that GetOffsetY and the bounds use by default. At Descender the y value includes the
    /// font host's descender.
    /// </summary>
    private CoordinateOrigin coordinateOrigin = CoordinateOrigin.Descender;
    /// <summary>
    /// double.MinValue marks the ascent and the descent as not yet computed.
    /// </summary>
    private double ascent = double.MinValue;
    private double descent = double.MinValue;
    private static double PaddingFactor = 0.1;

    /// <summary>
    /// Only stores the handles and state. moveOp becomes ShowOperator and lastOp becomes
    /// HeadMarker, while TailMarker, MatrixOperator and savedMarker stay null here.
    /// </summary>
    protected TextSegment3(string displayedText, ColorTypes.Color2 moveOp, ColorTypes.Color2 lastOp, ColorTypes contents, IDocumentNodeMap resources, MarkedContentWrapper container, double x, double y, GraphicsState5 textState, TextOptions measureAttributes)
    {
        this.HeadMarker = lastOp;
        this.ShowOperator = moveOp;
        this.Contents = contents;
        this.ResourceMap = resources;
        this.ShapeCollector = container;
        this.positionX = x;
        this.positionY = y;
        this.graphicsState = textState;
        this.text = displayedText;
        this.FontInfo = measureAttributes;
    }

    public abstract void ApplyText(NamedBuffer newTextParam);

    public abstract void ApplyText(NamedBuffer newTextParam, TextEditOptions textEditOptions);

    public abstract void ApplyTextObject(ITextCursor newPosition);

    internal abstract double MeasureWidth(int n, int m, bool opWithSpace);

    internal abstract double MeasureWidth(int n, int m, bool opWithSpace, out double deltaX, out double deltaY, out int runIndex);

    protected abstract void OnTextChanged();

    protected abstract PdfValue CreateOperand(int start, int end);

    protected abstract Operator CreateShowOperator();

    internal abstract bool TryGetCharIndices(out List<int> removedIndexes);

    internal abstract TextSegment3 CreateSegmentAt(int index);

    /// <summary>
    /// Factory used for new segments, including the prefix and suffix segments made by TrySplit.
    /// </summary>
    internal static TextSegment3 Create(string displayedText, ColorTypes.Color2 moveOp, ColorTypes.Color2 lastOp, ColorTypes contents, IDocumentNodeMap resources, MarkedContentWrapper container, double x, double y, GraphicsState5 textState, TextOptions measureAttributes)
    {
        TextSegment3 segment;
        // The name read from the show operator's operand picks the subclass. When it equals
        // StringResources.StringResource63 a SpacedTextLine is built; any other name gets a
        // TextLineEditor.
        if (moveOp.Operator.__n906493eb79f749ec7d9b73d2().GetName() != StringResources.StringResource63)
        {
            segment = new TextLineEditor(displayedText, moveOp, lastOp, contents, resources, container, x, y, textState, measureAttributes);
        }
        else
        {
            segment = new SpacedTextLine(displayedText, moveOp, lastOp, contents, resources, container, x, y, textState, measureAttributes);
        }

        return segment;
    }

    internal bool GetHidden()
    {
        return this.hidden;
    }

    private void SetHidden(bool value)
    {
        this.hidden = value;
    }

    internal bool GetLocked()
    {
        return this.locked;
    }

    internal void SetLocked(bool value)
    {
        this.locked = value;
    }

    internal bool GetMarked()
    {
        return this.marked;
    }

    internal void SetMarked(bool value)
    {
        this.marked = value;
    }

    /// <summary>
    /// Gets the ascent in user space. It is calculated once and cached.
    /// </summary>
    public double GetAscent()
    {
        // Computed as 100/1000 of the font size in text space, then passed through the text matrix
        // times the current matrix, keeping only the x result. For 12-point text with identity
        // matrices the ascent is 1.2; later calls return the stored value.
        if (this.ascent == double.MinValue)
        {
            double y = 0;

            // retrieve height of font
            this.ascent = 100 * GetGraphicsState().GetFontSize() / 1000.0;
            // convert the height from text space into user space
            this.graphicsState.GetTextMatrix().Multiply(this.graphicsState.GetCurrentMatrix()).TransformVector(this.ascent, y, out this.ascent, out y);
        }
        return this.ascent;
    }

    /// <summary>
    /// Gets the descent in user space. It is calculated once and cached.
    /// </summary>
    public double GetDescent()
    {
        // Same scheme as GetAscent with a factor of 130/1000: 10-point text under identity
        // matrices gives 1.3.
        if (this.descent == double.MinValue)
        {
            double y = 0;

            // retrieve height of font
            this.descent = 130 * GetGraphicsState().GetFontSize() / 1000.0;
            // convert the height from text space into user space
            this.graphicsState.GetTextMatrix().Multiply(this.graphicsState.GetCurrentMatrix()).TransformVector(this.descent, y, out this.descent, out y);
        }
        return this.descent;
    }

    /// <summary>
    /// A base segment cannot be split at a single index; subclasses may override this.
    /// </summary>
    internal virtual bool CanSplitAt(int index)
    {
        return false;
    }

    public TextOptions GetFontInfo()
    {
        return this.FontInfo;
    }

    public TextEditState GetCharacters()
    {
        return this.characters;
    }

    /// <summary>
    /// Gets the text of the content.
    /// </summary>
    public string GetText()
    {
        return this.text;
    }

    /// <summary>
    /// Gets the truncated text.
    /// </summary>
    public string GetPlacedText()
    {
        return this.PlacedText;
    }

    /// <summary>
    /// Gets text state. It contains parameters of the text (font, size, spacing, etc.).
    /// </summary>
    public GraphicsState5 GetGraphicsState()
    {
        return this.graphicsState;
    }

    internal MarkedContentWrapper GetShapeCollector()
    {
        return this.ShapeCollector;
    }

    /// <summary>
    /// Returns point of origin
    /// </summary>
    internal CoordinateOrigin GetCoordinateOrigin()
    {
        return this.coordinateOrigin;
    }

    /// <summary>
    /// Effective font size of the state. The radial fill and underline layout use it as the height
    /// of one line.
    /// </summary>
    public double GetLineHeight()
    {
        return this.graphicsState.GetEffectiveFontSize();
    }

    /// <summary>
    /// Gets x-coordinate of the n-th character
    /// </summary>
    public double GetOffsetX(int n)
    {
        // Character 0 sits at the segment's origin. For n > 0 the width of characters 0..n-1 is
        // added, so n = 3 measures the first three characters.
        if (n == 0)
        {
            return this.positionX;
        }

        return this.MeasureWidth(0, n - 1, true) + this.positionX;
    }

    /// <summary>
    /// Gets y-coordinate of the n-th character
    /// </summary>
    public double GetOffsetY(int n)
    {
        return this.GetOffsetY(n, this.coordinateOrigin);
    }

    internal double GetPositionY()
    {
        return this.positionY;
    }

    /// <summary>
    /// Gets y-coordinate of the n-th character for the given origin
    /// </summary>
    public double GetOffsetY(int n, CoordinateOrigin coordinateOrigin)
    {
        // The index n does not enter the result: every character shares the segment's y. At the
        // descender origin the font host's descender for the effective font size is added, or 0
        // when no font host is set.
        if (coordinateOrigin == CoordinateOrigin.Descender)
        {
            double delta = graphicsState.GetShading() != null ? graphicsState.GetShading().ToUnits(graphicsState.GetEffectiveFontSize()) : 0;
            return this.positionY + delta;
        }

        return this.positionY;
    }

    /// <summary>
    /// Returns the same descender term that GetOffsetY adds, or 0 when the origin is not Descender
    /// or no font host is set.
    /// </summary>
    internal double GetDescenderOffset()
    {
        if (coordinateOrigin != CoordinateOrigin.Descender)
        {
            return 0;
        }
        if (this.graphicsState.GetShading() == null)
        {
            return 0;
        }
        return graphicsState.GetShading().ToUnits(graphicsState.GetEffectiveFontSize());
    }

    /// <summary>
    /// Splits the segment into the parts before n, from n to m and after m.
    /// </summary>
    public virtual bool TrySplit(int n, int m, out TextSegment3 textFragment, out TextSegment3 lastItem)
    {
        // Rewrites this segment so it shows only characters n..m and creates separate segments for
        // the text before n and after m, inserting their show operators around ShowOperator. n = 0
        // means no prefix and m = last index means no suffix. The result is false only for empty
        // text, and in that case nothing in the stream changes.
        lastItem = null;
        textFragment = null;

        // The baseline direction comes from this adjusted matrix. NormalizeAxes turns its columns
        // into unit vectors, which are used to move the origin by measured widths.
        AffineMatrix6 matrix = InvertTransform(this.graphicsState.GetTextMatrix()).Multiply(this.graphicsState.GetCurrentMatrix());

        List<Operators.TextShowOperator> methodsList;

        double dirX, dirY, normX, normY;
        NormalizeAxes(matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), out dirX, out dirY, out normX, out normY);

        // Empty original text leaves the content stream untouched.
        if (this.characters.GetOriginalText().Length == 0)
        {
            return false;
        }

        double deltaWidth = 0;

        // indicates whether there is text before n
        bool isBeginningOfSecondLine = n > 0;

        // indicates whether there is text after m
        bool isNonLastInTextLine = m < GetCharacters().GetOriginalText().Length - 1;

        // Both operators are created up front; each one is filled and inserted only when its part
        // of the text exists.
        Operator newOperator = this.CreateShowOperator();
        Operator secondOperator = this.CreateShowOperator();
        // New show operators join the list that textShowsByRef holds for this text color handle,
        // the same list ApplyFontOperator consults. Without a handle or an entry they are not
        // tracked.
        if (graphicsState.GetTextColor() == null || !Contents.textShowsByRef.TryGetValue(graphicsState.GetTextColor(), out methodsList))
        {
            methodsList = null;
        }

        PdfValue? first = null;
        PdfValue? last = null;

        // Operand ranges are inclusive. For "Hello" with n = 1 and m = 3 the parts are "H" (0..0),
        // "ell" (1..3) and "o" (4..4).
        if (isBeginningOfSecondLine)
        {
            first = CreateOperand(0, n - 1);
        }

        PdfValue second = CreateOperand(n, m);

        if (isNonLastInTextLine)
        {
            last = CreateOperand(m + 1, GetCharacters().GetOriginalText().Length - 1);
        }

        if (isBeginningOfSecondLine)
        {
            newOperator.__n906493eb79f749ec7d9b73d2().SetOperators(new PdfValue[] { first.Value });
            if (methodsList != null)
            {
                methodsList.Add(newOperator as Operators.TextShowOperator);
            }
        }

        if (isBeginningOfSecondLine)
        {
            // Inserting at the show's index puts the prefix ahead of the current run, so it is
            // drawn first, at the original origin.
            ColorTypes.Color2 inserted = this.Contents.InsertOperator(this.ShowOperator.GetIndex(), newOperator);

            // Create new segment for the text before n
            textFragment = Create(null, inserted, this.HeadMarker, this.Contents, this.ResourceMap, this.ShapeCollector, this.positionX, this.positionY, this.graphicsState.Clone(), this.FontInfo);
            // Width of the prefix, spacing included; the current run is moved forward by this
            // amount.
            deltaWidth = textFragment.GetWidth(true);

            if (this.ShapeCollector != null)
            {
                this.ShapeCollector.AddOperand(textFragment);
            }

            List<TextSegment3> newItems = this.Contents.GetSegments();
            if (newItems != null)
            {
                newItems.Add(textFragment);
            }

            if (this.EditOptions != null && this.EditOptions.ToAttemptGetUnderlineFromSource && this.HasUnderlineOperators())
            {
                textFragment.RedrawUnderline(true);
            }
            // Cleared so that a later PositionText does not remove the matrix operator that now
            // precedes the prefix run.
            this.MatrixOperator = null;
        }

        // move forward in text
        this.positionX += dirX * deltaWidth;
        // Moves the origin along the baseline direction. With no prefix deltaWidth is 0 and the
        // origin does not change; with an identity matrix and a 20-unit prefix, x grows by 20.
        this.positionY += dirY * deltaWidth;

        // fill the current operator with the text from n to m
        this.AppendOperands(new PdfValue[] { second }, 0);

        // The suffix operator gets its operands now but is inserted only after this run's operands
        // are refreshed.
        if (isNonLastInTextLine)
        {
            secondOperator.__n906493eb79f749ec7d9b73d2().SetOperators(new PdfValue[] { last.Value });
            if (methodsList != null)
            {
                methodsList.Add(secondOperator as Operators.TextShowOperator);
            }
        }

        // Refreshed before its index is read again, because operators were inserted in front of
        // it.
        this.Contents.RefreshOperators(this.ShowOperator);

        if (isNonLastInTextLine)
        {
            // After AppendOperands the width covers n..m only, so (x2, y2) is where the suffix
            // starts.
            double width = this.GetWidth();
            double x2 = this.positionX + dirX * width;
            double y2 = this.positionY + dirY * width;
            // savedMarker remembers the suffix operator, so that PositionText can insert a text
            // matrix before it.
            this.savedMarker = this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), secondOperator);

            // Create new segment for the text after m
            lastItem = Create(null, this.savedMarker, this.HeadMarker, this.Contents, this.ResourceMap, this.ShapeCollector, x2, y2, this.graphicsState.Clone(), this.FontInfo);
            if (this.ShapeCollector != null)
            {
                this.ShapeCollector.AddOperand(lastItem);
            }

            List<TextSegment3> newItems = this.Contents.GetSegments();
            if (newItems != null)
            {
                newItems.Add(lastItem);
            }

            if (this.EditOptions != null && this.EditOptions.ToAttemptGetUnderlineFromSource && this.HasUnderlineOperators())
            {
                lastItem.RedrawUnderline(true);
            }
        }
        // Also returns true when n = 0 and m is the last index; then only the operands were
        // rewritten.
        return true;
    }

    /// <summary>
    /// Looks for an existing font resource whose name matches the element's name and whose type
    /// pairs with the element's type. The first match in enumeration order wins.
    /// </summary>
    private bool TryFindFontInResources(IDocumentNode3 originalElement, out IFontHost fontHost, out string fontKey)
    {
        fontHost = null;
        fontKey = null;
        // Without an element or its Author() nothing is found and false is returned.
        if (originalElement != null && originalElement.Author() != null)
        {
            string originalFontName = PdfObjectFactory.doch(originalElement.Author());
            if (this.ResourceMap.GetLast() != null)
            {
                foreach (KeyValuePair<string, IStreamObject> keyValuePair in this.ResourceMap.GetLast())
                {
                    IFontHost info = keyValuePair.Value as IFontHost;
                    // Entries that are not font hosts yet are resolved: through GetWav when it is
                    // available, otherwise by wrapping the node in a dictionary with the resource
                    // map as parent.
                    if (info == null)
                    {
                        IStreamObject node = keyValuePair.Value;
                        if (node.HasWav())
                        {
                            info = PdfObjectFactory.ResolveFontDescriptor(node.GetWav());
                        }
                        else
                        {
                            info = PdfObjectFactory.ResolveFontDescriptor(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this.ResourceMap, this.ResourceMap.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, node));
                        }
                    }

                    // A match needs both the same name and one of the three allowed type pairs; a
                    // name match with any other pair keeps the search going.
                    if (info != null && info.GetLayer() != null && info.GetLayer().__nc06104b4d979c3dfe87074fa() == originalFontName)
                    {
                        if (originalElement is MetadataProvider3 && info is TextMeasurer7
                            || originalElement is OpenTypeFont && info is SpectrumChannel
                            || originalElement is OpenTypeFont && info is PdfFontWrapper)
                        {
                            fontHost = info;
                            fontKey = keyValuePair.Key;
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Switches this run to the given font host and returns it. It returns null when TryGetSpan
    /// gives no cursor for newFontName, and then nothing in the stream changes.
    /// </summary>
    internal IFontHost ApplyFont(IFontHost fontHost, string newFontName)
    {
        // Host and resource map are compared by reference through the same accessor. When they
        // differ, the host is resolved again through the resource map's chain before use.
        if ((object)fontHost.__nbf4de1c10f1baece75e16c6f() != (object)this.ResourceMap.__nbf4de1c10f1baece75e16c6f())
        {
            fontHost = PdfObjectFactory.ResolveFontDescriptor(this.ResourceMap.__nbf4de1c10f1baece75e16c6f().__n0022ff98cd3686684a79bf97().hfra().bnir((IStreamObject)fontHost.__ndfbeef559bddcc1ea6dd1dad()).__ndfbeef559bddcc1ea6dd1dad().__ndfbeef559bddcc1ea6dd1dad());
        }

        ITextCursor fontCursor;
        if (!fontHost.TryGetSpan(newFontName, out fontCursor, null))
        {
            return null;
        }

        // The baseline is saved before any edit and restored in finally, so the run keeps its y
        // even if applying the text throws.
        this.SaveBaseline();
        try
        {
            string key = null;
            // Finds the resource key that already names this host by comparing the same identifier
            // accessor. Entries are resolved as in TryFindFontInResources, and the first match
            // wins.
            if (this.ResourceMap.GetLast() != null)
            {
                foreach (KeyValuePair<string, IStreamObject> keyValuePair in this.ResourceMap.GetLast())
                {
                    IFontHost info = keyValuePair.Value as IFontHost;
                    if (info == null)
                    {
                        IStreamObject node = keyValuePair.Value;
                        if (node.HasWav())
                        {
                            info = PdfObjectFactory.ResolveFontDescriptor(node.GetWav());
                        }
                        else
                        {
                            info = PdfObjectFactory.ResolveFontDescriptor(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)this.ResourceMap, this.ResourceMap.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, node));
                        }
                    }

                    if (info != null && info.__n36ed031f86baed71a7a0b0b7() == fontHost.__n36ed031f86baed71a7a0b0b7())
                    {
                        key = keyValuePair.Key;
                        break;
                    }
                }
            }

            // Without an existing key, the key is taken from the node the resource map finds for
            // the host.
            if (key == null)
            {
                key = this.ResourceMap.FindByNode(fontHost).__nc06104b4d979c3dfe87074fa();
            }

            // The state's font host is replaced before ApplyTextObject runs, so the new cursor is
            // applied under the new font.
            this.ApplyFontRun(fontHost, key, false);
            this.ApplyTextObject(fontCursor);
            return fontHost;
        }
        finally
        {
            this.RestoreBaseline();
        }
    }

    /// <summary>
    /// Asks FontResolver8 for a host, a key and a cursor. When no host is returned, the outputs
    /// stay as the resolver left them.
    /// </summary>
    private void ResolveFontFromProviders(IDocumentNode3 originalElement, bool useFirstPseudoFont1, bool useFirstPseudoFont2, string newFontName, FontFlags3 newEncoding, IFontHost fontFromDocumentResources, Font newFont, out IFontHost fontHost, out string fontKey, out ITextCursor fontCursor)
    {
        fontHost = FontResolver8.GetFontFromProviders(this.ResourceMap, useFirstPseudoFont1, useFirstPseudoFont2, this.graphicsState.GetShading(), originalElement, newFontName, newEncoding, out fontCursor, out fontKey);
        if (fontHost == null)
        {
            return;
        }
        // Error state is copied from a host found in the document's resources; otherwise a library
        // font, when one is given, is attached.
        if (fontFromDocumentResources != null)
        {
            fontHost.CopyErrorStateFrom(fontFromDocumentResources);
        }
        else if (newFont != null)
        {
            fontHost.SetLibraryFont(newFont);
        }

        // The host is marked as a subset only when the first flag is set, the element's first
        // context table is not a SizedEntry and the element is not a ValueNode2.
        if (useFirstPseudoFont1 && !(originalElement.Context().GetTables()[0] is SizedEntry) && !(originalElement is ValueNode2))
        {
            fontHost.SetSubset(true);
        }
    }

    /// <summary>
    /// Either rewrites the nearest existing font operator (when setFontFromSource or
    /// EditOptions.hlpd() is true) or inserts new font operators, keeping the current size in both
    /// cases. Then it stores the host in the state.
    /// </summary>
    protected void ApplyFontRun(IFontHost newFont, string fontKey, bool setFontFromSource)
    {
        if (setFontFromSource || (this.EditOptions != null && this.EditOptions.hlpd()))
        {
            this.UpdateSelectFont(fontKey, this.GetGraphicsState().GetFontSize());
        }
        else
        {
            this.ApplyFontOperator(fontKey, this.GetGraphicsState().GetFontSize());
        }

        this.GetGraphicsState().SetShading(newFont);
    }

    /// <summary>
    /// Inserts a font operator for this run. If a font host was already active, an existing font
    /// operator between the previous text and this run is replaced when found, and the previous
    /// font is set again before the next run that shares this run's text color handle.
    /// </summary>
    private void ApplyFontOperator(string fontKey, float pdfParamFontSize)
    {
        // The previous name and size are read before the state changes, because they are what
        // PropagateFontAfter writes back.
        float prevFontSize = GetGraphicsState().GetFontSize();
        string prevFontKey = GetGraphicsState().GetFontName();
        bool usedFont = GetGraphicsState().GetShading() != null;
        Operator newFontOperator = Operator.hjkz(new FontSelector(fontKey, (double)pdfParamFontSize));
        if (usedFont)
        {
            ColorTypes.Color2 fontStateBeginning = GetGraphicsState().GetTextColor();
            this.InsertFontBefore(newFontOperator);
            List<Operators.TextShowOperator> shows;
            // Without a tracked list no later run is known to need the old font, so
            // PropagateFontAfter finds no matching show.
            if (fontStateBeginning == null || !this.Contents.textShowsByRef.TryGetValue(fontStateBeginning, out shows))
            {
                shows = new List<Operators.TextShowOperator>();
            }
            this.PropagateFontAfter(prevFontKey, prevFontSize, shows);
        }
        else
        {
            this.InsertBeforeShow(newFontOperator);
        }

        // Only the name is stored here; ScaleFontSize stores the size.
        this.GetGraphicsState().SetFontName(fontKey);
    }

    /// <summary>
    /// Scans forward from this run while tracking the GSave/GRestore depth. It stops when the
    /// enclosing level ends (depth below 0, checked on the operator after the unmatched GRestore)
    /// or at a SelectFont on the same level. EMC operators move the insertion point past them, and
    /// at the first listed show the old font is inserted after that point.
    /// </summary>
    private void PropagateFontAfter(string fontKey, float fontSize, List<Operators.TextShowOperator> shows)
    {
        ColorTypes.Color2 insertAfter = this.ShowOperator;
        int depth = 0;
        // Here and in the backward scans the bounds (down to 1, up to Count inclusive) treat
        // operator indices as starting at 1.
        for (int i = this.ShowOperator.GetIndex() + 1; i <= this.Contents.Operators.Count; i++)
        {
            Operator op = this.Contents.GetOperatorAt(i);
            if (op is Operators.GSave)
            {
                depth++;
                continue;
            }
            if (op is Operators.GRestore)
            {
                depth--;
                continue;
            }
            if (depth < 0)
            {
                return;
            }
            if (op is Operators.SelectFont && depth == 0)
            {
                return;
            }
            if (op is Operators.EMC)
            {
                // The old font is then inserted after this EMC, outside the marked-content section
                // that ends there.
                insertAfter = this.Contents.WrapOperatorAt(i);
                continue;
            }
            if (op is Operators.TextShowOperator && shows.Contains((Operators.TextShowOperator)op))
            {
                Operator newOperator = Operator.hjkz(new FontSelector(fontKey, (double)fontSize));
                this.Contents.AddOperatorAfter(insertAfter.GetIndex(), newOperator);
                return;
            }
        }
    }

    /// <summary>
    /// Walks backward from the operator before the show down to HeadMarker, or to 1. The nearest
    /// SelectFont seen is remembered; at the first BT or earlier show the new operator replaces it,
    /// or is inserted before the show when none was seen. If neither a BT nor a show is reached,
    /// nothing is placed.
    /// </summary>
    private void InsertFontBefore(Operator fontOperator)
    {
        ColorTypes.Color2 fontOperation = null;
        int minIndex = this.HeadMarker != null ? this.HeadMarker.GetIndex() : 1;
        for (int i = this.ShowOperator.GetIndex() - 1; i >= minIndex; i--)
        {
            Operator operation = this.Contents.GetOperatorAt(i);
            if (operation is Operators.SelectFont)
            {
                if (fontOperation == null)
                {
                    fontOperation = this.Contents.WrapOperatorAt(i);
                }
                continue;
            }
            if (operation is Operators.BT)
            {
                this.PlaceFontOperator(fontOperator, fontOperation);
                return;
            }

            if (operation is Operators.TextShowOperator)
            {
                this.PlaceFontOperator(fontOperator, fontOperation);
                return;
            }
        }
    }

    private void PlaceFontOperator(Operator fontOperator, ColorTypes.Color2 fontOperation)
    {
        if (fontOperation == null)
        {
            this.InsertBeforeShow(fontOperator);
        }
        else
        {
            // The font selection operation is replaced by the new one.
            this.ReplaceOperation(fontOperation, fontOperator);
        }
    }

    /// <summary>
    /// Returns whichever handle has the smaller index. With one of them null the other is returned,
    /// and with both null ShowOperator; for indices 7 and 4 the second is returned.
    /// </summary>
    private ColorTypes.Color2 EarlierOf(ColorTypes.Color2 first, ColorTypes.Color2 second)
    {
        ColorTypes.Color2 result = first;
        if (result == null)
        {
            if (second == null)
            {
                result = this.ShowOperator;
            }
            else
            {
                return second;
            }
        }
        else if (second != null && result.GetIndex() > second.GetIndex())
        {
            // Use second operation, because it has smaller index than first one
            return second;
        }
        return result;
    }

    /// <summary>
    /// The new operator is inserted at the index the removed handle reports, so it takes the old
    /// operator's place.
    /// </summary>
    private void ReplaceOperation(ColorTypes.Color2 operation, Operator newOperator)
    {
        this.Contents.RemoveOperator(operation);
        this.Contents.InsertOperator(operation.GetIndex(), newOperator);
    }

    /// <summary>
    /// ShowOperator is refreshed after the insert, before anything reads its index again.
    /// </summary>
    private void InsertBeforeShow(Operator newOperator)
    {
        this.Contents.InsertOperator(this.ShowOperator.GetIndex(), newOperator);
        this.Contents.RefreshOperators(this.ShowOperator);
    }

    /// <summary>
    /// Updates the nearest font selection operator before the text.
    /// </summary>
    private void UpdateSelectFont(string fontKey, float fontSize)
    {
        // Changes both the operand array and the typed selector of the nearest font operator in
        // place. The search stops at the earlier show, so font operators that belong to earlier
        // text are left alone; when none is found, only the state's font name changes.
        for (int i = this.ShowOperator.GetIndex() - 1; i >= 1; i--)
        {
            Operator op = this.Contents.GetOperatorAt(i);

            Operators.SelectFont selectFontOp = op as Operators.SelectFont;

            if (selectFontOp != null)
            {
                op.__n906493eb79f749ec7d9b73d2().SetOperators(new PdfValue[] { new PdfValue(fontKey), new PdfValue((double)fontSize) });
                var sizeAttribute = new FontSelector(fontKey, (double)fontSize);

                selectFontOp.hjpe(sizeAttribute);
                break;
            }

            // stop at the previous text showing operator
            if (op is Operators.TextShowOperator)
            {
                break;
            }
        }
        this.GetGraphicsState().SetFontName(fontKey);
    }

    /// <summary>
    /// Finds or creates a font host for the element: first among existing resources, then through
    /// the providers when no resource host exists or it gives no cursor for newFontName. It returns
    /// null with a null cursor when the element has no context tables or no host is found.
    /// </summary>
    protected IFontHost CreateStyledRun(IDocumentNode3 originalElement, bool useFirstPseudoFont1, bool useFirstPseudoFont2, string newFontName, FontFlags3 newEncoding, IFontHost fontFromDocumentResources, Font newFont, out ITextCursor fontCursor)
    {
        IFontHost fontHost = null;
        string fontKey = null;
        if (originalElement.Context() != null && originalElement.Context().GetTables().Length != 0)
        {
            this.TryFindFontInResources(originalElement, out fontHost, out fontKey);

            if (fontHost == null || !fontHost.TryGetSpan(newFontName, out fontCursor, null))
            {
                this.ResolveFontFromProviders(originalElement, useFirstPseudoFont1, useFirstPseudoFont2, newFontName, newEncoding, fontFromDocumentResources, newFont, out fontHost, out fontKey, out fontCursor);
            }

            if (fontHost != null)
            {
                // When the old font is tracked, the change from old to new host is reported
                // through the source resources after the font is applied.
                bool isIndirect = this.IsFontTracked(this.graphicsState.GetShading());
                IFontHost oldFont = isIndirect ? this.graphicsState.GetShading() : null;
                this.ApplyFontRun(fontHost, fontKey, false);
                if (isIndirect)
                {
                    this.Contents.SourceResources.hkof().hfnw().__ndbebbac8fc8f9ba2cf856b54(oldFont, fontHost, (DocumentContext)this.ResourceMap);
                }
                return fontHost;
            }
        }

        fontCursor = null;
        return null;
    }

    internal ITextCursor GetSourceText()
    {
        return this.sourceText;
    }

    internal void SetSourceText(ITextCursor fontKeyCursor)
    {
        this.sourceText = fontKeyCursor;
    }

    /// <summary>
    /// Applies a new font to this run and encodes its text again. The baseline is saved and
    /// restored in finally, which also covers the early return.
    /// </summary>
    internal void ApplyStyleChange(IFontHost newFontInfo, string newFontName, bool setFontFromSource)
    {
        SaveBaseline();
        try
        {
            bool isIndirect = this.IsFontTracked(this.graphicsState.GetShading());
            IFontHost oldFont = isIndirect ? this.graphicsState.GetShading() : null;
            // The font operator changes only when the key differs from the current one.
            if (newFontName != this.GetGraphicsState().GetFontName())
            {
                this.ApplyFontRun(newFontInfo, newFontName, setFontFromSource);
            }

            // With a source cursor the operands are rebuilt from it; for a GlyphPositionOperator
            // the string is wrapped in an array operand.
            if (this.GetSourceText() != null)
            {
                PdfValue[] operands = new PdfValue[1];
                if (this.ShowOperator.Operator.__n906493eb79f749ec7d9b73d2() is GlyphPositionOperator)
                {
                    PdfValue[] inner = new PdfValue[] { NodeConversion.FromNode(this.GetSourceText()) };
                    operands[0] = new PdfValue(inner);
                }
                else
                {
                    operands[0] = NodeConversion.FromNode(this.GetSourceText());
                }
                this.AppendOperands(operands, 0);
                return;
            }

            ITextCursor newCursor;
            // Encodes the transformed text again with the new font host.
            newFontInfo.TryGetSpan(this.characters.GetTransformedText(), out newCursor, null);
            if (isIndirect)
            {
                this.Contents.SourceResources.hkof().hfnw().__ndbebbac8fc8f9ba2cf856b54(oldFont, newFontInfo, (DocumentContext)this.ResourceMap);
            }
            this.ApplyTextObject(newCursor);

            // Re-insert the text operator to keep the BT - ET structure in order
            int frameIndex = this.ShowOperator.GetIndex();
            // Updates are suspended while the show operator is removed and a copy is inserted at
            // the same index. With empty original text the copy is not inserted, so the run
            // disappears from the stream.
            this.Contents.SuppressUpdates();
            try
            {
                this.Contents.RemoveOperator(this.ShowOperator);
                if (!string.IsNullOrEmpty(this.GetCharacters().GetOriginalText()))
                {
                    this.ShowOperator = this.Contents.InsertOperator(frameIndex, Operator.hjkz(this.ShowOperator.Operator.__n906493eb79f749ec7d9b73d2()));
                }
            }
            finally
            {
                this.Contents.ResumeUpdates();
            }
        }
        finally
        {
            this.RestoreBaseline();
        }
    }

    /// <summary>
    /// Sets the font size through the same in-place or insert path that font changes use, keeping
    /// the key, then moves the text back to the saved baseline. It always returns true.
    /// </summary>
    internal bool ScaleFontSize(float fontSize)
    {
        this.SaveBaseline();
        // Rewriting in place needs EditOptions.hlpd(); without options a new operator is always
        // inserted.
        if (this.EditOptions != null)
        {
            if (this.EditOptions.hlpd())
            {
                this.UpdateSelectFont(this.GetGraphicsState().GetFontName(), fontSize);
            }
            else
            {
                this.ApplyFontOperator(this.GetGraphicsState().GetFontName(), fontSize);
            }
        }
        else
        {
            this.ApplyFontOperator(this.GetGraphicsState().GetFontName(), fontSize);
        }

        this.GetGraphicsState().SetFontSize(fontSize);

        this.RestoreBaseline();
        return true;
    }

    /// <summary>
    /// Sets horizontal scaling of the text.
    /// </summary>
    public void ApplyFontSize(float newState)
    {
        // This sets horizontal scaling, not font size. The new scaling goes before the show, and
        // the previous value is restored after it only when the integer parts differ, so 99.6
        // against 99 counts as unchanged.
        bool changed = (int)newState != (int)this.GetGraphicsState().GetHorizontalScaling();

        // set the scaling to the value of the new parameter
        this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(-1, new TextScalingOperand((double)newState)));
        if (changed)
        {
            // restore the previous scaling after the text
            this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), Operator.hjkz(-1, new TextScalingOperand((double)this.GetGraphicsState().GetHorizontalScaling())));
        }

        this.GetGraphicsState().SetHorizontalScaling(newState);
    }

    protected void SaveBaseline()
    {
        savedBaseline = positionY;
    }

    /// <summary>
    /// Places the text at its current x and the saved y, measured on the baseline; PositionText
    /// also redraws the decorations.
    /// </summary>
    protected void RestoreBaseline()
    {
        PositionText((float)GetOffsetX(0), (float)savedBaseline, CoordinateOrigin.BaseLine);
    }

    /// <summary>
    /// Transform text of current text fragment
    /// </summary>
    /// <returns>Returns false, if the matrix can't be set</returns>
    internal bool ApplyMatrix(double[] state)
    {
        // Sets a new text matrix for this run only: the new matrix goes before the show and the
        // previous one after it. Arrays of any length other than 6 change nothing and return
        // false.
        if (state.Length == 6)
        {
            Operator op = Operator.hjkz(new TextMatrixOperator(state[0], state[1], state[2], state[3], state[4], state[5]));

            // the previous text matrix, restored after the text
            Operator opPrev = Operator.hjkz(new TextMatrixOperator(this.GetGraphicsState().GetTextMatrix()[0], this.GetGraphicsState().GetTextMatrix()[1], this.GetGraphicsState().GetTextMatrix()[2], this.GetGraphicsState().GetTextMatrix()[3], this.GetGraphicsState().GetTextMatrix()[4], this.GetGraphicsState().GetTextMatrix()[5]));

            this.Contents.InsertOperator(this.ShowOperator.GetIndex(), op);

            // Refreshed so that AddOperatorAfter targets the show, which has moved down by one.
            this.Contents.RefreshOperators(this.ShowOperator);

            this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), opPrev);

            this.GetGraphicsState().SetTextMatrix(new AffineMatrix6(state));
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Clips a group of segments to one rectangle. Old clip operators are removed, the operator
    /// range from the earliest HeadMarker to the latest TailMarker is found, and the rectangle is
    /// enlarged for underline and strike, each at most once per group.
    /// </summary>
    internal static void PaintGroupDecoration(ElementCollections container, ColorTypes contents, TextSegment3[] textStates, double x, double y, double w, double h)
    {
        RemoveDecorationOperators(container, contents);
        double maxY2;
        ColorTypes.Color2 endOfSubParagraph = textStates[0].HeadMarker;
        ColorTypes.Color2 endOfParagraph = textStates[textStates.Length - 1].TailMarker;
        double d1, d2;
        int minTextOpNum = endOfSubParagraph.GetIndex();
        int maxTextOpNum = endOfParagraph.GetIndex();
        d2 = y;
        maxY2 = h;

        bool isPreBreakLine = false;
        bool isPostBreakLine = false;

        foreach (var txt in textStates)
        {
            int opNum = txt.HeadMarker.GetIndex();
            if (opNum < minTextOpNum)
            {
                endOfSubParagraph = txt.HeadMarker;
                minTextOpNum = endOfSubParagraph.GetIndex();
            }

            if (txt.TailMarker.GetIndex() > maxTextOpNum)
            {
                endOfParagraph = txt.TailMarker;
                maxTextOpNum = endOfParagraph.GetIndex();
            }

            if (txt.HasUnderline && !isPreBreakLine)
            {
                // Underline adds 12.6% of h to the clip height; h = 20 grows it by 2.52.
                maxY2 += h * 0.126;
                isPreBreakLine = true;
            }

            if (txt.HasStrike && !isPostBreakLine)
            {
                // Strike adds the same 12.6% less the font host's descender for the font size, and
                // lowers the bottom by that amount as well as increasing the height.
                d1 = h * 0.126;
                if (txt.graphicsState.GetShading() != null)
                {
                    d1 -= txt.GetGraphicsState().GetShading().ToUnits(txt.GetGraphicsState().GetFontSize());
                }

                maxY2 += d1;
                d2 -= d1;
                isPostBreakLine = true;
            }
        }

        double x1, y1;
        // The point and the size are taken out of user space with the first segment's current
        // matrix; the point is first made relative to its translation.
        textStates[0].graphicsState.GetCurrentMatrix().InverseTransformVector(x - textStates[0].graphicsState.GetCurrentMatrix().GetE(), d2 - textStates[0].graphicsState.GetCurrentMatrix().GetF(), out x1, out y1);
        double x2, y2;
        textStates[0].graphicsState.GetCurrentMatrix().InverseTransformVector(w, maxY2, out x2, out y2);

        // The clip goes into the primary list, which RemoveDecorationOperators empties on the next
        // call.
        AddClipRegion(container.GetPrimaryList(), contents, endOfSubParagraph, endOfParagraph, x1, y1, x2, y2);
    }

    /// <summary>
    /// Bounds of characters n..m of this segment alone.
    /// </summary>
    internal Rectangle GetBounds(int n, int m, bool opWithSpace)
    {
        TextSegment3[] s = new TextSegment3[1];
        s[0] = this;
        return GetCombinedBounds(s, n, m, opWithSpace);
    }

    /// <summary>
    /// Unites bounds across segments: the first segment starts at its index, the last ends at its
    /// index, and segments in between are taken whole. Trailing spacing counts for every segment
    /// except the last unless opWithSpace is true. Null or empty input returns Rectangle.Trivial.
    /// </summary>
    internal static Rectangle GetCombinedBounds(TextSegment3[] textStates, int indexOfFirstLineTextState, int indexOfLastLineTextState, bool opWithSpace)
    {
        if (textStates == null || textStates.Length == 0)
        {
            return Rectangle.Trivial;
        }

        int i;
        int count = textStates.Length;
        int lastIndex = count - 1;
        TextSegment3 textState;
        double xmin1 = double.MaxValue;
        double ymin1 = double.MaxValue;
        double xmax1 = double.MinValue;
        double ymax1 = double.MinValue;

        for (i = 0; i < count; i++)
        {
            textState = textStates[i];

            int firstIndex = (i == 0) ? indexOfFirstLineTextState : 0;
            int lastIndex2 = (i == lastIndex) ? indexOfLastLineTextState : textState.characters.GetOriginalText().Length - 1;

            bool withSpace = opWithSpace || i != lastIndex;

            ExtendBounds(textState, firstIndex, lastIndex2, withSpace, ref xmin1, ref ymin1, ref xmax1, ref ymax1);
        }
        return new Rectangle(xmin1, ymin1, xmax1, ymax1, true);
    }

    /// <summary>
    /// Extends the running box with the parallelogram that one segment's characters occupy. It is
    /// built from the baseline direction (lineX, lineY), the normal (lineXX, lineXY), the measured
    /// width and the padded height.
    /// </summary>
    private static void ExtendBounds(TextSegment3 textState, int firstLineTextIndex, int lastLineTextIndex, bool opWithSpace, ref double xmin1, ref double ymin1, ref double xmax1, ref double ymax1)
    {
        GraphicsState5 line = textState.graphicsState;
        AffineMatrix6 lineM = InvertTransform(line.GetTextMatrix()).Multiply(line.GetCurrentMatrix());

        double lineX, lineY, lineXX, lineXY;
        NormalizeAxes(lineM.GetA(), lineM.GetB(), lineM.GetC(), lineM.GetD(), out lineX, out lineY, out lineXX, out lineXY);

        // The starting point is moved along the baseline by the width of the characters before the
        // first index.
        double prefixWidth = (firstLineTextIndex > 0) ? textState.MeasureWidth(0, firstLineTextIndex - 1, true) : 0;  // before the first glyph
        double x = textState.positionX + lineX * prefixWidth;
        double y = textState.positionY + lineY * prefixWidth;

        double fontSize = line.GetFontSize();
        // The height is the font size plus PaddingFactor, so 10 becomes 11 before TransformHeight.
        double height = textState.TransformHeight(fontSize + fontSize * PaddingFactor);
        double dimensions = textState.MeasureWidth(firstLineTextIndex, lastLineTextIndex, opWithSpace);
        if (textState.coordinateOrigin == CoordinateOrigin.Descender)
        {
            // At the descender origin the box starts below the baseline by the font host's
            // descender, converted in the same way as the height.
            var descenderInTextSpace = textState.TransformHeight(line.GetShading().ToUnits(fontSize));
            if (descenderInTextSpace != 0)
            {
                x += lineXX * descenderInTextSpace;
                y += lineXY * descenderInTextSpace;
            }
        }

        double dx = lineX * dimensions;
        double dy = lineY * dimensions;
        double gx = lineXX * height;
        double gy = lineXY * height;
        // Each vector adds to the minimum or the maximum according to its sign, so the box covers
        // all four corners. For a width vector (50, 0) and a height vector (0, 11) at (x, y), the
        // box spans x..x+50 and y..y+11.
        double minx = dx < 0 ? dx : 0;
        double maxx = dx > 0 ? dx : 0;
        double ming = gx < 0 ? gx : 0;
        double maxg = gx > 0 ? gx : 0;
        double miny = dy < 0 ? dy : 0;
        double maxy = dy > 0 ? dy : 0;
        double minh = gy < 0 ? gy : 0;
        double maxh = gy > 0 ? gy : 0;
        double xmin = x + minx + ming;
        double xmax = x + maxx + maxg;
        double ymin = y + miny + minh;
        double ymax = y + maxy + maxh;
        if (xmin < xmin1) { xmin1 = xmin; }
        if (ymin < ymin1) { ymin1 = ymin; }
        if (xmax > xmax1) { xmax1 = xmax; }
        if (ymax > ymax1) { ymax1 = ymax; }
    }

    /// <summary>
    /// Normalizes the columns (a, c) and (b, d) separately; the outputs are a/|(a,c)|, b/|(b,d)|,
    /// c/|(a,c)| and d/|(b,d)|. The identity gives direction (1, 0) and normal (0, 1), and a
    /// zero-length column is returned unscaled.
    /// </summary>
    private static void NormalizeAxes(double trm00, double trm10, double trm02, double trm12, out double x_hat, out double y_hat, out double x_hat2, out double y_hat2)
    {
        var x = trm00 * trm00 + trm02 * trm02;
        var y = trm10 * trm10 + trm12 * trm12;

        if (x > 0)
        {
            var renorm = 1 / Math.Sqrt(x);
            x_hat = trm00 * renorm;
            x_hat2 = trm02 * renorm;
        }
        else
        {
            x_hat = trm00;
            x_hat2 = trm02;
        }

        if (y > 0)
        {
            var renorm = 1 / Math.Sqrt(y);
            y_hat = trm10 * renorm;
            y_hat2 = trm12 * renorm;
        }
        else
        {
            y_hat = trm10;
            y_hat2 = trm12;
        }
    }

    /// <summary>
    /// Keeps a, b, e and f and replaces c and d with the first row turned a quarter turn and scaled
    /// so the determinant is unchanged, which removes shear. For a = 2, b = 0, c = 1, d = 3 the
    /// determinant is 6 and |row|² is 4, so the result has c = 0 and d = 3.
    /// </summary>
    internal static AffineMatrix6 InvertTransform(AffineMatrix6 tm)
    {
        var trm00 = tm.GetA();
        var trm10 = tm.GetB();
        var trm02 = tm.GetC();
        var trm12 = tm.GetD();

        // work in squares to avoid having to take square roots.
        var lengthfirstrowsquared = trm00 * trm00 + trm10 * trm10;
        // A first row of near-zero length, or a determinant that is tiny next to it, returns the
        // values unchanged. Comparing squares avoids square roots.
        if (lengthfirstrowsquared <= 1e-24)
        {
            return new AffineMatrix6(trm00, trm10, trm02, trm12, tm.GetE(), tm.GetF());
        }
        var det = trm00 * trm12 - trm10 * trm02;
        if (det * det <= 1e-24 * lengthfirstrowsquared)
        {
            return new AffineMatrix6(trm00, trm10, trm02, trm12, tm.GetE(), tm.GetF());
        }

        var ilengthfirstrowsquared = 1 / lengthfirstrowsquared;
        var s2 = -trm10 * det * ilengthfirstrowsquared;
        var c2 = trm00 * det * ilengthfirstrowsquared;

        return new AffineMatrix6(trm00, trm10, s2, c2, tm.GetE(), tm.GetF());
    }

    /// <summary>
    /// Unites the per-segment bounds from GetSegmentBounds, walking the segments from last to
    /// first. The first segment starts at firstLineNum and the last ends at lastLineNum; all others
    /// are taken whole. Empty input returns Rectangle.Trivial.
    /// </summary>
    internal static Rectangle UnionBounds(TextSegment3[] textStates, int firstLineNum, int lastLineNum, bool opWithSpace, bool spaceInRec)
    {
        int i;

        // Initialized with Trivial rectangle
        Rectangle rect = Rectangle.Trivial;
        if (textStates.Length != 0)
        {
            double xOfTS, yOfTS;

            double lowLeftX = double.MaxValue; // Least x-coordinate
            yOfTS = double.MaxValue; // Least y-coordinate
            double upRightX = double.MinValue; // Greatest x-coordinate
            xOfTS = double.MinValue; // Greatest y-coordinate

            for (i = textStates.Length - 1; i >= 0; i--)
            {
                int line1 = 0; // first character in segment
                int line2 = textStates[i].characters.GetOriginalText().Length - 1; // last character in segment
                if (i == 0)
                {
                    line1 = firstLineNum;
                }

                if (i == textStates.Length - 1)
                {
                    line2 = lastLineNum;
                }

                // Trailing spacing counts for every segment except the last unless opWithSpace is
                // true; spaceInRec selects the tighter height used for decorations.
                Rectangle bounds = GetSegmentBounds(
                    textStates[i],
                    opWithSpace || i < textStates.Length - 1,
                    spaceInRec,
                    line1,
                    line2);

                var xmin1 = bounds.LLX;
                var ymin1 = bounds.LLY;
                var xmax1 = bounds.URX;
                var ymax1 = bounds.URY;
                if (xmin1 < lowLeftX)
                {
                    lowLeftX = xmin1;
                }

                if (ymin1 < yOfTS)
                {
                    yOfTS = ymin1;
                }

                if (xmax1 > upRightX)
                {
                    upRightX = xmax1;
                }

                if (ymax1 > xOfTS)
                {
                    xOfTS = ymax1;
                }
            }

            rect.LLX = lowLeftX;
            rect.LLY = Math.Min(yOfTS, xOfTS);
            rect.URX = upRightX;
            rect.URY = Math.Max(yOfTS, xOfTS);
        }

        return rect;
    }

    /// <summary>
    /// Measures one segment with a fresh width cache and the marked flag set, and resets both
    /// afterwards. Both indices zero is read as the whole segment. Calling it can change the
    /// underline and strike shift flags, because GetDecorationOffset updates them.
    /// </summary>
    private static Rectangle GetSegmentBounds(TextSegment3 item, bool opWithSpace, bool spaceInRec, int s1, int s2)
    {
        item.SetMarked(true);
        item.measurements = new GlyphCache2();
        double width;

        if (s1 == 0 && s2 == 0)
        {
            width = item.GetWidth(opWithSpace);
        }
        else
        {
            width = item.MeasureWidth(s1, s2, opWithSpace);
        }

        // By default the height factor is 1 + PaddingFactor with the full descender; spaceInRec
        // gives a factor of 1 and 90% of the descender. At 10 points that is 11 units against 10.
        double max = 1 + PaddingFactor;
        double min = 1d;
        if (spaceInRec)
        {
            max = 1;
            min = 0.9;
        }

        double x, y;
        double height = item.TransformHeight(item.graphicsState.GetFontSize() * max);
        double a;
        double b;
        double skew;
        item.GetDecorationOffset(item.coordinateOrigin, out a, out b, out skew, min);

        // The offsets come back in text space; outside page-matrix mode they are mapped through
        // the current matrix.
        if (!item.usesPageMatrix)
        {
            item.graphicsState.GetCurrentMatrix().TransformVector(a, b, out a, out b);
        }

        // The box starts at the first requested character, moved back by the decoration offset.
        x = item.GetOffsetX(s1) - a;
        y = item.positionY - b;

        item.SetMarked(false);
        item.measurements = new GlyphCache2();

        return new Rectangle(x, y, x + width, y + height, true);
    }

    /// <summary>
    /// Removes the operators in the secondary list, which PaintDecorations fills and ApplyOpacity
    /// extends, and empties the list.
    /// </summary>
    internal static void RemoveStrikeOperators(ElementCollections container, ColorTypes contents)
    {
        foreach (ColorTypes.Color2 epOp in container.GetSecondaryList())
        {
            contents.RemoveOperator(epOp);
        }

        // remove all the stored operations
        container.GetSecondaryList().Clear();
    }

    /// <summary>
    /// Tertiary list: the groups PaintBackground inserts.
    /// </summary>
    internal static void RemoveBackgroundOperators(ElementCollections container, ColorTypes contents)
    {
        foreach (ColorTypes.Color2 epOp in container.GetTertiaryList())
        {
            contents.RemoveOperator(epOp);
        }

        // remove all the stored operations
        container.GetTertiaryList().Clear();
    }

    /// <summary>
    /// Quaternary list: the bars PaintHighlightBlocks inserts.
    /// </summary>
    internal static void RemoveLeaderOperators(ElementCollections container, ColorTypes contents)
    {
        foreach (ColorTypes.Color2 epOp in container.GetQuaternaryList())
        {
            contents.RemoveOperator(epOp);
        }

        // remove all the stored operations
        container.GetQuaternaryList().Clear();
    }

    /// <summary>
    /// Primary list: the clip region from PaintGroupDecoration.
    /// </summary>
    internal static void RemoveDecorationOperators(ElementCollections container, ColorTypes contents)
    {
        foreach (ColorTypes.Color2 epOp in container.GetPrimaryList())
        {
            contents.RemoveOperator(epOp);
        }

        // remove all the stored operations
        container.GetPrimaryList().Clear();
    }

    /// <summary>
    /// Draws the strike through RedrawDecoration, which replaces any earlier strike operators.
    /// </summary>
    internal void RedrawStrike(bool isStrokeTextRendering)
    {
        this.RedrawDecoration(isStrokeTextRendering, true);
    }

    internal void ClearStrike()
    {
        this.RemoveStrikeList(this.strikeOperators);
    }

    private void RemoveStrikeList(List<ColorTypes.Color2> operations)
    {
        foreach (ColorTypes.Color2 epOp in operations)
        {
            this.Contents.RemoveOperator(epOp);
        }

        operations.Clear();
    }

    /// <summary>
    /// Draws one bar per line group, placed at 43% of the group's height, into the quaternary list.
    /// The bars go before the earliest text of the group, before its background when the earliest
    /// segment has one, and before the clip region when one exists.
    /// </summary>
    internal static void PaintHighlightBlocks(ElementCollections container, ColorTypes contents, TextSegment3[] textStates, IDataSource2 color, int firstLineNumber, int lastLineNumber)
    {
        ColorTypes.Color2 endOfSubParagraph = null;
        if (container.GetPrimaryList().Count > 0)
        {
            endOfSubParagraph = container.GetPrimaryList()[0];
        }

        RemoveLeaderOperators(container, contents);

        ColorTypes.Color2 strikethroughStart = textStates[0].HeadMarker;

        TextSegment3 farItem = textStates[0];

        foreach (TextSegment3 item in textStates)
        {
            if (item.HeadMarker.GetIndex() < strikethroughStart.GetIndex())
            {
                farItem = item;
                strikethroughStart = item.HeadMarker;
            }
        }

        // The anchor moves earlier in two steps: to the start of the earliest segment's background
        // when it has one, then to the clip region's first operator when a clip exists.
        if (farItem.paintState != null)
        {
            strikethroughStart = farItem.paintState.Operations[0];
        }
        else
        {
            strikethroughStart = farItem.HeadMarker;
        }

        if (endOfSubParagraph != null)
        {
            strikethroughStart = endOfSubParagraph;
        }

        foreach (double[] c in GroupLineRects(textStates, firstLineNumber, lastLineNumber))
        {
            double offset = c[3] * 0.43;
            var matrix = new Matrix(c[4], c[5], c[6], c[7], c[8], c[9]);
            AddLineRect(container.GetQuaternaryList(), contents, strikethroughStart, color, c[0], c[1] + offset, c[2], c[3], matrix);
        }
    }

    /// <summary>
    /// Moves the stored operators in front of the text start
    /// </summary>
    internal static void ReplaceOperators(List<ColorTypes.Color2> operations, ColorTypes contents, ColorTypes.Color2 startOfText)
    {
        // Removes the listed operators and inserts them again, in their original order, before
        // startOfText, so the group moves without being rebuilt.
        List<Operator> operatorsList = new List<Operator>();
        foreach (ColorTypes.Color2 epOp in operations)
        {
            contents.RemoveOperator(epOp);
            operatorsList.Add(epOp.Operator);
        }

        operations.Clear();
        foreach (Operator op in operatorsList)
        {
            operations.Add(contents.InsertOperator(startOfText.GetIndex(), op));
        }
    }

    internal void RedrawUnderline(bool isStrokeTextRendering)
    {
        this.RedrawDecoration(isStrokeTextRendering, false);
    }

    /// <summary>
    /// Redraws the strike (apply true) or the underline (apply false) from the tight bounds of the
    /// whole segment, after removing the previous operators of that kind. The stroke flag is kept
    /// for later refreshes.
    /// </summary>
    internal void RedrawDecoration(bool isStrokeTextRendering, bool apply)
    {
        this.strokeRendering = isStrokeTextRendering;
        // remove the stored decoration operations
        if (apply)
        {
            this.RemoveStrikeList(this.strikeOperators);
        }
        else
        {
            RemoveUnderlineList(this.underlineOperators);
        }

        // Tight bounds (spaceInRec) of the whole segment; isStrokeTextRendering is passed on as
        // the include-spacing flag.
        var decorationDim = GetSegmentBounds(this, isStrokeTextRendering, true, 0, 0);

        var x = decorationDim.LLX;
        var y = decorationDim.LLY;
        // The origin moves into the matrix translation, and x and y become 0.
        var matrix = GetDecorationMatrix(ref x, ref y, this);

        if (apply)
        {
            // The strike sits 43% of the text height above the bottom; the underline uses the
            // bottom edge itself.
            var strikethroughOffset = decorationDim.Height * 0.43;
            AddLineRect(this.strikeOperators, this.Contents, this.HeadMarker, this.GetGraphicsState().GetFillSpace(), x, y + strikethroughOffset, decorationDim.Width, decorationDim.Height, matrix);
        }
        else
        {
            AddLineRect(this.underlineOperators, this.Contents, this.HeadMarker, this.GetGraphicsState().GetFillSpace(), x, y, decorationDim.Width, decorationDim.Height, matrix);
        }
    }

    internal void ClearUnderline()
    {
        this.RemoveUnderlineList(this.underlineOperators);
    }

    private void RemoveUnderlineList(List<ColorTypes.Color2> operations)
    {
        foreach (ColorTypes.Color2 epOp in operations)
        {
            this.Contents.RemoveOperator(epOp);
        }

        operations.Clear();
    }

    /// <summary>
    /// Uses the same anchor rules as PaintHighlightBlocks, but each group gets a bar at its bottom
    /// edge and the operators go into the tertiary list.
    /// </summary>
    internal static void PaintBackground(ElementCollections container, ColorTypes contents, TextSegment3[] textStates, IDataSource2 color, int firstLineNumber,
        int lastLineNumber)
    {
        ColorTypes.Color2 endOfSubParagraph = null;
        if (container.GetPrimaryList().Count > 0)
        {
            endOfSubParagraph = container.GetPrimaryList()[0];
        }

        RemoveBackgroundOperators(container, contents);

        ColorTypes.Color2 underlineStart = textStates[0].HeadMarker;

        TextSegment3 farItem = textStates[0];

        foreach (TextSegment3 item in textStates)
        {
            if (item.HeadMarker.GetIndex() < underlineStart.GetIndex())
            {
                farItem = item;
                underlineStart = item.HeadMarker;
            }
        }

        if (farItem.paintState != null)
        {
            underlineStart = farItem.paintState.Operations[0];
        }
        else
        {
            underlineStart = farItem.HeadMarker;
        }

        if (endOfSubParagraph != null)
        {
            underlineStart = endOfSubParagraph;
        }

        foreach (double[] c in GroupLineRects(textStates, firstLineNumber, lastLineNumber))
        {
            var matrix = new Matrix(c[4], c[5], c[6], c[7], c[8], c[9]);
            AddLineRect(container.GetTertiaryList(), contents, underlineStart, color, c[0], c[1], c[2], c[3], matrix);
        }
    }

    /// <summary>
    /// Splits segments into groups that share a baseline and returns each group's box and
    /// decoration matrix as {x, y, width, height, a, b, c, d, e, f}. x and y are 0 there, because
    /// GetDecorationMatrix moves them into e and f. Empty input returns an empty list.
    /// </summary>
    private static List<double[]> GroupLineRects(TextSegment3[] textStates, int firstLineNumber, int lastLineNumber)
    {
        var resultList = new List<double[]>();
        var sameMatrixTextStates = new Dictionary<Rectangle, List<TextSegment3>>();
        if (textStates.Length == 0)
        {
            return resultList;
        }

        var sameMatrixTs = new List<TextSegment3>();

        var firstItem = textStates[0];
        sameMatrixTs.Add(firstItem);

        int state1 = firstLineNumber;
        int state2 = lastLineNumber;

        for (int i = 1; i < textStates.Length; i++)
        {
            var item = textStates[i];
            // Segments with strike or underline always join the current group and do not become
            // the reference for the next line check.
            if (item.HasStrike || item.HasUnderline)
            {
                sameMatrixTs.Add(item);
                continue;
            }

            // A segment that is not on the reference line closes the current group.
            if (!item.IsSameLine(firstItem))
            {
                // A group starts at firstLineNumber only when it contains the first segment, and
                // intermediate groups end at the last character of their last member.
                state1 = sameMatrixTs.Contains(textStates[0]) ? firstLineNumber : 0;
                state2 = sameMatrixTs[sameMatrixTs.Count - 1].GetCharacters().GetPrimaryText().Length - 1;
                var rec = UnionBounds(sameMatrixTs.ToArray(), state1, state2, false, true);
                sameMatrixTextStates.Add(rec, new List<TextSegment3>(sameMatrixTs));
                sameMatrixTs.Clear();
            }

            sameMatrixTs.Add(item);
            firstItem = item;
        }

        // The final group ends at lastLineNumber.
        state1 = sameMatrixTs.Contains(textStates[0]) ? firstLineNumber : 0;
        state2 = lastLineNumber;

        var textComponent = UnionBounds(sameMatrixTs.ToArray(), state1, state2, false, true);
        sameMatrixTextStates.Add(textComponent, new List<TextSegment3>(sameMatrixTs));
        sameMatrixTs.Clear();

        // Group boxes are the dictionary keys; the first segment of each group supplies the
        // matrix.
        foreach (var kvp in sameMatrixTextStates)
        {
            var component = kvp.Key;
            var item = kvp.Value[0];

            var x = component.LLX;
            var y = component.LLY;
            var matrix = GetDecorationMatrix(ref x, ref y, item);

            resultList.Add(new[] { x, y, component.Width, component.Height,
                    matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F });
        }

        return resultList;
    }

    /// <summary>
    /// Compares two segments using the angle of this segment's text matrix. Horizontal: y within 1
    /// unit. Angles that differ by more than 0.01: not the same line. Vertical: x within 1.
    /// Otherwise the intercepts y − tan·x are compared, scaled by cos into a perpendicular distance
    /// within 1; points (0, 0) and (10, 10) at 45° both give 0.
    /// </summary>
    private bool IsSameLine(TextSegment3 item)
    {
        double angle = GetMatrixAngle(this.GetGraphicsState().GetTextMatrix());
        if (PdfUtility.AreEqualWithinTolerance(angle, 0, 0.001))
        {
            return PdfUtility.AreEqualWithinTolerance(this.positionY, item.positionY, 1);
        }

        double angle1 = GetMatrixAngle(item.GetGraphicsState().GetTextMatrix());
        if (!PdfUtility.AreEqualWithinTolerance(angle, angle1, 0.01))
        {
            return false;
        }

        if (PdfUtility.AreEqualWithinTolerance(angle, Math.PI / 2, 0.01))
        {
            return PdfUtility.AreEqualWithinTolerance(this.positionX, item.positionX, 1);
        }

        var tanAngle = Math.Tan(angle);
        var b = this.positionY - tanAngle * this.positionX;
        var b2 = item.positionY - tanAngle * item.positionX;
        return PdfUtility.AreEqualWithinTolerance((b - b2) * Math.Cos(angle), 0, 1);
    }

    /// <summary>
    /// Performs the same moves as ReplaceOperators.
    /// </summary>
    internal static void ReplaceOperatorsOnly(List<ColorTypes.Color2> operations, ColorTypes contents, ColorTypes.Color2 startOfText)
    {
        List<Operator> operatorsList = new List<Operator>();
        foreach (ColorTypes.Color2 epOp in operations)
        {
            contents.RemoveOperator(epOp);
            operatorsList.Add(epOp.Operator);
        }

        operations.Clear();
        foreach (Operator op in operatorsList)
        {
            operations.Add(contents.InsertOperator(startOfText.GetIndex(), op));
        }
    }

    /// <summary>
    /// Draws a filled, optionally stroked rectangle around a group, into the secondary list. For a
    /// hidden container, a matching drawn path that meets the rectangle is removed first (only
    /// while no rectangle exists yet), and each segment's own background is deleted.
    /// </summary>
    internal static void PaintDecorations(ElementCollections container, IDataSource2 borderColor, ColorTypes contents, TextSegment3[] textStates, double x, double y, double width, double height)
    {
        ColorTypes.Color2 endOfSubParagraph = null;
        if (container.GetPrimaryList().Count > 0)
        {
            endOfSubParagraph = container.GetPrimaryList()[0];
        }

        if (container.IsHidden())
        {
            foreach (TextSegment3 ts in textStates)
            {
                if (container.GetSecondaryList().Count == 0)
                {
                    PathTracker link = null;
                    var list = ts.GetCandidateLines(contents.GetElements(), false);
                    link = ts.FindClosestLine(list);
                    if (link != null)
                    {
                        if (link.GetBounds().IsIntersect(new Rectangle(x, y, x + width, y + height, true)))
                        {
                            ts.RemoveLine(link);
                        }
                    }
                }

                if (ts.paintState != null)
                {
                    foreach (var op in ts.paintState.Operations)
                    {
                        // Background operators that are also in the secondary list are left for
                        // RemoveStrikeOperators to remove.
                        if (!container.GetSecondaryList().Contains(op))
                        {
                            contents.RemoveOperator(op);
                        }
                    }

                    ts.paintState = null;
                }
            }
        }

        RemoveStrikeOperators(container, contents);

        ColorTypes.Color2 startOfText = textStates[0].HeadMarker;

        TextSegment3 farTs = textStates[0];

        foreach (TextSegment3 item in textStates)
        {
            if (item.HeadMarker.GetIndex() < startOfText.GetIndex())
            {
                farTs = item;
                startOfText = item.HeadMarker;
            }
        }

        if (farTs.paintState != null)
        {
            startOfText = farTs.paintState.Operations[0];
        }
        else
        {
            startOfText = farTs.HeadMarker;
        }

        if (endOfSubParagraph != null)
        {
            startOfText = endOfSubParagraph;
        }

        var matrix = GetDecorationMatrix(ref x, ref y, farTs);
        // A stroke is added only for an enabled container, in the stroke color of the segment with
        // the earliest head.
        var strokeColor = container.IsEnabled() ? farTs.GetGraphicsState().GetStrokeSpace() : null;

        AddFilledRect(container.GetSecondaryList(), contents, startOfText, borderColor, x, y, width, height, strokeColor, matrix);

        // Background and bar groups are moved in front of the text after the new rectangle, so
        // they are painted over it.
        ReplaceOperatorsOnly(container.GetTertiaryList(), contents, startOfText);

        ReplaceOperators(container.GetQuaternaryList(), contents, startOfText);

        // The underline and strike of that segment are redrawn after the moves.
        farTs.RefreshUnderline();
        farTs.RefreshStrike();
    }

    /// <summary>
    /// Builds the matrix that places a decoration drawn at the origin; the caller's point becomes
    /// the translation and x and y are set to 0. In page-matrix mode the text matrix with that
    /// translation is multiplied by the inverse current matrix. Otherwise the text matrix goes
    /// through Matrix.hjix first and is then multiplied by the end matrix when one is set, or else
    /// by the inverse current matrix.
    /// </summary>
    private static Matrix GetDecorationMatrix(ref double x, ref double y, TextSegment3 farItem)
    {
        var matrix = new Matrix(new[]{
                farItem.GetGraphicsState().GetTextMatrix().GetA(),
                farItem.GetGraphicsState().GetTextMatrix().GetB(),
                farItem.GetGraphicsState().GetTextMatrix().GetC(),
                farItem.GetGraphicsState().GetTextMatrix().GetD(),
                farItem.GetGraphicsState().GetTextMatrix().GetE(),
                farItem.GetGraphicsState().GetTextMatrix().GetF() });

        if (farItem.usesPageMatrix)
        {
            Matrix invertedLineState = Matrix.hjiv(farItem.graphicsState.GetCurrentMatrix()).Reverse();
            matrix.E = x;
            matrix.F = y;
            x = 0;
            y = 0;
            matrix = matrix.Multiply(invertedLineState);
        }
        else
        {
            matrix = Matrix.hjix(matrix);
            matrix.E = x;
            matrix.F = y;
            x = 0;
            y = 0;

            if (farItem.GetGraphicsState().GetEndMatrix() != null)
            {
                matrix = matrix.Multiply(Matrix.hjiv(farItem.GetGraphicsState().GetEndMatrix()));
            }
            else
            {
                Matrix invertedLineState = Matrix.hjiv(farItem.graphicsState.GetCurrentMatrix()).Reverse();
                matrix = matrix.Multiply(invertedLineState);
            }

            // With an end matrix, the linear part of the current matrix is applied as well,
            // keeping the translation already computed.
            if (farItem.GetGraphicsState().GetEndMatrix() != null)
            {
                Matrix m = matrix.Multiply(new Matrix(new[]{
                        farItem.GetGraphicsState().GetCurrentMatrix().GetA(),
                        farItem.GetGraphicsState().GetCurrentMatrix().GetB(),
                        farItem.GetGraphicsState().GetCurrentMatrix().GetC(),
                        farItem.GetGraphicsState().GetCurrentMatrix().GetD(),
                        0, 0 }));

                m.E = matrix.E;
                m.F = matrix.F;
                matrix = m;
            }
        }
        return matrix;
    }

    /// <summary>
    /// Computes how far the text origin must move for the chosen origin, underline, strike and
    /// italic skew, in text space as (dx, dy), with dz the x part of the skew shift. It also
    /// records the underline and strike shifts as applied or taken back, so repeated calls do not
    /// stack them.
    /// </summary>
    private void GetDecorationOffset(CoordinateOrigin coordinateOrigin, out double dx, out double dy, out double dz, double min)
    {
        double descender = 0;
        double skewShift = 0;

        double fontSize = this.graphicsState.GetFontSize();

        // While a shift is pending, the size is divided by 0.583, so 12 becomes about 20.58.
        if (this.HasUnderline && !this.underlineShifted || this.HasStrike && !this.strikeShifted)
        {
            fontSize /= 0.583;
        }

        // At the descender origin the font host's descender, scaled by min, is subtracted.
        if (coordinateOrigin == CoordinateOrigin.Descender)
        {
            var height = this.graphicsState.GetShading().ToUnits(fontSize);
            descender -= height * min;
        }

        // The shifts are applied only to non-empty text.
        var hasText = this.GetCharacters().GetOriginalText() != string.Empty;

        // Underline adds 0.333 of the size, about 6.86 for a size of 20.58.
        if (this.HasUnderline && !this.underlineShifted && hasText)
        {
            descender += (float)(fontSize * 0.333);
            this.underlineShifted = true;
        }

        // Clearing the flag takes the shift back, using the size as computed on this call.
        if (!this.HasUnderline && underlineShifted)
        {
            descender -= (float)(fontSize * 0.333);
            this.underlineShifted = false;
        }

        // Strike subtracts the same share, and clearing it adds the share back.
        if (this.HasStrike && !this.strikeShifted && hasText)
        {
            descender -= (float)(fontSize * 0.333);
            this.strikeShifted = true;
        }

        if (!this.HasStrike && strikeShifted)
        {
            descender += (float)(fontSize * 0.333);
            this.strikeShifted = false;
        }

        // Italic text is pulled back by 10% of the width of its last character.
        if (this.ItalicSkew != 0)
        {
            var width1 = MeasureWidth(this.characters.GetOriginalText().Length - 1, this.characters.GetOriginalText().Length - 1, false);
            skewShift -= width1 * 0.1;
        }

        double c;
        double d;

        // descender vector in text space
        this.graphicsState.GetTextMatrix().TransformVector(0, descender, out c, out d);

        Matrix tm = Matrix.hjiv(this.graphicsState.GetTextMatrix());
        double angle = Matrix.hjir(tm); // rotation angle

        // The shear ratio of the text matrix times the offset is removed below, so that shear does
        // not move the descender offset sideways.
        double angle1 = GetSkewRatio(tm, angle) * descender;

        double og1, og2;
        this.graphicsState.GetTextMatrix().TransformVector(angle1, 0, out og1, out og2);

        double sy;
        // The skew shift is rotated with the text so that it points along the baseline.
        CreateRotation(angle).TransformVector(skewShift, 0, out dz, out sy);

        // Summarize deltas
        dx = c + dz - og1;
        // dx and dy add the descender vector and the skew shift and subtract the shear correction.
        dy = d + sy - og2;
    }

    /// <summary>
    /// Adds a graphics-state operator with the given opacity right after the first operator of the
    /// secondary group, and records it in that group so it is removed along with it. Opacity of 1
    /// or more, or an empty group, changes nothing.
    /// </summary>
    internal static void ApplyOpacity(double opacity, ElementCollections container, Resources resources, ColorTypes contents)
    {
        if (opacity >= 1 || container.GetSecondaryList().Count == 0)
        {
            return;
        }

        // CreateExtGState reuses an equal graphics-state entry when one exists.
        Operator gsOperator = CreateExtGState(resources, opacity);
        ColorTypes.Color2 first = container.GetSecondaryList()[0];
        ColorTypes.Color2 inserted = contents.AddOperatorAfter(first.GetIndex(), gsOperator);
        container.GetSecondaryList().Add(inserted);
    }

    /// <summary>
    /// Removes the background operators but keeps paintState, so that RefreshDecorations can still
    /// redraw the background.
    /// </summary>
    internal void ClearPendingPaint()
    {
        if (paintState != null)
        {
            foreach (ColorTypes.Color2 op in paintState.Operations)
            {
                Contents.RemoveOperator(op);
            }
            paintState.Operations.Clear();
        }
    }

    /// <summary>
    /// Replaces the background with a rectangle filled in the given color under the whole segment,
    /// inserted before HeadMarker, and remembers the color and spacing flag for redraws. Underline
    /// and strike are then redrawn so that their operators come after the background.
    /// </summary>
    internal void SetPendingPaint(IDataSource2 color, bool withSpace)
    {
        if (paintState != null)
        {
            foreach (ColorTypes.Color2 op in paintState.Operations)
            {
                Contents.RemoveOperator(op);
            }
            paintState.Operations.Clear();
        }

        paintState = new PaintState();
        paintState.Color = color;
        paintState.WithSpace = withSpace;
        // Full, not tight, bounds, so the background covers the padded height.
        Rectangle bounds = GetSegmentBounds(this, withSpace, false, 0, 0);
        double x = bounds.LLX;
        double y = bounds.LLY;
        Matrix matrix = GetDecorationMatrix(ref x, ref y, this);
        // No stroke color is given, so the rectangle is only filled.
        AddFilledRect(paintState.Operations, Contents, HeadMarker, color, x, y, bounds.Width, bounds.Height, null, matrix);
        RefreshUnderline();
        RefreshStrike();
    }

    /// <summary>
    /// Writes the saved state, rectangle, clip and path end in front of start and the matching
    /// restore after end, recording all five in operations.
    /// </summary>
    private static void AddClipRegion(List<ColorTypes.Color2> operations, ColorTypes contents, ColorTypes.Color2 start, ColorTypes.Color2 end, double x, double y, double width, double height)
    {
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new SaveStateOperatorHandler())));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new RectangleOperation(x, y, width, height))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new ClipOperatorFactory())));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new PathOperatorFactory())));
        operations.Add(contents.AddOperatorAfter(end.GetIndex(), Operator.hjkz(new GRestoreOperation())));
    }

    /// <summary>
    /// Writes a saved-state group before start: fill color, an optional stroke color, the placement
    /// matrix, the rectangle with its size rounded to 4 decimals, and an EoFillOperator, or an
    /// EoFillStrokeHandler when a stroke color is given.
    /// </summary>
    private static void AddFilledRect(List<ColorTypes.Color2> operations, ColorTypes contents, ColorTypes.Color2 start, IDataSource2 fillColor, double x, double y, double width, double height, IDataSource2 strokeColor, Matrix matrix)
    {
        Operator fillOperator = CreateFillOperator(fillColor);
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new SaveStateOperatorHandler())));
        operations.Add(contents.InsertOperator(start.GetIndex(), fillOperator));
        if (strokeColor != null)
        {
            Operator strokeOperator = CreateStrokeOperator(strokeColor);
            operations.Add(contents.InsertOperator(start.GetIndex(), strokeOperator));
        }
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new ConcatMatrixCommand(matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new RectangleOperation(x, y, Math.Round(width, 4), Math.Round(height, 4)))));
        Operator paintOperator = strokeColor == null ? Operator.hjkz(new EoFillOperator()) : Operator.hjkz(new EoFillStrokeHandler());
        operations.Add(contents.InsertOperator(start.GetIndex(), paintOperator));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new GRestoreOperation())));
    }

    /// <summary>
    /// Draws a thin filled bar before start. The thickness is one twentieth of the height, unless
    /// that is under 0.12, in which case the full height is used: height 20 gives 1, height 2 gives
    /// 2.
    /// </summary>
    private static void AddLineRect(List<ColorTypes.Color2> operations, ColorTypes contents, ColorTypes.Color2 start, IDataSource2 color, double x, double y, double width, double height, Matrix matrix)
    {
        Operator fillOperator = CreateFillOperator(color);
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new SaveStateOperatorHandler())));
        // A BoundObjectBase color is preceded by a SetColorSpaceOperator naming the Pattern space.
        if (color is BoundObjectBase)
        {
            operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new SetColorSpaceOperator(PdfUtility.ColorSpaceName(ColorSpaceKind.Pattern)))));
        }
        operations.Add(contents.InsertOperator(start.GetIndex(), fillOperator));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new ConcatMatrixCommand(matrix.A, matrix.B, matrix.C, matrix.D, matrix.E, matrix.F))));
        double thickness = Math.Abs(height) / 20 < 0.12 ? height : Math.Abs(height) / 20;
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new RectangleOperation(x, y, width, thickness))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new EoFillOperator())));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new GRestoreOperation())));
    }

    /// <summary>
    /// Dashed leader: a line of width height/20 from (x, y) to (x + width, y), with a 4-on, 2-off
    /// dash that is reset before the restore.
    /// </summary>
    private static void AddDashLeader(List<ColorTypes.Color2> operations, ColorTypes contents, ColorTypes.Color2 start, IDataSource2 color, double x, double y, double width, double height)
    {
        Operator fillOperator = CreateFillOperator(color);
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new SaveStateOperatorHandler())));
        operations.Add(contents.InsertOperator(start.GetIndex(), fillOperator));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new LineWidthOperator(Math.Abs(height) / 20))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new DashPattern(new double[] { 4, 2 }, 0))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new MoveToPoint(x, y))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new LineToOperator(x + width, y))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new dqd())));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new DashPattern(new double[0], 0))));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new GRestoreOperation())));
    }

    /// <summary>
    /// Dotted leader: circles of radius 0.5 every 5 units, each built from four Bézier quarter arcs
    /// with control offset 0.55 × radius.
    /// </summary>
    private static void AddDotLeader(List<ColorTypes.Color2> operations, ColorTypes contents, ColorTypes.Color2 start, IDataSource2 color, double x, double y, double width, double height)
    {
        Operator fillOperator = CreateFillOperator(color);
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new SaveStateOperatorHandler())));
        operations.Add(contents.InsertOperator(start.GetIndex(), fillOperator));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new LineWidthOperator(Math.Abs(height) / 20))));
        double centerY = y;
        double radius = 0.5;
        double step = 5;
        double control = 0.55 * radius;
        double position = x;
        // A dot starts only while one still fits: from x = 0 with width 20, dots begin at 0, 5, 10
        // and 15.
        while (position < x + width - 2 * radius)
        {
            double centerX = position + radius;
            operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new MoveToPoint(centerX - radius, centerY))));
            operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new CurveCommand2(centerX - radius, centerY + control, centerX - control, centerY + radius, centerX, centerY + radius))));
            operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new CurveCommand2(centerX + control, centerY + radius, centerX + radius, centerY + control, centerX + radius, centerY))));
            operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new CurveCommand2(centerX + radius, centerY - control, centerX + control, centerY - radius, centerX, centerY - radius))));
            operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new CurveCommand2(centerX - control, centerY - radius, centerX - radius, centerY - control, centerX - radius, centerY))));
            operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new ClosePathOperatorHandler())));
            position += step;
        }
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new dqd())));
        operations.Add(contents.InsertOperator(start.GetIndex(), Operator.hjkz(new GRestoreOperation())));
    }

    /// <summary>
    /// Redraws the background, underline and strike, each only if it already exists.
    /// </summary>
    private void RefreshDecorations()
    {
        if (paintState != null)
        {
            SetPendingPaint(paintState.Color, paintState.WithSpace);
        }
        RefreshUnderline();
        RefreshStrike();
    }

    /// <summary>
    /// An underline is redrawn only if one was drawn before.
    /// </summary>
    private void RefreshUnderline()
    {
        if (underlineOperators.Count > 0)
        {
            RedrawUnderline(strokeRendering);
        }
    }

    private void RefreshStrike()
    {
        if (strikeOperators.Count > 0)
        {
            RedrawStrike(strokeRendering);
        }
    }

    /// <summary>
    /// Sets the state's blend mode to a Pattern color space and returns an axial or radial fill for
    /// the given pattern, or black for any other kind.
    /// </summary>
    internal IDataSource2 GetPatternFill(DraneZo.Drawing.PatternColorSpace pattern, Rectangle bounds)
    {
        GetGraphicsState().SetBlendMode(PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.Pattern, ResourceMap));
        DraneZo.Drawing.GradientAxialShading axial = pattern as DraneZo.Drawing.GradientAxialShading;
        DraneZo.Drawing.GradientRadialShading radial = pattern as DraneZo.Drawing.GradientRadialShading;
        IDataSource2 fill = new RgbColor3(0, 0, 0);
        if (axial != null)
        {
            fill = CreateAxialFill(axial, bounds);
        }
        if (radial != null)
        {
            fill = CreateRadialFill(radial, bounds);
        }
        return fill;
    }

    /// <summary>
    /// Builds an exponential function over [0, 1] from the first three components of the start
    /// color to those of the end color. The axis comes from the shading's points, else from the
    /// text's baseline span, else from the bottom edge of the bounds. The background is white
    /// unless the shading provides one.
    /// </summary>
    internal IDataSource2 CreateAxialFill(DraneZo.Drawing.GradientAxialShading shading, Rectangle bounds)
    {
        IDoubleSeries function = PdfObjectFactory.CreateExponentialFunction((DocumentContext)ResourceMap, new double[] { 0, 1 }, 1,
            new double[] { shading.StartColor.Data[0], shading.StartColor.Data[1], shading.StartColor.Data[2] },
            new double[] { shading.EndColor.Data[0], shading.EndColor.Data[1], shading.EndColor.Data[2] }, null);
        IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
        double[] coords;
        if (shading.Start != null && shading.End != null)
        {
            coords = new double[] { shading.Start.X, shading.Start.Y, shading.End.X, shading.End.Y };
        }
        else if (bounds == null || bounds.IsEmpty)
        {
            coords = new double[] { GetOffsetX(0), GetOffsetY(0), GetOffsetX(GetCharacters().GetPrimaryText().Length), GetOffsetY(0) };
        }
        else
        {
            coords = new double[] { bounds.LLX, bounds.LLY, bounds.URX, bounds.LLY };
        }

        IDataSource2 background = new RgbColor3(1, 1, 1);
        if (shading.hfym() != null)
        {
            background = TextState.hmjq(shading.hfym());
        }
        return new ArrayProcessor(ResourceMap, colorSpace, background, function, coords);
    }

    /// <summary>
    /// Uses the same function as the axial fill. Without explicit points both circles share the
    /// center of the text or of the bounds, with inner radius 0 and outer radius half the diagonal:
    /// for 100 × 30 about 52.2.
    /// </summary>
    internal IDataSource2 CreateRadialFill(DraneZo.Drawing.GradientRadialShading shading, Rectangle bounds)
    {
        double[] coords;
        IDoubleSeries function = PdfObjectFactory.CreateExponentialFunction((DocumentContext)ResourceMap, new double[] { 0, 1 }, 1,
            new double[] { shading.StartColor.Data[0], shading.StartColor.Data[1], shading.StartColor.Data[2] },
            new double[] { shading.EndColor.Data[0], shading.EndColor.Data[1], shading.EndColor.Data[2] }, null);
        IImageProcessor colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
        if (shading.Start != null && shading.End != null)
        {
            coords = new double[] { shading.Start.X, shading.Start.Y, shading.StartingRadius, shading.End.X, shading.End.Y, shading.EndingRadius };
        }
        else if (bounds == null || bounds.IsEmpty)
        {
            // get x0, y0, x1, y1 of the text rectangle
            double x0 = GetOffsetX(0);
            double y0 = GetOffsetY(0);
            double x1 = GetOffsetX(GetCharacters().GetPrimaryText().Length);
            double y1 = GetOffsetY(0) + GetLineHeight();
            double lineLength = x1 - x0;
            double textHeight = y1 - y0;
            double radius = Math.Sqrt(lineLength * lineLength + textHeight * textHeight) / 2;
            coords = new double[] { (x0 + x1) / 2, (y0 + y1) / 2, 0, (x0 + x1) / 2, (y0 + y1) / 2, radius };
        }
        else
        {
            double radius = Math.Sqrt(bounds.Width * bounds.Width + bounds.Height * bounds.Height) / 2;
            coords = new double[] { (bounds.LLX + bounds.URX) / 2, (bounds.LLY + bounds.URY) / 2, 0, (bounds.LLX + bounds.URX) / 2, (bounds.LLY + bounds.URY) / 2, radius };
        }

        IDataSource2 background = new RgbColor3(1, 1, 1);
        if (shading.hfym() != null)
        {
            background = TextState.hmjq(shading.hfym());
        }
        return new PatternFunction(ResourceMap, colorSpace, background, function, coords);
    }

    /// <summary>
    /// Apply fill color of the text.
    /// </summary>
    internal void SetFillColor(IDataSource2 color, double opacity)
    {
        // Changes the fill color of this run. With a recorded fill operator, it is replaced in
        // place by one of the same family, and the old operator is added again after the show for
        // the text that follows. Without one, opacity is applied, the new color goes before the
        // show, and the old color, when known, is restored after it.
        Operator colorOperator = null;

        if (graphicsState.GetFillColor() != null)
        {
            // The last color setting operator is replaced
            Operator op = graphicsState.GetFillColor().Operator;
            // RGB, gray and CMYK operators are replaced by the operator that matches the new
            // color.
            if (graphicsState.GetFillColor().Operator is Operators.SetRGBColor ||
                graphicsState.GetFillColor().Operator is Operators.SetGray ||
                graphicsState.GetFillColor().Operator is Operators.SetCMYKColor)
            {
                colorOperator = CreateFillOperator(color);
            }
            // Generic color operators are replaced by the same operator kind, with operands from
            // the new color.
            if (graphicsState.GetFillColor().Operator is Operators.SetColor ||
                graphicsState.GetFillColor().Operator is Operators.SetAdvancedColor)
            {
                colorOperator = graphicsState.GetFillColor().Operator is Operators.SetColor ? Operator.hjkz(new raz()) : Operator.hjkz(new SetAdvancedColorOperatorFactory());
                this.FillColorOperands(color, colorOperator);
            }

            // Inserted at the old operator's index, after which the old one is removed.
            this.Contents.InsertOperator(graphicsState.GetFillColor().GetIndex(), colorOperator);

            this.Contents.RemoveOperator(graphicsState.GetFillColor());
            // Adding the old operator after the show restores its color for later text.
            if (op != null)
            {
                this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), op);
            }
        }
        else
        {
            // Opacity is set only on this path, when no fill operator is recorded.
            this.ApplyAlpha(opacity);

            colorOperator = CreateFillOperator(color);

            // A pattern color first gets its color space from the state's blend mode entry.
            if (color is BoundObjectBase)
            {
                this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(new SetColorSpaceOperator(this.graphicsState.GetBlendMode().GetColorSpace().__nc06104b4d979c3dfe87074fa())));
            }

            this.Contents.InsertOperator(this.ShowOperator.GetIndex(), colorOperator);

            // save fill color
            IDataSource2 oldColor = this.graphicsState.GetFillSpace();
            // An old RGB color that reports IsStroke() is replaced by a new black RgbColor3 before
            // the restore check below.
            if ((oldColor is RgbColor3) && (oldColor as RgbColor3).IsStroke())
            {
                oldColor = new RgbColor3(0, 0, 0);
            }
            this.graphicsState.SetFillSpace(color);

            // The color operator now sits just before the show, at index − 1, and is recorded as
            // the state's fill operator.
            this.graphicsState.SetFillColor(this.Contents.CreateRef(this.ShowOperator.GetIndex() - 1, colorOperator));

            // The restore is skipped when no old color is known.
            if ((oldColor != null) && (!((oldColor is RgbColor3) && (oldColor as RgbColor3).IsStroke())))
            {
                // Restore fill color
                Operator restOperator = CreateFillOperator(oldColor);
                this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), restOperator);
                // Both operators are added directly after the show, so the color space operator
                // ends up ahead of the restore color.
                SeparationColorSpace separation = oldColor as SeparationColorSpace;
                if (separation != null && separation.GetTag() != null)
                {
                    Operator colorSpaceOperator = Operator.hjkz(new SetColorSpaceOperator(separation.GetTag()));
                    this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), colorSpaceOperator);
                }
            }
        }

        // Underline and strike pick up the new fill color when they are redrawn.
        this.GetGraphicsState().SetFillSpace(color);
        this.RefreshUnderline();
        this.RefreshStrike();
    }

    private void ApplyAlpha(double opacity)
    {
        // Only opacities strictly between 0 and 1 change anything. For SpacedTextLine the range
        // HeadMarker..TailMarker is first wrapped in a saved graphics state; the graphics-state
        // operator then goes before HeadMarker.
        if (opacity <= 0 || opacity >= 1)
        {
            return;
        }

        if (this is SpacedTextLine)
        {
            // Save graphics state
            this.Contents.InsertOperator(this.HeadMarker.GetIndex(), Operator.hjkz(new SaveStateOperatorHandler()));

            // Restore graphics state
            this.Contents.AddOperatorAfter(this.TailMarker.GetIndex(), Operator.hjkz(new GRestoreOperation()));
        }
        Operator gsOperator = CreateExtGState(this.Contents.SourceResources, opacity);
        this.Contents.InsertOperator(this.HeadMarker.GetIndex(), gsOperator);
    }

    /// <summary>
    /// Apply stroke color of the text.
    /// </summary>
    internal void SetStrokeColor(IDataSource2 color)
    {
        // Stroke counterpart of SetFillColor, without opacity and without the separation color
        // space restore.
        Operator colorOperator = null;

        if (graphicsState.GetStrokeColor() != null)
        {
            // The last color setting operator is replaced
            Operator op = graphicsState.GetStrokeColor().Operator;
            if (graphicsState.GetStrokeColor().Operator is Operators.SetRGBColor ||
                graphicsState.GetStrokeColor().Operator is Operators.SetGray ||
                graphicsState.GetStrokeColor().Operator is Operators.SetCMYKColor)
            {
                colorOperator = CreateStrokeOperator(color);
            }
            if (graphicsState.GetStrokeColor().Operator is Operators.SetColor ||
                graphicsState.GetStrokeColor().Operator is Operators.SetAdvancedColor)
            {
                colorOperator = graphicsState.GetStrokeColor().Operator is Operators.SetColor ? Operator.hjkz(new ColorStrokeOperator()) : Operator.hjkz(new ColorStrokeHandler());
                this.FillColorOperands(color, colorOperator);
            }

            this.Contents.InsertOperator(graphicsState.GetStrokeColor().GetIndex(), colorOperator);

            this.Contents.RemoveOperator(graphicsState.GetStrokeColor());
            if (op != null)
            {
                this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), op);
            }
        }
        else
        {
            colorOperator = CreateStrokeOperator(color);

            if (color is BoundObjectBase)
            {
                this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(new StrokeColorSpaceCommand(this.graphicsState.GetBlendMode().GetColorSpace().__nc06104b4d979c3dfe87074fa())));
            }

            this.Contents.InsertOperator(this.ShowOperator.GetIndex(), colorOperator);

            // save stroke color
            IDataSource2 oldColor = this.graphicsState.GetStrokeSpace();
            if ((oldColor is RgbColor3) && (oldColor as RgbColor3).IsStroke())
            {
                oldColor = new RgbColor3(0, 0, 0);
            }
            this.graphicsState.SetStrokeSpace(color);

            this.graphicsState.SetStrokeColor(this.Contents.CreateRef(this.ShowOperator.GetIndex() - 1, colorOperator));

            if ((oldColor != null) && (!((oldColor is RgbColor3) && (oldColor as RgbColor3).IsStroke())))
            {
                // Restore stroke color
                Operator restOperator = CreateStrokeOperator(oldColor);
                this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), restOperator);
            }
        }

        GetGraphicsState().SetStrokeSpace(color);
    }

    /// <summary>
    /// Returns a graphics-state operator whose fill and stroke alpha are both set to opacity. An
    /// entry whose name has the prefix, whose two alpha values equal opacity exactly and whose flag
    /// is false is reused. Otherwise a new entry is added, named by the prefix and the current
    /// entry count, so with three entries the suffix is 3.
    /// </summary>
    internal static Operator CreateExtGState(Resources resources, double opacity)
    {
        INamedValueMap extGStates = null;

        // The graphics-state dictionary is created and attached to the resources when it is
        // missing.
        if (resources.hkny().ContainsKey(StringDecoder2.GetString(1580250524)))
        {
            extGStates = resources.hkny()[StringDecoder2.GetString(1580250524)].__na9da9eac0c02df734c1add76();
        }
        if (extGStates == null)
        {
            extGStates = new DictionaryNode((DocumentContext)resources.hkof().rawDocument.__n269fb76b3df4cc1da017bd42());
            resources.hkny().SetChild(StringDecoder2.GetString(1580250524), (IStreamObject)extGStates);
        }

        string stateName = null;
        foreach (KeyValuePair<string, IStreamObject> entry in extGStates)
        {
            if (entry.Key.StartsWith(StringDecoder2.GetString(1581159429)))
            {
                INamedValueMap state = entry.Value.__na9da9eac0c02df734c1add76();
                // An entry is considered only when it has all three keys.
                if (state.ContainsKey(StringDecoder2.GetString(1580644808)) && state.ContainsKey(StringDecoder2.GetString(1580205998)) && state.ContainsKey(StringDecoder2.GetString(1581159538)))
                {
                    INumericValue fillAlpha = state[StringDecoder2.GetString(1580644808)].GetSm();
                    INumericValue strokeAlpha = state[StringDecoder2.GetString(1580205998)].GetSm();
                    IFlagValue flag = state[StringDecoder2.GetString(1581159538)].GetFwk();
                    // The comparison is exact, so 0.5 and 0.50000001 produce two separate entries.
                    if (fillAlpha != null && flag != null && strokeAlpha != null && fillAlpha.Precision() == opacity && strokeAlpha.Precision() == opacity && !flag.GetFlag())
                    {
                        stateName = entry.Key;
                        break;
                    }
                }
            }
        }

        if (stateName == null)
        {
            stateName = StringDecoder2.GetString(1581159429) + extGStates.__n7535d0428b4be4b2f722cfea().Count.ToString();
            DictionaryNode newState = new DictionaryNode((DocumentContext)resources.hkof().rawDocument.__n269fb76b3df4cc1da017bd42());
            newState.SetChild(StringDecoder2.GetString(1580644808), new NumericValue4(opacity));
            newState.SetChild(StringDecoder2.GetString(1580205998), new NumericValue4(opacity));
            newState.SetChild(StringDecoder2.GetString(1581159538), new PdfBoolean(false));
            extGStates.SetChild(stateName, newState);
        }

        return new Operators.GS(stateName);
    }

    /// <summary>
    /// Maps a color to its fill operator. RGB, CMYK and gray get their own operators,
    /// BoundObjectBase and SeparationColorSpace pass their components to a generic operator, and
    /// anything else, null included, becomes black.
    /// </summary>
    private static Operator CreateFillOperator(IDataSource2 color)
    {
        Operator colorOperator;

        if (color is RgbColor3)
        {
            RgbColor3 rgb = (RgbColor3)color;
            colorOperator = Operator.hjkz(new RgbColorPainter(rgb.GetRed(), rgb.GetGreen(), rgb.GetBlue()));
        }
        else if (color is CmykColorSpace)
        {
            CmykColorSpace cmyk = (CmykColorSpace)color;
            colorOperator = Operator.hjkz(new CmykColorOperator(cmyk.GetCyan(), cmyk.GetMagenta(), cmyk.GetYellow(), cmyk.GetBlack()));
        }
        else if (color is GrayColor)
        {
            colorOperator = Operator.hjkz(new GrayFillColorOperator(((GrayColor)color).GetGray()));
        }
        else if (color is BoundObjectBase)
        {
            List<PdfValue> values = new List<PdfValue>(color.__nada32e77c53a4ce181ff14df().Count);
            foreach (IStreamObject item in color.__nada32e77c53a4ce181ff14df())
            {
                values.Add(NodeConversion.FromNode(item));
            }
            colorOperator = Operator.hjkz(new SetAdvancedColorOperatorFactory(values));
        }
        else if (color is SeparationColorSpace)
        {
            List<PdfValue> values = new List<PdfValue>(color.__nada32e77c53a4ce181ff14df().Count);
            foreach (IStreamObject item in color.__nada32e77c53a4ce181ff14df())
            {
                values.Add(NodeConversion.FromNode(item));
            }
            colorOperator = Operator.hjkz(new SetAdvancedColorOperatorFactory(values));
        }
        else
        {
            // default black fill color
            RgbColor3 black = new RgbColor3(0, 0, 0);
            colorOperator = Operator.hjkz(new RgbColorPainter(black.GetRed(), black.GetGreen(), black.GetBlue()));
        }

        return colorOperator;
    }

    /// <summary>
    /// Stroke version: only RGB, CMYK and gray are mapped, and every other color, pattern and
    /// separation included, becomes black.
    /// </summary>
    private static Operator CreateStrokeOperator(IDataSource2 color)
    {
        Operator colorOperator;

        if (color is RgbColor3)
        {
            RgbColor3 rgb = (RgbColor3)color;
            colorOperator = Operator.hjkz(new RgbStrokeOperatorProvider(rgb.GetRed(), rgb.GetGreen(), rgb.GetBlue()));
        }
        else if (color is CmykColorSpace)
        {
            CmykColorSpace cmyk = (CmykColorSpace)color;
            colorOperator = Operator.hjkz(new CmykStrokeWriter(cmyk.GetCyan(), cmyk.GetMagenta(), cmyk.GetYellow(), cmyk.GetBlack()));
        }
        else if (color is GrayColor)
        {
            colorOperator = Operator.hjkz(new rsq(((GrayColor)color).GetGray()));
        }
        else
        {
            // default black stroke color
            RgbColor3 black = new RgbColor3(0, 0, 0);
            colorOperator = Operator.hjkz(new RgbStrokeOperatorProvider(black.GetRed(), black.GetGreen(), black.GetBlue()));
        }

        return colorOperator;
    }

    /// <summary>
    /// Returns the first key, formatted from i = 0 upward with a format string from StringDecoder2,
    /// that the dictionary does not contain.
    /// </summary>
    private string GetFreeKey(INamedValueMap shadingFunction)
    {
        string key = string.Empty;
        string format = StringDecoder2.GetString(1581182423);
        for (int i = 0; i < int.MaxValue; i++)
        {
            key = string.Format(format, i);
            if (!shadingFunction.ContainsKey(key))
            {
                break;
            }
        }
        return key;
    }

    /// <summary>
    /// Deletes the text
    /// </summary>
    public void ClearCurrent()
    {
        // remove the text operator
        this.Contents.RemoveOperator(this.ShowOperator);

        // The show operator is gone from the stream, while the segment stays in Contents with
        // empty text.
        this.GetCharacters().SetText(string.Empty);
    }

    /// <summary>
    /// Removes the show operator and the segment itself. With ToAttemptGetUnderlineFromSource set,
    /// an underline found by TryGetUnderlineBounds is also deleted from the stream.
    /// </summary>
    public void ClearCurrent(TextEditOptions options)
    {
        Rectangle attemptUnderlineRectangle = Rectangle.Empty;

        if (options.ToAttemptGetUnderlineFromSource)
        {
            TryGetUnderlineBounds(out attemptUnderlineRectangle);
        }
        // remove the text operator
        this.Contents.RemoveOperator(this.ShowOperator);

        this.Contents.RemoveSegment(this);
    }

    /// <summary>
    /// Sets the operands of the text operator
    /// </summary>
    protected void AppendOperands(PdfValue[] contents, double shift)
    {
        // The operands replace the show's operands, shift moves the origin along x, and
        // OnTextChanged lets the subclass update its text.
        this.ShowOperator.Operator.__n906493eb79f749ec7d9b73d2().SetOperators(contents);

        this.positionX += shift;

        this.OnTextChanged();
    }

    /// <summary>
    /// Decodes a string operand into text with the current font host, or through the resource map
    /// when there is none.
    /// </summary>
    protected string ResolveText(SignatureKey newTextParam)
    {
        if (this.graphicsState.GetShading() != null)
        {
            newTextParam.SetOwner(this.graphicsState.GetShading().GetTextLayout());
            CustomEncoding encoding = this.graphicsState.GetShading().GetTextLayout() as CustomEncoding;
            // For a custom encoding that is not Standard and not a ResourceMapper, on fonts other
            // than the two excluded names, printable names are returned as stored or read through
            // the font host.
            if (encoding != null && encoding.GetResolutionMode() != ImageFormat2.Standard && !(encoding.GetEncoding() is ResourceMapper)
                && this.graphicsState.GetShading().GetPostScriptName() != StringDecoder2.GetString(1580665056) && this.graphicsState.GetShading().GetPostScriptName() != StringDecoder2.GetString(1580719029) && KeywordTable2.IsPrintableText(newTextParam.Name))
            {
                TextMeasurer7 measurer = this.graphicsState.GetShading() as TextMeasurer7;
                if (measurer == null || measurer.__n3715800b10f2581ab62baa77() == null)
                {
                    return newTextParam.Name;
                }
                return NodeConversion.ToFieldTarget(newTextParam, this.graphicsState.GetShading()).ReadToken();
            }

            TextFontHandler handler = newTextParam.GetOwner() as TextFontHandler;
            if (handler != null)
            {
                handler.SetSymbolic(FontInfo.dolg);
            }
            // The fallback is one U+FFFD per input character, kept when decoding throws Failure.
            string result = new string('\ufffd', newTextParam.Name.Length);
            ITextCursor cursor = NodeConversion.ToFieldTarget(newTextParam, this.graphicsState.GetShading());
            try
            {
                result = cursor.ReadRest();
                // When the line and the rest of the cursor agree ignoring case, the line is used.
                if (string.Equals(cursor.ReadLine(), result, StringComparison.OrdinalIgnoreCase))
                {
                    result = cursor.ReadLine();
                }
            }
            catch (Failure)
            { }

            SpectrumChannel channel = this.graphicsState.GetShading() as SpectrumChannel;
            StreamSource5 source = newTextParam.GetOwner() as StreamSource5;
            // With a SpectrumChannel font and a GlyphMapping2 provider, Latin text is replaced by
            // the matcher's cached candidate.
            if (channel != null && source != null && source.GetCachedProvider() is GlyphMapping2)
            {
                var matcher = FontMatcher3.GetInstance();
                if (matcher.IsCompatibleScript(cursor.ReadLine(), cursor.ReadToken(), FontMatcher3.van.Latin))
                {
                    result = matcher.ChooseCandidateCached(cursor.ReadLine(), cursor.ReadToken(), channel.__nc06104b4d979c3dfe87074fa());
                }
            }

            if (cursor.GetSource() != null)
            {
                // These entries are kept only in a list stored earlier by SetAnnotations; see
                // GetAnnotations.
                this.GetAnnotations().AddRange(cursor.GetSource().__n328f7d85b869f8790d3f1bda());
            }

            return result;
        }
        return NodeConversion.ToFieldTarget(newTextParam, this.ResourceMap).ReadToken();
    }

    /// <summary>
    /// With no stored list, each call returns a new empty list that is not kept, so adding to it
    /// has no lasting effect.
    /// </summary>
    internal List<CharCode> GetAnnotations()
    {
        if (this.annotations == null)
        {
            return new List<CharCode>();
        }

        return this.annotations;
    }

    internal void SetAnnotations(List<CharCode> value)
    {
        this.annotations = value;
    }

    protected SignatureKey CreateRun(string str)
    {
        return this.CreateRun(new NamedBuffer(str));
    }

    /// <summary>
    /// Uses Auto encoding, for which TryResolveRun always returns true, so the result is never
    /// null.
    /// </summary>
    protected SignatureKey CreateRun(NamedBuffer str)
    {
        SignatureKey putString;
        this.TryResolveRun(str, FontFlags3.Auto, out putString);
        return putString;
    }

    /// <summary>
    /// Builds the SignatureKey for a string under the current font. Printable text in a vertical
    /// custom encoding is kept as is. With an explicit encoding the font must be able to show the
    /// string, or false and null are returned. A PdfFontWrapper encodes through its wrapped host,
    /// other hosts transliterate, and with no host the key text is used.
    /// </summary>
    public bool TryResolveRun(NamedBuffer str, FontFlags3 encoding, out SignatureKey putString)
    {
        ITextCursor cursor;
        if (graphicsState.GetShading() != null)
        {
            CustomEncoding tmpEncoding = graphicsState.GetShading().GetTextLayout() as CustomEncoding;
            if (graphicsState.GetShading().IsVerticalLayout() && tmpEncoding != null && !(tmpEncoding.GetEncoding() is ResourceMapper)
                && graphicsState.GetShading().GetPostScriptName() != StringDecoder2.GetString(1580665056) && graphicsState.GetShading().GetPostScriptName() != StringDecoder2.GetString(1580719029)
                && KeywordTable2.IsPrintableText(str.Key))
            {
                putString = new SignatureKey(str.Key, false, null, null, null);
                return true;
            }

            if (encoding != FontFlags3.Auto && !FontResolver8.CanUseFont(graphicsState.GetShading(), str, out cursor))
            {
                putString = null;
                return false;
            }
        }

        if (this.graphicsState.GetShading() is PdfFontWrapper)
        {
            ((IFontHost)((PdfFontWrapper)this.graphicsState.GetShading()).GetWrappedTarget()).TryGetSpan(str, out cursor, null);
            // Without a cursor, the key text is stored with the encode flag set.
            if (cursor == null)
            {
                putString = new SignatureKey(str.Key, true, null, null, null);
            }
            else
            {
                // The key is made of the cursor's line, its end flag, its state and the two
                // optional values from its positioning member.
                string text = cursor.ReadLine();
                bool encode = cursor.IsAtEnd();
                IStringOps font = cursor.GetState();
                int? offsetX;
                if (cursor.__nc60cc3f67e48acf5ebd0111e() == null)
                {
                    offsetX = null;
                }
                else
                {
                    offsetX = cursor.__nc60cc3f67e48acf5ebd0111e().__n36ed031f86baed71a7a0b0b7();
                }

                int? offsetY;
                if (cursor.__nc60cc3f67e48acf5ebd0111e() == null)
                {
                    offsetY = null;
                }
                else
                {
                    offsetY = cursor.__nc60cc3f67e48acf5ebd0111e().__n1e0dc6fc8e7ef0d4a5bdd083();
                }

                putString = new SignatureKey(text, encode, font, offsetX, offsetY);
            }
        }
        else if (this.graphicsState.GetShading() != null)
        {
            // Other font hosts transliterate through their layout.
            string str1 = ((IStringOps)this.graphicsState.GetShading().GetTextLayout()).TransliterateText(str.Key);
            putString = new SignatureKey(str1, false, null, null, null);
        }
        else
        {
            putString = new SignatureKey(str.Key, false, null, null, null);
        }

        return true;
    }

    internal double GetWidth()
    {
        return this.GetWidth(true);
    }

    internal double GetWidth(bool opWithSpace)
    {
        // Asking for int.MinValue..int.MaxValue requests every character; the range helpers below
        // clamp such a range to each run.
        return this.MeasureWidth(int.MinValue, int.MaxValue, opWithSpace);
    }

    /// <summary>
    /// Measures the characters of one run (the cursor) that fall inside the global range
    /// startLine..endLine and writes their widths to the cache under their global index.
    /// globalPosition moves forward by the run's length, so successive calls walk consecutive runs.
    /// </summary>
    protected double MeasureGlyphs(ITextCursor pEpg, ref int globalPosition, int startLine, int endLine, bool opWithSpace)
    {
        double width = 0.0;

        int startPos = globalPosition;
        globalPosition += pEpg.GetPosition();

        int lineStart, lineEnd;
        // Clamps the range to this run. With the run covering global 5..8, a request for 3..6
        // becomes local 0..1, and a request for 10..12 measures nothing.
        if (startLine <= startPos)
        {
            lineStart = 0;
        }
        else if (startLine > (globalPosition - 1))
        {
            return 0;
        }
        else
        {
            lineStart = startLine - startPos;
        }

        if (endLine >= globalPosition)
        {
            lineEnd = globalPosition - startPos - 1;
        }
        else if (endLine < startPos)
        {
            return 0;
        }
        else
        {
            lineEnd = endLine - startPos;
        }

        CoordinatePair2[] components;
        // The font host returns one component per glyph in the local range.
        this.graphicsState.GetShading().MeasureRange(pEpg, lineStart, lineEnd, (double)graphicsState.GetFontSize(), out components);

        for (int j = 0; j <= (lineEnd - lineStart); j++)
        {
            int i = lineStart + j;
            double itemWidth = TransformWidth(components[j].gybe);
            ResourceElement ttTmpFont = this.graphicsState.GetShading() as ResourceElement;
            // Zero-width glyphs on a ResourceElement font fall back to its width table, indexed by
            // code minus the first char and clamped to the last entry, times the unit width and
            // the font size.
            if (ttTmpFont != null && PdfUtility.AreEqualWithinTolerance(itemWidth, 0.0, 0.0001))
            {
                // Use the glyph width table when the measured width is zero
                double unitWidth = ttTmpFont.GetStyle()[0].GetSm().DoubleValue();
                int firstChar = ttTmpFont.__n172090af5d6fc7ff540dd5e9();
                int newIndex = Math.Min(pEpg.ReadLine()[i] - firstChar, ttTmpFont.__nd272a2133d12c87554996137().Count - 1);
                double glyphWidth = ttTmpFont.__nd272a2133d12c87554996137()[newIndex].GetSm().DoubleValue();
                itemWidth = this.TransformWidth(glyphWidth * unitWidth * this.graphicsState.GetFontSize());
            }

            GlyphCache2.CharacterMetrics newMeasureAttribute = default(GlyphCache2.CharacterMetrics);

            // following values are in text space
            double additionalWidth = 0;
            // Character spacing, which this class keeps in the state's line width, is added to
            // every glyph of a non-empty run.
            if (graphicsState.GetLineWidth() != 0 && pEpg.GetPosition() > 0)
            {
                additionalWidth += this.TransformWidth(graphicsState.GetLineWidth());
            }

            // add word spacing
            if (graphicsState.GetWordSpacing() != 0 && pEpg.IsDelimiterAt(i))
            {
                // Word spacing at the end of the run is skipped when IsSpaceAdjusted is true.
                if (!pEpg.IsAtEnd() || !IsSpaceAdjusted())
                {
                    additionalWidth += this.TransformWidth(graphicsState.GetWordSpacing());
                }
            }

            // apply horizontal scaling
            if (graphicsState.GetHorizontalScaling() != 100)
            {
                // Horizontal scaling is in percent, so 50 halves both the glyph width and the
                // spacing.
                additionalWidth *= graphicsState.GetHorizontalScaling() * 0.01;
                itemWidth *= graphicsState.GetHorizontalScaling() * 0.01;
            }

            // Descent holds the spacing and Ascent the glyph width, under the names this cache
            // entry uses.
            newMeasureAttribute.Descent = additionalWidth;
            newMeasureAttribute.Ascent = itemWidth;
            newMeasureAttribute.IsValid = true;

            // Stored under the global index startPos + i.
            GetMeasurements(opWithSpace).SetEntry(startPos + i, newMeasureAttribute);
        }

        return width;
    }

    /// <summary>
    /// The flag does not select a cache; one cache serves both cases.
    /// </summary>
    protected GlyphCache2 GetMeasurements(bool opWithSpace)
    {
        return this.measurements;
    }

    internal void ClearMeasurements()
    {
        this.GetMeasurements(false).Reset();
    }

    /// <summary>
    /// Scales a text-space width by the length of the (a, c) column of the adjusted text matrix
    /// times the current matrix. With an identity text matrix and a current matrix that scales by
    /// 2, 5 becomes 10.
    /// </summary>
    public double TransformWidth(double baseLine)
    {
        AffineMatrix6 lineMatrix = InvertTransform(this.graphicsState.GetTextMatrix()).Multiply(this.graphicsState.GetCurrentMatrix());
        return baseLine * PdfUtility.Hypotenuse(lineMatrix.GetA(), lineMatrix.GetC());
    }

    /// <summary>
    /// Uses the (b, d) column of the text matrix times the current matrix, without the shear
    /// removal used for widths.
    /// </summary>
    public double TransformHeight(double baseLine)
    {
        var lineMatrix = this.graphicsState.GetTextMatrix().Multiply(this.graphicsState.GetCurrentMatrix());
        return baseLine * PdfUtility.Hypotenuse(lineMatrix.GetB(), lineMatrix.GetD());
    }

    /// <summary>
    /// Width times a of the normalized matrix; for text that is not turned a quarter turn,
    /// horizontal scaling other than 100 is applied as well.
    /// </summary>
    public double ComputeScaledWidth(double width)
    {
        bool flag = false;
        AffineMatrix6 temp = GetNormalizedMatrix(out flag);
        double ret = temp.GetA() * width;
        if (!flag)
        {
            if (!PdfUtility.AreEqualWithinTolerance(this.graphicsState.GetHorizontalScaling(), 100, 0.01))
            {
                ret *= graphicsState.GetHorizontalScaling() / 100f;
            }
        }

        return ret;
    }

    /// <summary>
    /// Height from d / determinant of the normalized matrix; horizontal scaling divides the result
    /// when the text is not turned a quarter turn.
    /// </summary>
    public double ComputeScaledHeight(double width)
    {
        bool flag = false;

        AffineMatrix6 temp = GetNormalizedMatrix(out flag);
        double ret = temp.GetD() * width / (temp.GetA() * temp.GetD() - temp.GetC() * temp.GetB());

        if (!flag)
        {
            if (!PdfUtility.AreEqualWithinTolerance(this.graphicsState.GetHorizontalScaling(), 100, 0.01))
            {
                ret /= graphicsState.GetHorizontalScaling() / 100f;
            }
        }

        return ret;
    }

    /// <summary>
    /// Turns a quarter-rotated matrix back upright and a flipped one back to positive scale. A b
    /// beyond 0.001 triggers the swap, with the sign taken from b rounded: b = −0.4 rounds to 0 and
    /// keeps positive signs, while b = −0.6 gives −1.
    /// </summary>
    private AffineMatrix6 GetNormalizedMatrix(out bool flag)
    {
        AffineMatrix6 temp = this.graphicsState.GetTextMatrix().Multiply(this.graphicsState.GetCurrentMatrix());
        flag = false;
        if (Math.Abs(temp.GetB()) > 0.001)
        {
            int ad = 1, ad2 = 1;
            if (Math.Round(temp.GetB()) < 0)
            {
                ad = -1;
                ad2 = -1;
            }

            AffineMatrix6 temp2 = new AffineMatrix6(0, ad, ad2, 0, 0, 0);
            temp = temp.Multiply(temp2);
            flag = true;
        }

        if (Math.Round(temp.GetA()) < 0)
        {
            AffineMatrix6 temp2 = new AffineMatrix6(-1, 0, 0, -1, 0, 0);
            temp = temp.Multiply(temp2);
        }

        return temp;
    }

    /// <summary>
    /// Applies the same clamping as MeasureGlyphs, using the token length, and returns the local
    /// range, or false when the run lies outside the request.
    /// </summary>
    protected bool TryGetCharRange(ITextCursor pEpg, ref int globalPosition, int startLine, int endLine, out int linesStart, out int linesEnd)
    {
        linesStart = 0;
        linesEnd = 0;

        int startPos = globalPosition;
        globalPosition += pEpg.ReadToken().Length;

        if (startLine <= startPos)
        {
            linesStart = 0;
        }
        else if (startLine > (globalPosition - 1))
        {
            return false;
        }
        else
        {
            linesStart = startLine - startPos;
        }

        if (endLine >= globalPosition)
        {
            linesEnd = globalPosition - startPos - 1;
        }
        else if (endLine < startPos)
        {
            return false;
        }
        else
        {
            linesEnd = endLine - startPos;
        }

        return true;
    }

    /// <summary>
    /// Measures one run as a whole: the font width times the x scales of both matrices, plus
    /// character spacing per character (0..4 gives 5 with trailing spacing, 4 without), plus word
    /// spacing per space, then horizontal scaling.
    /// </summary>
    protected double MeasureGlyphs(ITextCursor pEpg, int startLine, int endLine, bool opWithSpace)
    {
        int i;
        double width = 0.0;

        if (pEpg.GetText() == string.Empty)
        {
            return width;
        }

        // The font width is scaled only by the x entries of the two matrices.
        double itemWidth = this.graphicsState.GetShading().MeasureRange(pEpg, startLine, endLine, (double)graphicsState.GetFontSize()) * graphicsState.GetTextMatrix()[0] * graphicsState.GetCurrentMatrix()[0];

        if (graphicsState.GetLineWidth() != 0)
        {
            if (pEpg.ReadToken().Length > 0)
            {
                int lengthMultiplier = opWithSpace ? endLine - startLine + 1 : endLine - startLine;
                itemWidth += lengthMultiplier * graphicsState.GetLineWidth() * graphicsState.GetTextMatrix()[0] * graphicsState.GetCurrentMatrix()[0];
            }
        }

        if (graphicsState.GetWordSpacing() != 0)
        {
            var spaceCounts = 0;
            // Only the ASCII space counts for word spacing here.
            for (i = startLine; i <= endLine; i++)
            {
                if (pEpg.ReadToken()[i] == ' ')
                {
                    spaceCounts++;
                }
            }

            itemWidth += spaceCounts * graphicsState.GetWordSpacing() * graphicsState.GetTextMatrix()[0] * graphicsState.GetCurrentMatrix()[0];
        }

        if (graphicsState.GetHorizontalScaling() != 100)
        {
            itemWidth *= graphicsState.GetHorizontalScaling() * 0.01;
        }

        return itemWidth;
    }

    /// <summary>
    /// True only for a PdfFontWrapper font, directly or as a FontFile's parent, whose layout is a
    /// TextFontHandler and whose encoding value is non-zero.
    /// </summary>
    internal bool IsSpaceAdjusted()
    {
        IFontHost fontHost = graphicsState.GetShading();
        PdfFontWrapper wrapper = fontHost as PdfFontWrapper;
        if (wrapper == null && fontHost is FontFile)
        {
            wrapper = (PdfFontWrapper)((FontFile)fontHost).ParentFont();
        }

        if (wrapper == null)
        {
            return false;
        }

        TextFontHandler handler = fontHost.GetTextLayout() as TextFontHandler;
        if (handler == null)
        {
            return false;
        }

        return (byte)handler.GetEncoding().cfwi().cmfy() != 0;
    }

    protected void ResetContent()
    {
        // apply all the pending updates of the content
        this.Contents.FlushPendingUpdates();
    }

    internal Page GetOwnerPage()
    {
        return this.ownerPage;
    }

    internal void SetOwnerPage(Page page)
    {
        this.ownerPage = page;
    }

    /// <summary>
    /// Applies bold and italic by simulation. Bold inserts stroke color, line width and
    /// fill-then-stroke render mode before the show and restores the mode and width after it;
    /// italic sets ItalicSkew and moves the text. Updates stay suspended until the end.
    /// </summary>
    public void ApplyFontStyle(FontStyles fontStyles)
    {
        double factor;
        Operator newOperator;

        this.Contents.SuppressUpdates();

        try
        {
            // bold simulation
            if ((fontStyles & FontStyles.Bold) != 0)
            {
                // Bold operators are inserted only once, so a second bold request while they exist
                // does nothing.
                if (boldOperators == null)
                {
                    factor = 0.028;

                    // convert the width into text space
                    this.graphicsState.GetTextMatrix().Multiply(this.graphicsState.GetCurrentMatrix()).TransformVector(factor, factor, out factor, out factor);

                    // The stroke width is 0.028 of the font size after the matrices: 10 points
                    // under identity gives 0.28.
                    factor = factor * this.graphicsState.GetFontSize();

                    factor = Math.Abs(factor);

                    // insert stroke color, line width and rendering mode operators
                    this.boldOperators = new List<ColorTypes.Color2>();
                    // The stroke uses the fill color, so the outline matches the glyphs.
                    newOperator = CreateStrokeOperator(this.graphicsState.GetFillSpace());
                    this.boldOperators.Add(this.Contents.InsertOperator(this.ShowOperator.GetIndex(), newOperator));
                    this.boldOperators.Add(this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(new LineWidthOperator(factor))));
                    this.boldOperators.Add(this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(new TextRenderingState(TextRenderingMode.FillThenStrokeText))));

                    // restore operators
                    this.boldRestoreOperators = new List<ColorTypes.Color2>();
                    this.boldRestoreOperators.Add(this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), Operator.hjkz(new TextRenderingState((TextRenderingMode)this.GetGraphicsState().GetTextRenderMode()))));
                    // The width restore uses the state's font scale value.
                    this.boldRestoreOperators.Add(this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), Operator.hjkz(new LineWidthOperator((double)this.GetGraphicsState().GetFontScale()))));
                }
            }
            else
            {
                // remove the added operators
                if (this.boldOperators != null)
                {
                    foreach (ColorTypes.Color2 epOp in this.boldOperators)
                    {
                        this.Contents.RemoveOperator(epOp);
                    }

                    this.boldOperators = null;
                }

                if (this.boldRestoreOperators != null)
                {
                    foreach (ColorTypes.Color2 epOp in this.boldRestoreOperators)
                    {
                        this.Contents.RemoveOperator(epOp);
                    }

                    this.boldRestoreOperators = null;
                }
            }

            // italic simulation
            if ((fontStyles & FontStyles.Italic) != 0)
            {
                // Positioning again at the current descender origin rebuilds the text matrix with
                // or without the shear.
                this.ItalicSkew = 0.3;
                this.PositionText((float)GetOffsetX(0), (float)GetOffsetY(0), CoordinateOrigin.Descender);
            }
            else
            {
                this.ItalicSkew = 0;
                this.PositionText((float)GetOffsetX(0), (float)GetOffsetY(0), CoordinateOrigin.Descender);
            }

            this.RefreshDecorations();
        }
        finally
        {
            this.Contents.ResumeUpdates();
        }
    }

    /// <summary>
    /// Moves the text so its origin lands at (x, y) for the given origin, with updates suspended
    /// throughout. It inserts a new text matrix before the show, turns next-line show operators
    /// into plain shows, and keeps a suffix from an earlier split in place. It also restores the
    /// text position for later text, updates pattern fill coordinates and redraws decorations.
    /// </summary>
    internal void PositionText(float x, float y, CoordinateOrigin origin)
    {
        AffineMatrix6 matrix;
        double offsetX, offsetY, skewShift;

        this.Contents.SuppressUpdates();

        try
        {
            // min = 1 applies the full descender.
            this.GetDecorationOffset(origin, out offsetX, out offsetY, out skewShift, 1);

            // remove the old text matrix operator
            if (this.MatrixOperator != null)
            {
                // Only one matrix operator is kept per run, so the previous one is removed.
                this.Contents.RemoveOperator(this.MatrixOperator);
            }

            // With FontInfo.dolf the run is wrapped in a saved graphics state; the matching
            // restore is added after the show below.
            if (this.GetFontInfo().dolf)
            {
                this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(new SaveStateOperatorHandler()));
            }

            if (ItalicSkew != 0)
            {
                matrix = this.graphicsState.GetTextMatrix();
                // The italic shear (1, 0, skew, 1) is applied in front of the text matrix.
                matrix = new AffineMatrix6(1, 0, ItalicSkew, 1, 0, 0).Multiply(matrix);
            }
            else
            {
                matrix = this.graphicsState.GetTextMatrix();
            }

            // Inverted current matrix converts the new position into text coordinates
            Matrix invertedMatrix = Matrix.hjiv(this.graphicsState.GetCurrentMatrix()).Reverse();

            // Page-matrix mode: the target plus offset becomes the translation, and the whole
            // matrix is brought back through the inverse current matrix.
            if (this.usesPageMatrix)
            {
                this.positionX = x + offsetX;
                this.positionY = y + offsetY;
                matrix = new AffineMatrix6(matrix[0], matrix[1], matrix[2], matrix[3], this.positionX, this.positionY);
                matrix = matrix.Multiply(Matrix.hjiw(invertedMatrix));
                // Rounding to 7 decimals turns 0.123456789 into 0.1234568.
                matrix = RoundMatrix(matrix);
            }
            else
            {
                // Otherwise the offset is mapped to user space first. The linear parts of the text
                // and current matrices are combined, the translation is set to the position, and
                // the result is brought back through the inverse current matrix.
                this.graphicsState.GetCurrentMatrix().TransformVector(offsetX, offsetY, out offsetX, out offsetY);

                this.positionX = x + offsetX;
                this.positionY = y + offsetY;

                matrix.SetE(0);
                matrix.SetF(0);
                AffineMatrix6 placed = matrix.Multiply(new AffineMatrix6(
                    this.graphicsState.GetCurrentMatrix().GetA(),
                    this.graphicsState.GetCurrentMatrix().GetB(),
                    this.graphicsState.GetCurrentMatrix().GetC(),
                    this.graphicsState.GetCurrentMatrix().GetD(),
                    0, 0));
                placed.SetE(this.positionX);
                placed.SetF(this.positionY);
                matrix = placed.Multiply(Matrix.hjiw(invertedMatrix));
                matrix = RoundMatrix(matrix);
            }

            // A leading operator right before the text is removed
            int index = this.ShowOperator.GetIndex() - 1;
            if (this.Contents.GetOperatorAt(index) is Operators.SetTextLeading && this.ShowOperator.Operator is Operators.TextShowOperator)
            {
                this.Contents.RemoveOperator(this.Contents.WrapOperatorAt(index));
            }

            // The new handle is kept so that the next call can remove it.
            this.MatrixOperator = this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(new TextMatrixOperator(matrix[0], matrix[1], matrix[2], matrix[3], matrix[4], matrix[5])));

            Operators.MoveToNextLineShowText moveToNextLineShow = this.ShowOperator.Operator as Operators.MoveToNextLineShowText;
            // A next-line show moves to the next line before showing and would ignore the new
            // matrix, so it is replaced by a plain show of the same string.
            if (moveToNextLineShow != null)
            {
                SignatureKey shown = (moveToNextLineShow.__n906493eb79f749ec7d9b73d2() as kah).GetValue();
                this.Contents.RemoveOperator(this.ShowOperator);
                Operator newOp = new Operators.TextShowOperator(this.ShowOperator.GetIndex(), new TextPainter2(shown));
                this.Contents.InsertOperator(this.ShowOperator.GetIndex(), newOp);
                this.ShowOperator.Operator = newOp;
            }

            Operators.SetSpacingMoveToNextLineShowText moveToNextLine = this.ShowOperator.Operator as Operators.SetSpacingMoveToNextLineShowText;
            if (moveToNextLine != null)
            {
                // The spacing variant also carries word and character spacing; non-zero values are
                // set by separate operators placed before the plain show.
                SignatureKey shown = (moveToNextLine.__n906493eb79f749ec7d9b73d2() as SpacedTextOperator).GetValue();
                var aw = moveToNextLine.Aw;
                if (Math.Abs(aw) > 0.0001)
                {
                    Operator awOp = new Operators.SetWordSpacing(aw);
                    this.Contents.InsertOperator(this.ShowOperator.GetIndex(), awOp);
                }

                var ac = moveToNextLine.Ac;
                if (Math.Abs(ac) > 0.0001)
                {
                    Operator acOp = new Operators.SetCharacterSpacing(ac);
                    this.Contents.InsertOperator(this.ShowOperator.GetIndex(), acOp);
                }
                this.Contents.RemoveOperator(this.ShowOperator);
                Operator newOp = new Operators.TextShowOperator(this.ShowOperator.GetIndex(), new TextPainter2(shown));
                this.Contents.InsertOperator(this.ShowOperator.GetIndex(), newOp);
                this.ShowOperator.Operator = newOp;
            }

            if (this.GetFontInfo().dolf)
            {
                this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), Operator.hjkz(new GRestoreOperation()));
            }

            // anchor marks where the following text starts: this show, or the suffix left by a
            // split.
            ColorTypes.Color2 anchor = this.ShowOperator;
            double xCoord, yCoord;

            // the text after this segment continues at its end
            if (this.savedMarker != null)
            {
                // End of this run along x, minus the skew shift, at the baseline y, converted to
                // text-space coordinates relative to the current matrix.
                double endX = GetOffsetX(0) + GetWidth() - skewShift;
                ColorTypes.Color2 marker = this.savedMarker;
                if (this.tailMatrixOperator != null)
                {
                    this.Contents.RemoveOperator(this.tailMatrixOperator);
                }

                this.graphicsState.GetCurrentMatrix().InverseTransformVector(endX - this.graphicsState.GetCurrentMatrix().GetE(),
                    GetOffsetY(0, CoordinateOrigin.BaseLine) - this.graphicsState.GetCurrentMatrix().GetF(), out xCoord, out yCoord);
                this.tailMatrixOperator = this.Contents.InsertOperator(marker.GetIndex(), Operator.hjkz(new TextMatrixOperator(this.graphicsState.GetTextMatrix()[0], this.graphicsState.GetTextMatrix()[1],
                    this.graphicsState.GetTextMatrix()[2], this.graphicsState.GetTextMatrix()[3], xCoord, yCoord)));
                anchor = this.savedMarker;
            }

            if (this.restoreMatrixOperator != null)
            {
                this.Contents.RemoveOperator(this.restoreMatrixOperator);
            }

            // The state's own position, mapped the same way, becomes a matrix placed before the
            // next BT, ET, TextPlaceOperator or next-line show after the anchor, so later text
            // keeps its position.
            this.graphicsState.GetCurrentMatrix().InverseTransformVector(this.graphicsState.GetPositionX() - this.graphicsState.GetCurrentMatrix().GetE(),
                this.graphicsState.GetPositionY() - this.graphicsState.GetCurrentMatrix().GetF(), out xCoord, out yCoord);

            Document.hfnr();
            _ = this.Contents.Operators[anchor.GetIndex() + 1];
            Document.hfns();

            var restoreIndex = this.FindTextOperatorIndex(anchor);
            if (restoreIndex != -1)
            {
                this.restoreMatrixOperator = this.Contents.InsertOperator(restoreIndex, Operator.hjkz(new TextMatrixOperator(this.graphicsState.GetTextMatrix()[0], this.graphicsState.GetTextMatrix()[1],
                    this.graphicsState.GetTextMatrix()[2], this.graphicsState.GetTextMatrix()[3], xCoord, yCoord)));
            }

            // Update the coordinates of pattern fills
            ArrayProcessor linearColorResource = this.graphicsState.GetFillSpace() as ArrayProcessor;
            // Pattern coordinates follow the moved text. The axial axis runs along the baseline
            // over the primary text, and the radial circles use the same centered geometry as
            // CreateRadialFill.
            PatternFunction radResource = this.graphicsState.GetFillSpace() as PatternFunction;

            if (linearColorResource != null)
            {
                // coordinates of the axial shading
                var inputCoordinates = ((DomainRangeSpec)linearColorResource.GetWrapper().ccwi()).GetValues() as JsonArrayNode;
                if (inputCoordinates != null)
                {
                    // x runs from the origin to the end of the primary text, at the run's y.
                    inputCoordinates[0].GetSm().SetPrecision(this.positionX);
                    inputCoordinates[1].GetSm().SetPrecision(this.GetOffsetY(0));
                    inputCoordinates[2].GetSm().SetPrecision(this.positionX + this.MeasureWidth(0, this.GetCharacters().GetPrimaryText().Length - 1, true));
                    inputCoordinates[3].GetSm().SetPrecision(this.GetOffsetY(0));
                }
            }
            else if (radResource != null)
            {
                // coordinates of the radial shading
                var inputCoordinates = ((DomainRangeFunction)radResource.GetWrapper().ccwi()).GetDomainArray() as JsonArrayNode;
                if (inputCoordinates != null)
                {
                    var x0 = this.GetOffsetX(0);
                    var y0 = this.GetOffsetY(0);
                    var x1 = this.GetOffsetX(this.GetCharacters().GetPrimaryText().Length);
                    var y1 = this.GetOffsetY(0) + this.GetLineHeight();
                    var linelength = x1 - x0;
                    var textheight = y1 - y0;
                    var radius = Math.Sqrt(linelength * linelength + textheight * textheight) / 2;

                    // both circles are centered in the text rectangle
                    inputCoordinates[0].GetSm().SetPrecision((x0 + x1) / 2);
                    inputCoordinates[1].GetSm().SetPrecision((y0 + y1) / 2);
                    inputCoordinates[2].GetSm().SetPrecision(0d);
                    inputCoordinates[3].GetSm().SetPrecision((x0 + x1) / 2);
                    inputCoordinates[4].GetSm().SetPrecision((y0 + y1) / 2);
                    inputCoordinates[5].GetSm().SetPrecision(radius);
                }
            }
            // Decorations are redrawn last, against the final position.
            this.RefreshDecorations();
        }
        finally
        {
            this.Contents.ResumeUpdates();
        }
    }

    /// <summary>
    /// Returns the ratio between the skew and the scale of the rotated matrix
    /// </summary>
    private static double GetSkewRatio(Matrix m00, double tetta)
    {
        // Undoes the rotation θ and returns c / d of what remains; for a pure shear (1, 0, 0.3, 1)
        // with θ = 0 the ratio is 0.3.
        Matrix rotation = Matrix.Rotation(Math.PI * 2 - tetta);
        Matrix ctmPrime = m00.Multiply(rotation);
        return ctmPrime.C / ctmPrime.D;
    }

    private static AffineMatrix6 CreateRotation(double angle)
    {
        return Matrix.hjiw(Matrix.Rotation(angle));
    }

    private static AffineMatrix6 RoundMatrix(AffineMatrix6 tm02)
    {
        return new AffineMatrix6(Math.Round(tm02.GetA(), 7), Math.Round(tm02.GetB(), 7), Math.Round(tm02.GetC(), 7), Math.Round(tm02.GetD(), 7), Math.Round(tm02.GetE(), 7), Math.Round(tm02.GetF(), 7));
    }

    /// <summary>
    /// Character spacing is kept in the state's line width. The new value goes before the show
    /// every time, and the old value is restored after it only when the two differ by more than
    /// epsilon.
    /// </summary>
    internal void SetCharSpacing(double spacing)
    {
        bool changed = !CommonHelpers.IsWithinEpsilon(spacing, (double)this.graphicsState.GetLineWidth());

        this.Contents.InsertOperator(this.ShowOperator.GetIndex(), Operator.hjkz(-1, new CharacterSpacingOperator(spacing)));
        if (changed)
        {
            // restore the previous value after the text
            this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), Operator.hjkz(-1, new CharacterSpacingOperator((double)this.GetGraphicsState().GetLineWidth())));
        }

        this.GetGraphicsState().SetLineWidth((float)spacing);
    }

    /// <summary>
    /// Set word spacing
    /// </summary>
    internal void SetWordSpacing(double spacing)
    {
        // Follows the same pattern as SetCharSpacing, for word spacing.
        bool changed = !CommonHelpers.IsWithinEpsilon(spacing, (double)this.graphicsState.GetWordSpacing());

        Operator spacingOperator = Operator.hjkz(new WordSpacingOperator(spacing));
        this.Contents.InsertOperator(this.ShowOperator.GetIndex(), spacingOperator);

        if (changed)
        {
            // restore the previous value after the text
            this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), Operator.hjkz(-1, new WordSpacingOperator((double)this.GetGraphicsState().GetWordSpacing())));
        }

        this.GetGraphicsState().SetWordSpacing((float)spacing);
    }

    /// <summary>
    /// Set text rendering mode
    /// </summary>
    internal void SetRenderingMode(TextRenderingMode newState)
    {
        // Follows the same pattern for the render mode, compared exactly.
        bool changed = !((int)newState == this.graphicsState.GetTextRenderMode());

        Operator modeOperator = Operator.hjkz(new TextRenderingState(newState));
        this.Contents.InsertOperator(this.ShowOperator.GetIndex(), modeOperator);

        if (changed)
        {
            // restore the previous mode after the text
            this.Contents.AddOperatorAfter(this.ShowOperator.GetIndex(), Operator.hjkz(-1, new TextRenderingState((TextRenderingMode)this.GetGraphicsState().GetTextRenderMode())));
        }

        this.GetGraphicsState().SetTextRenderMode((int)newState);
    }

    /// <summary>
    /// Sets the font size from a displacement in user space
    /// </summary>
    public void ApplyDisplacement(FlaggedFloat displacement)
    {
        // Without the haic flag the displacement is ignored.
        if (!displacement.haic)
        {
            return;
        }

        double dx, dy;
        // The vertical user-space length is mapped back through the text and current matrices, and
        // through the end matrix when the text matrix is axis-aligned; its length becomes the font
        // size. With a text matrix that scales by 2, 24 gives 12.
        this.graphicsState.GetTextMatrix().InverseTransformVector(0, displacement.GetValue(), out dx, out dy);
        this.graphicsState.GetCurrentMatrix().InverseTransformVector(dx, dy, out dx, out dy);
        if (this.graphicsState.GetTextMatrix().GetA() != 0
            && this.graphicsState.GetTextMatrix().GetB() == 0 && this.graphicsState.GetTextMatrix().GetC() == 0 && this.graphicsState.GetTextMatrix().GetD() != 0
            && this.graphicsState.GetEndMatrix() != null)
        {
            this.graphicsState.GetEndMatrix().InverseTransformVector(dx, dy, out dx, out dy);
        }

        this.ScaleFontSize((float)Math.Sqrt(dy * dy + dx * dx));
    }

    /// <summary>
    /// Gets the font size as a displacement in user space
    /// </summary>
    public FlaggedFloat GetDisplacement()
    {
        // Inverse of ApplyDisplacement: (0, size) goes through the current and then the text
        // matrix. Size 12 with a text matrix that scales by 2 gives 24.
        FlaggedFloat displacement = new FlaggedFloat();
        double dx, dy;
        this.graphicsState.GetCurrentMatrix().TransformVector(0, this.graphicsState.GetFontSize(), out dx, out dy);
        this.graphicsState.GetTextMatrix().TransformVector(dx, dy, out dx, out dy);
        displacement.SetValue((float)Math.Sqrt(dy * dy + dx * dx));
        return displacement;
    }

    /// <summary>
    /// Calculates the width of the part of the text from start with length end - start
    /// </summary>
    protected double MeasureSubstring(int start, int end)
    {
        // Width of text[start..end) in the fallback font, scaled by the x scales of both matrices.
        // Invalid ranges measure the whole text, and a missing fallback font gives 0. For "Hello",
        // 1 and 3 measure "el"; an end equal to the length counts as invalid.
        IDocumentNode3 font = this.GetFallbackFont();

        if (font == null)
        {
            return 0;
        }

        string part = start >= 0 && end >= start && end < text.Length ? text.Substring(start, end - start) : text;
        return font.FontSet().MeasureText(part, this.GetGraphicsState().GetFontSize()) * graphicsState.GetTextMatrix()[0] * graphicsState.GetCurrentMatrix()[0];
    }

    /// <summary>
    /// Loads the named standard font once and stores it in the shared cache, storing null too when
    /// the catalog has no file for it.
    /// </summary>
    private IDocumentNode3 GetFallbackFont()
    {
        // search in cache first
        string fontName = StringDecoder2.GetString(1580727311);
        IDocumentNode3 result;
        if (!ResourceRegistry.GetShared().GetStandardIFont().__nc7632b049fb7ba6c806e6306(fontName, out result))
        {
            FontFile2 fontFile = FontCatalog.aldb().aldj(fontName);
            if (fontFile != null)
            {
                result = PdfObjectFactory.LoadFontFromCache(fontFile);
            }

            ResourceRegistry.GetShared().GetStandardIFont().__nf1cc5f0375f120d584a2227d(fontName, result);
        }

        return result;
    }

    /// <summary>
    /// The primary text is the start of useText, as long as the placed text, with backspaces turned
    /// into spaces, or the placed text itself when useText is shorter. Whatever follows is the
    /// overflow: "Hello world" placed as "Hello" gives the overflow " world".
    /// </summary>
    protected void ApplyRenderedText(string useText, string truncatedText)
    {
        if (useText.Length >= truncatedText.Length)
        {
            var editedUseText = useText.Substring(0, truncatedText.Length);
            editedUseText = ReplaceBackspaces(editedUseText);
            this.GetCharacters().SetPrimaryText(editedUseText);
        }
        else
        {
            this.GetCharacters().SetPrimaryText(truncatedText);
        }

        this.PlacedText = truncatedText;

        if (useText.Length > PlacedText.Length)
        {
            this.OverflowText = useText.Substring(PlacedText.Length);
        }
    }

    private string ReplaceBackspaces(string value)
    {
        string editedText = value;
        foreach (var c in new[] { '\x8' })
        {
            editedText = editedText.Replace(c, ' ');
        }

        return editedText;
    }

    internal string GetOverflowText()
    {
        return this.OverflowText;
    }

    /// <summary>
    /// Draws a leader of length x that ends at this segment's origin, halfway up the font height.
    /// Coordinates have the current matrix's offset subtracted and are divided by its scale: with
    /// origin x 200 and length 50 under identity, the leader spans 150 to 200.
    /// </summary>
    internal void PaintTabLeader(TabLeaderType tabType, double x)
    {
        double h = graphicsState.GetFontSize() * graphicsState.GetTextMatrix()[3];
        double height = graphicsState.GetShading().ToUnits(graphicsState.GetFontSize() * Math.Abs(graphicsState.GetTextMatrix()[3])) * Math.Abs(graphicsState.GetCurrentMatrix()[3]);

        // Solid leaders use AddLineRect with an identity matrix; dash and dot leaders use their
        // own helpers.
        if (tabType == TabLeaderType.Solid)
        {
            AddLineRect(leaderOperators, Contents, HeadMarker, GetGraphicsState().GetFillSpace(),
                    (positionX - x - graphicsState.GetCurrentMatrix()[4]) / graphicsState.GetCurrentMatrix()[0],
                    (positionY + height / 2 - graphicsState.GetCurrentMatrix()[5]) / graphicsState.GetCurrentMatrix()[3], x / graphicsState.GetCurrentMatrix()[0], h,
                    new Matrix());
        }

        if (tabType == TabLeaderType.Dash)
        {
            AddDashLeader(leaderOperators, Contents, HeadMarker, GetGraphicsState().GetFillSpace(),
                    (positionX - x - graphicsState.GetCurrentMatrix()[4]) / graphicsState.GetCurrentMatrix()[0],
                    (positionY + height / 2 - graphicsState.GetCurrentMatrix()[5]) / graphicsState.GetCurrentMatrix()[3], x / graphicsState.GetCurrentMatrix()[0], h);
        }

        if (tabType == TabLeaderType.Dot)
        {
            AddDotLeader(leaderOperators, Contents, HeadMarker, GetGraphicsState().GetFillSpace(),
                    (positionX - x - graphicsState.GetCurrentMatrix()[4]) / graphicsState.GetCurrentMatrix()[0],
                    (positionY + height / 2 - graphicsState.GetCurrentMatrix()[5]) / graphicsState.GetCurrentMatrix()[3], x / graphicsState.GetCurrentMatrix()[0], h);
        }
    }

    /// <summary>
    /// Text at the origin (both coordinates within 0.001) is not moved; anywhere else PositionText
    /// applies or removes the underline shift.
    /// </summary>
    internal void SetUnderline(bool isUnderlining)
    {
        this.HasUnderline = isUnderlining;

        // Update the coordinates.
        if ((Math.Abs(positionX) > 0.001) || (Math.Abs(positionY) > 0.001))
        {
            this.PositionText((float)positionX, (float)positionY, CoordinateOrigin.BaseLine);
        }
    }

    internal void SetStrike(bool isStrike)
    {
        this.HasStrike = isStrike;

        // Update the coordinates.
        if ((Math.Abs(positionX) > 0.001) || (Math.Abs(positionY) > 0.001))
        {
            this.PositionText((float)positionX, (float)positionY, CoordinateOrigin.BaseLine);
        }
    }

    /// <summary>
    /// True when the source resources expose the tracking object, its hfnv() is true, and there is
    /// an old font to replace.
    /// </summary>
    private bool IsFontTracked(IFontHost oldFont)
    {
        if (this.Contents.SourceResources.hkof() != null && oldFont != null)
        {
            return this.Contents.SourceResources.hkof().hfnv();
        }

        return false;
    }

    /// <summary>
    /// Scans forward from the anchor, up to Count inclusive, for the first BT, ET,
    /// TextPlaceOperator or next-line show, returning −1 when none follows.
    /// </summary>
    private int FindTextOperatorIndex(ColorTypes.Color2 startOperation)
    {
        try
        {
            Document.hfnr();

            for (int localIndex = startOperation.GetIndex(); localIndex < this.Contents.Operators.Count + 1; localIndex++)
            {
                var op = this.Contents.GetOperatorAt(localIndex);
                if (op is Operators.BT
                    || op is Operators.ET
                    || op is Operators.TextPlaceOperator
                    || op is Operators.MoveToNextLineShowText)
                {
                    return localIndex;
                }
            }
            // reached the end without a text operator
            return -1;
        }
        finally
        {
            Document.hfns();
        }
    }

    /// <summary>
    /// Polar angle of the (a, b) row.
    /// </summary>
    private static double GetMatrixAngle(AffineMatrix6 matrix)
    {
        return CommonHelpers.GetPolarAngle(matrix.GetA(), matrix.GetB(), 1e-05);
    }

    internal double GetAngle()
    {
        return GetMatrixAngle(this.graphicsState.GetEffectiveTextMatrix());
    }

    /// <summary>
    /// Rotation or shear in either matrix, beyond 0.001 on b or c, counts as rotated; flips with a
    /// negative a or d do not.
    /// </summary>
    internal bool IsRotated()
    {
        if (!PdfUtility.AreEqualWithinTolerance(GetGraphicsState().GetCurrentMatrix().GetB(), 0, 0.001)
            || !PdfUtility.AreEqualWithinTolerance(GetGraphicsState().GetCurrentMatrix().GetC(), 0, 0.001))
        {
            return true;
        }

        if (!PdfUtility.AreEqualWithinTolerance(GetGraphicsState().GetTextMatrix().GetB(), 0, 0.001)
            || !PdfUtility.AreEqualWithinTolerance(GetGraphicsState().GetTextMatrix().GetC(), 0, 0.001))
        {
            return true;
        }

        return false;
    }

    internal virtual void OnBeforeLayout()
    {
    }

    /// <summary>
    /// Attempts to retrieve the underline rectangle from the source content stream
    /// </summary>
    /// <returns>TRUE if the underline was retrieved successfully</returns>
    internal bool TryGetUnderlineBounds(out Rectangle rect)
    {
        // Looks for a line drawn under the text. The first candidate that passes TryGetLineBounds
        // is deleted from the stream and its rectangle is returned.
        foreach (PathTracker td in this.GetCandidateLines(Contents.GetElements(), false))
        {
            List<ColorTypes.Color2> ops = td.GetAllOperations();

            if (TryGetLineBounds(ops, td.GetBounds(), out rect))
            {
                RemoveLine(td);
                return true;
            }
        }
        rect = null;
        return false;
    }

    /// <summary>
    /// Extracts a bounding box of a line drawn by a sequence of path operators.
    /// </summary>
    private bool TryGetLineBounds(List<ColorTypes.Color2> tds, Rectangle bb, out Rectangle ir)
    {
        // Measures a path as a thin horizontal line near the bottom of the text.
        if (tds == null || tds.Count == 0)
        {
            ir = null;
            return false;
        }
        Operator cd;
        double x = 0;
        double y = 0;
        double w, h;
        Rectangle lbr;
        double widthX, widthY;
        double width = 0;
        double lw = 0;
        double xorig = 0;
        double yScale = 1;
        double xScale = 1;
        // Text box of the primary text, spacing included.
        lbr = GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
        double textHeight = Math.Abs(lbr.URY - lbr.LLY);
        // A band as tall as the text, centered on its bottom edge: for text 12 units high it runs
        // from 6 below to 6 above.
        Rectangle trec = new Rectangle(lbr.LLX, lbr.LLY - textHeight / 2, lbr.URX, lbr.LLY + textHeight / 2, true);
        // Paths taller than a quarter of the band are not lines; a 12-unit band allows up to 3.
        if (bb.Height / trec.Height > 0.25)
        {
            ir = null;
            return false;
        }

        // Thin bounds that already meet the band are accepted without reading the operators.
        if (this.IsThinLine(bb, textHeight) && trec.IsIntersect(bb))
        {
            ir = bb;
            return true;
        }
        foreach (ColorTypes.Color2 td in tds)
        {
            cd = td.Operator;
            // Concatenated matrices add their translation at the current scale and multiply the
            // scales.
            if (cd is Operators.ConcatenateMatrix cma)
            {
                x += cma.Matrix.E * xScale;
                y += cma.Matrix.F * yScale;
                xScale *= cma.Matrix.A;
                yScale *= cma.Matrix.D;
            }
            else if (cd is Operators.Re re)
            {
                // A rectangle gives the position, width and thickness, and ends the scan.
                x += re.X * xScale;
                y += re.Y * yScale;
                width = re.Width * xScale;
                lw = re.Height * yScale;
                break;
            }
            else if (cd is Operators.SetLineWidth slw)
            {
                lw = slw.Width * yScale;
            }
            else if (cd is Operators.MoveTo mt)
            {
                xorig = mt.X * xScale;
                x += xorig;
                y += mt.Y * yScale;
            }
            else if (cd is Operators.LineTo lt)
            {
                // A line's width is its end x minus the start; a missing or zero line width counts
                // as 1.
                width = lt.X - xorig;
                if (lw <= 0)
                {
                    lw = 1;
                }
            }
            else if (cd is Operators.ClosePath ||
                cd is Operators.ClosePathEOFillStroke ||
                cd is Operators.ClosePathFillStroke ||
                cd is Operators.ClosePathStroke)
            {
                break;
            }
            else if (cd is Operators.Stroke)
            {
                break;
            }
        }
        w = 0;
        h = 0;
        widthX = 0;
        widthY = 0;

        // convert from text space to user space
        this.GetGraphicsState().GetCurrentMatrix().TransformVector(width, lw, out widthX, out widthY);
        // The start point and size go to user space through the current matrix.
        this.GetGraphicsState().GetCurrentMatrix().Transform(x, y, out w, out h);

        ir = new Rectangle(w, h, w + widthX, h + widthY, true);
        return this.IsThinLine(ir, textHeight) && trec.IsIntersect(ir);
    }

    /// <summary>
    /// Thin means a height above 0 and at most 20% of the line height: up to 2.4 for 12.
    /// </summary>
    private bool IsThinLine(Rectangle rect, double lineHeight)
    {
        if (rect.Height > 2 * lineHeight)
        {
            return false;
        }
        if (rect.Height > 0.2 * lineHeight)
        {
            return false;
        }
        if (rect.Height <= 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Splits the underline ir into pieces under this run and its neighbors. A band of ±fontsize/5
    /// around ir's bottom, narrowed by 1 at each side, selects neighbors. Each one without an
    /// underline whose mid-height lies above ir's middle gets the next piece, and the width left
    /// over is drawn as a final piece.
    /// </summary>
    internal void LayoutUnderlines(Rectangle ir, bool adjustToInsertBefore)
    {
        double initRecWidth;
        Rectangle fcheck2;
        double yy, ny;

        double fsize = this.GetLineHeight();

        // the vertical tolerance for the segments under the line
        double lyaf = fsize / 5;

        Rectangle boundsAvb = new Rectangle(ir.LLX + 1, ir.LLY - lyaf, ir.URX - 1, ir.LLY + lyaf, true);
        double cy = (ir.LLY + ir.URY) / 2; // middle of the line

        initRecWidth = ir.Width;
        ny = ir.LLY;
        yy = ir.Height;
        foreach (TextSegment3 td in this.Contents.GetSegments())
        {
            // Segments are visited in Contents order.
            fcheck2 = td.GetBounds(0, td.GetCharacters().GetPrimaryText().Length - 1, true);
            if (td == this)
            {
                if (adjustToInsertBefore)
                {
                    this.AddLineRect(ir.LLX, ny, fcheck2.Width, yy);
                }

                // This run's width is taken out of the underline even when no piece is drawn for
                // it.
                initRecWidth -= fcheck2.Width;
            }
            else
            {
                // Vertical middle of the neighbor's box.
                double curY = fcheck2.LLY + fsize / 2;
                if (!td.HasUnderlineOperators() && boundsAvb.IsIntersect(fcheck2) && (curY > cy))
                {
                    // Each piece starts where the remaining width begins, counted back from
                    // ir.URX. With width 100, this run 40 and a neighbor 30, the neighbor's piece
                    // starts at URX − 60 and a last piece of 30 at URX − 30.
                    this.AddLineRect(ir.URX - initRecWidth, ny, fcheck2.Width, yy);
                    initRecWidth -= fcheck2.Width;
                }
            }
        }
        if (initRecWidth > 0)
        {
            this.AddLineRect(ir.URX - initRecWidth, ny, initRecWidth, yy);
        }
    }

    /// <summary>
    /// Adds an underline piece to the underline list, anchored at ShowOperator rather than
    /// HeadMarker.
    /// </summary>
    private void AddLineRect(double m, double n, double width, double height)
    {
        var matrix = GetDecorationMatrix(ref m, ref n, this);
        AddLineRect(underlineOperators, Contents, ShowOperator, GetGraphicsState().GetFillSpace(),
                        m,
                        n,
                        width,
                        height, matrix);
    }

    /// <summary>
    /// For other runs within one font size of this baseline, redraws their underline when the line
    /// covers at least half of their width and its middle lies in the bottom third of their box.
    /// </summary>
    internal void HideOverlaps(PathTracker link)
    {
        double middleY = (link.GetBounds().LLY + link.GetBounds().URY) / 2;
        Rectangle curUnd;
        double fsize = this.GetLineHeight();
        foreach (TextSegment3 td in this.Contents.GetSegments())
        {
            if (td != this && PdfUtility.AreEqualWithinTolerance(positionY, td.positionY, fsize))
            {
                curUnd = td.GetBounds(0, td.GetCharacters().GetPrimaryText().Length - 1, true);

                Rectangle needUnderlineArea = link.GetBounds().Intersect(curUnd);
                if (needUnderlineArea != null && !(needUnderlineArea.Width < curUnd.Width / 2)
                    && !(middleY < curUnd.LLY) && !(middleY > curUnd.LLY + curUnd.Height / 3))
                {
                    td.RedrawUnderline(true);
                }
            }
        }
    }

    /// <summary>
    /// Returns the first path that is vertically centered on the text box.
    /// </summary>
    internal PathTracker FindFirstLine(List<PathTracker> annots)
    {
        PathTracker found = null;
        var region = GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
        var height = region.Height;
        foreach (PathTracker curAnnot in annots)
        {
            if (curAnnot.IsVerticallyCentered(region, height))
            {
                found = curAnnot;
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Returns the first path that matches the text box height.
    /// </summary>
    internal PathTracker FindLineContaining(List<PathTracker> annots)
    {
        PathTracker found = null;
        var region = GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
        foreach (PathTracker curAnnot in annots)
        {
            if (curAnnot.MatchesCellHeight(region))
            {
                found = curAnnot;
                break;
            }
        }

        return found;
    }

    /// <summary>
    /// Among paths 0.8 to 1.3 times the text height that are not filled with gray 0 or RGB white
    /// and have a line width, picks the one whose area is closest to the text's, skipping excluded
    /// ones. Text of 100 × 12 against a path of 98 × 11 gives a difference of 122.
    /// </summary>
    internal PathTracker FindClosestLine(List<PathTracker> annots)
    {
        PathTracker found = null;
        var minDelta = double.MaxValue;
        var region = GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
        double curTxtHeight = region.Height;
        var regionArea = Math.Abs(region.Height * region.Width);
        foreach (PathTracker curAnnot in annots)
        {
            if ((curAnnot.GetBounds().Height >= curTxtHeight * 0.8)
                    && (curAnnot.GetBounds().Height <= curTxtHeight * 1.3)
                    && !(curAnnot.GetContext().GetHost().GetFillSpace() is GrayColor
                        && (curAnnot.GetContext().GetHost().GetFillSpace() as GrayColor).GetGray() == 0)
                    && !(curAnnot.GetContext().GetHost().GetFillSpace() is RgbColor3
                        && PdfUtility.AreEqualWithinTolerance((curAnnot.GetContext().GetHost().GetFillSpace() as RgbColor3).GetRed(), 1, 0.001)
                        && PdfUtility.AreEqualWithinTolerance((curAnnot.GetContext().GetHost().GetFillSpace() as RgbColor3).GetGreen(), 1, 0.001)
                        && PdfUtility.AreEqualWithinTolerance((curAnnot.GetContext().GetHost().GetFillSpace() as RgbColor3).GetBlue(), 1, 0.001))
                    && (!curAnnot.IsZeroLineWidth()))
            {
                double curLinkArea = curAnnot.GetBounds().Height * curAnnot.GetBounds().Width;
                var delta = Math.Abs(curLinkArea - regionArea);
                // Ties keep the earlier path.
                if (delta < minDelta && !this.OverlapsExcluded(curAnnot))
                {
                    found = curAnnot;
                    minDelta = delta;
                }
            }
        }

        return found;
    }

    /// <summary>
    /// The search box is the text box grown by a fifth of its height above and below: 2.4 for text
    /// 12 units high.
    /// </summary>
    internal List<PathTracker> GetCandidateLines(List<PaintGroup> annots, bool lookOver)
    {
        var region = GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
        var height = region.Height;

        var bounds = new Rectangle(region.LLX, region.LLY - height / 5, region.URX, region.URY + height / 5, true);
        return CollectLines(annots, bounds, height, lookOver);
    }

    /// <summary>
    /// Shrunk by a tenth of the height instead, to find shapes inside the characters.
    /// </summary>
    private List<PathTracker> GetInnerLines(List<PaintGroup> annots, int lineStart, int lineEnd)
    {
        var region = GetBounds(lineStart, lineEnd, true);
        var height = region.Height;
        var region1 = new Rectangle(region.LLX, region.LLY + height / 10, region.URX, region.URY - height / 10, true);
        return CollectLines(annots, region1, height, false);
    }

    /// <summary>
    /// Keeps stroked, undisposed groups that meet bounds and lie after the text. Without
    /// frameStart, a group with a current operation needs it at or after frame, and one without
    /// needs its first operation there. With frameStart, a group whose current operation is
    /// frameStart needs its first operation at or after frame, one with another current operation
    /// passes, and one without needs its first operation at or after frameStart.
    /// </summary>
    private static List<PaintGroup> FilterGroups(List<PaintGroup> annots, Rectangle bounds, int frame, ColorTypes.Color2 frameStart)
    {
        int curFrame;
        bool flag = frameStart != null;
        List<PaintGroup> result = new List<PaintGroup>();

        foreach (PaintGroup pa in annots)
        {
            if (pa.IsDisposed()
                || ((pa.GetPaintFlags() & PaintGroup.PaintFlags.Stroke) == 0))
            {
                continue;
            }

            curFrame = pa.GetOperations()[0].GetIndex();
            var cond = pa.GetCurrentOperation() != null;
            if (!(cond || flag || curFrame >= frame))
            {
                continue;
            }

            if (cond && !flag && pa.GetCurrentOperation().GetIndex() < frame)
            {
                continue;
            }

            if (cond && flag && (pa.GetCurrentOperation() == frameStart) && curFrame < frame)
            {
                continue;
            }

            if (!cond && flag && curFrame < frameStart.GetIndex())
            {
                continue;
            }

            if (bounds.IsIntersect(pa.GetBoundsRect()))
            {
                result.Add(pa);
            }
        }

        return result;
    }

    /// <summary>
    /// Collects path segments that overlap the box horizontally, from undisposed groups that stroke
    /// or fill, or from every undisposed group when lookOver is true.
    /// </summary>
    private static List<PathTracker> CollectLines(List<PaintGroup> annots, Rectangle bounds, double height, bool lookOver)
    {
        var result = new List<PathTracker>();
        foreach (PaintGroup link in annots)
        {
            if (link.IsDisposed())
            {
                continue;
            }
            if (lookOver
                || ((link.GetPaintFlags() & PaintGroup.PaintFlags.Stroke) != 0) || ((link.GetPaintFlags() & PaintGroup.PaintFlags.Fill) != 0))
            {
                if (!bounds.IsIntersect(link.GetBoundsRect()))
                {
                    continue;
                }

                foreach (PathTracker curLink in link.GetSegments())
                {
                    if (curLink.OverlapsHorizontally(bounds, height))
                    {
                        result.Add(curLink);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Removes a line's operators from its own content stream. Its group keeps its other segments,
    /// or is marked disposed when this was the last one.
    /// </summary>
    internal void RemoveLine(PathTracker link)
    {
        var ops = link.GetContext().GetContentStream();
        foreach (ColorTypes.Color2 epOp in link.GetAllOperations())
        {
            ops.RemoveOperator(epOp);
        }

        if (link.GetContext().GetSegments().Count > 1)
        {
            link.GetContext().GetSegments().Remove(link);
        }
        else
        {
            link.GetContext().MarkDisposed(true);
        }
    }

    /// <summary>
    /// For each drawn line that lies on some runs, the line is removed once and every such run
    /// draws its own underline instead.
    /// </summary>
    internal static void ApplyOverlapRemoval(List<TextSegment3> textStates)
    {
        if (textStates.Count == 0)
        {
            return;
        }

        List<PaintGroup> links = textStates[0].Contents.GetElements();
        if (links == null)
        {
            return;
        }

        foreach (var krp in MapSegmentsToLines(textStates, links))
        {
            // The first run performs the removal; all listed runs then redraw their own underline.
            krp.Value[0].RemoveLine(krp.Key);
            foreach (var state in krp.Value)
            {
                state.RedrawUnderline(true);
            }
        }
    }

    /// <summary>
    /// Maps each path segment of a stroked or filled group to the runs it lies on; segments on no
    /// run are left out, and empty input gives an empty map.
    /// </summary>
    internal static Dictionary<PathTracker, List<TextSegment3>> MapSegmentsToLines(List<TextSegment3> textStates, List<PaintGroup> annotations)
    {
        int i;
        PaintGroup annot;
        var result = new Dictionary<PathTracker, List<TextSegment3>>();

        if (textStates.Count == 0 || annotations.Count == 0)
        {
            return result;
        }

        for (i = 0; i < annotations.Count; i++)
        {
            annot = annotations[i];
            if (annot.IsDisposed())
            {
                continue;
            }

            if (((annot.GetPaintFlags() & PaintGroup.PaintFlags.Stroke) == 0)
                && ((annot.GetPaintFlags() & PaintGroup.PaintFlags.Fill) == 0))
            {
                continue;
            }

            List<TextSegment3> needState;
            foreach (PathTracker curAnnot in annot.GetSegments())
            {
                needState = new List<TextSegment3>();
                foreach (TextSegment3 textState in textStates)
                {
                    if (textState.IsOnLine(curAnnot))
                    {
                        needState.Add(textState);
                    }
                }

                if (needState.Count > 0)
                {
                    result.Add(curAnnot, needState);
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same grown box as GetCandidateLines, testing only horizontal overlap.
    /// </summary>
    internal bool IsNearLine(PathTracker link)
    {
        var region = GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
        var height = region.Height;
        var specific = new Rectangle(region.LLX, region.LLY - height / 5, region.URX, region.URY + height / 5, true);
        return link.OverlapsHorizontally(specific, height);
    }

    /// <summary>
    /// Requires horizontal overlap with the grown box and vertical centering on the text box.
    /// </summary>
    internal bool IsOnLine(PathTracker link)
    {
        var region = GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
        var height = region.Height;
        var bounds = new Rectangle(region.LLX, region.LLY - height / 5, region.URX, region.URY + height / 5, true);

        return link.OverlapsHorizontally(bounds, height) && link.IsVerticallyCentered(region, height);
    }

    /// <summary>
    /// Tells whether the text is covered: by a group that spans the show and whose bounds fail the
    /// hklr test against the inner box, by filled paths after the text covering 70% of it, or by
    /// later visible text on the same page covering more than half of its cached bounds by the hklv
    /// measure.
    /// </summary>
    internal bool HasOverlappingText(int start, int end)
    {
        // The trimmed text sets the last index, and the count is at least 1 so it can divide
        // below.
        var trimmed = GetCharacters().GetOriginalText().TrimStart().TrimEnd();

        int curNumberOfchar = trimmed.Length;
        if (curNumberOfchar != 0)
        {
            end = trimmed.Length - 1;
        }
        else
        {
            curNumberOfchar = 1;
        }

        Rectangle textBounds = GetBounds(start, end, true);
        double height = textBounds.Height;
        var curWidth = textBounds.Width;
        // Inner box: 10% in from the left, bottom and top (plus 0.2 more at the top), and a tenth
        // of one character's width in from the right. For 100 × 10 with 5 characters that is +10,
        // +1, −1.2 and −2.
        Rectangle cacheReg = new Rectangle(textBounds.LLX + curWidth / 10,
            textBounds.LLY + height / 10,
            textBounds.URX - (curWidth / curNumberOfchar / 10),
            textBounds.URY - height / 10 - 0.2,
            true);

        foreach (PaintGroup link in GetGraphicsState().GetSegments())
        {
            // Groups whose first operation is before the show and whose order is after it enclose
            // the show.
            if (link.GetOperations()[0].GetIndex() < this.ShowOperator.GetIndex() && link.GetOrder() > this.ShowOperator.GetIndex()
                && !link.GetBoundsRect().hklr(cacheReg, 0))
            {
                return true;
            }
        }

        var checkFields = FilterGroups(this.Contents.GetElements(), cacheReg, this.ShowOperator.GetIndex(), this.Contents.GetOwnerRef());
        if (IsMostlyCovered(checkFields, cacheReg))
        {
            return true;
        }

        foreach (TextSegment3 segment in this.Contents.GetSegments())
        {
            if (segment.GetGraphicsState().GetTextRenderMode() != (int)TextRenderingMode.Invisible
                && segment.ShowOperator.GetIndex() > this.ShowOperator.GetIndex())
            {
                // Runs without a page are compared regardless of page.
                if ((segment.GetOwnerPage() == null) || (segment.GetOwnerPage().Number == this.GetOwnerPage().Number))
                {
                    Rectangle intersection = segment.GetCachedBounds().Intersect(this.GetCachedBounds());

                    if (intersection != null && intersection.hklv() > (this.GetCachedBounds().hklv() * 0.5))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Samples the box on a grid of cells about 2 units wide and reports whether at least 70% of
    /// the cells are covered, stopping as soon as the answer is known. A 10 × 4 box gives 5 × 2
    /// cells and needs 7, so four uncovered cells already make 7 unreachable.
    /// </summary>
    private bool IsMostlyCovered(List<PaintGroup> annots, Rectangle rec)
    {
        int row, col, mapIx;

        double recWidth = rec.Width;
        double recHeigh = rec.Height;
        if (recWidth <= 0 || recHeigh <= 0)
        {
            return false;
        }

        // sample the region on a grid with a step of about two points
        int widthB = Math.Max(1, (int)Math.Ceiling(recWidth / 2));

        int heightB = Math.Max(1, (int)Math.Ceiling(recHeigh / 2));

        int total = widthB * heightB;

        if (total == 0)
        {
            return false;
        }

        int count;
        // The threshold is ceil(0.7 × total).
        int minArea = (int)Math.Ceiling(0.7 * total);

        double dx = recWidth / widthB;
        double dy = recHeigh / heightB;
        double startX = rec.LLX;
        double startY = rec.LLY;
        count = 0;
        int scanned = 0;

        for (col = 0; col < widthB; col++)
        {
            double testX = startX + (col + 0.5) * dx;

            for (row = 0; row < heightB; row++)
            {
                double testY = startY + (row + 0.5) * dy;
                var pt = new Point(testX, testY);

                for (mapIx = 0; mapIx < annots.Count; mapIx++)
                {
                    if (this.ContainsPoint(pt, annots[mapIx]))
                    {
                        count++;
                        break;
                    }
                }

                scanned++;

                if (count >= minArea)
                {
                    return true;
                }

                // Stops once covering every remaining cell could no longer reach the threshold.
                int remaining = total - scanned;
                if (count + remaining < minArea)
                {
                    return false;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Adds steps points of a cubic Bézier at t = i/steps for i = 1..steps. The start point is left
    /// out, and the last point equals endPoint.
    /// </summary>
    private void AddBezierPoints(Point startPoint, Point controlPoint1, Point controlPoint2, Point endPoint, int steps, List<Point> resultPoints)
    {
        for (int i = 1; i <= steps; i++)
        {
            double fraction = (double)i / (double)steps;

            double invertFraction = 1.0 - fraction;
            double fraction2 = fraction * fraction;
            double invert2Fraction = invertFraction * invertFraction;
            var invert3Fraction = invert2Fraction * invertFraction;
            var fraction3 = fraction2 * fraction;

            var x = invert3Fraction * startPoint.X + 3 * invert2Fraction * fraction * controlPoint1.X + 3 * invertFraction * fraction2 * controlPoint2.X + fraction3 * endPoint.X;
            var y = invert3Fraction * startPoint.Y + 3 * invert2Fraction * fraction * controlPoint1.Y + 3 * invertFraction * fraction2 * controlPoint2.Y + fraction3 * endPoint.Y;

            resultPoints.Add(new Point(x, y));
        }
    }

    /// <summary>
    /// Turns a path's operators into straight edges in the coordinates of its host's current
    /// matrix. Lines become edges directly, curves are flattened into 8 pieces, rectangles give
    /// four edges, and a close goes back to the subpath start. A final edge closes the path when
    /// its end is more than 0.001 from its start.
    /// </summary>
    private List<Point[]> GetEdges(PathTracker linkAnnot)
    {
        Point m0 = null;
        AffineMatrix6 state;
        Operator op;
        string sopKind;
        Point mT0;

        var results = new List<Point[]>();

        if (linkAnnot.GetOperations().Count == 0)
        {
            return results;
        }

        mT0 = null;

        foreach (ColorTypes.Color2 epOp in linkAnnot.GetOperations())
        {
            op = epOp.Operator;
            // The host's current matrix is read again for each operator.
            state = linkAnnot.GetContext().GetHost().GetCurrentMatrix();
            // The operator's kind string selects the handling; operators without one are skipped.
            sopKind = op.__nff2cd8c273affb2254417c3c();
            if (sopKind == null)
            {
                continue;
            }

            switch (sopKind.Length)
            {
                case 1:
                    switch (sopKind[0])
                    {
                        // Each edge runs from the current point to the transformed end point.
                        case 'l':
                            {
                                var actualLine = (Operators.LineTo)op;

                                state.Transform(actualLine.X, actualLine.Y, out var x1, out var y1);
                                var lineEnd = new Point(x1, y1);
                                results.Add(new Point[] { mT0, lineEnd });
                                mT0 = lineEnd;
                                break;
                            }

                        case 'c':
                            {
                                // approximate the curve with line segments
                                var actualCurve = (Operators.CurveTo)op;

                                double x, y;
                                state.Transform(actualCurve.X1, actualCurve.Y1, out x, out y);
                                var control1 = new Point(x, y);

                                state.Transform(actualCurve.X2, actualCurve.Y2, out x, out y);
                                var control2 = new Point(x, y);

                                state.Transform(actualCurve.X3, actualCurve.Y3, out x, out y);
                                var endPoint = new Point(x, y);

                                var bezierPoints = new List<Point>();

                                // Eight flattening steps per curve.
                                this.AddBezierPoints(mT0, control1, control2, endPoint, 8, bezierPoints);

                                var lastPoint = mT0;
                                foreach (var cp in bezierPoints)
                                {
                                    results.Add(new Point[] { lastPoint, cp });
                                    lastPoint = cp;
                                }

                                mT0 = endPoint;
                                break;
                            }

                        // A close with no earlier move is skipped.
                        case 'h':
                            {
                                if (m0 == null)
                                {
                                    continue;
                                }

                                results.Add(new Point[] { mT0, m0 });
                                mT0 = m0;
                                break;
                            }

                        // A move starts a subpath, and later closes return to this point.
                        case 'm':
                            {
                                Operators.MoveTo actualMove = (Operators.MoveTo)op;
                                state.Transform(actualMove.X, actualMove.Y, out var mx, out var my);
                                mT0 = new Point(mx, my);
                                m0 = mT0;
                                break;
                            }

                        // In this curve form the first control point is the current point.
                        case 'v':
                            {
                                var actualCurve = (Operators.CurveTo1)op;

                                state.Transform(actualCurve.Points[0].X, actualCurve.Points[0].Y, out var x, out var y);
                                var control2 = new Point(x, y);

                                state.Transform(actualCurve.Points[1].X, actualCurve.Points[1].Y, out x, out y);
                                var endPoint = new Point(x, y);

                                var bezierPoints = new List<Point>();

                                this.AddBezierPoints(mT0, mT0, control2, endPoint, 8, bezierPoints);

                                var lastPoint = mT0;
                                foreach (var cp in bezierPoints)
                                {
                                    results.Add(new Point[] { lastPoint, cp });
                                    lastPoint = cp;
                                }

                                mT0 = endPoint;
                                break;
                            }

                        // Here the second control point is the end point.
                        case 'y':
                            {
                                var actualCurve = (Operators.CurveTo2)op;

                                double x, y;
                                state.Transform(actualCurve.Points[0].X, actualCurve.Points[0].Y, out x, out y);
                                var control1 = new Point(x, y);

                                state.Transform(actualCurve.Points[1].X, actualCurve.Points[1].Y, out x, out y);
                                var endPoint = new Point(x, y);

                                var bezierPoints = new List<Point>();

                                this.AddBezierPoints(mT0, control1, endPoint, endPoint, 8, bezierPoints);

                                var lastPoint = mT0;
                                foreach (var cp in bezierPoints)
                                {
                                    results.Add(new Point[] { lastPoint, cp });
                                    lastPoint = cp;
                                }

                                mT0 = endPoint;
                                break;
                            }
                    }
                    break;
                case 2:
                    // The two-character kind matched here is handled as Operators.Re.
                    if (sopKind == StringDecoder2.GetString(1581178884))
                    {
                        var actualRect = (Operators.Re)op;
                        state.Transform(actualRect.X, actualRect.Y, out var lx, out var ly);
                        state.Transform(actualRect.X + actualRect.Width, actualRect.Y + actualRect.Height, out var ux, out var uy);
                        var corner1 = new Point(lx, ly);
                        var corner2 = new Point(ux, ly);
                        var corner3 = new Point(ux, uy);
                        var corner4 = new Point(lx, uy);
                        results.Add(new Point[] { corner1, corner2 });
                        results.Add(new Point[] { corner2, corner3 });
                        results.Add(new Point[] { corner3, corner4 });
                        results.Add(new Point[] { corner4, corner1 });
                        mT0 = corner1;
                        m0 = mT0;
                    }
                    break;
            }
        }

        if (m0 != null && mT0 != null)
        {
            if (Math.Abs(mT0.X - m0.X) > 0.001 || Math.Abs(mT0.Y - m0.Y) > 0.001)
            {
                results.Add(new Point[] { mT0, m0 });
            }
        }

        return results;
    }

    /// <summary>
    /// Point-in-shape test over the group's edges: an even-odd count of crossings to the right, or
    /// otherwise the non-zero winding number. A point inside one rectangle crosses one edge, so
    /// both rules report it inside.
    /// </summary>
    private bool ContainsPoint(Point pt, PaintGroup linkAnnot)
    {
        if (linkAnnot.GetClipSettings() == ClipSettings.EvenOdd)
        {
            int cross = 0;
            // Even-odd rule: count the edges crossed by a ray to the right
            foreach (PathTracker a in linkAnnot.GetSegments())
            {
                foreach (var path in GetEdges(a))
                {
                    Point pj = path[0];
                    Point pjn = path[1];
                    // The half-open test (one end at or below the point, the other above) counts a
                    // vertex on the ray only once.
                    if ((pj.Y <= pt.Y && pjn.Y > pt.Y) ||
                            (pjn.Y <= pt.Y && pj.Y > pt.Y))
                    {
                        // edge crosses the ray
                        if (pt.X < (pjn.X - pj.X) * (pt.Y - pj.Y) / (pjn.Y - pj.Y) + pj.X)
                        {
                            cross++;
                        }
                    }
                }
            }

            // an odd number of crossings means the point is inside
            return (cross % 2) != 0;
        }

        // Non-zero winding rule
        int winding = 0;

        foreach (PathTracker quad in linkAnnot.GetSegments())
        {
            foreach (var path in this.GetEdges(quad))
            {
                var pj = path[0];
                Point pjn = path[1];

                // Upward edges with the point on their left add one, and downward edges with the
                // point on their right subtract one.
                if (pj.Y <= pt.Y)
                {
                    if (pjn.Y > pt.Y && // an upward crossing
                        (pjn.X - pj.X) * (pt.Y - pj.Y) - (pjn.Y - pj.Y) * (pt.X - pj.X) > 0)
                    {
                        // point left of edge
                        winding++;
                    }
                }
                else if (pjn.Y <= pt.Y && // a downward crossing
                    (pjn.X - pj.X) * (pt.Y - pj.Y) - (pjn.Y - pj.Y) * (pt.X - pj.X) < 0)
                {
                    winding--;
                }
            }
        }
        return winding != 0;
    }

    /// <summary>
    /// Uses the line's current operation when it has one, otherwise its first operation. The
    /// reference is the owner handle when the current operation is that handle, or when there is no
    /// current operation and an owner exists; otherwise it is ShowOperator.
    /// </summary>
    private bool IsLineAfter(PathTracker curlink)
    {
        ColorTypes.Color2 linkActualOpPos = curlink.GetContext().GetCurrentOperation();
        if (IsSameOperation(linkActualOpPos, this.Contents.GetOwnerRef()))
        {
            return curlink.GetContext().GetCurrentOperation().GetIndex() > this.Contents.GetOwnerRef().GetIndex();
        }

        if (curlink.GetContext().GetCurrentOperation() != null)
        {
            return curlink.GetContext().GetCurrentOperation().GetIndex() > this.ShowOperator.GetIndex();
        }

        if (Contents.GetOwnerRef() != null)
        {
            return curlink.GetAllOperations()[0].GetIndex() > this.Contents.GetOwnerRef().GetIndex();
        }

        return curlink.GetAllOperations()[0].GetIndex() > this.ShowOperator.GetIndex();
    }

    /// <summary>
    /// Reference equality, where null is never equal.
    /// </summary>
    private bool IsSameOperation(ColorTypes.Color2 op1, ColorTypes.Color2 op2)
    {
        if (op1 == null || op2 == null)
        {
            return false;
        }

        return op1 == op2;
    }

    /// <summary>
    /// A line counts as excluded when it passes the hklr test against any excluded rectangle or
    /// nearly equals one within 0.5.
    /// </summary>
    internal bool OverlapsExcluded(PathTracker lAnnot)
    {
        if (ExcludedRects != null)
        {
            foreach (var rect in ExcludedRects)
            {
                if (rect.hklr(lAnnot.GetBounds(), 0) || rect.NearEquals(lAnnot.GetBounds(), 0.5))
                {
                    return true;
                }
            }
        }

        return false;
    }

    internal bool HasUnderlineOperators()
    {
        return this.underlineOperators.Count > 0;
    }

    internal static double GetPaddingFactor()
    {
        return PaddingFactor;
    }

    internal bool GetVisible()
    {
        return this.visible;
    }

    internal void SetVisible(bool value)
    {
        this.visible = value;
    }

    internal ColorTypes.Color2 GetSavedMarker()
    {
        return this.savedMarker;
    }

    internal void SetSavedMarker(ColorTypes.Color2 value)
    {
        this.savedMarker = value;
    }

    internal bool GetCombined()
    {
        return this.combined;
    }

    internal void SetCombined(bool value)
    {
        this.combined = value;
    }

    internal bool GetUsesPageMatrix()
    {
        return this.usesPageMatrix;
    }

    internal void SetUsesPageMatrix(bool value)
    {
        this.usesPageMatrix = value;
    }

    internal void SetMarkedContent(string structureElementName, int mcid)
    {
        // An empty name clears the tracked marked-content section. A new name or id opens a BDC
        // before the earliest of HeadMarker and the first underline, strike or background
        // operator, and puts an EMC after TailMarker. The same name and id move the existing EMC
        // to after this run, stretching the section over it.
        if (string.IsNullOrEmpty(structureElementName))
        {
            this.Contents.SetTextStart(null);
            this.Contents.SetTextEnd(null);
            this.Contents.SetFormKey(null);
            this.Contents.SetLastTextIndex(0);
        }
        else if (!(this.Contents.GetFormKey() == structureElementName && this.Contents.GetLastTextIndex() == mcid))
        {
            // Starts at HeadMarker and moves earlier for any decoration drawn in front of it.
            int startOperationNumber = this.HeadMarker.GetIndex();
            if (this.underlineOperators != null)
            {
                if (this.underlineOperators.Count > 0)
                {
                    startOperationNumber = Math.Min(startOperationNumber, this.underlineOperators[0].GetIndex());
                }
            }

            if (this.strikeOperators != null && this.strikeOperators.Count > 0)
            {
                startOperationNumber = Math.Min(startOperationNumber, this.strikeOperators[0].GetIndex());
            }

            if ((this.paintState != null) && (this.paintState.Operations.Count > 0))
            {
                startOperationNumber = Math.Min(startOperationNumber, this.paintState.Operations[0].GetIndex());
            }

            this.Contents.SetTextStart(this.InsertBdc(startOperationNumber, structureElementName, mcid));
            this.Contents.SetTextEnd(this.Contents.AddOperatorAfter(this.TailMarker.GetIndex(), new Operators.EMC()));
            this.Contents.SetFormKey(structureElementName);
            this.Contents.SetLastTextIndex(mcid);
        }
        else
        {
            if (this.Contents.GetTextEnd() != null)
            {
                this.Contents.RemoveOperator(this.Contents.GetTextEnd());
            }

            this.Contents.SetTextEnd(this.Contents.AddOperatorAfter(this.TailMarker.GetIndex(), new Operators.EMC()));
        }
    }

    /// <summary>
    /// The properties dictionary carries only the marked-content id.
    /// </summary>
    private ColorTypes.Color2 InsertBdc(int pos, string structureElementName, int mcid)
    {
        Dictionary<string, PdfValue> propertiesDictionary = new Dictionary<string, PdfValue>();
        propertiesDictionary.Add(StringDecoder2.GetString(1581149149), new PdfValue(mcid));
        return this.Contents.InsertOperator(pos, new Operators.BDC(structureElementName, new PdfValue(propertiesDictionary)));
    }

    internal virtual void OnFontsChanged(List<IFontHost> newFonts)
    {
    }

    internal virtual void OnReset()
    {
    }

    internal virtual bool CanApplySize(double fontSize)
    {
        return false;
    }

    internal virtual bool CanApplyFont(string newFontName)
    {
        return false;
    }

    /// <summary>
    /// Five lookups, built from the current font host and name in a fixed order.
    /// </summary>
    protected virtual IFontLookup[] CreateRenderers()
    {
        IFontLookup[] resources = new IFontLookup[5];
        resources[0] = new EncodingResolver(this.graphicsState.GetShading(), this.graphicsState.GetFontName());
        resources[1] = new StandardFontProvider2(this.graphicsState.GetShading().GetPostScriptName());
        resources[2] = new CachedFontLoader(this.graphicsState.GetShading());
        resources[3] = new PdfFontResolver(this.graphicsState.GetShading().GetMetrics());
        resources[4] = new FontResolver6(this.graphicsState.GetShading());
        return resources;
    }

    /// <summary>
    /// Formats the new name, the value and the old name with a pattern from StringDecoder2.
    /// </summary>
    internal string FormatFontKey(IFontHost newFont, IFontHost oldFont, string value)
    {
        return string.Format(StringDecoder2.GetString(1581149142), newFont.GetPostScriptName(), value, oldFont.GetPostScriptName());
    }

    internal static string FormatFontKey(Font newFont, Font oldFont, string value)
    {
        return string.Format(StringDecoder2.GetString(1581149142), newFont.FontName, value, oldFont.FontName);
    }

    internal void MarkFinalized()
    {
        this.isFinalized = true;
    }

    /// <summary>
    /// Strings shown by this run: one for a single-string operand, each string element of a
    /// positioning array with numbers skipped, and none for any other operand.
    /// </summary>
    internal IList<string> GetShownStrings()
    {
        List<string> operatorStrings = new List<string>();

        TextRendererBase renderer = ShowOperator.Operator.__n906493eb79f749ec7d9b73d2() as TextRendererBase;
        if (renderer != null)
        {
            if (renderer is IChainable)
            {
                operatorStrings.Add(((IChainable)renderer).GetValue().Name);
            }
            else if (renderer is GlyphPositionOperand)
            {
                foreach (PdfValue value in ((GlyphPositionOperand)renderer).__n02e86f82ca4b30df6f6d16f7())
                {
                    if (value.Kind == ValueKind.String)
                    {
                        operatorStrings.Add(value.GetReference().Name);
                    }
                }
            }
        }

        return operatorStrings;
    }

    internal Rectangle GetCachedBounds()
    {
        if (cachedBounds == null)
        {
            cachedBounds = this.GetBounds(0, this.GetCharacters().GetPrimaryText().Length - 1, true);
            return cachedBounds;
        }

        return cachedBounds;
    }

    /// <summary>
    /// Container of a background color and the operators that paint it
    /// </summary>
    private sealed class PaintState
    {
        /// <summary>
        /// Color of the background
        /// </summary>
        public IDataSource2 Color;

        /// <summary>
        /// Indicates whether the trailing space is included
        /// </summary>
        public bool WithSpace;

        /// <summary>
        /// Operators that paint the background
        /// </summary>
        public readonly List<ColorTypes.Color2> Operations = new List<ColorTypes.Color2>();
    }
}
