/*
 * Fronts a layout mode and a layout engine as a document view. Text, font, colour, spacing and
 * scale calls are passed to them, and drawing nodes (curves, ellipses, rounded frames, lines,
 * images, text blocks) are built at the engine's current position through one shared graphics
 * factory. Nesting is an integer context backed by two paired stacks, value containers and layout
 * layers, which SetContext pushes or pops one level at a time, with listeners told before and
 * after. The shape builders share origin and extentSize: unless measuring or suspended, each
 * resets them to the current position, and BeginBatch later stamps them onto pending groups and
 * commits those groups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class CacheHost : IDocumentView
{
    /// <summary>
    /// Receives nodes through AddToDocument and InsertSymbol and is asked for items and attachment
    /// state. Only the first constructor assigns it, so after the second constructor IsHostAttached
    /// returns false.
    /// </summary>
    private HostView host;

    internal readonly FormatSelector pageLayout = new FormatSelector();

    internal readonly ColumnLabelFormatter2 itemDefaults = new ColumnLabelFormatter2();

    private StringMap settings;

    private StringMap defaultSettings;

    private bool isCapturing;

    private bool isSkipping;

    private bool isSuspended;

    private bool isMeasuring;

    private PointCoord origin;

    private PointCoord imageOffset;

    private bool isRecording;

    private bool isFrozen;

    private bool isBusy;

    private bool isSelectionHidden;

    private bool isReadOnly;

    /// <summary>
    /// Filled by AddListener. NotifyListeners walks it from the newest entry back, and
    /// RemoveFinishedListeners drops entries whose bual() is true.
    /// </summary>
    private readonly List<Listener> listeners;

    /// <summary>
    /// Mark stack, created on the first PushMark and capped at twelve entries. LastMark, PopMark
    /// and MarkCount treat a null list as empty.
    /// </summary>
    private List<ListItem> marks;

    /// <summary>
    /// Nodes waiting for BeginBatch, which places the GroupNode4 entries, commits the list and
    /// clears it. ShowMessage drains the list itself instead.
    /// </summary>
    private List<CommandResult> pendingItems;

    private PageView pageView;

    /// <summary>
    /// Current nesting depth, changed only through SetContext. Each increase pushes one entry on
    /// valueStack and layoutStack, and each decrease pops one from both.
    /// </summary>
    private int context;

    private DefaultMode mode;

    private LayoutEngine4 engine;

    /// <summary>
    /// Starts at -1 by -1. Shape builders reset it to SizeF.Empty when they take a new origin, and
    /// BeginBatch copies it onto pending groups.
    /// </summary>
    private SizeF extentSize = new SizeF(-1f, -1f);

    /// <summary>
    /// Paired with layoutStack: both start with one base entry from a constructor and grow or
    /// shrink together in SetContext, where each pushed container is the one just handed to the
    /// engine.
    /// </summary>
    private Stack<IAnimatedValues> valueStack = new Stack<IAnimatedValues>();

    private Stack<LayoutBase2> layoutStack = new Stack<LayoutBase2>();

    /// <summary>
    /// Justification stack, created on the first AddJustification. PopJustification falls back to
    /// Alignment7.FullyJustified once it is empty.
    /// </summary>
    private IList<Alignment7> justifications;

    private bool paused;

    private bool isEditing;

    private PrinterInfo printer;

    private bool isScrolling;

    /// <summary>
    /// Static, so every instance builds its curves, straight segments, images and text blocks
    /// through this one factory.
    /// </summary>
    private static readonly IGraphicsFactory Factory = AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34();

    /// <summary>
    /// Builds a fresh base: one utd layer on layoutStack, one DefaultBodyContainer on valueStack,
    /// and an engine over both whose gphu points back to this view. Context(0) changes nothing here
    /// because context already starts at 0, so no listener is notified. InitializeSettings runs
    /// last so the counters exist before any CreateNumberedItem call.
    /// </summary>
    public CacheHost(HostView hostView)
    {
        host = hostView;
        listeners = new List<Listener>();
        utd layer = new utd();
        layoutStack.Push(layer);
        mode = new DefaultMode(layer);
        DefaultBodyContainer container = new DefaultBodyContainer();
        valueStack.Push(container);
        engine = new LayoutEngine4(mode, container);
        engine.gphu = this;
        engine.gpjy(new deu(engine, mode, new smg(mode)));
        Context(0);
        pageView = new PageView(engine, mode, 0);
        pendingItems = new List<CommandResult>();
        InitializeSettings();
    }

    /// <summary>
    /// Wraps an existing mode and engine, both checked by Guard3 before use. The stacks are seeded
    /// from what the engine and mode already hold (gpjf and bsqa), so later context switches build
    /// on their present state.
    /// </summary>
    public CacheHost(DefaultMode layoutMode, LayoutEngine4 layoutEngine)
    {
        listeners = new List<Listener>();
        Guard3.cyem(layoutMode, StringTable5.Lookup(-843791608));
        Guard3.cyem(layoutEngine, StringTable5.Lookup(-843791592));
        mode = layoutMode;
        engine = layoutEngine;
        engine.gphu = this;
        valueStack.Push(engine.gpjf());
        layoutStack.Push(mode.bsqa());
        engine.gpjy(new deu(engine, mode, new smg(mode)));
        Context(0);
        pageView = new PageView(engine, mode, 0);
        pendingItems = new List<CommandResult>();
        InitializeSettings();
    }

    public string Text()
    {
        return mode.bspk();
    }

    /// <summary>
    /// Passes the value to bsox and also to bsqt with true, the same mode call that SetFlag makes
    /// with a caller-chosen flag.
    /// </summary>
    public void Text(string value)
    {
        mode.bsox(value);
        mode.bsqt(value, true);
    }

    public string GetDocumentTitle()
    {
        return mode.bsou();
    }

    /// <summary>
    /// Writes the title into the mode twice, through bsov and bsqn. GetDocumentTitle reads only
    /// bsou.
    /// </summary>
    public void SetDocumentTitle(string value)
    {
        mode.bsov(value);
        mode.bsqn(value);
    }

    public string Language()
    {
        return mode.bsqc();
    }

    /// <summary>
    /// Writes through bsqd and bsqo while the getter reads bsqc. CreateTextBlock and
    /// CreateDecoration pass Language() on to the factory.
    /// </summary>
    public void Language(string value)
    {
        mode.bsqd(value);
        mode.bsqo(value);
    }

    public ContentBuffer Ruler()
    {
        return engine.gpil();
    }

    public bool Paused()
    {
        return paused;
    }

    public void Paused(bool value)
    {
        paused = value;
    }

    /// <summary>
    /// Rebuilds the mode as a PageLayoutParser over the current top layout layer and the given
    /// lines, then builds a new engine with its gphu back-link and a new page view at 0. Only the
    /// top of valueStack is replaced, with the new engine's container. Deeper entries, layoutStack,
    /// the context value and pendingItems stay as they were.
    /// </summary>
    public void ReplaceDocument(List<string> lines)
    {
        mode = new PageLayoutParser(mode.bsqa(), lines);
        engine = new LayoutEngine4(mode, new DefaultBodyContainer());
        engine.gphu = this;
        engine.gpjy(new deu(engine, mode, new smg(mode)));
        pageView = new PageView(engine, mode, 0);
        valueStack.Pop();
        valueStack.Push(engine.gpjf());
    }

    public void AddJustification(Alignment7 justification)
    {
        if (justifications == null)
        {
            justifications = new List<Alignment7>();
        }
        justifications.Add(justification);
    }

    /// <summary>
    /// Builds a curve through three points given relative to the engine position, with each y
    /// subtracted from position.ggjl. From position (100, 200) with points (0,0), (10,20) and
    /// (30,0), the path runs from (100,200) via (110,180) to (130,200). The path uses the given
    /// colour, but the group is made in ForeColor() and anchored at the position with size 0 by 0.
    /// </summary>
    public CommandResult CreateCurve(float x1, float y1, float x2, float y2, float x3, float y3, Color2 color)
    {
        PointCoord position = engine.gpim();
        // Unless measuring or suspended, a new drawing starts a new frame: origin moves to the
        // current position and extentSize empties. Otherwise the frame set earlier is kept for
        // BeginBatch.
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(position.ggjk, position.ggjl);
            extentSize = SizeF.Empty;
        }
        float startX = x1 + position.ggjk;
        float startY = 0f - y1 + position.ggjl;
        float controlX = x2 + position.ggjk;
        float controlY = 0f - y2 + position.ggjl;
        float endX = x3 + position.ggjk;
        float endY = 0f - y3 + position.ggjl;
        CurveNode curve = Factory.CreatePath(startX, startY, controlX, controlY, endX, endY, color);
        GroupNode4 group = (GroupNode4)ElementFactory7.CreateShape(this, ForeColor(), false, curve);
        group.fxhq(new PointCoord(position.ggjk, position.ggjl));
        group.fxho(new SizeF(0f, 0f));
        return group;
    }

    /// <summary>
    /// Builds its outline with TextUtils.CreateEllipseInBounds from the current position and one
    /// size value, grouped in the given colour. filled defaults to false here.
    /// </summary>
    public CommandResult CreateStyledRun(float size, Color2 color, bool filled = false)
    {
        PointCoord position = engine.gpim();
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(position.ggjk, position.ggjl);
            extentSize = SizeF.Empty;
        }
        List<CommandResult> list = TextUtils.CreateEllipseInBounds(position.ggjk, position.ggjl, size, color);
        GroupNode4 group = (GroupNode4)ElementFactory7.CreateShape(this, color, filled, list.ToArray());
        group.fxhq(new PointCoord(position.ggjk, position.ggjl));
        group.fxho(new SizeF(0f, 0f));
        return group;
    }

    /// <summary>
    /// Same flow as CreateStyledRun, but takes separate width and height through
    /// TextUtils.CreateEllipseCurves, and filled defaults to true.
    /// </summary>
    public CommandResult CreateEllipse(float width, float height, Color2 color, bool filled = true)
    {
        PointCoord position = engine.gpim();
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(position.ggjk, position.ggjl);
            extentSize = SizeF.Empty;
        }
        List<CommandResult> list = TextUtils.CreateEllipseCurves(position.ggjk, position.ggjl, width, height, color);
        GroupNode4 group = (GroupNode4)ElementFactory7.CreateShape(this, color, filled, list.ToArray());
        group.fxhq(new PointCoord(position.ggjk, position.ggjl));
        group.fxho(new SizeF(0f, 0f));
        return group;
    }

    /// <summary>
    /// Draws a rounded rectangle centred on the engine position, or half of one. Straight sides
    /// come from CreateGradient with four coordinates, and each corner from CreatePath whose
    /// control point is the bounding-box corner. A null or empty side gives the full outline and
    /// each recognised side string gives one half. An unrecognised string adds nothing, and the
    /// method returns null.
    /// </summary>
    public CommandResult CreateFramedText(float width, float height, string side, Color2 color)
    {
        PointCoord center = engine.gpim();
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(center.ggjk, center.ggjl);
            extentSize = SizeF.Empty;
        }
        // Flat shapes (height under half the width) take two thirds of the height as corner
        // radius, others a quarter of the width. Width 100, height 40: ratio 0.4, radius about
        // 26.67, straight width about 46.67, straight height clamped to 0. Width 100, height 80:
        // radius 25, straight parts 50 by 30.
        float radius = ((height / width < 0.5f) ? (2f * height / 3f) : (width / 4f));
        // Clamping at zero lets the radius pass half a side. The straight segments on that side
        // are then skipped by the > 0 checks, leaving only corners.
        float innerWidth = Math.Max(width - 2f * radius, 0f);
        float innerHeight = Math.Max(height - 2f * radius, 0f);
        List<CommandResult> list = new List<CommandResult>();
        // The full outline goes round in this order: edge at lower ggjl, corner, edge at higher
        // ggjk, corner, edge at higher ggjl, corner, edge at lower ggjk, corner. Consecutive
        // pieces share end points.
        if (string.IsNullOrEmpty(side))
        {
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk - innerWidth / 2f,
                    center.ggjl - innerHeight / 2f - radius,
                    center.ggjk + innerWidth / 2f,
                    center.ggjl - innerHeight / 2f - radius
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk + innerWidth / 2f, center.ggjl - innerHeight / 2f - radius, center.ggjk + innerWidth / 2f + radius, center.ggjl - innerHeight / 2f - radius, center.ggjk + innerWidth / 2f + radius, center.ggjl - innerHeight / 2f, color));
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl - innerHeight / 2f,
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl + innerHeight / 2f
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk + innerWidth / 2f + radius, center.ggjl + innerHeight / 2f, center.ggjk + innerWidth / 2f + radius, center.ggjl + innerHeight / 2f + radius, center.ggjk + innerWidth / 2f, center.ggjl + innerHeight / 2f + radius, color));
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk + innerWidth / 2f,
                    center.ggjl + innerHeight / 2f + radius,
                    center.ggjk - innerWidth / 2f,
                    center.ggjl + innerHeight / 2f + radius
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk - innerWidth / 2f, center.ggjl + innerHeight / 2f + radius, center.ggjk - innerWidth / 2f - radius, center.ggjl + innerHeight / 2f + radius, center.ggjk - innerWidth / 2f - radius, center.ggjl + innerHeight / 2f, color));
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl + innerHeight / 2f,
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl - innerHeight / 2f
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk - innerWidth / 2f - radius, center.ggjl - innerHeight / 2f, center.ggjk - innerWidth / 2f - radius, center.ggjl - innerHeight / 2f - radius, center.ggjk - innerWidth / 2f, center.ggjl - innerHeight / 2f - radius, color));
        }
        else if (side.Equals(StringTable5.Lookup(-844752831)))
        {
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl,
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl + innerHeight / 2f
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk + innerWidth / 2f + radius, center.ggjl + innerHeight / 2f, center.ggjk + innerWidth / 2f + radius, center.ggjl + innerHeight / 2f + radius, center.ggjk + innerWidth / 2f, center.ggjl + innerHeight / 2f + radius, color));
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk + innerWidth / 2f,
                    center.ggjl + innerHeight / 2f + radius,
                    center.ggjk - innerWidth / 2f,
                    center.ggjl + innerHeight / 2f + radius
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk - innerWidth / 2f, center.ggjl + innerHeight / 2f + radius, center.ggjk - innerWidth / 2f - radius, center.ggjl + innerHeight / 2f + radius, center.ggjk - innerWidth / 2f - radius, center.ggjl + innerHeight / 2f, color));
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl + innerHeight / 2f,
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl
                }));
            }
        }
        else if (side.Equals(StringTable5.Lookup(-844727583)))
        {
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl,
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl - innerHeight / 2f
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk - innerWidth / 2f - radius, center.ggjl - innerHeight / 2f, center.ggjk - innerWidth / 2f - radius, center.ggjl - innerHeight / 2f - radius, center.ggjk - innerWidth / 2f, center.ggjl - innerHeight / 2f - radius, color));
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk - innerWidth / 2f,
                    center.ggjl - innerHeight / 2f - radius,
                    center.ggjk + innerWidth / 2f,
                    center.ggjl - innerHeight / 2f - radius
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk + innerWidth / 2f, center.ggjl - innerHeight / 2f - radius, center.ggjk + innerWidth / 2f + radius, center.ggjl - innerHeight / 2f - radius, center.ggjk + innerWidth / 2f + radius, center.ggjl - innerHeight / 2f, color));
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl - innerHeight / 2f,
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl
                }));
            }
        }
        else if (side.Equals(StringTable5.Lookup(-844715329)))
        {
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk,
                    center.ggjl + innerHeight / 2f + radius,
                    center.ggjk - innerWidth / 2f,
                    center.ggjl + innerHeight / 2f + radius
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk - innerWidth / 2f, center.ggjl + innerHeight / 2f + radius, center.ggjk - innerWidth / 2f - radius, center.ggjl + innerHeight / 2f + radius, center.ggjk - innerWidth / 2f - radius, center.ggjl + innerHeight / 2f, color));
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl + innerHeight / 2f,
                    center.ggjk - innerWidth / 2f - radius,
                    center.ggjl - innerHeight / 2f
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk - innerWidth / 2f - radius, center.ggjl - innerHeight / 2f, center.ggjk - innerWidth / 2f - radius, center.ggjl - innerHeight / 2f - radius, center.ggjk - innerWidth / 2f, center.ggjl - innerHeight / 2f - radius, color));
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk - innerWidth / 2f,
                    center.ggjl - innerHeight / 2f - radius,
                    center.ggjk,
                    center.ggjl - innerHeight / 2f - radius
                }));
            }
        }
        else if (side.Equals(StringTable5.Lookup(-844728657)))
        {
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk,
                    center.ggjl - innerHeight / 2f - radius,
                    center.ggjk + innerWidth / 2f,
                    center.ggjl - innerHeight / 2f - radius
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk + innerWidth / 2f, center.ggjl - innerHeight / 2f - radius, center.ggjk + innerWidth / 2f + radius, center.ggjl - innerHeight / 2f - radius, center.ggjk + innerWidth / 2f + radius, center.ggjl - innerHeight / 2f, color));
            if (innerHeight > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl - innerHeight / 2f,
                    center.ggjk + innerWidth / 2f + radius,
                    center.ggjl + innerHeight / 2f
                }));
            }
            list.Add(Factory.CreatePath(center.ggjk + innerWidth / 2f + radius, center.ggjl + innerHeight / 2f, center.ggjk + innerWidth / 2f + radius, center.ggjl + innerHeight / 2f + radius, center.ggjk + innerWidth / 2f, center.ggjl + innerHeight / 2f + radius, color));
            if (innerWidth > 0f)
            {
                list.Add(Factory.CreateGradient(color, new float[4]
                {
                    center.ggjk + innerWidth / 2f,
                    center.ggjl + innerHeight / 2f + radius,
                    center.ggjk,
                    center.ggjl + innerHeight / 2f + radius
                }));
            }
        }
        // Only an unmatched side string leaves the list empty, since every matching branch adds at
        // least its corner curves.
        if (list.Count == 0)
        {
            return null;
        }
        // Unfilled, in the given colour, anchored at the centre with size 0 by 0.
        GroupNode4 group = (GroupNode4)ElementFactory7.CreateShape(this, color, false, list.ToArray());
        group.fxhq(new PointCoord(center.ggjk, center.ggjl));
        group.fxho(new SizeF(0f, 0f));
        return group;
    }

    public void SetStyle(string name, Color2 color)
    {
        mode.bsqe(name, color);
    }

    /// <summary>
    /// Places an image box at (position.ggjk, position.ggjl - height) with the given size, so the
    /// current position lies on the box edge at higher ggjl. The group gets size -1 by -1 and a
    /// translation computed from imageOffset and PageOrigin().
    /// </summary>
    public CommandResult PlaceImage(string path, float width, float height, IValueConverter3 converter)
    {
        Guard3.cyem(path, StringTable5.Lookup(-844749187));
        PointCoord position = engine.gpim();
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(position.ggjk, position.ggjl);
            extentSize = SizeF.Empty;
        }
        FontRecord3 record;
        GroupNode4 group;
        try
        {
            // Bytes come from the converter when one is given. Otherwise they come from the file
            // if it exists, or from TextUtils.ByteBuffer when it does not, so a missing path still
            // yields an image node.
            if (converter != null)
            {
                byte[] array = converter.Convert(this, new abnp(path)).gcfi();
                record = Factory.CreateImage(position.ggjk, position.ggjl - height, width, height, array);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(path);
                record = ((!fileInfo.Exists) ? Factory.CreateImage(position.ggjk, position.ggjl - height, width, height, TextUtils.ByteBuffer) : Factory.CreateImage(position.ggjk, position.ggjl - height, width, height, fileInfo));
            }
            // The brush takes the current origin and extentSize, which the check above may just
            // have reset.
            group = AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34().CreateBrush(origin, extentSize, record);
            group.fxhq(new PointCoord(position.ggjk, position.ggjl));
            // Translation only. The ggjk shift is PageOrigin().ggjk minus imageOffset.ggjk. The
            // ggjl shift is imageOffset.ggjl minus the bounds' ctcr() minus PageOrigin().ggjl. A
            // null imageOffset counts as 0. With imageOffset (5, 8), PageOrigin (10, 20) and
            // ctcr() 30, the offsets are 5 and -42.
            group.fxhk(new TransformMatrix2(1f, 0f, 0f, 1f, 0f - ((imageOffset == null) ? 0f : imageOffset.ggjk) + PageOrigin().ggjk, ((imageOffset == null) ? 0f : imageOffset.ggjl) - record.GetBounds().ctcr() - PageOrigin().ggjl));
            group.fxho(new SizeF(-1f, -1f));
        }
        catch (Exception ex)
        {
            throw new ParseException4(ex.Message, ex.InnerException);
        }
        return group;
    }

    /// <summary>
    /// Same placement as the sized overload, but width and height are the image's own pixel size,
    /// read by decoding it with System.Drawing.Image. Each decoded image and stream is disposed
    /// when its using block ends.
    /// </summary>
    public CommandResult PlaceImage(string path, IValueConverter3 converter)
    {
        Guard3.cyem(path, StringTable5.Lookup(-844749187));
        PointCoord position = engine.gpim();
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(position.ggjk, position.ggjl);
            extentSize = SizeF.Empty;
        }
        GroupNode4 group;
        try
        {
            FontRecord3 record;
            if (converter != null)
            {
                // The bytes are decoded only to read their size; the factory still receives the
                // raw bytes.
                byte[] array = converter.Convert(this, new abnp(path)).gcfi();
                using MemoryStream stream = new MemoryStream(array);
                using Image image = Image.FromStream(stream);
                record = Factory.CreateImage(position.ggjk, position.ggjl - (float)image.Height, image.Width, image.Height, array);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(path);
                if (fileInfo.Exists)
                {
                    using Image image = Image.FromFile(path);
                    record = Factory.CreateImage(position.ggjk, position.ggjl - (float)image.Height, image.Width, image.Height, fileInfo);
                }
                else
                {
                    using MemoryStream stream = new MemoryStream(TextUtils.ByteBuffer);
                    using Image image = Image.FromStream(stream);
                    record = Factory.CreateImage(position.ggjk, position.ggjl - (float)image.Height, image.Width, image.Height, TextUtils.ByteBuffer);
                }
            }
            group = AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34().CreateBrush(origin, extentSize, record);
            group.fxhq(new PointCoord(position.ggjk, position.ggjl));
            group.fxhk(new TransformMatrix2(1f, 0f, 0f, 1f, 0f - ((imageOffset == null) ? 0f : imageOffset.ggjk) + PageOrigin().ggjk, ((imageOffset == null) ? 0f : imageOffset.ggjl) - record.GetBounds().ctcr() - PageOrigin().ggjl));
            group.fxho(new SizeF(-1f, -1f));
        }
        catch (Exception ex)
        {
            throw new ParseException4(ex.Message, ex.InnerException);
        }
        return group;
    }

    /// <summary>
    /// Draws from the current position along the direction scaled by length, with the second
    /// component subtracted from ggjl. Direction (0.6, 0.8) with length 10 from (0, 100) ends at
    /// (6, 92). The direction is used as given, so a non-unit vector changes the drawn length.
    /// </summary>
    public CommandResult CreateLine(float directionX, float directionY, float length)
    {
        PointCoord position = engine.gpim();
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(position.ggjk, position.ggjl);
            extentSize = SizeF.Empty;
        }
        List<PointCoord> list = new List<PointCoord>();
        list.Add(new PointCoord(position.ggjk, position.ggjl));
        list.Add(new PointCoord(position.ggjk + length * directionX, position.ggjl - length * directionY));
        GroupNode4 group = (GroupNode4)ElementFactory7.CreateShape(this, ForeColor(), false, Factory.CreateGradient(ForeColor(), list.ToArray()));
        group.fxhq(new PointCoord(position.ggjk, position.ggjl));
        // Only an unfrozen view sets the group size to -1 by -1. A frozen view keeps whatever size
        // ElementFactory7 gave it.
        if (!isFrozen)
        {
            group.fxho(new SizeF(-1f, -1f));
        }
        return group;
    }

    /// <summary>
    /// Allowed only while frozen; otherwise ParseException4 is thrown before origin is touched.
    /// Both ends are offsets from the current position, with y values subtracted from
    /// position.ggjl, and no size is set on the group.
    /// </summary>
    public CommandResult CreateLine(float x1, float y1, float x2, float y2)
    {
        if (!isFrozen)
        {
            throw new ParseException4(StringTable5.Lookup(-843791564));
        }
        PointCoord position = engine.gpim();
        if (!isMeasuring && !isSuspended)
        {
            origin = new PointCoord(position.ggjk, position.ggjl);
            extentSize = SizeF.Empty;
        }
        CommandResult line = Factory.CreateGradient(ForeColor(), new float[4]
        {
            position.ggjk + x1,
            position.ggjl - y1,
            position.ggjk + x2,
            position.ggjl - y2
        });
        GroupNode4 group = (GroupNode4)ElementFactory7.CreateShape(this, ForeColor(), false, line);
        group.fxhq(new PointCoord(position.ggjk, position.ggjl));
        return group;
    }

    /// <summary>
    /// A new mark's level is one more than the number of marks of the same kind already stacked.
    /// With kinds A, B, A on the stack, pushing A gives level 3 and pushing B gives level 2. A
    /// thirteenth mark is refused with ArgumentException.
    /// </summary>
    public void PushMark(ListItem.ListItemKind kind)
    {
        if (marks == null)
        {
            marks = new List<ListItem>();
        }
        if (marks.Count == 12)
        {
            throw new ArgumentException(StringTable5.Lookup(-843791394));
        }
        int level = 1;
        foreach (ListItem item in marks)
        {
            if (item.GetKind() == kind)
            {
                level++;
            }
        }
        marks.Add(new ListItem(this, kind, level));
    }

    public void AddListener(Listener listener)
    {
        Guard3.cyem(listener, StringTable5.Lookup(-844419644));
        listeners.Add(listener);
    }

    /// <summary>
    /// The flag given to the engine is true only when neither measuring nor suspended, the same
    /// condition under which shape builders reset origin.
    /// </summary>
    public void CommitItems(List<CommandResult> items)
    {
        engine.gpih(items, !isMeasuring && !isSuspended);
    }

    /// <summary>
    /// Builds the text for nodeType and places it over either the engine position or the first
    /// GlyphBox among baseItem's children. baseItem is optional, but when given it must contain a
    /// GlyphBox, or ArgumentException is thrown. A reference size measured from the first character
    /// of a looked-up string in the current font is the base size when there is no baseItem.
    /// </summary>
    public CommandResult CreateDecoration(NodeTypeInfo nodeType, CommandResult baseItem)
    {
        Guard3.cyem(nodeType, StringTable5.Lookup(-843649671));
        CommandResult found = null;
        GlyphBox glyph = null;
        if (baseItem != null)
        {
            found = TextUtils.FindFirstOfType(TextUtils.GetChildList(baseItem), typeof(GlyphBox));
            if (!(found is GlyphBox))
            {
                throw new ArgumentException(StringTable5.Lookup(-843791469));
            }
            glyph = (GlyphBox)found;
        }
        FontMetrics5 metrics = mode.bspn();
        Triple2 reference = CharacterClassifier.bkak(StringTable5.Lookup(-844726322)[0], metrics);
        Triple2 baseSize = ((baseItem == null) ? reference : CharacterClassifier.bkak(glyph.ffxl()[0], glyph.ffxg()));
        PointCoord position = ((baseItem == null) ? engine.gpim() : glyph.ffxi());
        CommandResult result = Factory.CreateTextLayout(nodeType.bzts(), ForeColor(), position.ggjk, position.ggjl, Language(), metrics.fjwv(), metrics.fjwz(), Alignment4.pyei);
        Triple2 markSize = CharacterClassifier.bkak(nodeType.bzts()[0], metrics);
        // For bzsz the mark is centred over the whole baseItem width from TextUtils.GetWidth. The
        // other branches centre over the glyph size: base width 12 with mark width 4 shifts by 4.
        if (nodeType == NodeTypeInfo.bzsz)
        {
            TextUtils.ShiftX(result, (TextUtils.GetWidth(baseItem) - markSize.GetX()) / 2f);
        }
        else if (nodeType == NodeTypeInfo.bztk)
        {
            TextUtils.ShiftX(result, (baseSize.GetX() - markSize.GetX()) / 2f);
            // bztk marks are also moved in y by the base glyph's Z value.
            TextUtils.ShiftY(result, baseSize.GetZ());
        }
        else
        {
            // Other types are raised by however much the base glyph's Y exceeds the reference Y,
            // never lowered. Base 14 against reference 10 shifts by -4, and base 8 shifts by 0.
            TextUtils.ShiftX(result, (baseSize.GetX() - markSize.GetX()) / 2f);
            TextUtils.ShiftY(result, -Math.Max(baseSize.GetY() - reference.GetY(), 0f));
        }
        return result;
    }

    /// <summary>
    /// Tells the engine the current mark count first, then lets the last mark build the layout at
    /// the engine position. With no marks it throws InvalidOperationException after that engine
    /// call.
    /// </summary>
    public CommandResult CreateGroup(IList<CommandResult> items)
    {
        engine.gpit(MarkCount());
        if (LastMark() == null)
        {
            throw new InvalidOperationException(StringTable5.Lookup(-843789226));
        }
        return LastMark().BuildLayout(engine.gpim(), mode, items);
    }

    /// <summary>
    /// Copies items into a new array, so later changes to the caller's list do not reach the
    /// factory. It passes that array with four mode values, including bsom, the value PaddingLeft
    /// returns.
    /// </summary>
    public CommandResult WrapItems(IList<CommandResult> items)
    {
        Guard3.cyem(items, StringTable5.Lookup(-844751411));
        return Factory.__n03f59fcb1033d20fbec331cd(mode.bsnq(), mode.bsns(), mode.bsom(), mode.bson(), new List<CommandResult>(items).ToArray());
    }

    /// <summary>
    /// Builds a text block at the current position without resetting origin or extentSize, unlike
    /// the shape builders. The font name passed is Language() when the mode's bspk equals bsow,
    /// otherwise bspk itself.
    /// </summary>
    public CommandResult CreateTextBlock(string text)
    {
        Guard3.cyem(text, StringTable5.Lookup(-844785021));
        PointCoord position = engine.gpim();
        float x = position.ggjk;
        float y = position.ggjl;
        string fontName = ((mode.bspk() == mode.bsow()) ? Language() : mode.bspk());
        iko block = Factory.CreateTextBlock(text, ForeColor(), x, y, fontName, CurrentFontStyle(), CurrentFont().fjwz(), Alignment4.pyei);
        return block;
    }

    public void AddItem(CommandResult item)
    {
        engine.gpii(item);
    }

    /// <summary>
    /// Walks listeners from the newest back, and only those whose buam() equals reaction take part.
    /// The newest matching listener is called with item and level, and every older matching one
    /// only gets buak(true). The result therefore holds at most one node and is never null.
    /// Listeners that then report bual() are removed.
    /// </summary>
    public List<CommandResult> NotifyListeners(CommandResult item, Listener.gry reaction, int level)
    {
        List<CommandResult> list = null;
        int count = listeners.Count;
        if (count > 0)
        {
            bool handled = false;
            for (int index = listeners.Count - 1; index >= 0; index--)
            {
                Listener listener = listeners[index];
                if (listener.buam() != reaction)
                {
                    continue;
                }
                if (handled)
                {
                    listener.buak(true);
                    continue;
                }
                CommandResult result = listener.__n458b7f3c717134b28e6fcd22(item, level);
                handled = true;
                if (result != null)
                {
                    if (list == null)
                    {
                        list = new List<CommandResult>();
                    }
                    list.Add(result);
                }
            }
        }
        RemoveFinishedListeners();
        if (list != null)
        {
            return list;
        }
        return new List<CommandResult>();
    }

    /// <summary>
    /// Same dispatch as the overload above, for reactions called without a level.
    /// </summary>
    public List<CommandResult> NotifyListeners(CommandResult item, Listener.gry reaction)
    {
        List<CommandResult> list = null;
        int count = listeners.Count;
        if (count > 0)
        {
            bool handled = false;
            for (int index = listeners.Count - 1; index >= 0; index--)
            {
                Listener listener = listeners[index];
                if (listener.buam() != reaction)
                {
                    continue;
                }
                if (handled)
                {
                    listener.buak(true);
                    continue;
                }
                CommandResult result = listener.__n458b7f3c717134b28e6fcd22(item);
                handled = true;
                if (result != null)
                {
                    if (list == null)
                    {
                        list = new List<CommandResult>();
                    }
                    list.Add(result);
                }
            }
        }
        RemoveFinishedListeners();
        if (list != null)
        {
            return list;
        }
        return new List<CommandResult>();
    }

    /// <summary>
    /// Removes from the end backwards so RemoveAt never shifts an entry still to be checked.
    /// </summary>
    private void RemoveFinishedListeners()
    {
        if (listeners.Count == 0)
        {
            return;
        }
        for (int index = listeners.Count - 1; index >= 0; index--)
        {
            if (listeners[index].bual())
            {
                listeners.RemoveAt(index);
            }
        }
    }

    public Color2 GetStyle(string name)
    {
        return mode.bsqf(name);
    }

    public ListItem LastMark()
    {
        if (marks != null && marks.Count != 0)
        {
            return marks[marks.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Requires a mark: with none, LastMark returns null and this call throws
    /// NullReferenceException.
    /// </summary>
    public ListItem.ListItemKind LastMarkType()
    {
        return LastMark().GetKind();
    }

    /// <summary>
    /// Copies the engine position into a new PointCoord, so changing the result does not move the
    /// engine.
    /// </summary>
    public PointCoord CurrentPosition()
    {
        return new PointCoord(engine.gpim().ggjk, engine.gpim().ggjl);
    }

    public List<CommandResult> PendingItems()
    {
        return pendingItems;
    }

    public PageView GetPageView()
    {
        return pageView;
    }

    public int MarkCount()
    {
        if (marks != null)
        {
            return marks.Count;
        }
        return 0;
    }

    public FontMetrics5 CurrentFont()
    {
        return mode.bspj();
    }

    public void ResetLayout()
    {
        engine.gpjb();
    }

    public bool IsFrozen()
    {
        return isFrozen;
    }

    public void IsFrozen(bool value)
    {
        isFrozen = value;
    }

    public bool IsBusy()
    {
        return isBusy;
    }

    public void IsBusy(bool value)
    {
        isBusy = value;
    }

    public bool IsSelectionHidden()
    {
        return isSelectionHidden;
    }

    public void IsSelectionHidden(bool value)
    {
        isSelectionHidden = value;
    }

    public bool IsEditing()
    {
        return isEditing;
    }

    public void IsEditing(bool value)
    {
        isEditing = value;
    }

    public bool IsSuspended()
    {
        return isSuspended;
    }

    public void IsSuspended(bool value)
    {
        isSuspended = value;
    }

    public bool IsMeasuring()
    {
        return isMeasuring;
    }

    public void IsMeasuring(bool value)
    {
        isMeasuring = value;
    }

    public PointCoord Origin()
    {
        return origin;
    }

    public void Origin(PointCoord value)
    {
        origin = value;
    }

    public PointCoord ImageOffset()
    {
        return imageOffset;
    }

    public void ImageOffset(PointCoord value)
    {
        imageOffset = value;
    }

    public SizeF ExtentSize()
    {
        return extentSize;
    }

    public void ExtentSize(SizeF value)
    {
        extentSize = value;
    }

    public PointCoord PageOrigin()
    {
        return engine.gpio();
    }

    public bool IsRecording()
    {
        return isRecording;
    }

    public void IsRecording(bool value)
    {
        isRecording = value;
    }

    public bool IsReadOnly()
    {
        return isReadOnly;
    }

    public void IsReadOnly(bool value)
    {
        isReadOnly = value;
    }

    /// <summary>
    /// After engine.gpiw the page view is rebuilt on the same engine and mode. It keeps the old
    /// view's cmur() value in place of the 0 the constructors use.
    /// </summary>
    public void ClearSelection()
    {
        engine.gpiw();
        pageView = new PageView(engine, mode, pageView.cmur());
    }

    /// <summary>
    /// With updateSelection, the selection highlight is refreshed and the ruler's bims flag set
    /// before engine.gpix(false); without it only gpix runs.
    /// </summary>
    public void ShowView(bool updateSelection = true)
    {
        if (updateSelection)
        {
            UpdateSelectionHighlight(true);
            engine.gpil().bims(true);
        }
        engine.gpix(false);
    }

    public void RefreshView()
    {
        engine.gpjd();
    }

    public void FlushPending()
    {
        engine.gpjc();
    }

    /// <summary>
    /// Opens one nesting level at (x, y). The engine's gpji and gpjk are switched off while the
    /// context rises (pushing a container and a layer and notifying listeners) and while the
    /// position is set, then switched back on. isSuspended is set after the switch. When not
    /// measuring, origin and extentSize restart at the new position.
    /// </summary>
    public void EnterSubContext(float x, float y, bool suspend)
    {
        engine.gpji(false);
        engine.gpjk(false);
        Context(Context() + 1);
        engine.gpip(new PointCoord(x, y));
        engine.gpji(true);
        engine.gpjk(true);
        isSuspended = suspend;
        if (!isMeasuring)
        {
            origin = new PointCoord(CurrentPosition().ggjk, CurrentPosition().ggjl);
            extentSize = SizeF.Empty;
        }
    }

    /// <summary>
    /// Drops the top entry and returns the new top. With [Center, RightJustified] it removes
    /// RightJustified and returns Center. An empty or absent stack, before or after the removal,
    /// yields FullyJustified.
    /// </summary>
    public Alignment7 PopJustification()
    {
        if (justifications != null && justifications.Count != 0)
        {
            justifications.RemoveAt(justifications.Count - 1);
            if (justifications.Count > 0)
            {
                return justifications[justifications.Count - 1];
            }
            return Alignment7.FullyJustified;
        }
        return Alignment7.FullyJustified;
    }

    public ListItem PopMark()
    {
        if (marks == null || marks.Count == 0)
        {
            return null;
        }
        int index = marks.Count - 1;
        ListItem result = marks[index];
        marks.RemoveAt(index);
        return result;
    }

    public Alignment7 Justification()
    {
        return engine.gpij();
    }

    public void Justification(Alignment7 value)
    {
        engine.gpje(value);
    }

    private void SetContextValue(int value)
    {
        context = value;
    }

    /// <summary>
    /// Acts on engine.gpjf(), the container SetContext pushes onto valueStack for the current
    /// level.
    /// </summary>
    public void SetAutoFit(bool value)
    {
        engine.gpjf().__n91a3bf78a8cd305d7a15e315(value);
    }

    public bool IsDirty()
    {
        return mode.bsor();
    }

    public void SetDirty(bool value)
    {
        mode.bsql(value);
    }

    /// <summary>
    /// Sets basy on the engine's selection object and collects its nodes. It then removes oi and
    /// SymbolNode entries and sends the rest to the host as one brush. Nothing is added when the
    /// list ends up empty.
    /// </summary>
    public void UpdateSelectionHighlight(bool enable = true)
    {
        engine.gpjx().basy(enable);
        List<CommandResult> list = new List<CommandResult>();
        engine.gpjx().basf(list, true);
        TextUtils.RemoveOfType(list, typeof(oi));
        TextUtils.RemoveOfType(list, typeof(SymbolNode));
        if (list.Count != 0)
        {
            AddToDocument(AppContext2.fzhg().__n0ad9d08ad6cacfc947e8ed34().CreateBrush(list.ToArray()));
        }
    }

    public void AddToDocument(CommandResult item)
    {
        host.__n5d4d25d758afbfa02e90253f(item);
    }

    public void RefreshDisplay()
    {
        UpdateSelectionHighlight(true);
        engine.gpjx().bash();
    }

    public void ResetSelection()
    {
        engine.gpjx().basz();
    }

    /// <summary>
    /// Acts only when the page view's cmuu() is false, and requires cmuh() to be an ImageElement6
    /// for the cast. The image is wrapped in a shape of its own colour, sent to the host, and
    /// inserted at index 0 of the first item buffer. engine.gphu is this view, so that buffer
    /// belongs to the same page view.
    /// </summary>
    public void InsertSymbol()
    {
        if (!GetPageView().cmuu())
        {
            ImageElement6 image = (ImageElement6)GetPageView().cmuh();
            Color2 color = image.ggee();
            CommandResult[] array = new CommandResult[1] { image };
            CommandResult shape = ElementFactory7.CreateShape(color, array);
            host.__n5d4d25d758afbfa02e90253f(shape);
            List<ItemBuffer> list = engine.gphu.GetPageView().cmul();
            list[0].GetItems().Insert(0, shape);
        }
    }

    /// <summary>
    /// An unchanged value does nothing and sends no notifications. Going up pushes one abms
    /// container, built over the previous top and engine.gpjo(), and one abnz layer over the
    /// previous layer. Going down pops one of each and hands the new tops back to the engine and
    /// mode. Each call moves exactly one level whatever the difference; the callers in this class
    /// step by one.
    /// </summary>
    public void SetContext(int value, bool notify)
    {
        Guard3.cyem(value, StringTable5.Lookup(-844685039));
        if (Context() != value)
        {
            int previous = Context();
            if (notify)
            {
                NotifyListeners(null, Listener.gry.ReactOnContextSwitchingStart, value);
            }
            SetContextValue(value);
            if (value > previous)
            {
                // The container is handed to the engine before the push, because the pushed value
                // is read back from engine.gpjf().
                engine.gpjg(new abms(valueStack.Peek(), engine.gpjo()));
                valueStack.Push(engine.gpjf());
                abnz layer = new abnz(layoutStack.Peek());
                mode.bsqk(layer);
                layoutStack.Push(layer);
            }
            else if (value < previous)
            {
                engine.gpjp();
                valueStack.Pop();
                engine.gpjg(valueStack.Peek());
                layoutStack.Pop();
                mode.bsqk(layoutStack.Peek());
                // Leaving a suspended level ends the suspension. If not measuring, BeginBatch then
                // commits the pending nodes at the stored origin. In ShowMessage isMeasuring is
                // true at this point, so its nodes stay pending.
                if (isSuspended)
                {
                    isSuspended = false;
                    if (!isMeasuring)
                    {
                        BeginBatch();
                    }
                }
            }
            if (value < 0)
            {
                throw new ArgumentException(StringTable5.Lookup(-843789291) + value);
            }
            if (notify)
            {
                NotifyListeners(null, Listener.gry.ReactOnContextSwitchingFinish, value);
            }
        }
    }

    /// <summary>
    /// Moves every pending GroupNode4 to the stored origin, gives it the current extentSize,
    /// commits the whole list, empties it and sets origin to null. Origin must therefore be
    /// non-null whenever a pending item is a GroupNode4.
    /// </summary>
    public void BeginBatch()
    {
        foreach (CommandResult item in pendingItems)
        {
            if (item is GroupNode4)
            {
                PointCoord location = ((GroupNode4)item).fxhp();
                location.ggjk = origin.ggjk;
                ((GroupNode4)item).fxhp().ggjl = origin.ggjl;
                ((GroupNode4)item).fxho(new SizeF(extentSize.Width, extentSize.Height));
            }
        }
        CommitItems(pendingItems);
        pendingItems.Clear();
        origin = null;
    }

    /// <summary>
    /// Only calls engine.gpjp, the same call SetContext makes before popping a level.
    /// </summary>
    public void EndBatch()
    {
        engine.gpjp();
    }

    public bool IsCurrentEmpty()
    {
        return engine.gpjf().__n3e22e191858f51668d734542();
    }

    public int Context()
    {
        return context;
    }

    public void Context(int value)
    {
        SetContext(value, true);
    }

    /// <summary>
    /// mode.bsqm runs here after SetAlignment regardless. For a non-Tertiary alignment while ggjl
    /// is not 0, it therefore runs twice.
    /// </summary>
    public void ApplyAlignment(TokenKind4 alignment)
    {
        Guard3.cyem(alignment, StringTable5.Lookup(-843789263));
        SetAlignment(alignment);
        mode.bsqm();
    }

    /// <summary>
    /// For Tertiary while the ruler's flag is false, the highlight is refreshed and engine.gpjd
    /// runs before the mode switches. For any other alignment bsqm follows, but only when the
    /// current ggjl is not exactly 0.
    /// </summary>
    public void SetAlignment(TokenKind4 alignment)
    {
        if (alignment == TokenKind4.Tertiary && !Ruler().__nc39a318715d94e939a42a99f())
        {
            UpdateSelectionHighlight(true);
            engine.gpjd();
        }
        mode.bspc(alignment);
        if (alignment != TokenKind4.Tertiary && !CurrentPosition().ggjl.Equals(0f))
        {
            mode.bsqm();
        }
    }

    public IList<CommandResult> GetItems()
    {
        return host.__ncc966312bee8aa9c83cb8d7a();
    }

    /// <summary>
    /// Copies bsnu into the value PaddingRight sets (bspp), and bsnw through bspr.
    /// </summary>
    public void CopyStyleFrom()
    {
        mode.bspp(mode.bsnu());
        mode.bspr(mode.bsnw());
    }

    public float LineWidth()
    {
        return mode.bspu();
    }

    /// <summary>
    /// Reads engine.gpjq() before the width changes. When it is true, the engine position moves to
    /// CursorX() plus the new width, keeping ggjl: cursor 50 and width 20 give ggjk 70.
    /// </summary>
    public void LineWidth(float value)
    {
        bool recalculateLocationAfterScale = engine.gpjq();
        mode.bspv(value);
        if (recalculateLocationAfterScale)
        {
            PointCoord p = new PointCoord(mode.bsps() + mode.bspu(), engine.gpim().ggjl);
            engine.gpin(p);
        }
    }

    public float PaddingLeft()
    {
        return mode.bsom();
    }

    public float PaddingRight()
    {
        return mode.bspo();
    }

    public void PaddingRight(float value)
    {
        mode.bspp(value);
    }

    public float CursorX()
    {
        return mode.bsps();
    }

    public void CursorX(float value)
    {
        mode.bspt(value);
    }

    public float GetMetric(string name)
    {
        return mode.bsqy(name);
    }

    public void SetMetric(string name, float value)
    {
        mode.bsqz(name, value);
    }

    public void SetFlag(string name, bool value)
    {
        mode.bsqt(name, value);
    }

    public string GetCurrentText()
    {
        return mode.bspk();
    }

    public void SetSize(float size, bool relative)
    {
        mode.bsqu(size, relative);
    }

    public void SetSpacing(float spacing)
    {
        mode.bsqs(spacing);
    }

    public float LineHeight()
    {
        return mode.bspl();
    }

    public void SetFontStyle(FontStyle style, bool enable)
    {
        mode.bsqv(style, enable);
    }

    public FontStyle TextStyle()
    {
        return mode.bspm();
    }

    public void SetFontFamily(string family)
    {
        mode.bsqw(family);
    }

    public Color2 ForeColor()
    {
        return mode.bsoo();
    }

    public void ForeColor(Color2 value)
    {
        mode.bsop(value);
    }

    public void ApplyEffects()
    {
        mode.bsqb().__n508bfd418542abe98c64254a();
    }

    public void ScrollToTop()
    {
        engine.gpiu();
    }

    public void ScrollToBottom()
    {
        engine.gpiv();
    }

    public IDictionary<string, Color2> GetResources()
    {
        return mode.bsqg();
    }

    public FontStyle CurrentFontStyle()
    {
        return mode.bsph();
    }

    public void TextStyle(FontStyle value)
    {
        mode.bspi(value);
    }

    public bool IsBold()
    {
        return CurrentFont().fjwx();
    }

    public void SetZoom(float zoom, bool update)
    {
        engine.gpja(zoom, update);
    }

    public void SetScale(float scale)
    {
        engine.gpjz().ajyy(scale);
    }

    public void ResetScale()
    {
        engine.gpjz().ajyz();
    }

    public float ScaleX()
    {
        return engine.gpjz().ajza();
    }

    public float ScaleY()
    {
        return engine.gpjz().ajzb();
    }

    public float GetZoom()
    {
        return engine.gpka();
    }

    /// <summary>
    /// Copies three values from source into engine.gpjo(), the same object SetContext wraps into
    /// each new container.
    /// </summary>
    public void CopyPrintSettings(smf source)
    {
        engine.gpjo().__n700236e5af390094d529ac93(source.__n3a8a62bce4733cf5a0ee396f());
        engine.gpjo().__n209af8c60ecd271043da7e19(source.__n712f50ce9dd771d34b7f4d39());
        engine.gpjo().__nf557eeed2bfdc8d03b1c7584(source.__n90a64f5f81b9017af751df96());
    }

    public PrinterInfo Printer()
    {
        return printer;
    }

    public void Printer(PrinterInfo value)
    {
        printer = value;
    }

    public bool IsHostAttached()
    {
        if (host != null)
        {
            return host.__n60d5276b195fbdfc467287d9();
        }
        return false;
    }

    /// <summary>
    /// Uses exact float equality: true only when ggjk equals CursorX() or CursorX() plus
    /// LineWidth(). With cursor 50 and width 20 that means 50 or 70; 70.0001 does not count.
    /// </summary>
    public bool IsAtLineStart(PointCoord point)
    {
        if (point.ggjk.Equals(mode.bsps()))
        {
            return true;
        }
        return point.ggjk.Equals(mode.bsps() + mode.bspu());
    }

    public bool IsScrolling()
    {
        return isScrolling;
    }

    public void IsScrolling(bool value)
    {
        isScrolling = value;
    }

    public StringMap Settings()
    {
        return settings;
    }

    /// <summary>
    /// Created empty on first request; InitializeSettings does not fill it.
    /// </summary>
    public StringMap DefaultSettings()
    {
        if (defaultSettings == null)
        {
            defaultSettings = new StringMap();
        }
        return defaultSettings;
    }

    public bool IsCapturing()
    {
        return isCapturing;
    }

    public void IsCapturing(bool value)
    {
        isCapturing = value;
    }

    public bool IsSkipping()
    {
        return isSkipping;
    }

    public void IsSkipping(bool value)
    {
        isSkipping = value;
    }

    /// <summary>
    /// Opens a nesting level and marks the view busy. It then passes the host a string formatted
    /// with 0.7 times LineHeight() (14 for a line height of 20), plus an empty string. Finally it
    /// shows the view, clears the ruler's bims flag and pushes Center justification.
    /// </summary>
    public void ShowSummary()
    {
        Context(Context() + 1);
        isBusy = true;
        host.__n9844297f893c117b71d26d13(string.Format(StringTable5.Lookup(-843789119), 0.7 * (double)LineHeight()), string.Empty);
        ShowView();
        Ruler().bims(false);
        AddJustification(Alignment7.Center);
        Justification(Alignment7.Center);
    }

    /// <summary>
    /// Meant to follow ShowSummary. It lowers the context by one and restores the justification
    /// that was on the stack before Center was pushed, or FullyJustified. It also clears isSkipping
    /// and sends the host the same formatted string.
    /// </summary>
    public void HideSummary()
    {
        Context(Context() - 1);
        ShowView();
        Justification(PopJustification());
        isSkipping = false;
        host.__n9844297f893c117b71d26d13(string.Format(StringTable5.Lookup(-843789119), 0.7 * (double)LineHeight()), string.Empty);
    }

    /// <summary>
    /// Lays out text at the given position and returns the resulting pending nodes instead of
    /// committing them. isMeasuring is set first, so the sub-context keeps the origin set here. It
    /// also means that when the context drops, SetContext ends the suspension without calling
    /// BeginBatch. The pending list is copied out, then emptied.
    /// </summary>
    public List<CommandResult> ShowMessage(string text, PointCoord position)
    {
        engine.gpin(position);
        isMeasuring = true;
        Origin(CurrentPosition());
        ImageOffset(new PointCoord(0f, 0f));
        ExtentSize(new SizeF(0f, 0f));
        EnterSubContext(0f, 0f, true);
        host.__n0dabf2e0f261946bc13f5eae(new List<string> { text });
        Context(Context() - 1);
        isMeasuring = false;
        List<CommandResult> list = new List<CommandResult>();
        list.AddRange(PendingItems());
        PendingItems().Clear();
        return list;
    }

    /// <summary>
    /// Reads the counter that InitializeSettings starts at 1, stores the next value, and builds a
    /// label with the current number between two looked-up strings. The first call uses 1 and
    /// leaves 2. int.Parse throws if the stored value is not a whole number.
    /// </summary>
    public FontInfo CreateNumberedItem()
    {
        int number = int.Parse(settings.GetValue(StringTable5.Lookup(-843789094)));
        settings.SetValue(StringTable5.Lookup(-843789094), number + 1);
        return new FontInfo(new klp(this).colb(StringTable5.Lookup(-844758401) + number + StringTable5.Lookup(-844758521), host.__ne4426cf1d0eac082328ab470()));
    }

    /// <summary>
    /// Shifts font so its right end meets CursorX() plus bspo(). With CursorX 50, bspo 400, width
    /// 30 and current ggjk 100, the shift is 320. With no room (offset 0 or less) it calls ShowView
    /// instead of shifting. It then commits the node under RightJustified and restores the previous
    /// justification by popping.
    /// </summary>
    public void AlignRight(FontInfo font)
    {
        float offset = mode.bsps() + mode.bspo() - TextUtils.GetWidth((CommandResult)font) - engine.gpim().ggjk;
        if (offset > 0f)
        {
            TextUtils.ShiftX((CommandResult)font, offset);
        }
        else
        {
            ShowView();
        }
        AddJustification(Alignment7.RightJustified);
        Justification(Alignment7.RightJustified);
        CommitItems(TextUtils.WrapInList(font));
        ShowView();
        Justification(PopJustification());
    }

    /// <summary>
    /// Keeps an existing map, resets five counters to 0 and sets the numbering counter used by
    /// CreateNumberedItem to 1.
    /// </summary>
    private void InitializeSettings()
    {
        settings = settings ?? new StringMap();
        settings.SetValue(StringTable5.Lookup(-844998707), 0);
        settings.SetValue(StringTable5.Lookup(-844730233), 0);
        settings.SetValue(StringTable5.Lookup(-843789077), 0);
        settings.SetValue(StringTable5.Lookup(-843789062), 0);
        settings.SetValue(StringTable5.Lookup(-843789162), 0);
        settings.SetValue(StringTable5.Lookup(-843789094), 1);
    }
}
