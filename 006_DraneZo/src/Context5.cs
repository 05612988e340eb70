/*
 * Holds the layout state for one text processor and builds drawable elements at the cursor of a
 * TrackController. Drawing calls read the cursor, may record it as the anchor (margin and size) of
 * the current block, create parts through the shared element factory and wrap them in a LayoutBox.
 * A stack of emitters and a stack of font descriptors grow and shrink with ContextLevel; each
 * level change can also notify the registered reaction handlers. Section, justification and
 * counter stacks keep their own nesting, and finished lines and figures go to the text processor.
 * Blocks opened with BeginBlock or a higher ContextLevel collect objects in PendingObjects, which
 * FlushPending or RenderSubLayout later place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class Context5 : AttributeNamespace
{
    private ITextProcessor textProcessor;

    /// <summary>
    /// Named counters set up by InitCounters in both constructors. NextNumberedItem reads and
    /// advances "ShapeCount" here.
    /// </summary>
    private SettingsStore2 counters;

    /// <summary>
    /// Created on first read of LazyCounters; nothing in this class writes to it.
    /// </summary>
    private SettingsStore2 lazyCounters;

    private bool isOpen;

    private bool isDirty;

    private bool isHidden;

    private bool isCollapsed;

    /// <summary>
    /// Anchor point of the current block. Drawing methods set it to the cursor unless the context
    /// is collapsed or hidden, and FlushPending copies it into pending boxes and then sets it to
    /// null.
    /// </summary>
    private FloatPoint2 margin;

    /// <summary>
    /// Offset taken away from the image translation in DrawImage; a null value counts as (0, 0)
    /// there.
    /// </summary>
    private FloatPoint2 padding;

    private bool isLocked;

    private bool isDrawing;

    private bool isAppending;

    private bool isClipping;

    private bool isVisible;

    private readonly List<ReactionHandler> reactionHandlers;

    /// <summary>
    /// Open sections, innermost last. The list is created on first push and holds at most 12
    /// entries.
    /// </summary>
    private List<TextMode> sections;

    /// <summary>
    /// Boxes gathered while a block is hidden or collapsed; FlushPending and RenderSubLayout empty
    /// it.
    /// </summary>
    private List<ParseResult> pendingObjects;

    private CanvasLayout pageState;

    private int contextLevel;

    private LayoutSettings settings;

    private TrackController track;

    /// <summary>
    /// Size handed to boxes in FlushPending and to CreateFigureAt; (-1, -1) is the value DrawImage
    /// and DrawLine also set on their results.
    /// </summary>
    private SizeF size = new SizeF(-1f, -1f);

    /// <summary>
    /// One emitter for each context level: SwitchContext pushes a StateSnapshot when the level
    /// rises and pops when it falls, so the top always matches the track's current document.
    /// </summary>
    private Stack<EmitterBase2> emitters = new Stack<EmitterBase2>();

    /// <summary>
    /// One font descriptor for each context level, kept in step with the emitter stack; the top is
    /// always the settings' document reference.
    /// </summary>
    private Stack<FontDescriptor3> fonts = new Stack<FontDescriptor3>();

    /// <summary>
    /// Saved justifications, created on first push. LastJustification pops from it.
    /// </summary>
    private IList<TextAlignment4> justifications;

    private bool isBold;

    private bool isStroking;

    private NameLists clip;

    private bool isPaused;

    internal readonly ProviderSelector styleSettings = new ProviderSelector();

    internal readonly NumberingFormatter2 textSettings = new NumberingFormatter2();

    /// <summary>
    /// Builds a fresh state: a default font and workspace start the two stacks, and the settings
    /// and track are made from them. The line arranger is attached after nodeTools, so the track
    /// can reach back to this context.
    /// </summary>
    public Context5(ITextProcessor textProcessor)
    {
        this.textProcessor = textProcessor;
        this.reactionHandlers = new List<ReactionHandler>();
        DefaultFontDescriptor font;
        this.fonts.Push(font = new DefaultFontDescriptor());
        this.settings = new LayoutSettings(font);
        DefaultWorkspace workspace;
        this.emitters.Push(workspace = new DefaultWorkspace());
        this.track = new TrackController(this.settings, workspace);
        this.track.nodeTools = this;
        this.track.SetToolbox(new LineArranger(this.track, this.settings, new TextLineAligner(this.settings)));

        // The level is already 0, so SwitchContext returns at once; no stack change and no handler
        // notice happens here.
        this.ContextLevel = 0;
        this.pageState = new CanvasLayout(this.track, this.settings, 0);
        this.pendingObjects = new List<ParseResult>();
        // pendingObjects and pageState must exist before any drawing call; the counters start with
        // "ShapeCount" at 1 and the other keys at 0.
        this.InitCounters();
    }

    /// <summary>
    /// Builds the context around an existing settings object and track. Both must be non-null, and
    /// the first emitter and font come from them instead of new defaults.
    /// </summary>
    public Context5(LayoutSettings settings, TrackController track)
    {
        this.reactionHandlers = new List<ReactionHandler>();
        ValidationHelpers.ThrowIfNull(settings, "stream suggested by the caller is null");
        ValidationHelpers.ThrowIfNull(track, "graphicsPart suggested by the caller is null");
        this.settings = settings;
        this.track = track;
        this.track.nodeTools = this;
        // The bottom stack entries are the track's document and the settings' font reference.
        // SwitchContext never pops below them while levels stay at 0 or above.
        this.emitters.Push(this.track.GetDocument());
        this.fonts.Push(this.settings.GetDocumentRef());
        this.track.SetToolbox(new LineArranger(this.track, this.settings, new TextLineAligner(this.settings)));
        this.ContextLevel = 0;
        this.pageState = new CanvasLayout(this.track, this.settings, 0);
        this.pendingObjects = new List<ParseResult>();
        this.InitCounters();
    }

    /// <summary>
    /// Get returns the settings' stored text. Set writes the value as heading text and also adds it
    /// as a text element with a true flag, so DrawText will then see the stored text equal to the
    /// heading text.
    /// </summary>
    public string Text
    {
        get
        {
            return this.settings.GetStoredText();
        }
        set
        {
            this.settings.SetHeadingText(value);
            this.settings.AddTextElement(value, true);
        }
    }

    /// <summary>
    /// Reads the title text from the settings; setting it both stores and applies the value.
    /// </summary>
    public string FontName
    {
        get
        {
            return this.settings.GetTitleText();
        }
        set
        {
            this.settings.SetTitleText(value);
            this.settings.ApplyTitleText(value);
        }
    }

    /// <summary>
    /// Font name DrawText falls back to when the stored text equals the heading text; setting it
    /// stores and applies the value.
    /// </summary>
    public string FootnoteText
    {
        get
        {
            return this.settings.GetFootnoteText();
        }
        set
        {
            this.settings.SetFootnoteText(value);
            this.settings.ApplyFootnoteText(value);
        }
    }

    /// <summary>
    /// The track's current layout group; BreakLine marks it, and ApplyAlignment checks whether it
    /// is empty.
    /// </summary>
    public LayoutGroup Page
    {
        get
        {
            return this.track.GetTrack();
        }
    }

    public bool IsBold
    {
        get
        {
            return this.isBold;
        }
        set
        {
            this.isBold = value;
        }
    }

    /// <summary>
    /// Swaps the settings for a MarginReader that keeps the current document font reference, then
    /// rebuilds the track, arranger and page state around it. The top emitter is replaced with the
    /// new track's document so the emitter stack stays in line with the track; the font stack is
    /// left as is.
    /// </summary>
    public void ApplyMarginReader(List<string> margins)
    {
        this.settings = new MarginReader(this.settings.GetDocumentRef(), margins);
        this.track = new TrackController(this.settings, new DefaultWorkspace());
        this.track.nodeTools = this;
        this.track.SetToolbox(new LineArranger(this.track, this.settings, new TextLineAligner(this.settings)));
        // The new page state starts with a last line height of 0; ResetPage, by contrast, carries
        // the old height over.
        this.pageState = new CanvasLayout(this.track, this.settings, 0);
        this.emitters.Pop();
        this.emitters.Push(this.track.GetDocument());
    }

    /// <summary>
    /// Pushes onto the saved justification list. Only the LastJustification getter takes entries
    /// off.
    /// </summary>
    public void PushJustification(TextAlignment4 alignment)
    {
        this.justifications = this.justifications ?? new List<TextAlignment4>();
        this.justifications.Add(alignment);
    }

    /// <summary>
    /// Draws the three-point shape from CreateTriangle with its points given relative to the
    /// cursor. X is added to the cursor and Y is subtracted from it, so a positive y lies toward
    /// smaller layout Y. Example: cursor (100, 200), point (10, 5) maps to (110, 195).
    /// </summary>
    public ParseResult DrawArc(float x1, float y1, float x2, float y2, float x3, float y3, RgbaColor color)
    {
        FloatPoint2 origin = this.track.GetCursor();
        // Unless the context is collapsed or hidden, the cursor becomes the new block anchor and
        // the size is cleared. Every drawing method below repeats this step before building parts.
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        float val = x1 + origin.X;
        float val2 = -y1 + origin.Y;
        float val3 = x2 + origin.X;
        float val4 = -y2 + origin.Y;
        float val5 = x3 + origin.X;
        float val6 = -y3 + origin.Y;
        ParseResult item = elementFactory.CreateTriangle(val, val2, val3, val4, val5, val6, color);
        // The triangle is wrapped with the current Brush, not the color argument, and the flag is
        // false.
        LayoutBox box = (LayoutBox)ShapeOps.CombineWithOperator(this, this.Brush, false, new ParseResult[]
        {
            item
        });
        // Each box records the cursor as its container. A zero size is set here; FlushPending
        // later swaps in the stored block size for pending boxes.
        box.SetContainer(new FloatPoint2(origin.X, origin.Y));
        box.SetSize(new SizeF(0f, 0f));
        return box;
    }

    /// <summary>
    /// Builds the parts from LayoutUtils.CreateEllipseItems at the cursor with the given width,
    /// then wraps them with the given color and flag, which defaults to false.
    /// </summary>
    public ParseResult DrawPath(float width, RgbaColor color, bool flag = false)
    {
        FloatPoint2 origin = this.track.GetCursor();
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        List<ParseResult> items = LayoutUtils.CreateEllipseItems(origin.X, origin.Y, width, color);
        LayoutBox box = (LayoutBox)ShapeOps.CombineWithOperator(this, color, flag, items.ToArray());
        box.SetContainer(new FloatPoint2(origin.X, origin.Y));
        box.SetSize(new SizeF(0f, 0f));
        return box;
    }

    /// <summary>
    /// Works like DrawPath but passes width and height to LayoutUtils.BuildEllipseShapes, and the
    /// flag defaults to true.
    /// </summary>
    public ParseResult DrawPolygon(float width, float height, RgbaColor color, bool flag = true)
    {
        FloatPoint2 origin = this.track.GetCursor();
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        List<ParseResult> items = LayoutUtils.BuildEllipseShapes(origin.X, origin.Y, width, height, color);
        LayoutBox box = (LayoutBox)ShapeOps.CombineWithOperator(this, color, flag, items.ToArray());
        box.SetContainer(new FloatPoint2(origin.X, origin.Y));
        box.SetSize(new SizeF(0f, 0f));
        return box;
    }

    /// <summary>
    /// Draws a frame of straight edges and corner triangles centered on the cursor. An empty or
    /// null drawingType gives the full closed frame, and the four named values each give part of
    /// it. Any other string adds no parts and returns null.
    /// </summary>
    public ParseResult DrawFrame(float width, float height, string drawingType, RgbaColor color)
    {
        FloatPoint2 origin = this.track.GetCursor();
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        // Corner size: wide, flat shapes use two thirds of the height and all others use a quarter
        // of the width. Example: 100 by 80 gives ratio 0.8, so arc = 25, spanX = 50, spanY = 30.
        // Example: 100 by 40 gives ratio 0.4, so arc ≈ 26.67, spanX ≈ 46.67, spanY = 0.
        float arc = (height / width < 0.5f) ? (2f * height / 3f) : (width / 4f);
        // Straight lengths are clamped at 0. An edge of zero length is skipped below, but the
        // corner triangles are still added.
        float spanX = Math.Max(width - 2f * arc, 0f);
        float spanY = Math.Max(height - 2f * arc, 0f);
        List<ParseResult> parts = new List<ParseResult>();
        if (string.IsNullOrEmpty(drawingType))
        {
            // Closed frame, in drawing order: the smaller-Y edge, the corner at larger X and
            // smaller Y, the larger-X side, the corner at larger X and larger Y, the larger-Y
            // edge, then the two corners and side at smaller X.
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X - spanX / 2f,
                    origin.Y - spanY / 2f - arc,
                    origin.X + spanX / 2f,
                    origin.Y - spanY / 2f - arc
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X + spanX / 2f, origin.Y - spanY / 2f - arc, origin.X + spanX / 2f + arc, origin.Y - spanY / 2f - arc, origin.X + spanX / 2f + arc, origin.Y - spanY / 2f, color));
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X + spanX / 2f + arc,
                    origin.Y - spanY / 2f,
                    origin.X + spanX / 2f + arc,
                    origin.Y + spanY / 2f
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X + spanX / 2f + arc, origin.Y + spanY / 2f, origin.X + spanX / 2f + arc, origin.Y + spanY / 2f + arc, origin.X + spanX / 2f, origin.Y + spanY / 2f + arc, color));
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X + spanX / 2f,
                    origin.Y + spanY / 2f + arc,
                    origin.X - spanX / 2f,
                    origin.Y + spanY / 2f + arc
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X - spanX / 2f, origin.Y + spanY / 2f + arc, origin.X - spanX / 2f - arc, origin.Y + spanY / 2f + arc, origin.X - spanX / 2f - arc, origin.Y + spanY / 2f, color));
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X - spanX / 2f - arc,
                    origin.Y + spanY / 2f,
                    origin.X - spanX / 2f - arc,
                    origin.Y - spanY / 2f
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X - spanX / 2f - arc, origin.Y - spanY / 2f, origin.X - spanX / 2f - arc, origin.Y - spanY / 2f - arc, origin.X - spanX / 2f, origin.Y - spanY / 2f - arc, color));
        }
        else if (drawingType.Equals("Top"))
        {
            // "Top" draws the half of the frame at larger Y. Both sides start at the cursor's Y,
            // and the edge and corners at smaller Y are left out.
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X + spanX / 2f + arc,
                    origin.Y,
                    origin.X + spanX / 2f + arc,
                    origin.Y + spanY / 2f
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X + spanX / 2f + arc, origin.Y + spanY / 2f, origin.X + spanX / 2f + arc, origin.Y + spanY / 2f + arc, origin.X + spanX / 2f, origin.Y + spanY / 2f + arc, color));
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X + spanX / 2f,
                    origin.Y + spanY / 2f + arc,
                    origin.X - spanX / 2f,
                    origin.Y + spanY / 2f + arc
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X - spanX / 2f, origin.Y + spanY / 2f + arc, origin.X - spanX / 2f - arc, origin.Y + spanY / 2f + arc, origin.X - spanX / 2f - arc, origin.Y + spanY / 2f, color));
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X - spanX / 2f - arc,
                    origin.Y + spanY / 2f,
                    origin.X - spanX / 2f - arc,
                    origin.Y
                }));
            }
        }
        else if (drawingType.Equals("Right"))
        {
            // "Right" draws the half at smaller Y: from the cursor's Y up the smaller-X side,
            // across the smaller-Y edge, and back down the larger-X side to the cursor's Y.
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X - spanX / 2f - arc,
                    origin.Y,
                    origin.X - spanX / 2f - arc,
                    origin.Y - spanY / 2f
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X - spanX / 2f - arc, origin.Y - spanY / 2f, origin.X - spanX / 2f - arc, origin.Y - spanY / 2f - arc, origin.X - spanX / 2f, origin.Y - spanY / 2f - arc, color));
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X - spanX / 2f,
                    origin.Y - spanY / 2f - arc,
                    origin.X + spanX / 2f,
                    origin.Y - spanY / 2f - arc
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X + spanX / 2f, origin.Y - spanY / 2f - arc, origin.X + spanX / 2f + arc, origin.Y - spanY / 2f - arc, origin.X + spanX / 2f + arc, origin.Y - spanY / 2f, color));
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X + spanX / 2f + arc,
                    origin.Y - spanY / 2f,
                    origin.X + spanX / 2f + arc,
                    origin.Y
                }));
            }
        }
        else if (drawingType.Equals("Bottom"))
        {
            // "Bottom" draws the half at smaller X: it starts and ends at the cursor's X on the
            // two horizontal edges and includes the full smaller-X side.
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X,
                    origin.Y + spanY / 2f + arc,
                    origin.X - spanX / 2f,
                    origin.Y + spanY / 2f + arc
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X - spanX / 2f, origin.Y + spanY / 2f + arc, origin.X - spanX / 2f - arc, origin.Y + spanY / 2f + arc, origin.X - spanX / 2f - arc, origin.Y + spanY / 2f, color));
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X - spanX / 2f - arc,
                    origin.Y + spanY / 2f,
                    origin.X - spanX / 2f - arc,
                    origin.Y - spanY / 2f
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X - spanX / 2f - arc, origin.Y - spanY / 2f, origin.X - spanX / 2f - arc, origin.Y - spanY / 2f - arc, origin.X - spanX / 2f, origin.Y - spanY / 2f - arc, color));
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X - spanX / 2f,
                    origin.Y - spanY / 2f - arc,
                    origin.X,
                    origin.Y - spanY / 2f - arc
                }));
            }
        }
        else if (drawingType.Equals("Left"))
        {
            // "Left" draws the half at larger X in the same way, with the full larger-X side
            // between the two half edges.
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X,
                    origin.Y - spanY / 2f - arc,
                    origin.X + spanX / 2f,
                    origin.Y - spanY / 2f - arc
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X + spanX / 2f, origin.Y - spanY / 2f - arc, origin.X + spanX / 2f + arc, origin.Y - spanY / 2f - arc, origin.X + spanX / 2f + arc, origin.Y - spanY / 2f, color));
            if (spanY > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X + spanX / 2f + arc,
                    origin.Y - spanY / 2f,
                    origin.X + spanX / 2f + arc,
                    origin.Y + spanY / 2f
                }));
            }
            parts.Add(elementFactory.CreateTriangle(origin.X + spanX / 2f + arc, origin.Y + spanY / 2f, origin.X + spanX / 2f + arc, origin.Y + spanY / 2f + arc, origin.X + spanX / 2f, origin.Y + spanY / 2f + arc, color));
            if (spanX > 0f)
            {
                parts.Add(elementFactory.CreatePolylineFromValues(color, new float[]
                {
                    origin.X + spanX / 2f,
                    origin.Y + spanY / 2f + arc,
                    origin.X,
                    origin.Y + spanY / 2f + arc
                }));
            }
        }
        // Reached only for an unrecognised drawingType, since every named branch adds at least two
        // corner triangles.
        if (parts.Count == 0)
        {
            return null;
        }
        // Unlike DrawArc, the frame is wrapped with the color argument and not with the Brush.
        LayoutBox box = (LayoutBox)ShapeOps.CombineWithOperator(this, color, false, parts.ToArray());
        box.SetContainer(new FloatPoint2(origin.X, origin.Y));
        box.SetSize(new SizeF(0f, 0f));
        return box;
    }

    /// <summary>
    /// Registers the color under the given name in the settings; GetSettingValue and GetResources
    /// read the same table.
    /// </summary>
    public void SetLinkTarget(string tagName, RgbaColor color)
    {
        this.settings.RegisterColor(tagName, color);
    }

    /// <summary>
    /// Places an image with its top at cursor Y minus height, taking the bytes from the resource
    /// loader when one is given. Otherwise it reads the named file, or falls back to
    /// LayoutUtils.ResourceBytes when the file is absent. Any failure comes back as a
    /// ParseException3 with the original message.
    /// </summary>
    public ParseResult DrawImage(string filename, float width, float height, IObjectFactory resourceLoader)
    {
        ValidationHelpers.ThrowIfNull(filename, "filename suggested by the caller is null");
        FloatPoint2 origin = this.track.GetCursor();
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        LayoutBox result = null;
        try
        {
            LayoutBlock block = null;
            if (resourceLoader != null)
            {
                byte[] data = resourceLoader.LoadResource(this, new MessageEventArgs(filename)).GetData();
                block = elementFactory.CreateImageFromBytes(origin.X, origin.Y - height, width, height, data);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(filename);
                if (fileInfo.Exists)
                {
                    block = elementFactory.CreateImageFromFile(origin.X, origin.Y - height, width, height, fileInfo);
                }
                else
                {
                    block = elementFactory.CreateImageFromBytes(origin.X, origin.Y - height, width, height, LayoutUtils.ResourceBytes);
                }
            }
            // The figure is created with the block anchor and size, so a collapsed or hidden
            // context keeps the anchor set before this call.
            result = SharedState.GetInstance().GetProvider().CreateFigureAt(this.margin, this.size, new ParseResult[]
            {
                block
            });
            result.SetContainer(new FloatPoint2(origin.X, origin.Y));
            // Translation only: x = PageOffset.X minus padding X, and y = padding Y minus block
            // height minus PageOffset.Y. Example: padding null, PageOffset (5, 8), height 40 gives
            // (5, -48).
            result.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, -((this.padding == null) ? 0f : this.padding.X) + this.PageOffset.X, ((this.padding == null) ? 0f : this.padding.Y) - block.GetExtent().GetHeight() - this.PageOffset.Y));
            result.SetSize(new SizeF(-1f, -1f));
        }
        catch (Exception ex)
        {
            throw new ParseException3(ex.Message, ex.InnerException);
        }
        return result;
    }

    /// <summary>
    /// Same as the sized DrawImage, but the width and height come from the picture itself, read
    /// with System.Drawing. Each Image and stream is disposed once the block is built; only the raw
    /// bytes or the FileInfo go into the block.
    /// </summary>
    public ParseResult DrawImage(string filename, IObjectFactory resourceLoader)
    {
        ValidationHelpers.ThrowIfNull(filename, "filename suggested by the caller is null");
        FloatPoint2 origin = this.track.GetCursor();
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        LayoutBox result = null;
        try
        {
            LayoutBlock block;
            if (resourceLoader != null)
            {
                byte[] data = resourceLoader.LoadResource(this, new MessageEventArgs(filename)).GetData();
                using (MemoryStream memoryStream = new MemoryStream(data))
                using (Image image = Image.FromStream(memoryStream))
                {
                    block = elementFactory.CreateImageFromBytes(origin.X, origin.Y - image.Height, (float)image.Width, (float)image.Height, data);
                }
            }
            else
            {
                FileInfo fileInfo = new FileInfo(filename);
                if (fileInfo.Exists)
                {
                    using (Image image = Image.FromFile(filename))
                    {
                        block = elementFactory.CreateImageFromFile(origin.X, origin.Y - image.Height, (float)image.Width, (float)image.Height, fileInfo);
                    }
                }
                else
                {
                    using (MemoryStream memoryStream = new MemoryStream(LayoutUtils.ResourceBytes))
                    using (Image image = Image.FromStream(memoryStream))
                    {
                        block = elementFactory.CreateImageFromBytes(origin.X, origin.Y - image.Height, (float)image.Width, (float)image.Height, LayoutUtils.ResourceBytes);
                    }
                }
            }
            result = SharedState.GetInstance().GetProvider().CreateFigureAt(this.margin, this.size, new ParseResult[]
            {
                block
            });
            result.SetContainer(new FloatPoint2(origin.X, origin.Y));
            result.SetMatrix(new TransformMatrix4(1f, 0f, 0f, 1f, -((this.padding == null) ? 0f : this.padding.X) + this.PageOffset.X, ((this.padding == null) ? 0f : this.padding.Y) - block.GetExtent().GetHeight() - this.PageOffset.Y));
            result.SetSize(new SizeF(-1f, -1f));
        }
        catch (Exception ex)
        {
            throw new ParseException3(ex.Message, ex.InnerException);
        }
        return result;
    }

    /// <summary>
    /// Draws a line from the cursor along (dx, -dy) scaled by length. Example: cursor (0, 100), dx
    /// 0.6, dy 0.8, length 50 ends at (30, 60).
    /// </summary>
    public ParseResult DrawLine(float dx, float dy, float length)
    {
        FloatPoint2 origin = this.track.GetCursor();
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        List<FloatPoint2> list = new List<FloatPoint2>();
        list.Add(new FloatPoint2(origin.X, origin.Y));
        list.Add(new FloatPoint2(origin.X + length * dx, origin.Y - length * dy));
        ParseResult line = elementFactory.CreatePolylineFromPoints(this.Brush, list.ToArray());
        LayoutBox box = (LayoutBox)ShapeOps.CombineWithOperator(this, this.Brush, false, new ParseResult[]
        {
            line
        });
        box.SetContainer(new FloatPoint2(origin.X, origin.Y));
        // Outside drawing mode the size is set to (-1, -1); inside it, the size from
        // CombineWithOperator is kept.
        if (!this.isDrawing)
        {
            box.SetSize(new SizeF(-1f, -1f));
        }
        return box;
    }

    /// <summary>
    /// Draws a segment between two points relative to the cursor, with Y subtracted as in DrawArc.
    /// It throws unless IsDrawing is set.
    /// </summary>
    public ParseResult DrawLine(float x0, float y0, float x1, float y1)
    {
        if (!this.isDrawing)
        {
            throw new ParseException3(StringDecoder2.GetString(1579505411));
        }
        FloatPoint2 origin = this.track.GetCursor();
        if (!this.isCollapsed && !this.isHidden)
        {
            this.margin = new FloatPoint2(origin.X, origin.Y);
            this.size = SizeF.Empty;
        }
        ParseResult line = elementFactory.CreatePolylineFromValues(this.Brush, new float[]
        {
            origin.X + x0,
            origin.Y - y0,
            origin.X + x1,
            origin.Y - y1
        });
        LayoutBox result = (LayoutBox)ShapeOps.CombineWithOperator(this, this.Brush, false, new ParseResult[]
        {
            line
        });
        result.SetContainer(new FloatPoint2(origin.X, origin.Y));
        return result;
    }

    /// <summary>
    /// Opens a section of the given kind. Its number is one more than the count of open sections of
    /// that kind. Example: open kinds [A, B, A] and pushing A gives number 3. A thirteenth open
    /// section is refused with an ArgumentException.
    /// </summary>
    public void PushSection(TextMode.TextModeKind type)
    {
        if (this.sections == null)
        {
            this.sections = new List<TextMode>();
        }
        if (this.sections.Count == 12)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579505465));
        }
        int num = 1;
        foreach (TextMode section in this.sections)
        {
            if (section.GetKind() == type)
            {
                num++;
            }
        }
        this.sections.Add(new TextMode(this, type, num));
    }

    /// <summary>
    /// Handlers are appended, so the newest is asked first by NotifyReactionHandlers.
    /// </summary>
    public void AddReactionHandler(ReactionHandler handler)
    {
        ValidationHelpers.ThrowIfNull(handler, "marker");
        this.reactionHandlers.Add(handler);
    }

    /// <summary>
    /// Hands the objects to the track; the second argument is true only while the context is
    /// neither collapsed nor hidden.
    /// </summary>
    public void AlignObjects(List<ParseResult> objects)
    {
        this.track.ApplyNodeChange(objects, !this.isCollapsed && !this.isHidden);
    }

    /// <summary>
    /// Builds the anchor's text at the cursor, or at the offset of the first BoxLayout inside
    /// target. It then shifts the text by glyph widths measured with FontFactory3. A non-null
    /// target with no BoxLayout throws.
    /// </summary>
    public ParseResult PlaceObject(TextAnchor anchor, ParseResult target)
    {
        ValidationHelpers.ThrowIfNull(anchor, "textAlignment");
        BoxLayout box = null;
        if (target != null)
        {
            ParseResult found = LayoutUtils.FindFirstOfType(LayoutUtils.GetChildrenOrSelf(target), typeof(BoxLayout));
            if (!(found is BoxLayout))
            {
                throw new ArgumentException(StringDecoder2.GetString(1579505634));
            }
            box = (BoxLayout)found;
        }
        FontSpec font = this.settings.GetDocumentFontSpec();
        Vector32 reference = FontFactory3.MeasureCharacter(StringDecoder2.GetString(1580719855)[0], font);
        // With no target, the reference glyph stands in for the target glyph, so the shift uses
        // only the document font.
        Vector32 targetSize = (target == null) ? reference : FontFactory3.MeasureCharacter(box.GetLabel()[0], box.GetFrame());
        FloatPoint2 position = (target == null) ? this.track.GetCursor() : box.GetOffset();
        ParseResult result = elementFactory.CreateFormattedText(anchor.GetText(), this.Brush, position.X, position.Y, this.FootnoteText, font.GetStyle(), font.GetSize(), TextAlignment2.Left);
        Vector32 glyph = FontFactory3.MeasureCharacter(anchor.GetText()[0], font);
        // Centered: moves right by half the gap between the target's horizontal span and the glyph
        // width. Example: span 20, glyph 6 gives 7.
        if (anchor == TextAnchor.Centered)
        {
            LayoutUtils.MoveRight(result, (LayoutUtils.GetHorizontalSpan(target) - glyph.GetX()) / 2f);
            return result;
        }
        // Lowered: centers on the target's first glyph and moves down by that glyph's Z measure.
        if (anchor == TextAnchor.Lowered)
        {
            LayoutUtils.MoveRight(result, (targetSize.GetX() - glyph.GetX()) / 2f);
            LayoutUtils.MoveDown(result, targetSize.GetZ());
            return result;
        }
        // Any other anchor is centered the same way, then moved up by how far the target glyph's Y
        // measure exceeds the reference glyph's, and never moved down.
        LayoutUtils.MoveRight(result, (targetSize.GetX() - glyph.GetX()) / 2f);
        LayoutUtils.MoveDown(result, -Math.Max(targetSize.GetY() - reference.GetY(), 0f));
        return result;
    }

    /// <summary>
    /// The track is moved by the number of open sections before the innermost one is closed at the
    /// new cursor. The section stays on the list; PopSection removes it.
    /// </summary>
    public ParseResult CloseSection(IList<ParseResult> contents)
    {
        this.track.MoveByStep(this.SectionCount);
        if (this.CurrentSection == null)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1579505569));
        }
        return this.CurrentSection.Close(this.track.GetCursor(), this.settings, contents);
    }

    /// <summary>
    /// Wraps the content in a canvas sized to the page, with the top and bottom insets computed by
    /// the settings. The list is copied before it becomes an array.
    /// </summary>
    public ParseResult CreateGroup(IList<ParseResult> content)
    {
        ValidationHelpers.ThrowIfNull(content, "content");
        return elementFactory.CreateCanvasWithOffset(this.settings.GetPageWidth(), this.settings.GetPageHeight(), this.settings.ComputeTopInset(), this.settings.ComputeBottomInset(), new List<ParseResult>(content).ToArray());
    }

    /// <summary>
    /// Creates left-aligned text at the cursor in the footnote style and document font size. The
    /// font name is FootnoteText when the stored text equals the heading text, and the stored text
    /// otherwise.
    /// </summary>
    public ParseResult DrawText(string name)
    {
        ValidationHelpers.ThrowIfNull(name, "name");
        FloatPoint2 origin = this.track.GetCursor();
        float x = origin.X;
        float y = origin.Y;
        string fontName = (this.settings.GetStoredText() == this.settings.GetHeadingText()) ? this.FootnoteText : this.settings.GetStoredText();
        return elementFactory.CreateTextElement(name, this.Brush, x, y, fontName, this.FontStyleValue, this.DocumentMetrics.GetSize(), TextAlignment2.Left);
    }

    /// <summary>
    /// Passes the element to the track's RemoveNode; nothing is stored in this context.
    /// </summary>
    public void AddObject(ParseResult element)
    {
        this.track.RemoveNode(element);
    }

    /// <summary>
    /// Only the newest handler of the given mode transforms the element. Every older handler of
    /// that mode gets its flag set and is then removed, along with any handler already flagged. The
    /// result holds at most one element and is empty, never null, when nothing matched or Transform
    /// returned null.
    /// </summary>
    public List<ParseResult> NotifyReactionHandlers(ParseResult element, ReactionHandler.ReactionMode type, int index)
    {
        List<ParseResult> list = null;
        if (this.reactionHandlers.Count > 0)
        {
            bool flag = false;
            for (int i = this.reactionHandlers.Count - 1; i >= 0; i--)
            {
                ReactionHandler handler = this.reactionHandlers[i];
                if (handler.GetMode() == type)
                {
                    if (flag)
                    {
                        handler.SetFlag(true);
                    }
                    else
                    {
                        ParseResult transformed = handler.Transform(element, index);
                        flag = true;
                        if (transformed != null)
                        {
                            if (list == null)
                            {
                                list = new List<ParseResult>();
                            }
                            list.Add(transformed);
                        }
                    }
                }
            }
        }
        this.RemoveFinishedHandlers();
        if (list != null)
        {
            return list;
        }
        return new List<ParseResult>();
    }

    /// <summary>
    /// Same as the overload above, but Transform gets no index.
    /// </summary>
    public List<ParseResult> NotifyReactionHandlers(ParseResult element, ReactionHandler.ReactionMode type)
    {
        List<ParseResult> list = null;
        if (this.reactionHandlers.Count > 0)
        {
            bool flag = false;
            for (int i = this.reactionHandlers.Count - 1; i >= 0; i--)
            {
                ReactionHandler handler = this.reactionHandlers[i];
                if (handler.GetMode() == type)
                {
                    if (flag)
                    {
                        handler.SetFlag(true);
                    }
                    else
                    {
                        ParseResult transformed = handler.Transform(element);
                        flag = true;
                        if (transformed != null)
                        {
                            if (list == null)
                            {
                                list = new List<ParseResult>();
                            }
                            list.Add(transformed);
                        }
                    }
                }
            }
        }
        this.RemoveFinishedHandlers();
        if (list != null)
        {
            return list;
        }
        return new List<ParseResult>();
    }

    /// <summary>
    /// Walks backwards so that RemoveAt does not shift entries still to be checked.
    /// </summary>
    private void RemoveFinishedHandlers()
    {
        if (this.reactionHandlers.Count == 0)
        {
            return;
        }
        for (int i = this.reactionHandlers.Count - 1; i >= 0; i--)
        {
            if (this.reactionHandlers[i].IsFlagSet())
            {
                this.reactionHandlers.RemoveAt(i);
            }
        }
    }

    public RgbaColor GetSettingValue(string name)
    {
        return this.settings.FindColor(name);
    }

    /// <summary>
    /// Innermost open section, or null when none is open.
    /// </summary>
    public TextMode CurrentSection
    {
        get
        {
            if (this.sections == null || this.sections.Count == 0)
            {
                return null;
            }
            return this.sections[this.sections.Count - 1];
        }
    }

    /// <summary>
    /// Throws when no section is open, since CurrentSection is then null.
    /// </summary>
    public TextMode.TextModeKind CurrentSectionKind
    {
        get
        {
            return this.CurrentSection.GetKind();
        }
    }

    /// <summary>
    /// Returns a new point, so changing it does not move the track's cursor.
    /// </summary>
    public FloatPoint2 CursorPosition
    {
        get
        {
            return new FloatPoint2(this.track.GetCursor().X, this.track.GetCursor().Y);
        }
    }

    /// <summary>
    /// The live list itself; callers such as RenderSubLayout copy and clear it.
    /// </summary>
    public List<ParseResult> PendingObjects
    {
        get
        {
            return this.pendingObjects;
        }
    }

    public CanvasLayout PageState
    {
        get
        {
            return this.pageState;
        }
    }

    public int SectionCount
    {
        get
        {
            if (this.sections != null)
            {
                return this.sections.Count;
            }
            return 0;
        }
    }

    public FontSpec DocumentMetrics
    {
        get
        {
            return this.settings.GetDocumentFontSpec();
        }
    }

    public void Flush()
    {
        this.track.SnapCursor();
    }

    public bool IsDrawing
    {
        get
        {
            return this.isDrawing;
        }
        set
        {
            this.isDrawing = value;
        }
    }

    public bool IsAppending
    {
        get
        {
            return this.isAppending;
        }
        set
        {
            this.isAppending = value;
        }
    }

    public bool IsClipping
    {
        get
        {
            return this.isClipping;
        }
        set
        {
            this.isClipping = value;
        }
    }

    public bool IsStroking
    {
        get
        {
            return this.isStroking;
        }
        set
        {
            this.isStroking = value;
        }
    }

    public bool IsHidden
    {
        get
        {
            return this.isHidden;
        }
        set
        {
            this.isHidden = value;
        }
    }

    public bool IsCollapsed
    {
        get
        {
            return this.isCollapsed;
        }
        set
        {
            this.isCollapsed = value;
        }
    }

    public FloatPoint2 Margin
    {
        get
        {
            return this.margin;
        }
        set
        {
            this.margin = value;
        }
    }

    public FloatPoint2 Padding
    {
        get
        {
            return this.padding;
        }
        set
        {
            this.padding = value;
        }
    }

    public SizeF Size
    {
        get
        {
            return this.size;
        }
        set
        {
            this.size = value;
        }
    }

    /// <summary>
    /// The track's previous cursor; DrawImage uses it in the translation.
    /// </summary>
    public FloatPoint2 PageOffset
    {
        get
        {
            return this.track.GetPreviousCursor();
        }
    }

    public bool IsLocked
    {
        get
        {
            return this.isLocked;
        }
        set
        {
            this.isLocked = value;
        }
    }

    public bool IsVisible
    {
        get
        {
            return this.isVisible;
        }
        set
        {
            this.isVisible = value;
        }
    }

    /// <summary>
    /// Moves the track to its end and starts a new page state that keeps the last line height of
    /// the old one.
    /// </summary>
    public void ResetPage()
    {
        this.track.ResetToEnd();
        this.pageState = new CanvasLayout(this.track, this.settings, this.pageState.GetLastLineHeight());
    }

    /// <summary>
    /// With the flag set, the current line is committed and the page marked before the cursor is
    /// updated. With false, only the cursor moves.
    /// </summary>
    public void BreakLine(bool flag = true)
    {
        if (flag)
        {
            this.ClearBlocks(true);
            this.track.GetTrack().SetMarked(true);
        }
        this.track.UpdateCursorPosition(false);
    }

    public void MoveToStart()
    {
        this.track.GetCursorAtEnd();
    }

    public void MoveToEnd()
    {
        this.track.ClampCursor();
    }

    /// <summary>
    /// Opens a nested block: both track flags are switched off while the level rises, which pushes
    /// an emitter and font, and while the cursor is detached to (x, y). The flags are then switched
    /// back on. The flag argument becomes isHidden.
    /// </summary>
    public void BeginBlock(float x, float y, bool flag)
    {
        this.track.SetPrimaryFlag(false);
        this.track.SetSecondaryFlag(false);
        int level = this.ContextLevel;
        this.ContextLevel = level + 1;
        this.track.DetachCursor(new FloatPoint2(x, y));
        this.track.SetPrimaryFlag(true);
        this.track.SetSecondaryFlag(true);
        this.isHidden = flag;
        // The anchor is taken after the cursor moves, so it is (x, y) unless the context is
        // collapsed.
        if (!this.isCollapsed)
        {
            this.margin = new FloatPoint2(this.CursorPosition.X, this.CursorPosition.Y);
            this.size = SizeF.Empty;
        }
    }

    /// <summary>
    /// Reading this pops the newest saved justification and returns the one beneath it, or
    /// FullyJustified when none is left. Example: [Center, Right] gives Center and leaves [Center].
    /// It undoes the most recent PushJustification.
    /// </summary>
    public TextAlignment4 LastJustification
    {
        get
        {
            if (this.justifications == null || this.justifications.Count == 0)
            {
                return TextAlignment4.FullyJustified;
            }
            this.justifications.RemoveAt(this.justifications.Count - 1);
            if (this.justifications.Count > 0)
            {
                return this.justifications[this.justifications.Count - 1];
            }
            return TextAlignment4.FullyJustified;
        }
    }

    /// <summary>
    /// Removes and returns the innermost section, or returns null when none is open.
    /// </summary>
    public TextMode PopSection()
    {
        if (this.sections == null || this.sections.Count == 0)
        {
            return null;
        }
        int index = this.sections.Count - 1;
        TextMode result = this.sections[index];
        this.sections.RemoveAt(index);
        return result;
    }

    /// <summary>
    /// The active justification lives in the track; SetJustification changes it there without
    /// touching the saved list.
    /// </summary>
    public TextAlignment4 Justification
    {
        get
        {
            return this.track.GetActiveTool();
        }
    }

    public void SetJustification(TextAlignment4 value)
    {
        this.track.SetActiveTool(value);
    }

    /// <summary>
    /// Writes the field directly; SwitchContext calls it so the ContextLevel setter is not entered
    /// again.
    /// </summary>
    private void SetContextLevelValue(int level)
    {
        this.contextLevel = level;
    }

    public void SetFlag(bool value)
    {
        this.track.GetDocument().SetEnabled(value);
    }

    public bool IsEnabled
    {
        get
        {
            return this.settings.GetShowGrid();
        }
        set
        {
            this.settings.ApplyShowGrid(value);
        }
    }

    /// <summary>
    /// Commits the current line, lets the arranger output its lines, and drops NullSegment and
    /// Node9 items. What is left becomes one figure for the text processor. An empty result adds
    /// nothing.
    /// </summary>
    public void ClearBlocks(bool allowValidityCheck = true)
    {
        this.track.GetToolbox().CommitLine(allowValidityCheck);
        List<ParseResult> list = new List<ParseResult>();
        this.track.GetToolbox().ArrangeLines(list, true);
        LayoutUtils.RemoveItemsOfType(list, typeof(NullSegment));
        LayoutUtils.RemoveItemsOfType(list, typeof(Node9));
        if (list.Count == 0)
        {
            return;
        }
        this.AddItem(SharedState.GetInstance().GetProvider().CreateFigure(list.ToArray()));
    }

    public void AddItem(ParseResult element)
    {
        this.textProcessor.AddItem(element);
    }

    /// <summary>
    /// Flushes the lines first so the groups are resized over committed content.
    /// </summary>
    public void ResetLayout()
    {
        this.ClearBlocks(true);
        this.track.GetToolbox().ResizeGroups();
    }

    public void CommitLayout()
    {
        this.track.GetToolbox().StartNewGroup();
    }

    /// <summary>
    /// Does nothing once the page state is initialized. Otherwise the page canvas, which must be a
    /// PolylineShape, is wrapped and given to the text processor. The same element is inserted at
    /// the front of the first line's objects, through nodeTools, which is this context.
    /// </summary>
    public void WrapCurrentPage()
    {
        if (this.PageState.IsInitialized())
        {
            return;
        }
        PolylineShape polyline = (PolylineShape)this.PageState.GetCanvas();
        ParseResult combined = ShapeOps.CombineWithOperator(polyline.GetOwner(), new ParseResult[]
        {
            polyline
        });
        this.textProcessor.AddItem(combined);
        this.track.nodeTools.PageState.GetLines()[0].GetObjects().Insert(0, combined);
    }

    /// <summary>
    /// Changes the context level and keeps both stacks one entry per level. The optional start
    /// notice goes out before the change and the finish notice after it. The same level returns at
    /// once. Each call pushes or pops exactly one entry on each stack; the callers shown change the
    /// level by one.
    /// </summary>
    public void SwitchContext(int handoutIndex, bool flag)
    {
        ValidationHelpers.ThrowIfNull(handoutIndex, "handoutIndex");
        if (this.ContextLevel == handoutIndex)
        {
            return;
        }
        int previous = this.ContextLevel;
        if (flag)
        {
            this.NotifyReactionHandlers(null, ReactionHandler.ReactionMode.ReactOnContextSwitchingStart, handoutIndex);
        }
        this.SetContextLevelValue(handoutIndex);
        if (handoutIndex > previous)
        {
            // Going up: the new emitter snapshots the current one with the track flags, and the
            // new font descriptor copies the current font's bounds. Both become current.
            this.track.SetDocument(new StateSnapshot(this.emitters.Peek(), this.track.GetFlags()));
            this.emitters.Push(this.track.GetDocument());
            BoundsCopier copier = new BoundsCopier(this.fonts.Peek());
            this.settings.SetDocumentRef(copier);
            this.fonts.Push(copier);
        }
        else if (handoutIndex < previous)
        {
            // Going down: the flags are reset and both stacks are popped, and the entries beneath
            // become the track document and settings font again.
            this.track.ResetFlags();
            this.emitters.Pop();
            this.track.SetDocument(this.emitters.Peek());
            this.fonts.Pop();
            this.settings.SetDocumentRef(this.fonts.Peek());
            // Leaving a hidden block ends hiding. Its pending objects are placed now, unless the
            // context is collapsed, in which case RenderSubLayout collects them.
            if (this.isHidden)
            {
                this.isHidden = false;
                if (!this.isCollapsed)
                {
                    this.FlushPending();
                }
            }
        }
        if (handoutIndex < 0)
        {
            throw new ArgumentException(StringDecoder2.GetString(1579505248) + handoutIndex);
        }
        if (flag)
        {
            this.NotifyReactionHandlers(null, ReactionHandler.ReactionMode.ReactOnContextSwitchingFinish, handoutIndex);
        }
    }

    /// <summary>
    /// Gives every pending LayoutBox the block anchor and stored size, then aligns all pending
    /// objects, empties the list and sets the anchor to null. Items that are not LayoutBox are
    /// aligned unchanged.
    /// </summary>
    public void FlushPending()
    {
        foreach (ParseResult item in this.pendingObjects)
        {
            if (!(item is LayoutBox))
            {
                continue;
            }
            LayoutBox box = (LayoutBox)item;
            box.GetContainer().X = this.margin.X;
            box.GetContainer().Y = this.margin.Y;
            box.SetSize(new SizeF(this.size.Width, this.size.Height));
        }
        this.AlignObjects(this.pendingObjects);
        this.pendingObjects.Clear();
        this.margin = null;
    }

    public void ResetFlags()
    {
        this.track.ResetFlags();
    }

    /// <summary>
    /// Reports whether the current top-of-stack document is enabled; SetFlag sets the same value.
    /// </summary>
    public bool IsEmitterEnabled()
    {
        return this.track.GetDocument().IsEnabled;
    }

    /// <summary>
    /// The setter goes through SwitchContext with notifications turned on, so a change here pushes
    /// or pops the stacks.
    /// </summary>
    public int ContextLevel
    {
        get
        {
            return this.contextLevel;
        }
        set
        {
            this.SwitchContext(value, true);
        }
    }

    /// <summary>
    /// Applies the tier and then the default scale; ApplyAlignment may already have applied the
    /// scale once.
    /// </summary>
    public void AddAlignedItem(Tier alignment)
    {
        ValidationHelpers.ThrowIfNull(alignment, "alignment");
        this.ApplyAlignment(alignment);
        this.settings.ApplyDefaultScale();
    }

    /// <summary>
    /// For Legacy on a page with content, the pending lines are flushed and the cursor is moved
    /// before the fit mode changes. Other tiers apply the default scale only when the cursor Y is
    /// not exactly 0.
    /// </summary>
    public void ApplyAlignment(Tier alignment)
    {
        if (alignment == Tier.Legacy && !this.Page.IsEmpty())
        {
            this.ClearBlocks(true);
            this.track.GetCursorAtEnd();
        }
        this.settings.SetFitMode(alignment);
        if (alignment != Tier.Legacy && !this.CursorPosition.Y.Equals(0f))
        {
            this.settings.ApplyDefaultScale();
        }
    }

    public IList<ParseResult> GetItems()
    {
        return this.textProcessor.GetItems();
    }

    /// <summary>
    /// Copies the column width and height into the sidebar width and height settings.
    /// </summary>
    public void CopyMargins()
    {
        this.settings.SetSidebarWidth(this.settings.GetColumnWidth());
        this.settings.SetSidebarHeight(this.settings.GetColumnHeight());
    }

    public float Indent
    {
        get
        {
            return this.settings.GetBorderWidth();
        }
        // The cursor's at-start state is read before the width changes. If it was at the start, it
        // is moved to bleed plus the new width on the same line. Example: bleed 10, new width 5
        // gives X = 15.
        set
        {
            bool atStart = this.track.IsCursorAtStart();
            this.settings.SetBorderWidth(value);
            if (atStart)
            {
                FloatPoint2 pos = new FloatPoint2(this.settings.GetBleed() + this.settings.GetBorderWidth(), this.track.GetCursor().Y);
                this.track.AttachCursor(pos);
            }
        }
    }

    public float TopInset
    {
        get
        {
            return this.settings.ComputeTopInset();
        }
    }

    /// <summary>
    /// Reads and writes the settings' sidebar width, the same value AlignRight uses as the usable
    /// width.
    /// </summary>
    public float Height
    {
        get
        {
            return this.settings.GetSidebarWidth();
        }
        set
        {
            this.settings.SetSidebarWidth(value);
        }
    }

    /// <summary>
    /// The settings' bleed, which is the base X for Indent and IsAtLeftEdge.
    /// </summary>
    public float Left
    {
        get
        {
            return this.settings.GetBleed();
        }
        set
        {
            this.settings.SetBleed(value);
        }
    }

    public float GetFloat(string name)
    {
        return this.settings.GetValue(name);
    }

    public void SetFloat(string name, float value)
    {
        this.settings.SetValue(name, value);
    }

    public void SetBool(string name, bool value)
    {
        this.settings.AddTextElement(name, value);
    }

    public string GetText()
    {
        return this.settings.GetStoredText();
    }

    public void SetSpacing(float spacing, bool flag)
    {
        this.settings.AddSizedElement(spacing, flag);
    }

    public void SetWidth(float width)
    {
        this.settings.ApplyFontSize(width);
    }

    public float FontSize
    {
        get
        {
            return this.settings.GetStoredSize();
        }
    }

    public void SetFontStyle(FontStyle style, bool flag)
    {
        this.settings.AddStyledElement(style, flag);
    }

    public FontStyle FontStyle
    {
        get
        {
            return this.settings.GetStoredStyle();
        }
    }

    public void SetAlignment(string name)
    {
        this.settings.ApplyColorByName(name);
    }

    public RgbaColor Brush
    {
        get
        {
            return this.settings.GetDocument();
        }
        set
        {
            this.settings.SetPageColor(value);
        }
    }

    /// <summary>
    /// Applies the settings' current text element.
    /// </summary>
    public void ApplyPen()
    {
        this.settings.GetTextElement().Apply();
    }

    /// <summary>
    /// Pair with EndLayout: the track captures its bounds here and restores them there.
    /// </summary>
    public void BeginLayout()
    {
        this.track.CaptureBounds();
    }

    public void EndLayout()
    {
        this.track.RestoreBounds();
    }

    public IDictionary<string, RgbaColor> GetResources()
    {
        return this.settings.CopyColors();
    }

    public FontStyle FontStyleValue
    {
        get
        {
            return this.settings.GetFootnoteStyle();
        }
        set
        {
            this.settings.SetFootnoteStyle(value);
        }
    }

    public bool HasFontData
    {
        get
        {
            return this.DocumentMetrics.HasData();
        }
    }

    /// <summary>
    /// Queues a pending delta on the track; the value is not applied here.
    /// </summary>
    public void SetLeading(float level, bool flag)
    {
        this.track.QueuePendingDelta(level, flag);
    }

    /// <summary>
    /// Pushes onto the track's accumulator, and ResetScale pops it. ScaleX reads the top entry and
    /// ScaleY the sum of all entries.
    /// </summary>
    public void SetScale(float scale)
    {
        this.track.GetAccumulator().Push(scale);
    }

    public void ResetScale()
    {
        this.track.GetAccumulator().Pop();
    }

    public float ScaleX
    {
        get
        {
            return this.track.GetAccumulator().Peek();
        }
    }

    public float ScaleY
    {
        get
        {
            return this.track.GetAccumulator().Sum();
        }
    }

    /// <summary>
    /// Returns whatever the track's TakeAccumulated gives, so each read calls it again.
    /// </summary>
    public float Rotation
    {
        get
        {
            return this.track.TakeAccumulated();
        }
    }

    /// <summary>
    /// Copies the locked, hidden and dirty flags into the track's own flags object.
    /// </summary>
    public void CopyTransform(ContentFlags flags)
    {
        ContentFlags target = this.track.GetFlags();
        target.SetIsLocked(flags.GetIsLocked());
        this.track.GetFlags().SetIsHidden(flags.GetIsHidden());
        this.track.GetFlags().SetIsDirty(flags.GetIsDirty());
    }

    public NameLists Clip
    {
        get
        {
            return this.clip;
        }
        set
        {
            this.clip = value;
        }
    }

    /// <summary>
    /// False when no text processor was given, as with the second constructor.
    /// </summary>
    public bool IsActive
    {
        get
        {
            if (this.textProcessor != null)
            {
                return this.textProcessor.IsActive;
            }
            return false;
        }
    }

    /// <summary>
    /// True when X is exactly the bleed or the bleed plus the border width. Both comparisons are
    /// always evaluated, and floats are compared exactly.
    /// </summary>
    public bool IsAtLeftEdge(FloatPoint2 targetPosition)
    {
        return targetPosition.X == this.settings.GetBleed() | targetPosition.X == this.settings.GetBleed() + this.settings.GetBorderWidth();
    }

    public bool IsPaused
    {
        get
        {
            return this.isPaused;
        }
        set
        {
            this.isPaused = value;
        }
    }

    public SettingsStore2 Counters
    {
        get
        {
            return this.counters;
        }
    }

    public SettingsStore2 LazyCounters
    {
        get
        {
            if (this.lazyCounters == null)
            {
                this.lazyCounters = new SettingsStore2();
            }
            return this.lazyCounters;
        }
    }

    public bool IsOpen
    {
        get
        {
            return this.isOpen;
        }
        set
        {
            this.isOpen = value;
        }
    }

    public bool IsDirty
    {
        get
        {
            return this.isDirty;
        }
        set
        {
            this.isDirty = value;
        }
    }

    /// <summary>
    /// Opens a centered column one level deeper with appending on. It sends the processor a
    /// formatted string carrying 0.7 times the font size, for example 7 for size 10. It then breaks
    /// the line, unmarks the page and pushes Center so that EndColumn can restore the earlier
    /// justification.
    /// </summary>
    public void BeginColumn()
    {
        int presentIndex = this.ContextLevel;
        this.ContextLevel = presentIndex + 1;
        this.isAppending = true;
        this.textProcessor.ProcessText(string.Format(StringDecoder2.GetString(1579505196), 0.7 * (double)this.FontSize), string.Empty);
        this.BreakLine(true);
        this.Page.SetMarked(false);
        this.PushJustification(TextAlignment4.Center);
        this.SetJustification(TextAlignment4.Center);
    }

    /// <summary>
    /// Closes what BeginColumn opened: the level drops, the line breaks, and the justification
    /// saved before Center is restored. The same scaled string is then sent again.
    /// </summary>
    public void EndColumn()
    {
        int presentIndex = this.ContextLevel;
        this.ContextLevel = presentIndex - 1;
        this.BreakLine(true);
        this.SetJustification(this.LastJustification);
        this.isDirty = false;
        this.textProcessor.ProcessText(string.Format(StringDecoder2.GetString(1579505196), 0.7 * (double)this.FontSize), string.Empty);
    }

    /// <summary>
    /// Lays out the text in a collapsed, hidden block at the given position and returns the objects
    /// it produced. Collapsing keeps the anchor fixed at the position, and when the level drops the
    /// hidden block ends without FlushPending. The caller receives the pending objects and the list
    /// is cleared.
    /// </summary>
    public List<ParseResult> RenderSubLayout(string text, FloatPoint2 position)
    {
        this.track.AttachCursor(position);
        this.isCollapsed = true;
        this.Margin = this.CursorPosition;
        this.Padding = new FloatPoint2(0f, 0f);
        this.Size = new SizeF(0f, 0f);
        this.BeginBlock(0f, 0f, true);
        this.textProcessor.ExpandLines(new List<string>
        {
            text
        });
        int level = this.ContextLevel;
        this.ContextLevel = level - 1;
        this.isCollapsed = false;
        List<ParseResult> result = new List<ParseResult>();
        result.AddRange(this.PendingObjects);
        this.PendingObjects.Clear();
        return result;
    }

    /// <summary>
    /// Reads the "ShapeCount" counter, stores it plus one, and builds a list from text carrying the
    /// value read. The first call uses 1, the next 2.
    /// </summary>
    public ListHandler NextNumberedItem()
    {
        int value = int.Parse(this.counters.Get("ShapeCount"));
        this.counters.Set("ShapeCount", value + 1);
        return new ListHandler(new TextFlowBuilder(this).ParseElements("_x0020_PULIDIL$expand_$collapse-" + value.ToString() + StringDecoder2.GetString(1580704161), this.textProcessor.Busy()));
    }

    /// <summary>
    /// Moves the list so its right end reaches bleed plus sidebar width. Example: bleed 20, width
    /// 400, span 100, cursor X 250 gives a shift of 70. With no room, the line breaks instead.
    /// Right justification is used only while the list is aligned, and the earlier justification is
    /// then restored.
    /// </summary>
    public void AlignRight(ListHandler list)
    {
        float offset = this.settings.GetBleed() + this.settings.GetSidebarWidth() - LayoutUtils.GetHorizontalSpan(list) - this.track.GetCursor().X;
        if (offset > 0f)
        {
            LayoutUtils.MoveRight(list, offset);
        }
        else
        {
            this.BreakLine(true);
        }
        this.PushJustification(TextAlignment4.RightJustified);
        this.SetJustification(TextAlignment4.RightJustified);
        this.AlignObjects(LayoutUtils.WrapInList(list));
        this.BreakLine(true);
        this.SetJustification(this.LastJustification);
    }

    /// <summary>
    /// Reuses an existing store if there is one. Every key is reset to 0 except "ShapeCount", which
    /// starts at 1 for NextNumberedItem.
    /// </summary>
    private void InitCounters()
    {
        this.counters = (this.counters ?? new SettingsStore2());
        this.counters.Set("X", 0);
        this.counters.Set("IdManager", 0);
        this.counters.Set("dataTypes", 0);
        this.counters.Set("fontNames", 0);
        this.counters.Set(StringDecoder2.GetString(1579505377), 0);
        this.counters.Set("ShapeCount", 1);
    }

    /// <summary>
    /// One factory taken from the shared provider when the type is first used; every instance
    /// creates its parts through it.
    /// </summary>
    private static readonly ElementFactory elementFactory = SharedState.GetInstance().GetProvider();
}
