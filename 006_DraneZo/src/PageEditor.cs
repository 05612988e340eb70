/*
 * Builds a page model from a stream of drawing and text commands. It tracks two font and encoding
 * pairs, one of them active at a time. It also keeps a current color state, with a keyed map and a
 * stack for saving it, plus page margins, orientation and a layout shape that holds the cursor
 * position. Text, raster and shape items are appended to the current record, which StartNewPage
 * creates and adds to the item container. Incoming data reaches the model through Contains, which
 * decodes text lines with the current encoding and passes them to WriteText. Raster items are
 * built by SetDash, WriteBytes and FinishRaster. Reset prunes records and items that carry no
 * content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class PageEditor : IGraphicsContext3
{
    internal static readonly ChartGroup DefaultLayer;

    /// <summary>
    /// Measured text widths are multiplied by this factor when stored as an item's Right value, and
    /// divided by it again when a rectangle is rebuilt from the item.
    /// </summary>
    internal static readonly float ScaleFactor = PageGeometry.PixelScaleFactor();

    private ScriptHostBase host;

    /// <summary>
    /// Selects the active font and encoding pair: true means the primary pair. ClipPath sets it and
    /// ResetTransform clears it.
    /// </summary>
    private bool primaryActive = true;

    private System.Text.Encoding primaryEncoding = System.Text.Encoding.GetEncoding(EditorDefaults.DefaultLabel);

    private System.Text.Encoding secondaryEncoding = System.Text.Encoding.GetEncoding(EditorDefaults.DefaultLabel);

    /// <summary>
    /// The encoding DecodeBytes uses. SetEncoding, ClipPath and ResetTransform keep it equal to the
    /// encoding of the active pair.
    /// </summary>
    private System.Text.Encoding currentEncoding;

    private TextRun2 primaryFont;

    private TextRun2 secondaryFont;

    private ColorState2 colorState = new ColorState2(1);

    private bool visible = true;

    /// <summary>
    /// Key used by TrimStack cases 2 and 6 to remove or snapshot an entry in stateMap.
    /// </summary>
    private int stateIndex = 0;

    /// <summary>
    /// Color states stored under integer keys: SetMarginTop stores, SetMarginLeft recalls, and
    /// TrimStack clears, removes or snapshots entries.
    /// </summary>
    private Dictionary<int, ColorState2> stateMap = new Dictionary<int, ColorState2>();

    private Stack<ColorState2> stateStack = new Stack<ColorState2>();

    private PageMargins margins;

    private int orientation;

    private ChartGroup layer = DefaultLayer;

    private IShape shape;

    private RasterEncoder rasterEncoder;

    private ShapeSketchTool sketchTool;

    private BoxBounds imageBounds;

    private StreamSession streamSession;

    private ImageCache imageCache;

    private ItemContainer4 itemContainer;

    private ConfigRecord2 currentRecord;

    /// <summary>
    /// The item being built. While it is null, the next text or raster write starts a new item
    /// instead of extending one.
    /// </summary>
    private BoundsBase currentItem;

    /// <summary>
    /// The text snapshot whose label WriteText and ClosePath extend while currentItem is still set.
    /// </summary>
    private StyleSnapshot currentStyle;

    private int groupCount = 0;

    /// <summary>
    /// When true, the next AppendCurrentItem first inserts an empty leading group. ResetCurrentItem
    /// sets it back to true.
    /// </summary>
    private bool needsGroup = true;

    /// <summary>
    /// When true, positive horizontal moves are filled with indent text by MoveHorizontal.
    /// SetCompressed mirrors the value into fontCache.
    /// </summary>
    private bool compressed = false;

    private FontCache5 fontCache;

    private TextMeasurer4 textMeasurer;

    private byte[] bytes = null;

    /// <summary>
    /// Every object passed to Contains is pushed here. Flush replaces it with a new empty stack.
    /// </summary>
    private Stack<IBinaryData> dataStack;

    /// <summary>
    /// Cursor positions saved by BeginText and restored by EndText. An EndText without a matching
    /// BeginText throws InvalidOperationException from Stack.Pop.
    /// </summary>
    private Stack<PointF> positionStack;

    internal bool Busy = false;

    internal bool Pending = false;

    private bool wrapEnabled = true;

    private bool flipped = false;

    private int mode;

    internal PageEditor(ScriptHostBase scriptHost)
    {
        // The order matters: InitializeState creates the fonts and margins used next, the shape
        // needs the margins, the raster encoder needs the shape, and StartNewPage needs the item
        // container.
        this.host = scriptHost;
        this.InitializeState();
        this.primaryFont.SetFontStyle(primaryFont.__ne0be452eaedff3953d0eb1f8().GetFont());
        this.secondaryFont.SetFontStyle(secondaryFont.__ne0be452eaedff3953d0eb1f8().GetFont());
        // Starts with the primary pair active, matching the initial value of primaryActive.
        this.currentEncoding = this.primaryEncoding;
        this.shape = new ViewportLayout(this.margins);
        this.rasterEncoder = new RasterEncoder(this.shape);
        this.sketchTool = new ShapeSketchTool(this);
        // Opens the first record, so AppendCurrentItem always has a currentRecord to add to.
        this.StartNewPage();
    }

    private void InitializeState()
    {
        this.primaryFont = EditorDefaults.DefaultFont.Clone();
        this.secondaryFont = EditorDefaults.DefaultFont.Clone();
        this.colorState = new ColorState2(1);
        // The same default offset is used as the orientation argument for the paper size and as
        // the initial orientation.
        this.margins = PaperSizeTable.GetPaperSize(EditorDefaults.DefaultAlignment, EditorDefaults.DefaultOffset);
        this.orientation = EditorDefaults.DefaultOffset;
        this.layer = PageEditor.DefaultLayer;
        this.imageBounds = new BoxBounds();
        this.streamSession = new StreamSession(this);
        this.imageCache = new ImageCache();
        this.itemContainer = new ItemContainer4();
        this.fontCache = new FontCache5(this);
        this.textMeasurer = new TextMeasurer4();
        // Replaces the collections created by the field initializers with fresh empty ones.
        this.stateMap = new Dictionary<int, ColorState2>();
        this.stateStack = new Stack<ColorState2>();
        this.dataStack = new Stack<IBinaryData>();
        this.positionStack = new Stack<PointF>();
    }

    public ScriptHostBase GetBrush()
    {
        return this.host;
    }

    public bool IsEnabled()
    {
        return this.primaryActive;
    }

    private bool IsWithinTopBound()
    {
        return PageGeometry.IsWithinTopBound(this.shape);
    }

    private bool CanFitRaster()
    {
        return PageGeometry.CanFitWithinAnchor(this.rasterEncoder, this.shape);
    }

    private bool IsSketchInsidePage()
    {
        return PageGeometry.IsBoxInsidePage(this.sketchTool, this.shape);
    }

    /// <summary>
    /// Returns the font of whichever pair primaryActive selects.
    /// </summary>
    public TextRun2 GetActiveFont()
    {
        if (this.primaryActive)
        {
            return this.primaryFont;
        }
        return this.secondaryFont;
    }

    public ItemContainer4 GetTextCursor()
    {
        return this.itemContainer;
    }

    internal void SetTextCursor(ItemContainer4 container)
    {
        this.itemContainer = container;
    }

    public IStyleSetter GetFontState()
    {
        return this.fontCache;
    }

    public TextRun2 GetTextStyle()
    {
        return this.primaryFont;
    }

    public void SetTextStyle(TextRun2 run)
    {
        this.primaryFont = run;
        // A run not marked as coming from a source has its font style refreshed from its own font,
        // as the constructor does for the defaults.
        if (!run.IsFromSource())
        {
            this.primaryFont.SetFontStyle(primaryFont.__ne0be452eaedff3953d0eb1f8().GetFont());
        }
    }

    public TextRun2 GetStrokeStyle()
    {
        return this.secondaryFont;
    }

    public void SetStrokeStyle(TextRun2 run)
    {
        this.secondaryFont = run;
        if (!run.IsFromSource())
        {
            this.secondaryFont.SetFontStyle(secondaryFont.__ne0be452eaedff3953d0eb1f8().GetFont());
        }
    }

    public System.Text.Encoding GetEncoding(bool primary)
    {
        if (primary)
        {
            return this.primaryEncoding;
        }
        return this.secondaryEncoding;
    }

    /// <summary>
    /// The stored encoding is replaced only when the code page differs. The current encoding
    /// changes only if the pair being set is active. For example, with the secondary pair active, a
    /// new primary encoding is stored but decoding keeps using the secondary one until ClipPath.
    /// </summary>
    public void SetEncoding(System.Text.Encoding encoding, bool primary)
    {
        if (primary)
        {
            if (encoding.CodePage != this.primaryEncoding.CodePage)
            {
                this.primaryEncoding = encoding;
                if (this.IsEnabled())
                {
                    this.currentEncoding = this.primaryEncoding;
                }
            }
        }
        else if (encoding.CodePage != this.secondaryEncoding.CodePage)
        {
            this.secondaryEncoding = encoding;
            if (!this.IsEnabled())
            {
                this.currentEncoding = this.secondaryEncoding;
            }
        }
    }

    public ColorState2 GetTransform()
    {
        return this.colorState;
    }

    public void SetTransform(ColorState2 state)
    {
        // A null state, or one equal to the current state, is ignored. Otherwise CopyStateTo is
        // called on the old state with the new one before the new one becomes current.
        if (state != null && !this.colorState.Equals(state))
        {
            this.colorState.CopyStateTo(state);
            this.colorState = state;
        }
    }

    public void SetMarginLeft(int key)
    {
        ColorState2 state;
        // A key never stored by SetMarginTop leaves state null, so the current color state is
        // kept.
        this.stateMap.TryGetValue(key, out state);
        if (state != null)
        {
            this.colorState.CopyStateTo(state);
            this.colorState = state;
        }
    }

    public int GetCount()
    {
        return this.stateIndex;
    }

    public void SetCount(int index)
    {
        this.stateIndex = index;
    }

    public bool IsVisible()
    {
        return this.visible;
    }

    public void SetVisible(bool value)
    {
        this.visible = value;
    }

    public IDrawingState2 GetClipRegion()
    {
        return this.margins;
    }

    public void SetClipRegion(IDrawingState2 region)
    {
        // Only PageMargins are accepted; any other region throws ArgumentException.
        PageMargins pageMargins = region as PageMargins;
        if (pageMargins == null)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581200634));
        }
        // New margins are attached to the shape, the current item is dropped, and a new page
        // record is opened, so later content goes into a new record.
        this.margins = pageMargins;
        this.shape.Attach(pageMargins);
        this.ResetCurrentItem();
        this.StartNewPage();
    }

    public int GetIndex()
    {
        return this.orientation;
    }

    public void SetIndex(int value)
    {
        // Returning early on an unchanged value avoids opening an empty page record.
        if (this.orientation == value)
        {
            return;
        }
        this.orientation = value;
        // Rebuilds the margins for the current paper size with the new orientation.
        this.margins = PaperSizeTable.GetPaperSize(this.margins.__n8ea227529a12db7ebad00658(), orientation);
        this.shape.Attach(this.margins);
        this.ResetCurrentItem();
        this.StartNewPage();
    }

    public ChartGroup GetLayer()
    {
        return this.layer;
    }

    public void SetLayer(ChartGroup group)
    {
        this.layer = group;
    }

    public IShape GetBlend()
    {
        return this.shape;
    }

    public void SetBlend(IShape value)
    {
        this.shape = value;
    }

    public byte[] GetBytes()
    {
        return this.bytes;
    }

    public void SetBytes(byte[] data)
    {
        this.bytes = data;
    }

    /// <summary>
    /// Negative word values mean the setting is left unchanged. flag means the layout must be
    /// refreshed and flag2 means a new page record is needed. A layer change sets neither flag.
    /// </summary>
    public void AddHandler(WordBlock his)
    {
        bool flag = false;
        bool flag2 = false;
        if (his.GetWordO() >= 0 && his.GetWordO() != this.orientation)
        {
            this.orientation = his.GetWordO();
            flag = true;
            flag2 = true;
        }
        if (his.GetWordA() >= 0 && his.GetWordA() != this.margins.__n8ea227529a12db7ebad00658())
        {
            // Uses the orientation possibly just updated above, then scales the paper size by the
            // shape's alpha.
            this.margins = (PageMargins)PaperSizeTable.GetPaperSize(his.GetWordA(), orientation).Scale(this.shape.GetAlpha());
            this.shape.Attach(this.margins);
            flag = true;
            flag2 = true;
        }
        if (his.GetWordH() >= 0)
        {
            ChartGroup group = (ChartGroup)PaperSizeTable.GetRotation(his.GetWordH());
            if (!this.layer.Equals(group))
            {
                this.layer = group;
            }
        }
        // The shape can request a refresh even when no page setting changed.
        flag = this.shape.TestHit(his, flag);
        if (flag2)
        {
            // The new page record is opened before the shape is stroked and filled and the current
            // item is reset.
            this.StartNewPage();
        }
        if (flag)
        {
            this.shape.Stroke();
            this.shape.Fill();
            this.ResetCurrentItem();
        }
    }

    public void SetPrecision(int precision)
    {
        // Any raster still open is completed unpacked before the shape padding is changed.
        this.FinishRaster(false);
        TextFont font = this.GetActiveFont().__ne0be452eaedff3953d0eb1f8();
        // Padding is derived from the active font's size, its width and height from BitUtilities,
        // and one more metric of the run.
        this.shape.SetPadding(precision, (int)font.GetSize(), BitUtilities.GetWidth(font), BitUtilities.GetHeight(font), this.GetActiveFont().__nece59742d877d59970b2b33c());
    }

    public bool IsCompressed()
    {
        return this.compressed;
    }

    public void SetCompressed(bool value)
    {
        this.compressed = value;
        this.fontCache.SetBold(value);
    }

    public IStreamState GetShadow()
    {
        return this.rasterEncoder;
    }

    public void SetShadow(IStreamState state)
    {
        // Only a RasterEncoder is accepted. Any other type throws ArgumentException, and the
        // type's name is included in the message.
        if (!(state is RasterEncoder))
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1581201229) + state.GetType().Name + StringDecoder2.GetString(1581200547));
        }
        this.rasterEncoder = (RasterEncoder)state;
    }

    public IGraphicsState4 GetSketchTool()
    {
        return this.sketchTool;
    }

    public void SetSketchTool(IGraphicsState4 tool)
    {
        // The direct cast throws InvalidCastException for any tool that is not a ShapeSketchTool.
        this.sketchTool = (ShapeSketchTool)tool;
    }

    public BoxBounds GetGradient()
    {
        return this.imageBounds;
    }

    public void SetGradient(BoxBounds bounds)
    {
        this.imageBounds = bounds;
    }

    public StreamSession GetImage()
    {
        return this.streamSession;
    }

    public IDisplayState GetImageCache()
    {
        return this.imageCache;
    }

    public TextMeasurer4 GetTextMeasurer()
    {
        return this.textMeasurer;
    }

    public void SetTextMeasurer(TextMeasurer4 measurer)
    {
        this.textMeasurer = measurer;
    }

    internal StyleSnapshot GetCurrentStyle()
    {
        return this.currentStyle;
    }

    internal void SetCurrentStyle(StyleSnapshot style)
    {
        this.currentStyle = style;
    }

    internal BoundsBase GetCurrentItem()
    {
        return this.currentItem;
    }

    internal void SetCurrentItem(BoundsBase item)
    {
        this.currentItem = item;
    }

    internal ConfigRecord2 GetCurrentRecord()
    {
        return this.currentRecord;
    }

    internal void SetCurrentRecord(ConfigRecord2 record)
    {
        this.currentRecord = record;
    }

    internal void SetItemContainer(ItemContainer4 container)
    {
        this.itemContainer = container;
    }

    public void MoveHorizontal(float amount, bool absolute)
    {
        // In compressed mode a positive move is turned into indent text. The cursor X is recorded
        // before and after the move, the shape is closed, and FillGap writes text spanning the
        // gap. For example, a move from 100 to 130 writes an indent 30 wide. Zero or negative
        // amounts, or non-compressed mode, only move the cursor.
        if (this.compressed && amount > 0f)
        {
            PointF pointF = this.shape.GetSize();
            float x = pointF.X;
            if (absolute)
            {
                PageGeometry.ExtendItemEdge(this.shape, amount);
            }
            else
            {
                PageGeometry.ShiftItemByAmount(this.shape, amount);
            }
            pointF = this.shape.GetSize();
            float x2 = pointF.X;
            this.shape.Close();
            this.FillGap(x, x2, true);
        }
        else if (absolute)
        {
            PageGeometry.ExtendItemEdge(this.shape, amount);
        }
        else
        {
            PageGeometry.ShiftItemByAmount(this.shape, amount);
        }
    }

    public void SetRotation(float amount, bool fromTop)
    {
        // fromTop selects extending from the top; otherwise the item is shifted by the margin
        // amount.
        if (fromTop)
        {
            PageGeometry.ExtendItemFromTop(this.shape, amount);
            return;
        }
        PageGeometry.ShiftItemByMargin(this.shape, amount);
    }

    public void Save()
    {
        // Retreats by the font metric divided by 1.1. For a metric of 11, Save retreats 10 and
        // Restore retreats 5.
        PageGeometry.RetreatItemPosition(this.shape, this.GetActiveFont().__nece59742d877d59970b2b33c() / 1.1f);
    }

    public void Restore()
    {
        PageGeometry.RetreatItemPosition(this.shape, (this.GetActiveFont().__nece59742d877d59970b2b33c() / 1.1f) * 0.5f);
    }

    public void BeginPath()
    {
        PageGeometry.NormalizeItemPosition(this.shape);
    }

    public void ClosePath()
    {
        // With no open text item, ClosePath only offsets the cursor by one.
        if (this.currentStyle == null || this.currentItem == null)
        {
            PageGeometry.OffsetItemByCount(this.shape, 1);
            return;
        }
        // Right is divided by ScaleFactor to bring the stored width back into measurement units.
        RectangleF rect = PageGeometry.MakeRectangle(this.currentItem.Left(), this.currentItem.__nb2e6b665abde0b73fbe2659e(), this.currentItem.Right() / ScaleFactor, this.currentItem.Bottom());
        if (!PageGeometry.IsPointInRightEdge(this.shape, rect, new PointF(this.currentItem.Left(), this.currentItem.__nb2e6b665abde0b73fbe2659e()), this.currentStyle.GetFill().__nece59742d877d59970b2b33c(), this.currentStyle.GetFill().GetFontSize()))
        {
            PageGeometry.OffsetItemByCount(this.shape, 1);
            return;
        }
        // When the edge test passes, the label gains a fixed suffix. The item's right and the
        // cursor both grow by a height factor taken from the shape width.
        float num = PageGeometry.TextHeightFactor(this.shape.GetWidth());
        this.currentStyle.SetLabel(this.currentStyle.GetLabel() + StringDecoder2.GetString(1580706615));
        this.currentItem.__n7951e5891dfeb2d1b876a7ae(this.currentItem.Right() + num);
        PageGeometry.ShiftItemByAmount(this.shape, num);
    }

    public void Fill()
    {
        PageGeometry.ReverseOffsetItem(this.shape);
    }

    public void Stroke()
    {
        PageGeometry.OffsetItemByCount(this.shape, EditorDefaults.PaddingSize);
    }

    public void SetWrapEnabled(bool enabled)
    {
        // The shape's End is called only when the setting actually changes.
        if (this.wrapEnabled != enabled)
        {
            this.wrapEnabled = enabled;
            this.shape.End();
        }
    }

    public void SetFlipped(bool value)
    {
        this.flipped = value;
    }

    public void SetMode(int value)
    {
        this.mode = value;
    }

    public void BeginText()
    {
        PointF pointF = this.shape.GetSize();
        float x = pointF.X;
        pointF = this.shape.GetSize();
        this.positionStack.Push(new PointF(x, pointF.Y));
    }

    public void EndText()
    {
        this.shape.SetSize(this.positionStack.Pop());
    }

    public void ClipPath()
    {
        // Activates the primary pair, so later decoding and font lookups use the primary encoding
        // and font.
        this.primaryActive = true;
        this.SetAntiAlias(this.primaryActive);
        this.currentEncoding = this.primaryEncoding;
    }

    public void ResetTransform()
    {
        // Activates the secondary pair, so later decoding and font lookups use the secondary
        // encoding and font.
        this.primaryActive = false;
        this.SetAntiAlias(this.primaryActive);
        this.currentEncoding = this.secondaryEncoding;
    }

    public void SetLineWidth(int width)
    {
    }

    public void Reset()
    {
        this.RemoveEmptyItems();
    }

    public void SetOpacity(int value)
    {
        // Values 1 and 2 keep the current item. Any other value flushes, so the next text starts a
        // new item.
        if (value != 1 && value != 2)
        {
            this.Flush();
        }
    }

    /// <summary>
    /// Unlike ResetCurrentItem, Flush neither sets needsGroup nor calls the shape's Fill.
    /// </summary>
    public void Flush()
    {
        this.ResetCurrentItem();
        this.ClearCurrentStyle(true);
        this.dataStack = new Stack<IBinaryData>();
    }

    public void SetAntiAlias(bool enabled)
    {
    }

    /// <summary>
    /// Starts a raster item. The encoder takes the current color state and position, and the
    /// pending item is flushed if the raster cannot fit.
    /// </summary>
    public void SetDash(int position)
    {
        this.rasterEncoder.SetImageSettings(this.colorState);
        this.rasterEncoder.SetPosition(position);
        if (!this.CanFitRaster())
        {
            this.Flush();
        }
        RenderState9 renderState = new RenderState9();
        // A vertical offset is set only for a positive encoder depth.
        if (this.rasterEncoder.GetDepth() > 0)
        {
            renderState.SetOffsetY(this.rasterEncoder.GetDepth());
        }
        // Color and visibility are assigned only when the image cache is not compressed.
        if (!this.imageCache.__n616ba30ffde7fc00819c949b().IsCompressed())
        {
            renderState.SetParent(this.imageCache.ApplyStep(this.colorState.GetColor()));
            renderState.SetIsVisible(true);
        }
        this.currentItem = renderState;
        // The item is appended before any pixel data exists. CompleteRaster fills in its payload
        // and size later.
        this.AppendCurrentItem();
    }

    public void WriteBytes(byte[] her, int length, bool finalRow)
    {
        // Only a null current item starts a new raster, with the encoder's line width as the
        // position. A text item left current does not trigger this.
        if (this.currentItem == null)
        {
            this.SetDash(this.rasterEncoder.GetLineWidth());
        }
        this.rasterEncoder.WriteRow(her, length, finalRow);
    }

    public void FinishRaster(bool pack)
    {
        this.CompleteRaster(pack, true);
    }

    private void CompleteRaster(bool pack, bool option)
    {
        // Acts only when the current item is a raster. Otherwise nothing happens, and the current
        // item is kept.
        if (this.currentItem != null && this.currentItem is RenderState9)
        {
            RenderState9 renderState = (RenderState9)this.currentItem;
            // pack selects the packed encoder output with option; otherwise the plain array is
            // used.
            if (pack)
            {
                renderState.SetPayload(this.rasterEncoder.__n6b8ee3565c668b6cefdeee4a(option));
            }
            else
            {
                renderState.SetPayload(this.rasterEncoder.ToArray2());
            }
            RenderState9 renderState2 = renderState;
            PointF pointF = this.rasterEncoder.GetOffset();
            renderState2.__n6020beddc5f618727eb18fb8(pointF.X);
            RenderState9 renderState3 = renderState;
            pointF = this.rasterEncoder.GetOffset();
            renderState3.__n289151f50fb5b89e3804966d(pointF.Y);
            // Position comes from the encoder's offset. The encoder's height and width, each
            // multiplied by the miter limit, are stored as the item's extents.
            renderState.SetScale(this.rasterEncoder.GetMiterLimit());
            this.currentItem.__n7951e5891dfeb2d1b876a7ae(this.rasterEncoder.GetHeight() * this.rasterEncoder.GetMiterLimit());
            this.currentItem.__ne085129a4411d806c019df11(this.rasterEncoder.GetWidth() * this.rasterEncoder.GetMiterLimit());
            // A colored raster drawn while visible is false gets a second item from GetValue, set
            // to white and invisible, which is appended after it.
            if (renderState.GetParent() != null && !this.visible)
            {
                RenderState9 background = (RenderState9)renderState.GetValue();
                background.SetParent(new ColorValue8(byte.MaxValue, byte.MaxValue, byte.MaxValue));
                background.SetIsVisible(false);
                this.currentItem = background;
                this.AppendCurrentItem();
            }
            // Clearing the item makes the next WriteBytes start a fresh raster.
            this.currentItem = null;
        }
    }

    public void BeginSketch(int value)
    {
        // A negative value switches orientation to 3 through SetIndex, which opens a new page if
        // the orientation changes.
        if (value < 0)
        {
            this.SetIndex(3);
        }
        this.sketchTool.SetColorSpace(this.colorState);
        this.sketchTool.__nc3bb5ff30d0adac000802d9f(value);
        // A sketch outside the page flushes the current item, except for the value -1.
        if (!this.IsSketchInsidePage() && value != -1)
        {
            this.Flush();
        }
    }

    public void SetAutoClose(bool moveToOrigin)
    {
        // Adopts the sketch tool's color state, optionally moves the cursor to the sketch origin,
        // and appends every node in its series.
        this.colorState = this.sketchTool.GetColorSpace();
        if (moveToOrigin)
        {
            this.shape.SetSize(new PointF(this.sketchTool.GetOrigin().X, this.sketchTool.GetOrigin().Y));
        }
        foreach (ShapeNode node in this.sketchTool.GetSeries())
        {
            this.AddNode(node);
        }
        // A negative channel count switches orientation to 0.
        if (this.sketchTool.GetChannelCount() < 0)
        {
            this.SetIndex(0);
        }
    }

    /// <summary>
    /// Creates a tile colored with the current color and places the image bounds at the cursor. A
    /// node is added only if the bounds have a positive width or height, so zero-sized bounds add
    /// nothing.
    /// </summary>
    public void AddImage(ElementRef element)
    {
        ImageTile tile = this.imageCache.CreateSource(element);
        tile.__ndcc4fba83d3ed5b4b521b044(this.colorState.GetColor());
        ColorValue8 style = tile.CreateStyle();
        BoxBounds bounds = this.imageBounds;
        PointF pointF = this.shape.GetSize();
        bounds.__n6020beddc5f618727eb18fb8(pointF.X);
        BoxBounds bounds2 = this.imageBounds;
        pointF = this.shape.GetSize();
        bounds2.SetY(pointF.Y);
        if (this.imageBounds.GetWidth() > 0f || this.imageBounds.GetHeight() > 0f)
        {
            ShapeNode node = this.imageBounds.Rotate(style, this.shape.GetZOrder());
            node.GetTransform().__na596d71ff866a4968b089572(this.shape.GetZOrder());
            this.AddNode(node);
        }
    }

    private void AddNode(ShapeNode node)
    {
        // Each node becomes the current item and is appended to the current record.
        this.currentItem = node;
        this.AppendCurrentItem();
    }

    /// <summary>
    /// Always returns true. Read-only data is treated as a text chunk: it is decoded with the
    /// current encoding, and each line is written in turn. The current item is flushed first
    /// whenever the cursor is past the top bound.
    /// </summary>
    public bool Contains(IBinaryData his)
    {
        this.dataStack.Push(his);
        if (his.IsReadOnly())
        {
            ChunkMessage message = (ChunkMessage)his;
            StringReader stringReader = new StringReader(this.DecodeBytes(message.__n177075c141a1b5da46a41b30()));
            string text;
            while ((text = stringReader.ReadLine()) != null)
            {
                if (!this.IsWithinTopBound())
                {
                    this.Flush();
                }
                this.WriteText(text);
            }
            stringReader.Close();
        }
        else
        {
            // Any other data clears the current style, keeping the item, unless it is a
            // Placeholder. It then dispatches back to this editor through Accept.
            if (!(his is Placeholder))
            {
                this.ClearCurrentStyle(false);
            }
            his.Accept(this);
        }
        return true;
    }

    /// <summary>
    /// Measures the text with the active font. The text is appended to the open item when there is
    /// one and it passes the edge test; otherwise a new text item starts.
    /// </summary>
    public void WriteText(string text)
    {
        RectangleF rectangleF = this.textMeasurer.MeasureText(text, this.GetActiveFont());
        if (this.currentStyle == null || this.currentItem == null)
        {
            this.AddTextItem(text, rectangleF);
        }
        else
        {
            RectangleF rect = PageGeometry.MakeRectangle(this.currentItem.Left(), this.currentItem.__nb2e6b665abde0b73fbe2659e(), this.currentItem.Right() / ScaleFactor, this.currentItem.Bottom());
            if (!PageGeometry.IsPointInLeftEdge(this.shape, rect, new PointF(this.currentItem.Left(), this.currentItem.__nb2e6b665abde0b73fbe2659e()), this.currentStyle.GetFill().__nece59742d877d59970b2b33c(), this.currentStyle.GetFill().GetFontSize()))
            {
                this.AddTextItem(text, rectangleF);
            }
            else
            {
                // When extending, the cursor moves back to the item's left edge, and the shift
                // width becomes the old width plus the new text. For example, an old right of 40
                // times ScaleFactor and new text 20 wide give a shift of 60 from the item's left.
                // The item's right grows by 20 times ScaleFactor.
                this.currentStyle.SetLabel(this.currentStyle.GetLabel() + PageEditor.NormalizeText(text));
                this.shape.SetSize(new PointF(this.currentItem.Left(), this.shape.GetSize().Y));
                float val = (float)rectangleF.Width * PageEditor.ScaleFactor;
                rectangleF.Width = this.currentItem.Right() / PageEditor.ScaleFactor + (float)rectangleF.Width;
                this.currentItem.__n7951e5891dfeb2d1b876a7ae(this.currentItem.Right() + val);
            }
        }
        // Every path ends by moving the cursor by the final width.
        PageGeometry.ShiftItemByAmount(this.shape, (float)rectangleF.Width);
    }

    private string DecodeBytes(byte[] data)
    {
        return this.currentEncoding.GetString(data);
    }

    private void AddTextItem(string text, RectangleF bounds)
    {
        // The anchor is taken from the shape using the negated font metrics and the measured
        // width.
        PointF pointF = PageGeometry.GetAnchorPointOnEdge(this.shape, -this.GetActiveFont().__n35e40b7213b4a923384ebbe8(), -this.GetActiveFont().GetLeading(), (float)bounds.Width);
        this.CreateTextGroup();
        this.currentItem.__n6020beddc5f618727eb18fb8(pointF.X);
        this.currentItem.__n289151f50fb5b89e3804966d(pointF.Y);
        // Width is stored scaled by ScaleFactor, and height is stored unscaled.
        this.currentItem.__n7951e5891dfeb2d1b876a7ae((float)bounds.Width * PageEditor.ScaleFactor);
        this.currentItem.__ne085129a4411d806c019df11((float)bounds.Height);
        this.AppendCurrentItem();
        text = PageEditor.NormalizeText(text);
        // NormalizeText returns its input unchanged, so this is null only for null text.
        if (text != null)
        {
            this.currentStyle = new StyleSnapshot(text);
            this.currentStyle.SetFill(this.GetActiveFont().Clone());
            // The style gets a clone of the active font, anchored to the current color through the
            // image cache. The cast relies on CreateTextGroup having just set an OpacityGroup.
            this.currentStyle.GetFill().SetAnchor(this.imageCache.ApplyStep(this.colorState.GetColor()));
            ((OpacityGroup)this.currentItem).GetItems().Add(this.currentStyle);
        }
    }

    private void AppendCurrentItem()
    {
        // After each reset, the first append inserts a group holding one empty style ahead of the
        // item, and groupCount records each insertion.
        if (this.needsGroup)
        {
            StyleSnapshot item = new StyleSnapshot();
            OpacityGroup group = new OpacityGroup();
            group.GetItems().Add(item);
            group.__nfc6e2c2384d7ccf82d9c1d6e(true);
            this.currentRecord.GetItems().Add(group);
            this.groupCount++;
            this.needsGroup = false;
        }
        this.currentRecord.GetItems().Add(this.currentItem);
    }

    internal void CreateTextGroup()
    {
        OpacityGroup group = new OpacityGroup();
        this.currentItem = group;
        // Opacity is set from the shape's z order only when that value is nonzero.
        if (this.shape.GetZOrder() != 0)
        {
            group.SetOpacity(this.shape.GetZOrder());
        }
    }

    internal void StartNewPage()
    {
        this.currentRecord = new ConfigRecord2();
        // The record is added to the container immediately, so even a record left empty is kept
        // until RemoveEmptyItems.
        this.itemContainer.GetItems().Add(this.currentRecord);
        // Orientations above 1 give the record a scale of 180.
        if (this.orientation > 1)
        {
            this.currentRecord.SetScale(180f);
        }
        Offset2D offset = new Offset2D();
        // The record header takes its offsets from the margins' top and left.
        offset.SetVertical(this.margins.get_Top());
        offset.SetHorizontal(this.margins.get_Left());
        this.currentRecord.SetHeader(offset);
    }

    /// <summary>
    /// Returns the text unchanged; WriteText and AddTextItem pass their text through it.
    /// </summary>
    private static string NormalizeText(string text)
    {
        return text;
    }

    /// <summary>
    /// Besides dropping the item, this forces a new leading group on the next append and calls the
    /// shape's Fill.
    /// </summary>
    internal void ResetCurrentItem()
    {
        this.currentItem = null;
        this.needsGroup = true;
        this.shape.Fill();
    }

    /// <summary>
    /// Flush passes true to drop the item as well. Contains passes false so that the item is kept.
    /// </summary>
    private void ClearCurrentStyle(bool clearItem)
    {
        this.currentStyle = null;
        if (clearItem)
        {
            this.currentItem = null;
        }
    }

    /// <summary>
    /// Removal is deferred to lists so the collections are not changed while they are iterated.
    /// Empty records are removed. Other records lose items without content, and a record is removed
    /// if none of its items had content. A trailing active group whose first style has a null label
    /// is then dropped; the keep-or-remove decision for the record was made before that, so such a
    /// record can be kept even if it ends up empty.
    /// </summary>
    internal void RemoveEmptyItems()
    {
        List<ConfigRecord2> list = new List<ConfigRecord2>();
        for (int i = 0; i < this.itemContainer.GetItems().Count; i++)
        {
            ConfigRecord2 record = this.itemContainer.GetItems()[i];
            if (record.GetItems().Count == 0)
            {
                list.Add(record);
            }
            else
            {
                bool flag = false;
                List<BoundsBase> list2 = new List<BoundsBase>();
                for (int j = 0; j < record.GetItems().Count; j++)
                {
                    BoundsBase item = record.GetItems()[j];
                    if (!PageEditor.HasContent(item))
                    {
                        list2.Add(item);
                    }
                    else
                    {
                        flag = true;
                    }
                }
                foreach (BoundsBase item in list2)
                {
                    record.GetItems().Remove(item);
                }
                if (!flag)
                {
                    list.Add(record);
                }
                if (record.GetItems().Count > 0)
                {
                    BoundsBase last = record.GetItems()[record.GetItems().Count - 1];
                    if (last is OpacityGroup && last.IsActive() && ((OpacityGroup)last).GetItems()[0].GetLabel() == null)
                    {
                        record.GetItems().Remove(last);
                    }
                }
            }
        }
        foreach (ConfigRecord2 item2 in list)
        {
            this.itemContainer.GetItems().Remove(item2);
        }
    }

    /// <summary>
    /// Active groups count as content. Other groups count when any style has a non-whitespace label
    /// or a selected fill. Every raster counts. Shape nodes count when they have items or
    /// attachments. Anything else is empty.
    /// </summary>
    private static bool HasContent(BoundsBase item)
    {
        OpacityGroup group = item as OpacityGroup;
        if (group != null)
        {
            if (group.IsActive())
            {
                return true;
            }
            if (group.GetItems().Count != 0)
            {
                for (int i = 0; i < group.GetItems().Count; i++)
                {
                    StyleSnapshot style = group.GetItems()[i];
                    if (style.GetLabel().Trim().Length > 0 || style.GetFill().IsSelected())
                    {
                        return true;
                    }
                }
            }
        }
        if (item is RenderState9)
        {
            return true;
        }
        ShapeNode node = item as ShapeNode;
        return node != null && (node.GetItems().Count > 0 || node.GetAttachments().Count > 0);
    }

    private void FillGap(float start, float end, bool absolute)
    {
        // When not absolute, end is taken as a length added to start.
        if (!absolute)
        {
            end = start + end;
        }
        // A zero or negative gap writes nothing.
        if (start >= end)
        {
            return;
        }
        string text = this.textMeasurer.BuildIndent(end - start, this.GetActiveFont());
        this.WriteText(text);
    }

    public TextRun2 GetFont(bool primary)
    {
        if (!primary)
        {
            return this.secondaryFont;
        }
        return this.primaryFont;
    }

    /// <summary>
    /// Unlike SetTextStyle and SetStrokeStyle, this does not refresh the run's font style.
    /// </summary>
    public void SetFont(TextRun2 run, bool primary)
    {
        if (primary)
        {
            this.primaryFont = run;
            return;
        }
        this.secondaryFont = run;
    }

    public void SetMarginTop(int key)
    {
        // Stores the current state object itself under the key, overwriting any earlier entry.
        // TrimStack case 6 stores a clone instead.
        this.stateMap[key] = this.colorState;
    }

    public void PushState()
    {
        this.stateStack.Push(this.colorState);
    }

    public void PopState()
    {
        // Popping an empty stack throws InvalidOperationException. A popped null leaves the
        // current state unchanged.
        ColorState2 state = this.stateStack.Pop();
        if (state != null)
        {
            this.colorState.CopyStateTo(state);
            this.colorState = state;
        }
    }

    public IDictionary<int, ColorState2> GetStateMap()
    {
        return this.stateMap;
    }

    public Stack<ColorState2> GetStateStack()
    {
        return this.stateStack;
    }

    public void TrimStack(int level)
    {
        // Level 0 clears the map and the index and starts a fresh state. Level 1 clears the stack.
        // Level 2 removes the entry at a nonzero index and starts a fresh state. Level 6 snapshots
        // a clone under the current index. Any other level does nothing.
        switch (level)
        {
            case 0:
                this.stateMap.Clear();
                this.colorState = new ColorState2(1);
                this.stateIndex = 0;
                break;
            case 1:
                this.stateStack.Clear();
                break;
            case 2:
                if (this.stateIndex != 0 && this.stateMap.ContainsKey(this.stateIndex))
                {
                    this.stateMap.Remove(this.stateIndex);
                }
                this.colorState = new ColorState2(1);
                break;
            case 6:
                {
                    ColorState2 copy = (ColorState2)this.colorState.Clone();
                    if (this.stateMap.ContainsKey(this.stateIndex))
                    {
                        this.stateMap[this.stateIndex] = copy;
                    }
                    else
                    {
                        this.stateMap.Add(this.stateIndex, copy);
                    }
                    break;
                }
        }
    }

    public bool IsBusy()
    {
        return this.Busy;
    }

    public void SetBusy(bool value)
    {
        this.Busy = value;
    }

    public bool IsPending()
    {
        return this.Pending;
    }

    public void SetPending(bool value)
    {
        this.Pending = value;
    }
}
