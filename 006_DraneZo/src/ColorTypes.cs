/*
 * Walks a content-stream operator collection in order, tracking a graphics state, and turns
 * text-showing operators into TextSegment3 objects and path operators into PaintGroup objects.
 * ProcessPage is the entry point: it wraps the stream in a save/restore pair, dispatches each
 * operator by command name, and descends into forms and pattern paints through child instances
 * whose results are cached by object number and current matrix. Editing calls such as
 * InsertOperator, RemoveOperator and CreateTextSegment change the same collection and record each
 * edit in a shared change list. Every Color2 reference reads that list to keep its index current.
 * The cursor members let a writer collect operators incrementally.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

/// <summary>
/// Owns one operator collection plus the state derived from it; form and pattern contents get their
/// own child instance built by CreateChildHandler.
/// </summary>
internal sealed class ColorTypes : IOutlineCollection
{
    /// <summary>
    /// Operator positions in this collection are 1-based: the code reads Operators[1] as the first
    /// and GetOperatorAt(Operators.Count) as the last.
    /// </summary>
    public BaseOperatorCollection Operators;

    /// <summary>
    /// Holds only the segments created by this instance's own text shows, while segments also
    /// receives the segments of processed forms and patterns.
    /// </summary>
    private List<TextSegment3> allSegments = new List<TextSegment3>();

    private List<TextSegment3> segments = new List<TextSegment3>();

    internal Resources SourceResources;

    /// <summary>
    /// Snapshot taken at the end of construction; CreateTextSegment restarts from it after it wraps
    /// the existing operators in a save/restore pair.
    /// </summary>
    private GraphicsState5 initialState;

    private GraphicsState5 state = new GraphicsState5();

    /// <summary>
    /// Shared by every Color2 this instance creates; each insert or removal is appended here so
    /// references can shift their indexes lazily.
    /// </summary>
    private List<OperatorChange> changes = new List<OperatorChange>();

    private Stack<GraphicsState5> stateStack = new Stack<GraphicsState5>();

    /// <summary>
    /// Non-null only between a text-begin and a text-end operator; EndText uses it to give every
    /// segment of that block the same tail marker.
    /// </summary>
    private List<TextSegment3> blockSegments;

    /// <summary>
    /// Positions of the text-begin and text-end operators of the current text block, set by
    /// ProcessPage before it calls BeginText or EndText.
    /// </summary>
    private int textBlockStart;

    private int textBlockEnd;

    /// <summary>
    /// Open marked-content blocks; the top one becomes the parent of any text segment created while
    /// it is open.
    /// </summary>
    private Stack<MarkedContentWrapper> markedContent = new Stack<MarkedContentWrapper>();

    /// <summary>
    /// 0-based index into Operators.GetOperators() of the last operator already handed out by
    /// CollectTrailingOperators; -1 means none yet.
    /// </summary>
    private int cursor = -1;

    /// <summary>
    /// Replacement text read from the current marked-content properties; AddTextSegment hands it to
    /// a segment and keeps only that segment's overflow text.
    /// </summary>
    private string actualText;

    /// <summary>
    /// Set once CreateTextSegment has made sure the collection is wrapped, so later calls append
    /// without checking again.
    /// </summary>
    private bool isWrapped;

    /// <summary>
    /// Maps a form or pattern object number to its operator contents, so the same stream is read
    /// only once per instance.
    /// </summary>
    private Dictionary<int, OperatorCollection> contentsCache = new Dictionary<int, OperatorCollection>();

    /// <summary>
    /// Nesting depth of SuppressUpdates; while above zero, FlushPendingUpdates only counts requests
    /// in pendingUpdates.
    /// </summary>
    private int updateLevel;

    private int pendingUpdates;

    private bool isDocumentCollection;

    /// <summary>
    /// Last color space name set by SetColorSpaceName, shared by fill and stroke; colorSpaceKey
    /// holds the resource key or pattern name that goes with it.
    /// </summary>
    private string colorSpaceName;

    private string colorSpaceKey;

    /// <summary>
    /// Created here only when CollectPaths is on; otherwise ProcessPage creates an empty list at
    /// the end of the first loop iteration.
    /// </summary>
    private List<PaintGroup> paintGroups;

    /// <summary>
    /// Starts as a per-instance cache, but ProcessPage and ProcessPattern replace it with the
    /// page's document-wide ProcessedForms dictionary whenever a page is given.
    /// </summary>
    internal Dictionary<string, ColorTypes> formCache = new Dictionary<string, ColorTypes>();

    private Page page;

    private NameRegistry fontRegistry;
    private TextOptions options = new TextOptions();
    private Color2 ownerRef;
    private string ownerName;
    private Color2 textStart;
    private Color2 textEnd;
    private string formKey;
    private int lastTextIndex = int.MinValue;

    private List<Operator> removedOperators = new List<Operator>();

    /// <summary>
    /// Groups text-show operators by the Color2 of the font-selection operator in effect; Color2
    /// does not override Equals, so keys match only by reference.
    /// </summary>
    internal readonly Dictionary<Color2, List<TextShowOperator>> textShowsByRef = new Dictionary<Color2, List<TextShowOperator>>();
    /// <summary>
    /// syncRoot and isUpdating guard FlushPendingUpdates against re-entry, since the inserts it
    /// performs call FlushPendingUpdates again.
    /// </summary>
    private object syncRoot = new object();
    private List<TextSegment3> lineSegments = new List<TextSegment3>();
    /// <summary>
    /// Lowest index at which CreateTextSegment has added a text-begin operator; the starting value
    /// 1 is read as "not set yet".
    /// </summary>
    internal int firstTextIndex = 1;
    private bool isUpdating;

    /// <summary>
    /// Runs the main constructor first, then replaces the default options when some are given; the
    /// path list exists only when those options ask for paths.
    /// </summary>
    public ColorTypes(BaseOperatorCollection aoperator, Resources aresources, AffineMatrix6 matrix, AffineMatrix6 acontext, GraphicsState5 apageGraphicsState, TextOptions extractionOptions) : this(aoperator, aresources, matrix, acontext, apageGraphicsState)
    {
        if (extractionOptions != null)
        {
            options = extractionOptions;
        }

        if (options.CollectPaths)
        {
            paintGroups = new List<PaintGroup>();
        }
    }

    public ColorTypes(BaseOperatorCollection aoperator, Resources aresources, AffineMatrix6 matrix, AffineMatrix6 acontext, GraphicsState5 apageGraphicsState)
    {
        // A collection of type OperatorList marks this as a document collection, which changes how
        // CreateChildHandler builds child collections and resources.
        isDocumentCollection = aoperator is OperatorList;

        Operators = aoperator;
        SourceResources = aresources;

        // The given state object is used directly, not cloned, so the caller must not go on
        // changing it; CreateChildHandler passes a fresh clone.
        if (apageGraphicsState != null)
        {
            state = apageGraphicsState;
        }

        // Matrices are set only when both are given; children get null for both and keep the
        // current matrix inherited from the parent state clone.
        if (matrix != null && acontext != null)
        {
            state.SetStartMatrix(matrix);
            state.SetEndMatrix(acontext);
            // The current matrix starts as a separate copy of the start matrix, so later
            // concatenations do not change the stored start matrix.
            state.SetCurrentMatrix(new AffineMatrix6(matrix.GetA(), matrix.GetB(), matrix.GetC(), matrix.GetD(), matrix.GetE(), matrix.GetF()));
        }

        // Cloned after the matrices are set, so the snapshot includes them.
        initialState = state.Clone();
    }

    public TextOptions GetOptions()
    {
        return options;
    }

    public bool IsDocumentCollection()
    {
        return isDocumentCollection;
    }

    internal GraphicsState5 GetCurrentState()
    {
        return state;
    }

    internal List<PaintGroup> GetElements()
    {
        return paintGroups;
    }

    internal Color2 GetOwnerRef()
    {
        return ownerRef;
    }

    internal void SetOwnerRef(Color2 ase)
    {
        ownerRef = ase;
    }

    internal string GetOwnerName()
    {
        return ownerName;
    }

    internal void SetOwnerName(string afe)
    {
        ownerName = afe;
    }

    internal Color2 GetTextStart()
    {
        return textStart;
    }

    internal void SetTextStart(Color2 ase)
    {
        textStart = ase;
    }

    internal Color2 GetTextEnd()
    {
        return textEnd;
    }

    internal void SetTextEnd(Color2 ase)
    {
        textEnd = ase;
    }

    internal string GetFormKey()
    {
        return formKey;
    }

    internal void SetFormKey(string afe)
    {
        formKey = afe;
    }

    internal int GetLastTextIndex()
    {
        return lastTextIndex;
    }

    internal void SetLastTextIndex(int year)
    {
        lastTextIndex = year;
    }

    internal List<TextSegment3> GetSegments()
    {
        return segments;
    }

    /// <summary>
    /// Increase version of collection.
    /// </summary>
    internal void SuppressUpdates()
    {
        updateLevel++;
        Operators.SuppressUpdate();
    }

    /// <summary>
    /// Decrease collection version and invoke operation collection update if version is 0.
    /// </summary>
    internal void ResumeUpdates()
    {
        updateLevel--;
        if (updateLevel == 0)
        {
            if (pendingUpdates > 0)
            {
                FlushPendingUpdates();
                pendingUpdates = 0;
            }
        }

        Operators.ResumeUpdate();
    }

    /// <summary>
    /// Applies pending changes to the operator collection, wrapping it in a save/restore pair when needed.
    /// </summary>
    internal void FlushPendingUpdates()
    {
        if (isUpdating)
        {
            return;
        }

        lock (syncRoot)
        {
            if (isUpdating)
            {
                return;
            }

            if (updateLevel > 0)
            {
                // The collection is updating.
                pendingUpdates++;
            }
            else
            {
                isUpdating = true;

                // Wraps only when the collection is non-empty and either its first operator is not
                // a save or its last is not a restore; otherwise it only resets the collection.
                if (!Operators.IsEmpty() && (!(Operators[1] is GSave) || !(Operators.GetOperatorAt(Operators.Count) is GRestore)))
                {
                    Operators.SuppressUpdate();

                    try
                    {
                        // Goes through InsertOperator and AddOperatorAfter rather than the raw
                        // collection, so both edits are logged and existing Color2 references
                        // shift past them.
                        InsertOperator(1, Operator.Create(new SaveStateOperatorHandler()));
                        AddOperatorAfter(Operators.Count, Operator.Create(new GRestoreOperation()));
                    }
                    finally
                    {
                        Operators.ResumeUpdate();
                    }
                }
                else
                {
                    Operators.Reset();
                }

                isUpdating = false;
            }
        }
    }

    /// <summary>
    /// Refreshes the operator collection.
    /// </summary>
    /// <param name="op">Object</param>
    internal void RefreshOperators(Color2 op)
    {
        FlushPendingUpdates();
    }

    /// <summary>
    /// Insert operator into specified position in collection.
    /// </summary>
    /// <param name="position">Index</param>
    /// <param name="op">Operator</param>
    internal Color2 InsertOperator(int position, Operator op)
    {
        Operators.Insert(position, op);
        Color2 ase = CreateRef(position, op);
        changes.Add(new OperatorChange(position, ase, true));
        FlushPendingUpdates();
        return ase;
    }

    /// <summary>
    /// Inserts after a 1-based position or appends when the position is at or past the end. With 10
    /// operators, position 4 inserts at 5; position 10 appends and returns a reference at 11.
    /// </summary>
    internal Color2 AddOperatorAfter(int position, Operator op)
    {
        if (position < Operators.Count)
        {
            position += 1;
            Operators.Insert(position, op);
        }
        else
        {
            Operators.Add(op);
            position = Operators.Count;
        }

        Color2 ase = CreateRef(position, op);

        changes.Add(new OperatorChange(position, ase, true));
        FlushPendingUpdates();

        return ase;
    }

    /// <summary>
    /// Mark operator in collection as removed.
    /// </summary>
    /// <param name="op">Operator</param>
    internal void RemoveOperator(Color2 op)
    {
        Operators.RemoveAt(op.GetIndex());

        changes.Add(new OperatorChange(op.GetIndex(), op, false));
        FlushPendingUpdates();

        // The removed operators are processed and can be removed.
        if (op.GetIndex() - 1 <= cursor)
        {
            removedOperators.Add(op.Operator);
            cursor--;
        }
    }

    /// <summary>
    /// Returns null for any index outside 1..Count instead of passing it on to the collection.
    /// </summary>
    internal Operator GetOperatorAt(int index)
    {
        if (index > 0 && index <= Operators.Count)
        {
            return Operators.GetOperatorAt(index);
        }

        return null;
    }

    /// <summary>
    /// Builds a tracked reference for an existing operator; out-of-range indexes give null.
    /// </summary>
    internal Color2 WrapOperatorAt(int index)
    {
        if (index > 0 && index <= Operators.Count)
        {
            return CreateRef(index, Operators.GetOperatorAt(index));
        }

        return null;
    }

    public void ProcessPage(Page pae)
    {
        // The wrap done here uses the raw collection and ends with CancelUpdate, so it is not
        // logged in changes and does not trigger the flush logic.
        try
        {
            Operators.SuppressUpdate();

            if (!Operators.IsEmpty() && (!(Operators[1] is GSave) || !(Operators.GetOperatorAt(Operators.Count) is GRestore)))
            {
                Operators.Insert(1, Operator.Create(new SaveStateOperatorHandler()));
                Operators.Add(Operator.Create(new GRestoreOperation()));
            }
        }
        finally
        {
            Operators.CancelUpdate();
        }

        page = pae;

        if (pae != null)
        {
            // The font registry is taken from the page's document only when that document is a
            // SecuredPdfDocument; ApplyFont uses it for fast extraction and font substitution.
            SecuredPdfDocument document = pae.DocumentState.EngineDocument as SecuredPdfDocument;
            if (document != null)
            {
                fontRegistry = document.pendingState;
            }
        }

        PaintGroup path = null;
        // The count is read once, so operators appended while the loop runs are not visited.
        int count = Operators.Count;

        for (int i = 1; i <= count; i++)
        {
            Operator op = Operators.GetOperatorAt(i);
            if (op == null)
            {
                continue;
            }

            string name = op.GetCommandName();
            if (name != null)
            {
                // Single-character command names are dispatched by character; longer names are
                // compared with decoded strings below.
                if (name.Length == 1)
                {
                    switch (name[0])
                    {
                        case '"':
                            MoveLineShowTextWithSpacing(i, (SetSpacingMoveToNextLineShowText)op);
                            break;
                        case '\'':
                            MoveLineShowText(i, op);
                            break;
                        case 'G':
                            ApplyStrokeGray(i, (SetGrayStroke)op);
                            break;
                        case 'K':
                            ApplyStrokeCmyk(i, (SetCMYKColorStroke)op);
                            break;
                        case 'Q':
                            RestoreState(i, op);
                            break;
                        case 'g':
                            ApplyFillGray(i, (SetGray)op);
                            break;
                        case 'k':
                            ApplyFillCmyk(i, (SetCMYKColor)op);
                            break;
                        case 'q':
                            SaveState(i, op);
                            break;
                        case 'w':
                            ApplyLineWidth(i, (SetLineWidth)op);
                            break;
                    }
                }
                else if (name == StringDecoder2.GetString(1580250135))
                {
                    ShowTextArray(i, op);
                }
                else if (name == StringDecoder2.GetString(1581178911))
                {
                    ShowText(i, op);
                }
                else if (name == StringDecoder2.GetString(1581178921))
                {
                    ApplyFont(i, (SelectFont)op);
                }
                else if (name == StringDecoder2.GetString(1580250140))
                {
                    // The block start is recorded and the end cleared before BeginText, so text
                    // shown inside the block points back to its begin operator.
                    textBlockStart = i;
                    textBlockEnd = 0;
                    BeginText(op);
                }
                else if (name == StringDecoder2.GetString(1580271668))
                {
                    textBlockEnd = i;
                    EndText(op);
                }
                else if (name == StringDecoder2.GetString(1580723026))
                {
                    ConcatMatrix((ConcatenateMatrix)op);
                }
                else if (name == StringDecoder2.GetString(1580250312))
                {
                    ApplyTextMatrix((SetTextMatrix)op);
                }
                else if (name == StringDecoder2.GetString(1581178984))
                {
                    ApplyCharacterSpacing((SetCharacterSpacing)op);
                }
                else if (name == StringDecoder2.GetString(1580608964))
                {
                    ApplyFillColor(i, op);
                }
                else if (name == StringDecoder2.GetString(1580727779))
                {
                    ApplyRenderingMode((SetTextRenderingMode)op);
                }
                else if (name == StringDecoder2.GetString(1580727784))
                {
                    MoveText((MoveTextPosition)op);
                }
                else if (name == StringDecoder2.GetString(1580449300))
                {
                    MoveTextSetLeading((MoveTextPositionSetLeading)op);
                }
                else if (name == StringDecoder2.GetString(1580230965))
                {
                    MoveToNextLine(op);
                }
                else if (name == StringDecoder2.GetString(1581178912))
                {
                    ApplyLeading((SetTextLeading)op);
                }
                else if (name == StringDecoder2.GetString(1581178961))
                {
                    ApplyTextRise((SetTextRise)op);
                }
                else if (name == StringDecoder2.GetString(1580719262))
                {
                    SetColorSpaceName(op);
                }
                else if (name == StringDecoder2.GetString(1581159429))
                {
                    ApplyExtGState((GS)op);
                }
                else if (name == StringDecoder2.GetString(1581178939))
                {
                    ApplyWordSpacing((SetWordSpacing)op);
                }
                else if (name == StringDecoder2.GetString(1581178902))
                {
                    ApplyHorizontalScaling((SetHorizontalTextScaling)op);
                }
                else if (name == StringDecoder2.GetString(1581208801))
                {
                    // A form is looked up in the resources by name; a name with no form entry is
                    // skipped silently.
                    string formName = ((Do)op).Name;
                    XForm form = SourceResources.Forms[formName];
                    if (form != null)
                    {
                        int formNumber = form.EngineObject.GetObjectNumber();
                        // The cache key combines the form's object number with the current matrix,
                        // so the same form drawn under two different transforms is processed
                        // twice.
                        string key = string.Format(StringDecoder2.GetString(1581148733), formNumber, new Matrix(state.GetCurrentMatrix().ToArray()));

                        if (pae != null)
                        {
                            formCache = pae.DocumentState.ProcessedForms;
                        }

                        if (!formCache.ContainsKey(key))
                        {
                            try
                            {
                                // The state is saved before the form matrix is concatenated, and
                                // the finally restores it. The form's effect on the current matrix
                                // therefore ends with the form, even on an exception or on the
                                // continue below.
                                SaveState(i, op);

                                Matrix formMatrix = form.Matrix;
                                if (formMatrix != null)
                                {
                                    AffineMatrix6 m1 = new AffineMatrix6(formMatrix.A, formMatrix.B, formMatrix.C, formMatrix.D, formMatrix.E, formMatrix.F);
                                    // The form matrix is multiplied in front of the current
                                    // matrix, the same order ConcatMatrix uses.
                                    state.SetCurrentMatrix(m1.Multiply(state.GetCurrentMatrix()));
                                }

                                if (!contentsCache.TryGetValue(formNumber, out var contents))
                                {
                                    contents = form.Contents;
                                    contentsCache.Add(formNumber, contents);
                                }

                                ColorTypes child = CreateChildHandler(contents, form, key, form.HasExtGState(), CreateRef(i, op));

                                // A form whose contents resolve to this same collection would
                                // recurse into itself, so this form is skipped; the continue
                                // moves to the next operator, and the finally still restores the state.
                                if (ReferenceEquals(Operators, child.Operators))
                                {
                                    continue;
                                }

                                // Above 1000 MiB of managed memory, child processing runs only if
                                // a 100 MB MemoryFailPoint reservation succeeds. If it fails, the
                                // child is still cached but with whatever it had collected, which
                                // can be nothing.
                                if (GC.GetTotalMemory(false) > (long)1024 * 1024 * 1000)
                                {
                                    try
                                    {
                                        using (System.Runtime.MemoryFailPoint mem = new System.Runtime.MemoryFailPoint(100))
                                        {
                                            child.ProcessPage(pae);
                                        }
                                    }
                                    catch (InsufficientMemoryException)
                                    {
                                    }
                                }
                                else
                                {
                                    child.ProcessPage(pae);
                                }

                                // Each key is added only after the child has run, and the else
                                // branch below reuses the child's segments and paint groups
                                // instead of walking the form again.
                                formCache.Add(key, child);
                                segments.AddRange(child.GetSegments());

                                if (child.GetElements() != null)
                                {
                                    paintGroups.AddRange(child.GetElements());
                                }
                            }
                            finally
                            {
                                RestoreState(i, op);
                            }
                        }
                        else
                        {
                            ColorTypes cached = formCache[key];
                            segments.AddRange(cached.GetSegments());

                            if (cached.GetElements() != null)
                            {
                                paintGroups.AddRange(cached.GetElements());
                            }
                        }
                    }
                }
                else if (name == StringDecoder2.GetString(1580245650))
                {
                    ApplyFillRgb(i, (SetRGBColor)op);
                }
                else if (name == StringDecoder2.GetString(1580245669))
                {
                    ApplyStrokeRgb(i, (SetRGBColorStroke)op);
                }
                else if (name == StringDecoder2.GetString(1581197187))
                {
                    ApplyStrokeColor(i, op);
                }
                else if (name == StringDecoder2.GetString(1580271814))
                {
                    SetColorSpaceName(op);
                }
                else if (name == StringDecoder2.GetString(1581179094))
                {
                    BeginMarkedContent((BDC)op);
                }
                else if (name == StringDecoder2.GetString(1581179100))
                {
                    BeginMarkedSequence(op);
                }
                else if (name == StringDecoder2.GetString(1581179112))
                {
                    EndMarkedContent(op);
                }
                else if (name == StringDecoder2.GetString(1580652964))
                {
                    ApplyFillColor(i, op);
                }
                else if (name == StringDecoder2.GetString(1580246405))
                {
                    ApplyStrokeColor(i, op);
                }
            }

            // Ensures the path list exists after the first operator even when CollectPaths is off,
            // since form results are added to it.
            if (this.paintGroups == null)
            {
                this.paintGroups = new List<PaintGroup>();
            }

            // Paths are collected only outside fast text extraction, only when the options ask for
            // them, and only while the number of groups stays below the MaxWidth option.
            if (!this.Operators.IsFastTextExtractionMode && this.options.CollectPaths && this.paintGroups.Count < this.options.MaxWidth)
            {
                name = op.GetCommandName();
                if (name != null)
                {
                    #region Paths
                    if (name.Length == 1)
                    {
                        switch (name[0])
                        {
                            case 'm':
                                // The first move starts a new group; later moves inside an open
                                // path add a subpath to the same group.
                                StartPath(ref path, i, op);
                                break;
                            case 'c':
                            case 'l':
                            case 'v':
                            case 'y':
                                // Segment operators seen with no open path are ignored.
                                if (path != null)
                                {
                                    path.AppendOperation(this.CreateRef(i, op));
                                }

                                break;
                            case 'h':
                                if (path != null)
                                {
                                    path.AddOperationAndClose(this.CreateRef(i, op));
                                }

                                break;
                            // A clip marker only flags the open path; the group is stored when a
                            // following painting operator calls FinishPath.
                            case 'W':
                                if (path != null)
                                {
                                    path.AddClip(this.CreateRef(i, op), ClipSettings.WindingFill);
                                }

                                break;
                            case 'F':
                            case 'S':
                            case 'f':
                            case 's':
                                // These painters finish the path with the winding-fill setting,
                                // while the next case passes None so the clip setting is left
                                // unchanged.
                                this.FinishPath(ref path, this.CreateRef(i, op), ClipSettings.WindingFill);
                                break;
                            case 'B':
                            case 'b':
                            case 'n':
                                this.FinishPath(ref path, this.CreateRef(i, op), ClipSettings.None);
                                break;
                        }
                    }
                    else if (name == StringDecoder2.GetString(1581178884))
                    {
                        StartPath(ref path, i, op);
                    }
                    else if (name == StringDecoder2.GetString(1580207020))
                    {
                        if (path != null)
                        {
                            path.AddClip(this.CreateRef(i, op), ClipSettings.EvenOddFill);
                        }
                    }
                    else if (name == StringDecoder2.GetString(1580207276))
                    {
                        this.FinishPath(ref path, this.CreateRef(i, op), ClipSettings.EvenOddFill);
                    }
                    else if (name == StringDecoder2.GetString(1580232410) || name == StringDecoder2.GetString(1580232429))
                    {
                        this.FinishPath(ref path, this.CreateRef(i, op), ClipSettings.None);
                    }
                    #endregion
                }
            }
        }
    }

    /// <summary>
    /// The new group gets a clone of the current state, so later state changes do not alter it. The
    /// owner reference and name are set only when this instance is a child created for a form or
    /// pattern.
    /// </summary>
    private void StartPath(ref PaintGroup path, int position, Operator op)
    {
        if (path == null)
        {
            path = new PaintGroup(this.CreateRef(position, op), this.state.Clone());
            path.SetCurrentOperation(GetOwnerRef());
            path.SetLabel(GetOwnerName());
            path.SetContentStream(this);
        }
        else
        {
            path.AddSegment(new PathTracker(path, this.CreateRef(position, op)));
        }
    }

    /// <summary>
    /// Looks up the named entry in one resource sub-dictionary and copies a single value from it
    /// into the state's miter limit; missing names, sub-dictionaries or values leave the state
    /// unchanged.
    /// </summary>
    private void ApplyExtGState(GS agst)
    {
        string aname = agst.Name;
        if (string.IsNullOrEmpty(aname))
        {
            return;
        }

        if (SourceResources.GetEngineDictionary().ContainsKey(StringDecoder2.GetString(1580250524)) == false)
        {
            return;
        }

        IStreamObject MediaBoxInfo = SourceResources.GetEngineDictionary()[StringDecoder2.GetString(1580250524)].GetDictionary()[aname];
        INamedValueMap ExtendedMBinfo = null;
        if (MediaBoxInfo != null)
        {
            ExtendedMBinfo = MediaBoxInfo.GetDictionary();
        }

        if (ExtendedMBinfo != null && ExtendedMBinfo.ContainsKey(StringDecoder2.GetString(1580644808)))
        {
            state.SetMiterLimit(ExtendedMBinfo[StringDecoder2.GetString(1580644808)].GetSm().Resolve());
        }
    }

    /// <summary>
    /// Handles both fill and stroke color-space operators and writes one shared field, so the last
    /// one seen wins for both.
    /// </summary>
    private void SetColorSpaceName(Operator op)
    {
        string colorToken = null;
        if (op as SetColorSpace is SetColorSpace asColorSpace)
        {
            colorToken = (asColorSpace.GetCommand() as NamedTypeReference).ReferenceName();
        }

        if (op as SetColorSpaceStroke is SetColorSpaceStroke asColorSpaceStroke)
        {
            colorToken = (asColorSpaceStroke.GetCommand() as NamedTypeReference).ReferenceName();
        }

        if (colorToken == null)
        {
            return;
        }

        // One decoded token is stored as-is; ApplyFillColor, ApplyStrokeColor and FinishPath test
        // for this same token to drive pattern processing.
        if (colorToken == StringDecoder2.GetString(1580292658))
        {
            colorSpaceName = colorToken;
            return;
        }

        // Is colorToken a custom token under Resources->ColorSpaces.
        if (SourceResources.GetEngineDictionary().ContainsKey(StringDecoder2.GetString(1580231921)) == false)
        {
            return;
        }

        INamedValueMap ColorSpacesD = SourceResources.GetEngineDictionary()[StringDecoder2.GetString(1580231921)].GetDictionary();
        if (ColorSpacesD.ContainsKey(colorToken) == false)
        {
            return;
        }

        IStreamObject CustomColorSpaceInDict = ColorSpacesD[colorToken];
        // A named entry gives its name directly; an array entry gives the name of its first
        // element. In both cases the resource key is kept in colorSpaceKey.
        if (CustomColorSpaceInDict.HasYuv())
        {
            colorSpaceName = CustomColorSpaceInDict.GetYuv().GetName();
            colorSpaceKey = colorToken;
        }
        else if (CustomColorSpaceInDict.GetSdl() != null)
        {
            colorSpaceName = CustomColorSpaceInDict.GetSdl()[0].GetYuv().GetName();
            colorSpaceKey = colorToken;
        }
    }

    /// <summary>
    /// Stores the width through SetFontScale; nothing else in this class reads that value back.
    /// </summary>
    private void ApplyLineWidth(int position, SetLineWidth op)
    {
        float width = (float)op.Width;
        state.SetFontScale(width);
    }

    /// <summary>
    /// Paint groups that clip under the current state have their order set to this operator's
    /// position before the state is discarded. An unmatched restore keeps the current state.
    /// </summary>
    private void RestoreState(int position, Operator op)
    {
        foreach (PaintGroup gr in state.GetSegments())
        {
            gr.SetOrder(position);
        }

        if (stateStack.Count > 0)
        {
            state = stateStack.Pop();
        }
    }

    /// <summary>
    /// A clone is pushed, so the live state can keep changing without affecting the saved copy.
    /// </summary>
    private void SaveState(int position, Operator op)
    {
        stateStack.Push(state.Clone()); // Save the state.
    }

    /// <summary>
    /// Every reference shares this instance's change list, so it sees edits made after its
    /// creation.
    /// </summary>
    internal Color2 CreateRef(int index, Operator op)
    {
        return new Color2(op, index, changes);
    }

    /// <summary>
    /// Removes the segment from both lists; a segment from a child form is found only in segments.
    /// </summary>
    internal void RemoveSegment(TextSegment3 ltxt)
    {
        segments.Remove(ltxt);
        allSegments.Remove(ltxt);
    }

    #region Text operators

    /// <summary>
    /// An empty font name is ignored, which keeps the previous font.
    /// </summary>
    private void ApplyFont(int position, SelectFont op)
    {
        string fontname = string.Empty;
        IFontHost f = null;
        fontname = op.Name;

        if (string.IsNullOrEmpty(fontname))
        {
            return;
        }

        double fontSize = op.Size;
        bool internalFontHandling = options.SubstituteFonts;
        bool isFastTextExtractor = Operators.IsFastTextExtractionMode;

        // save current font to text state
        state.SetFontName(fontname);

        // save current font operator index to text state
        state.SetTextColor(CreateRef(position, op));

        if (isFastTextExtractor)
        {
            f = fontRegistry.Find(fontname);
        }

        // Substitution runs only when the registry has no font, the resources do not list the
        // name, and substitution is enabled. Success selects the mapped font; failure sets the
        // clipping flag, which makes ShowText skip text.
        if ((f == null && (SourceResources.Fonts == null || !SourceResources.Fonts.Contains(fontname))) && internalFontHandling)
        {
            fontRegistry.ParseSuffix(fontname, out string mappedFontname);
            f = fontRegistry.Find(mappedFontname);

            if (f != null)
            {
                state.SetClipping(false);
                state.SetFontName(mappedFontname);
                state.SetShading(f);
            }
            else
            {
                state.SetClipping(true);
                // Warnings go to the page only when the state's dash-pattern slot holds a Page;
                // children created by CreateChildHandler put the form or pattern object there.
                Page pae = state.GetDashPattern() as Page;
                if (pae != null)
                    pae.AddWarning(string.Format(StringDecoder2.GetString(1581148723), mappedFontname));
            }
        }
        else
        {
            if (f == null && SourceResources.Fonts != null)
            {
                f = SourceResources.Fonts[fontname].GetFontHost();
            }

            state.SetShading(f);
            state.SetClipping(false);

            // Fonts found in the resources are added to the registry when substitution or fast
            // extraction is on, so later lookups can find them there.
            if (internalFontHandling || isFastTextExtractor)
            {
                fontRegistry.Add(fontname, f);
            }
        }

        state.SetFontSize((float)fontSize);
    }

    /// <summary>
    /// Begin marked content.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void BeginMarkedContent(BDC op)
    {
        if (actualText != null)
        {
            actualText = null;
        }

        Dictionary<string, PdfValue> ctdict = op.GetProperties();
        if (ctdict != null)
        {
            if (ctdict.ContainsKey(StringDecoder2.GetString(1581148912)))
            {
                PdfValue ctStr = ctdict[StringDecoder2.GetString(1581148912)];
                ITextCursor teAtext = NodeConversion.ToFieldTarget(ctStr.GetReference(), SourceResources.GetContext());
                actualText = teAtext.ReadToken();
            }
        }

        markedContent.Push(new MarkedContentWrapper(op));
    }

    /// <summary>
    /// Pushes a block so EndMarkedContent stays balanced; no replacement text is read for this kind
    /// of block.
    /// </summary>
    private void BeginMarkedSequence(Operator op)
    {
        markedContent.Push(new MarkedContentWrapper(op));
    }

    /// <summary>
    /// Replacement text is cleared at every block end, including a nested one. An end with no open
    /// block is ignored.
    /// </summary>
    private void EndMarkedContent(Operator op)
    {
        actualText = null;
        if (markedContent.Count > 0)
        {
            markedContent.Pop();
        }
    }

    /// <summary>
    /// The text position starts at the translation part of the current matrix, elements 4 and 5,
    /// and the text matrix is reset to identity.
    /// </summary>
    private void BeginText(Operator op)
    {
        SetTextPosition(state.GetCurrentMatrix()[4], state.GetCurrentMatrix()[5]);

        blockSegments = new List<TextSegment3>();
        state.SetTextMatrix(new AffineMatrix6(1, 0, 0, 1, 0, 0));
    }

    /// <summary>
    /// Finish text object.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void EndText(Operator op)
    {
        if (blockSegments != null)
        {
            Color2 ace = new ColorTypes.Color2(op, textBlockEnd, changes);

            foreach (TextSegment3 elt in blockSegments)
            {
                Color2 temp = ace;
                elt.TailMarker = temp;
            }

            blockSegments = null;
        }
    }

    /// <summary>
    /// Show text.
    /// </summary>
    /// <param name="position">Position in operators</param>
    /// <param name="op">Operator that shows text</param>
    private void ShowText(int position, Operator op)
    {
        CheckFont(options.SubstituteFonts, StringDecoder2.GetString(1581178911));

        Color2 ase = new Color2(op, position, changes);

        if (state.IsClipping())
        {
            Page pae = state.GetDashPattern() as Page;
            if (pae != null)
            {
                DraneZo.Text.Position atPositionvl = new DraneZo.Text.Position(state.GetTextMatrix().GetE(), state.GetTextMatrix().GetF());
                pae.AddWarning(string.Format(StringDecoder2.GetString(1581148803), op.ToString(), atPositionvl.ToString()));
            }

            return;
        }

        AddTextShow(ase);
    }

    /// <summary>
    /// Show text with individual glyph positioning.
    /// </summary>
    /// <param name="position">Position in operators</param>
    /// <param name="op">Operator that shows text</param>
    private void ShowTextArray(int position, Operator op)
    {
        CheckFont(options.SubstituteFonts, StringDecoder2.GetString(1580250135));

        Color2 ase = new Color2(op, position, changes);

        if (state.IsClipping())
        {
            Page pae = state.GetDashPattern() as Page;
            if (pae != null)
            {
                DraneZo.Text.Position atPositionvl = new DraneZo.Text.Position(state.GetTextMatrix().GetE(), state.GetTextMatrix().GetF());
                pae.AddWarning(string.Format(StringDecoder2.GetString(1581148803), op.ToString(), atPositionvl.ToString()));
            }

            return;
        }

        AddTextShow(ase);
    }

    /// <summary>
    /// Checks that a font is selected before text is shown.
    /// </summary>
    /// <param name="throwIfNoFont"></param>
    /// <param name="valueType"></param>
    private void CheckFont(bool throwIfNoFont, string valueType)
    {
        if (state.GetShading() != null || state.IsClipping())
        {
            return;
        }

        string warnMessage = string.Format(StringDecoder2.GetString(1581151590), valueType);

        if (!throwIfNoFont)
        {
            throw new IncorrectFontUsageException(warnMessage);
        }

        state.SetClipping(true);

        Page pae = state.GetDashPattern() as Page;

        if (pae != null)
        {
            pae.AddWarning(warnMessage);
        }
    }

    /// <summary>
    /// Move to the next line and show text
    /// </summary>
    /// <param name="position">Position in operators</param>
    /// <param name="op">Operator that shows text</param>
    private void MoveLineShowText(int position, Operator op)
    {
        double width, height;
        state.GetTextMatrix().Multiply(state.GetCurrentMatrix()).TransformVector(0, -state.GetLeading(), out width, out height);
        OffsetTextPosition(width, height);

        ShowText(position, op);
    }

    /// <summary>
    /// The second operand is stored through SetLineWidth, the same setter ApplyCharacterSpacing
    /// uses; the move and show then match MoveLineShowText.
    /// </summary>
    private void MoveLineShowTextWithSpacing(int position, SetSpacingMoveToNextLineShowText op)
    {
        state.SetWordSpacing((float)op.Aw);
        state.SetLineWidth((float)op.Ac);

        double width, height;
        state.GetTextMatrix().Multiply(state.GetCurrentMatrix()).TransformVector(0, -state.GetLeading(), out width, out height);
        OffsetTextPosition(width, height);

        ShowText(position, op);
    }

    /// <summary>
    /// Show text
    /// </summary>
    /// <param name="ase">Reference to the text showing operator</param>
    private void AddTextShow(Color2 ase)
    {
        AddTextSegment(ase.GetIndex(), textBlockStart, ase.Operator, state);

        if (state.GetTextColor() == null)
        {
            return;
        }

        if (this.textShowsByRef.TryGetValue(state.GetTextColor(), out var opsWithFontKey))
        {
            // The operator is added through an "as" cast, so a show operator that is not a
            // TextShowOperator adds null to the list.
            opsWithFontKey.Add(ase.Operator as TextShowOperator);
        }
        else
        {
            this.textShowsByRef[state.GetTextColor()] = new List<TextShowOperator> { (ase.Operator as TextShowOperator) };
        }
    }

    /// <summary>
    /// Modify the current transformation matrix (CTM) by concatenating the specified matrix.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ConcatMatrix(ConcatenateMatrix op)
    {
        AffineMatrix6 ce = new AffineMatrix6(op.Matrix.A, op.Matrix.B, op.Matrix.C, op.Matrix.D, op.Matrix.E, op.Matrix.F);
        state.SetCurrentMatrix(ce.Multiply(state.GetCurrentMatrix()));
    }

    /// <summary>
    /// Set the text matrix.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ApplyTextMatrix(SetTextMatrix op)
    {
        state.SetTextMatrix(new AffineMatrix6(op.Matrix.A, op.Matrix.B, op.Matrix.C, op.Matrix.D, op.Matrix.E, op.Matrix.F));
        double width, height;
        state.GetCurrentMatrix().Transform(state.GetTextMatrix()[4], state.GetTextMatrix()[5], out width, out height);
        SetTextPosition(width, height);
    }

    /// <summary>
    /// Set the character spacing.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ApplyCharacterSpacing(SetCharacterSpacing op)
    {
        state.SetLineWidth((float)op.CharSpacing);
    }

    /// <summary>
    /// Set the text rendering mode.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ApplyRenderingMode(SetTextRenderingMode op)
    {
        state.SetTextRenderMode((int)op.GetRenderingMode());
    }

    /// <summary>
    /// Move to start of next text line.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void MoveText(MoveTextPosition op)
    {
        double width = op.X;
        double height = op.Y;
        state.GetTextMatrix().Multiply(state.GetCurrentMatrix()).TransformVector(width, height, out width, out height);
        OffsetTextPosition(width, height);
    }

    /// <summary>
    /// Move to start of next line and set the leading parameter.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void MoveTextSetLeading(MoveTextPositionSetLeading op)
    {
        state.SetLeading(-(float)op.Y);
        double width, height;
        state.GetTextMatrix().Multiply(state.GetCurrentMatrix()).TransformVector(op.X, -state.GetLeading(), out width, out height);
        OffsetTextPosition(width, height);
    }

    /// <summary>
    /// Moves by the negated leading only; no text is shown.
    /// </summary>
    private void MoveToNextLine(Operator op)
    {
        double width, height;
        state.GetTextMatrix().Multiply(state.GetCurrentMatrix()).TransformVector(0, -state.GetLeading(), out width, out height);
        OffsetTextPosition(width, height);
    }

    /// <summary>
    /// Set the text leading, which is measured in text space units.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ApplyLeading(SetTextLeading op)
    {
        state.SetLeading((float)op.Leading);
    }

    /// <summary>
    /// Set the text rise.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ApplyTextRise(SetTextRise op)
    {
        state.SetCharacterSpacing((float)op.TextRise);
    }

    /// <summary>
    /// Set the word spacing.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ApplyWordSpacing(SetWordSpacing op)
    {
        state.SetWordSpacing((float)op.WordSpacing);
    }

    /// <summary>
    /// Set the horizontal scaling.
    /// </summary>
    /// <param name="op">Operand.</param>
    private void ApplyHorizontalScaling(SetHorizontalTextScaling op)
    {
        state.SetHorizontalScaling((float)op.HorizontalScaling);
    }
    #endregion

    #region Color operators and scaling operators

    /// <summary>
    /// The color-space object is set after the operator reference here, while the CMYK handlers set
    /// them in the other order.
    /// </summary>
    private void ApplyFillRgb(int position, SetRGBColor op)
    {
        // The first three operands are read without a count check or a number check, unlike
        // CreateRgb.
        ValueListBase rgb = (op.GetCommand() as ValueListBase);
        state.SetFillColor(CreateRef(position, op));
        state.SetFillSpace(new RgbColor3(rgb.GetValues()[0].GetDouble(), rgb.GetValues()[1].GetDouble(), rgb.GetValues()[2].GetDouble()));
    }

    private void ApplyStrokeRgb(int position, SetRGBColorStroke op)
    {
        ValueListBase rgb = (op.GetCommand() as ValueListBase);
        state.SetStrokeColor(CreateRef(position, op));
        state.SetStrokeSpace(new RgbColor3(rgb.GetValues()[0].GetDouble(), rgb.GetValues()[1].GetDouble(), rgb.GetValues()[2].GetDouble()));
    }

    private void ApplyFillCmyk(int position, SetCMYKColor op)
    {
        ValueListBase cmyk = (op.GetCommand() as ValueListBase);
        state.SetFillSpace(CreateCmyk(cmyk.GetValues()));
        state.SetFillColor(CreateRef(position, op));
    }

    private void ApplyStrokeCmyk(int position, SetCMYKColorStroke op)
    {
        ValueListBase cmyk = (op.GetCommand() as ValueListBase);
        state.SetStrokeSpace(CreateCmyk(cmyk.GetValues()));
        state.SetStrokeColor(CreateRef(position, op));
    }

    /// <summary>
    /// Operands that are not numbers become 0. The list must hold at least four items, since
    /// indexes 0 to 3 are read without a check.
    /// </summary>
    private CmykColorSpace CreateCmyk(List<PdfValue> cmykclrs)
    {
        double c = cmykclrs[0].IsNumber() ? cmykclrs[0].GetDouble() : 0; // C
        double m = cmykclrs[1].IsNumber() ? cmykclrs[1].GetDouble() : 0; // M
        double y = cmykclrs[2].IsNumber() ? cmykclrs[2].GetDouble() : 0; // Y
        double k = cmykclrs[3].IsNumber() ? cmykclrs[3].GetDouble() : 0; // K

        return new CmykColorSpace(c, m, y, k);
    }

    /// <summary>
    /// Same rule for three components: non-numbers become 0, and at least three items are needed.
    /// </summary>
    private RgbColor3 CreateRgb(List<PdfValue> rgbclrs)
    {
        double r = rgbclrs[0].IsNumber() ? rgbclrs[0].GetDouble() : 0; // R
        double g = rgbclrs[1].IsNumber() ? rgbclrs[1].GetDouble() : 0; // G
        double b = rgbclrs[2].IsNumber() ? rgbclrs[2].GetDouble() : 0; // B

        return new RgbColor3(r, g, b);
    }

    /// <summary>
    /// A gray operator with no operands falls back to 0.
    /// </summary>
    private void ApplyFillGray(int position, SetGray op)
    {
        ValueListBase gray = (op.GetCommand() as ValueListBase);
        double graydouble = 0;

        if (gray.GetValues().Count > 0)
        {
            graydouble = gray.GetValues()[0].GetDouble();
        }

        state.SetFillColor(CreateRef(position, op));
        state.SetFillSpace(new GrayColor(graydouble));
    }

    private void ApplyStrokeGray(int position, SetGrayStroke op)
    {
        ValueListBase gray = (op.GetCommand() as ValueListBase);
        double graydouble = 0;

        if (gray.GetValues().Count > 0)
        {
            graydouble = gray.GetValues()[0].GetDouble();
        }

        state.SetStrokeColor(CreateRef(position, op));
        state.SetStrokeSpace(new GrayColor(graydouble));
    }

    /// <summary>
    /// When the stored space name is the pattern-driving token and the first operand is a name,
    /// that name is kept as colorSpaceKey for FinishPath and the fill state is not changed.
    /// Otherwise the operand count picks RGB (3), CMYK (4) or gray (1). Any other count changes
    /// nothing.
    /// </summary>
    private void ApplyFillColor(int position, Operator op)
    {
        ValueListBase co = (op.GetCommand() as ValueListBase);
        double grayd = 0;

        if (colorSpaceName != null && colorSpaceName == StringDecoder2.GetString(1580292658) &&
            co.GetValues().Count > 0 &&
            co.GetValues()[0].Kind == ValueKind.Name)
        {
            colorSpaceKey = co.GetValues()[0].GetString();
            return;
        }
        else if (co.GetValues().Count == 3)
        {
            state.SetFillSpace(CreateRgb(co.GetValues()));
            state.SetFillColor(CreateRef(position, op));
        }
        else if (co.GetValues().Count == 4)
        {
            state.SetFillSpace(CreateCmyk(co.GetValues()));
            state.SetFillColor(CreateRef(position, op));
        }
        else if (co.GetValues().Count == 1)
        {
            PdfValue gv = co.GetValues()[0];
            grayd = gv.IsNumber() ? gv.GetDouble() : 0;

            state.SetFillColor(CreateRef(position, op));
            state.SetFillSpace(new GrayColor(grayd));

            // With one operand under a space named like the Separation kind, the gray fill is
            // replaced by a separation color that carries the resource key as its tag.
            if (colorSpaceName != null)
            {
                if (colorSpaceName == ColorSpaceKind.Separation.ToString())
                {
                    SeparationColorSpace temp = new SeparationColorSpace(grayd);
                    temp.SetTag(colorSpaceKey);
                    state.SetFillSpace(temp);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors ApplyFillColor for the stroke state, except that the separation color gets no tag.
    /// </summary>
    private void ApplyStrokeColor(int position, Operator op)
    {
        ValueListBase co = (op.GetCommand() as ValueListBase);
        double grayd = 0;

        if (colorSpaceName != null && colorSpaceName == StringDecoder2.GetString(1580292658) &&
            co.GetValues().Count > 0 && co.GetValues()[0].Kind == ValueKind.Name)
        {
            colorSpaceKey = co.GetValues()[0].GetString();
            return;
        }
        else if (co.GetValues().Count == 3)
        {
            state.SetStrokeSpace(CreateRgb(co.GetValues()));
            state.SetStrokeColor(CreateRef(position, op));
        }
        else if (co.GetValues().Count == 4)
        {
            state.SetStrokeSpace(CreateCmyk(co.GetValues()));
            state.SetStrokeColor(CreateRef(position, op));
        }
        else if (co.GetValues().Count == 1)
        {
            PdfValue gv = co.GetValues()[0];
            grayd = gv.IsNumber() ? gv.GetDouble() : 0;

            state.SetStrokeColor(CreateRef(position, op));
            state.SetStrokeSpace(new GrayColor(grayd));

            if (colorSpaceName != null)
            {
                if (colorSpaceName == ColorSpaceKind.Separation.ToString())
                {
                    state.SetStrokeSpace(new SeparationColorSpace(grayd));
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Appends a complete new text object to the end of the collection and returns a segment for
    /// it. The rendering mode in effect when this is called decides whether mode operators surround
    /// the show operator.
    /// </summary>
    internal TextSegment3 CreateTextSegment(DraneZo.Text.Font afnt, bool rawText)
    {
        int rs = state.GetTextRenderMode();

        if (!isWrapped)
        {
            // This wrap tests both ends with "and", and after wrapping it resets the live state to
            // the initial snapshot, since everything already in the stream now sits inside a
            // save/restore pair.
            if (!Operators.IsEmpty() && !(Operators[1] is GSave) && !(Operators.GetOperatorAt(Operators.Count) is GRestore))
            {
                Operators.Insert(1, Operator.Create(new SaveStateOperatorHandler()));
                Operators.Add(Operator.Create(new GRestoreOperation()));
                state = initialState.Clone();
            }

            isWrapped = true;
        }

        Operator b = Operator.Create(new BeginTextCommand());
        Operators.Add(b);
        // Each reference uses Operators.Count right after the Add, which is the 1-based index of
        // the operator just appended.
        Color2 ab = CreateRef(Operators.Count, b);

        // With a rendering mode other than 0, the mode is set to fill text before the show
        // operator and restored to the old mode after it.
        if (rs != 0)
        {
            Operators.Add(Operator.Create(new TextRenderingState(DraneZo.Text.TextRenderingMode.FillText)));
        }

        Operator d = null;
        // Raw text, or an internal font whose OpenType data has a font file, gets a glyph-position
        // operator; every other case gets a text painter with an empty key.
        if (rawText)
        {
            d = Operator.Create(-1, new GlyphPositionOperator());
        }
        else
        {
            if (afnt.GetInternalFont() != null)
            {
                if (FontMetricsCache.HasFontFile(afnt.GetInternalFont() as OpenTypeFont))
                {
                    d = Operator.Create(-1, new GlyphPositionOperator());
                }
                else
                {
                    d = Operator.Create(-1, new TextPainter2(new SignatureKey(string.Empty, false, null, null, null)));
                }
            }
            else
            {
                d = Operator.Create(-1, new TextPainter2(new SignatureKey(string.Empty, false, null, null, null)));
            }
        }

        Operators.Add(d);
        Color2 ad = CreateRef(Operators.Count, d);

        if (rs != 0)
        {
            Operators.Add(Operator.Create(new TextRenderingState((DraneZo.Text.TextRenderingMode)rs)));
        }

        Operator t = Operator.Create(new TextEndOperatorFactory());
        Operators.Add(t);
        Color2 ate = CreateRef(Operators.Count, t);

        // Runs after the appends so the save/restore wrap and collection reset happen before the
        // segment is built from these references.
        FlushPendingUpdates();

        MarkedContentWrapper qblock = markedContent.Count > 0 ? markedContent.Peek() : null;

        // The segment starts at (0, 0) with a clone of the current state, with the show operator
        // as its first reference and the text-begin operator as its second.
        TextSegment3 ts = TextSegment3.Create(actualText, ad, ab, this, SourceResources.EngineOwner, qblock, 0, 0, state.Clone(), GetOptions());

        if (qblock != null)
        {
            qblock.AddOperand(ts);
        }

        ts.TailMarker = ate;
        ts.SetOwnerPage(page);

        // Keeps the lowest text-begin index seen. For example, a first call with the operator at
        // 40 stores 40, and a later one at 55 leaves 40.
        if (firstTextIndex == 1 || firstTextIndex > ab.GetIndex())
        {
            firstTextIndex = ab.GetIndex();
        }

        return ts;
    }

    /// <summary>
    /// Only values below 1 add an operator; 1 or more adds nothing.
    /// </summary>
    internal void AddSpacingOperator(double value)
    {
        if (value < 1)
        {
            Operator lgs = TextSegment3.CreateExtGState(SourceResources, value);
            Operators.Add(lgs);
        }
    }

    private void AddTextSegment(int firstOpIndex, int textBlockOpIndex, Operator operto, GraphicsState5 textState)
    {
        // The vertical offset starts from the value ApplyTextRise stored. A state with a non-empty
        // bounding box replaces both offsets with its lower-left corner.
        double textStateXOffSet = 0, textStateYOffSet = textState.GetCharacterSpacing();

        // If clipped text or border.
        if (textState.GetBoundingBox() != null)
        {
            if (!textState.GetBoundingBox().IsEmpty)
            {
                textStateXOffSet = textState.GetBoundingBox().LLX;
                textStateYOffSet = textState.GetBoundingBox().LLY;
            }
        }

        if (lineSegments.Count > 0)
        {
            // Segments already on the current line push the new one along. When text matrix A and
            // current matrix A are both near 0 or both not, within 0.0001, the width adds to x;
            // otherwise it adds to y. For example, prior widths 30 and 20 with no rotation give an
            // x offset of 50.
            foreach (var item in lineSegments)
            {
                bool isShadingTranspose = PdfUtility.AreEqualWithinTolerance(item.GetGraphicsState().GetTextMatrix().GetA(), 0, 0.0001),
                    isShadingTransform = PdfUtility.AreEqualWithinTolerance(item.GetGraphicsState().GetCurrentMatrix().GetA(), 0, 0.0001);

                if ((isShadingTranspose && isShadingTransform) ||
                    (!isShadingTranspose && !isShadingTransform))
                {
                    textStateXOffSet += item.GetWidth();
                }
                else
                {
                    // Transpose the size.
                    try
                    {
                        // In the mixed case the width is measured with the segment locked and
                        // cached measurements cleared. They are cleared again after unlocking so
                        // no measurement from the locked state remains.
                        item.SetLocked(true);
                        item.ClearMeasurements();

                        textStateYOffSet += item.GetWidth();
                    }
                    finally
                    {
                        item.SetLocked(false);
                        item.ClearMeasurements();
                    }
                }
            }
        }

        // Both references carry the same operator, the text show, but the second takes the
        // text-begin index.
        Color2 ottb = CreateRef(firstOpIndex, operto), ottb2 = CreateRef(textBlockOpIndex, operto);

        MarkedContentWrapper cb = markedContent.Count > 0 ? markedContent.Peek() : null;

        TextSegment3 ltext = TextSegment3.Create(actualText, ottb, ottb2, this, SourceResources.EngineOwner, cb, textState.GetPositionX() + textStateXOffSet, textState.GetPositionY() + textStateYOffSet, textState.Clone(), GetOptions());

        ltext.SetOwnerPage(page);
        // Any replacement text the new segment did not use is kept for the next segment; text that
        // was fully used leaves whatever GetOverflowText returns.
        actualText = ltext.GetOverflowText();

        if (cb != null)
        {
            cb.AddOperand(ltext);
        }

        allSegments.Add(ltext);
        segments.Add(ltext);

        if (blockSegments != null)
        {
            blockSegments.Add(ltext);
        }

        // Added to lineSegments so later shows on the same line are offset by its width; any
        // text-position move clears that list.
        lineSegments.Add(ltext);
    }

    /// <summary>
    /// Move the text position by the given offset.
    /// </summary>
    private void OffsetTextPosition(double Tdx, double Tdy)
    {
        state.SetPositionX(state.GetPositionX() + Tdx);
        state.SetPositionY(state.GetPositionY() + Tdy);
        lineSegments.Clear();
    }

    /// <summary>
    /// Change text coordinates.
    /// </summary>
    /// <param name="coordinateX"></param>
    /// <param name="coordinateY"></param>
    private void SetTextPosition(double coordinateX, double coordinateY)
    {
        state.SetPositionX(coordinateX);
        state.SetPositionY(coordinateY);
        lineSegments.Clear();
    }

    private void FinishPath(ref PaintGroup path, Color2 operatorIndex, ClipSettings fillType)
    {
        // A painting operator with no open path is ignored.
        if (path == null)
        {
            return;
        }

        if (fillType != ClipSettings.None)
        {
            // None leaves any clip setting from an earlier clip marker in place instead of
            // clearing it.
            path.SetClipSettings(fillType);
        }

        path.AddPaint(operatorIndex);
        paintGroups.Add(path);

        // Clipping groups are also kept in the state's segment list, so the next RestoreState can
        // give them an order.
        if ((path.GetPaintFlags() & PaintGroup.PaintFlags.Clip) != 0)
        {
            state.GetSegments().Add(path);
        }

        path = null;
        // When the pattern-driving token was active, the pattern picked by the last color operator
        // is processed now at the painting operator's position. Both name and key are then cleared
        // so the next path does not repeat it.
        if (colorSpaceName != null && colorSpaceName == StringDecoder2.GetString(1580292658))
        {
            ProcessPattern(colorSpaceKey, SourceResources.GetContext().GetPatterns(), page, operatorIndex.GetIndex(), operatorIndex.Operator);
            colorSpaceName = null;
            colorSpaceKey = null;
        }
    }

    /// <summary>
    /// Processes the content of the pattern used by a paint operation.
    /// </summary>
    /// <param name="patkeyname">The key name of the pattern.</param>
    /// <param name="patdict">The pattern dictionary.</param>
    /// <param name="pae">Page object.</param>
    /// <param name="position">The operator index in collection.</param>
    /// <param name="op"></param>
    private void ProcessPattern(string patkeyname, INamedValueMap patdict, Page pae, int position, Operator op)
    {
        if (patkeyname == null || patdict == null || patdict.ContainsKey(patkeyname) == false)
        {
            return;
        }

        IChannelState patobj = patdict[patkeyname].GetWav();

        if (patobj == null)
        {
            return;
        }

        if (!(PdfObjectFactory.ResolveAnnotationAppearance(patobj) is PageContent2 shtp))
        {
            return;
        }

        int shstorno = shtp.GetObjectNumber();
        // Uses the same key format as forms, so a pattern and a form with the same object number
        // and matrix share one cache entry.
        string subculpatch = string.Format(StringDecoder2.GetString(1581148733), shstorno, new Matrix(state.GetCurrentMatrix().ToArray()));

        if (pae != null)
        {
            formCache = pae.DocumentState.ProcessedForms;
        }

        if (!formCache.ContainsKey(subculpatch))
        {
            try
            {
                // As for forms, the state is saved before the pattern matrix is applied, and the
                // finally restores it. That also covers the early return taken when the child
                // shares this collection.
                SaveState(position, op);
                Matrix shmatpd = new Matrix(shtp.GetMatrix());
                // An identity matrix is skipped, since multiplying by it would not change the
                // current matrix.
                if (!shmatpd.IsIdentity())
                {
                    AffineMatrix6 m1 = new AffineMatrix6(shmatpd.Data);
                    state.SetCurrentMatrix(m1.Multiply(state.GetCurrentMatrix()));
                }

                if (!contentsCache.TryGetValue(shstorno, out var rsdoc))
                {
                    rsdoc = shtp.Contents;
                    contentsCache.Add(shstorno, rsdoc);
                }

                bool hasExtGSt = ((INamedValueMap)shtp.GetAbma()).ContainsKey(StringDecoder2.GetString(1580206073));

                ColorTypes tso = CreateChildHandler(rsdoc, shtp, subculpatch, hasExtGSt, CreateRef(position, op));

                if (ReferenceEquals(Operators, tso.Operators))
                {
                    return;
                }

                if (GC.GetTotalMemory(false) > (long)1024 * 1024 * 1000)
                {
                    try
                    {
                        using (System.Runtime.MemoryFailPoint mem = new System.Runtime.MemoryFailPoint(100))
                        {
                            tso.ProcessPage(pae);
                        }
                    }
                    catch (InsufficientMemoryException)
                    {
                    }
                }
                else
                {
                    tso.ProcessPage(pae);
                }

                formCache.Add(subculpatch, tso);
                segments.AddRange(tso.GetSegments());
                // The child's element list is created during its ProcessPage loop, so it is filled
                // once the child has processed any operator.
                paintGroups.AddRange(tso.GetElements());
            }
            finally
            {
                RestoreState(position, op);
            }
        }
        else
        {
            segments.AddRange(formCache[subculpatch].GetSegments());
            paintGroups.AddRange(formCache[subculpatch].GetElements());
        }
    }

    /// <summary>
    /// Builds a child handler for form or pattern contents. It gets a clone of the current state,
    /// this instance's options, and the owner reference and key that StartPath later stamps on its
    /// paint groups.
    /// </summary>
    private ColorTypes CreateChildHandler(OperatorCollection opc, IPageContent2 pat, string patlnk, bool hasExtGSt, Color2 ase)
    {
        ColorTypes tsro;

        if (!IsDocumentCollection())
        {
            Resources patres = null;
            if (hasExtGSt)
            {
                patres = pat.GetResources();
                INamedValueMap extgstcloned = patres.GetContext().GetExtGStates(),
                    pagestpdictorg = SourceResources.GetContext().GetExtGStates();

                // When the child's own graphics-state map exists but is empty, every entry of the
                // parent's map is copied into it. This changes the child's resource object so
                // names used in the child resolve to the parent's states.
                if (extgstcloned != null && pagestpdictorg != null && patres.GetContext().GetExtGStates().Keys().Count <= 0)
                {
                    foreach (var item in pagestpdictorg)
                    {
                        patres.GetContext().GetExtGStates().SetChild(item.Key, item.Value);
                    }
                }
            }

            tsro = new ColorTypes(opc, patres ?? SourceResources, null, null, state.Clone(), options);
        }
        else
        {
            // In document mode the contents are wrapped in a new OperatorList, so the child is a
            // document collection too. Its resources are the form's own only when it has graphics
            // states.
            tsro = new ColorTypes(new OperatorList(opc), hasExtGSt ? pat.GetResources() : SourceResources, null, null, state.Clone(), options);
        }

        // Puts the form or pattern object in the state's dash-pattern slot, the same slot ShowText
        // and ApplyFont read back to find a page for warnings.
        tsro.GetCurrentState().SetDashPattern(pat);

        tsro.SourceResources.SubstituteFonts = options.SubstituteFonts;
        tsro.SetOwnerRef(ase);
        tsro.SetOwnerName(patlnk);

        return tsro;
    }

    /// <summary>
    /// Lets the visitor add operators to this collection by calling back with this instance.
    /// </summary>
    void IOutlineCollection.Accept(ContentOperatorList visitor)
    {
        visitor.AddOperatorsTo(this);
    }

    #region Trimmed operators.

    /// <summary>
    /// Appends the commands after the cursor and moves the cursor to the last one. Starting at -1
    /// with five operators adds indexes 0 to 4 and sets the cursor to 4; two appends later add 5
    /// and 6.
    /// </summary>
    public void CollectTrailingOperators(List<IContentWriter2> operators)
    {
        List<Operator> ops = Operators.GetOperators();

        for (int i = GetCursor() + 1; i < ops.Count; i++)
        {
            operators.Add(ops[i].GetCommand());
        }

        SetCursor(ops.Count - 1);
    }

    /// <summary>
    /// Drops commands of operators removed after collection from the output list, then adds any
    /// operators that came after the cursor.
    /// </summary>
    public void RemoveRemovedOperators(List<IContentWriter2> operators)
    {
        for (int i = 0; i < removedOperators.Count; i++)
        {
            if (operators.Contains(removedOperators[i].GetCommand()))
            {
                operators.Remove(removedOperators[i].GetCommand());
            }
        }

        CollectTrailingOperators(operators);
    }

    public int GetCursor()
    {
        return cursor;
    }

    public void SetCursor(int value)
    {
        cursor = value;
    }
    #endregion
    /// <summary>
    /// One logged edit: the 1-based index it happened at and the reference that made it, so
    /// Color2.GetIndex can skip its own record.
    /// </summary>
    internal sealed class OperatorChange
    {
        public int Index;

        public bool IsInsert; // insert - true, remove - false

        public Color2 Ref;

        public OperatorChange(int i, Color2 p, bool s)
        {
            Index = i;
            IsInsert = s;
            Ref = p;
        }
    }

    /// <summary>
    /// Tracks one operator's 1-based index while the collection is edited. It replays new entries
    /// of the shared change list the first time its index is read after them.
    /// </summary>
    internal sealed class Color2
    {
        private int index;

        public Operator Operator;

        private int lastChange = -1;
        private List<OperatorChange> changes;

        public Color2(Operator op, int i, List<OperatorChange> changes)
        {
            Operator = op;
            index = i;
            this.changes = changes;
            // Entries that existed before the reference was made are never replayed, since the
            // stored index already reflects them.
            lastChange = this.changes.Count - 1;
        }

        public int GetIndex()
        {
            if (lastChange < changes.Count - 1)
            {
                // Each new change moves lastChange forward, so every record is applied at most
                // once, and the reference's own records are skipped. For example, index 5 becomes
                // 6 after an insert at 3, stays 6 after a removal at 8, then becomes 5 after a
                // removal at 2.
                for (int i = lastChange + 1; i <= changes.Count - 1; i++)
                {
                    lastChange++;
                    OperatorChange ap = changes[i];
                    if (!ReferenceEquals(ap.Ref, this))
                    {
                        if (ap.IsInsert) // true - insert
                        {
                            if (index >= ap.Index)
                            {
                                index++;
                            }
                        }
                        else
                        {
                            if (index >= ap.Index)
                            {
                                index--;
                            }
                        }
                    }
                }
            }

            return index;
        }
    }
}
