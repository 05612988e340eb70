/*
 * Builds a tree of layers from a stream of drawing callbacks. Each layer record is appended to the
 * container and collects three kinds of item: text groups, image render states and recorded shape
 * nodes. Render either extends the active text item, when the new run lies in the edge zone of the
 * previous one, or starts a new item. An image is started by BeginImage through SetDash,
 * WriteBytes or SetCell, fed rows, and completed by FinishImage. The canvas holds the running pen
 * position, and ClearRows/EndRow save and restore it through a state stack. Changes of index or
 * style call ClearCurrentItem and InitializeLayer so that later items go into a fresh layer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

internal sealed class DocumentEditor : ITableModel, IGraphicsContext3
{
    private ScriptHostBase host;
    /// <summary>
    /// Text style that every measurement and every new text item reads; SetFont and SetTextStyle
    /// replace it as a whole.
    /// </summary>
    private TextRun2 currentTextRun;
    /// <summary>
    /// Saved states: ClearRows pushes them and EndRow pops them; GetRow walks them from the top
    /// down.
    /// </summary>
    private Stack<ItemStateContainer> stateStack;
    private ItemStateContainer currentState;
    /// <summary>
    /// Level of currentState. ClearRows increments it, EndRow decrements it, and SetStackDepth sets
    /// it directly.
    /// </summary>
    private int stateDepth;
    private FontStyle2 fontStyle;
    /// <summary>
    /// Index passed to every ChartRegistry lookup; any value above 1 makes InitializeLayer give new
    /// layers a scale of 180.
    /// </summary>
    private int currentIndex;
    private ChartGroup chartGroup;
    private Canvas4 canvas;
    private ImageRasterStream rasterStream;
    private GraphicsRecorder recorder;
    private ChunkAssembler chunkAssembler;
    private LayeredItemCache itemCache;
    private ItemContainer4 container;
    private ConfigRecord2 currentRecord;
    /// <summary>
    /// Item currently being built or extended. While it is null, the next text run or image row
    /// starts a new item.
    /// </summary>
    private BoundsBase activeItem;
    /// <summary>
    /// Snapshot inside the active group that later text is appended to; it is null whenever no text
    /// run can be continued.
    /// </summary>
    private StyleSnapshot activeText;
    private int groupCount;
    /// <summary>
    /// While true, the next AddActiveItem first inserts a placeholder group. ClearCurrentItem sets
    /// it back to true.
    /// </summary>
    private bool needsGroup;
    private FontCache5 fontCache;
    private TextMeasurer4 textMeasurer;
    private string label;
    private byte[] bytes;
    /// <summary>
    /// Holds every object routed through ProcessObject; Flush replaces it with an empty stack.
    /// </summary>
    private Stack<IBinaryData> objectStack;
    /// <summary>
    /// Nested editor created by BeginRow. While it is non-null, Contains forwards non-graphics
    /// objects to it instead of processing them here.
    /// </summary>
    internal PageEditor drawContext;

    public static readonly ChartGroup DefaultAlignment = default(ChartGroup);

    /// <summary>
    /// Text widths are stored in an item's Right multiplied by this factor and divided by it again
    /// when read; with a factor of 2, a width of 10 is stored as 20 and read back as 10.
    /// </summary>
    public static readonly float DefaultScale = PageGeometry.PixelScaleFactor();

    /// <summary>
    /// Returns the host given to the constructor; BeginRow hands it to the nested PageEditor.
    /// </summary>
    [SpecialName]
    public ScriptHostBase GetBrush()
    {
        return this.host;
    }

    /// <summary>
    /// Order matters here: the canvas is built from fontStyle before the state's center is taken
    /// from its size, the raster stream wraps that canvas, and InitializeLayer runs last so that
    /// currentRecord exists before any AddActiveItem.
    /// </summary>
    public DocumentEditor(ScriptHostBase host)
    {
        this.host = host;
        this.currentTextRun = EditorDefaults.DefaultFont.Clone();

        this.stateStack = new Stack<ItemStateContainer>();
        this.currentState = new ItemStateContainer();
        this.fontStyle = ChartRegistry.GetEntry(EditorDefaults.DefaultAlignment, EditorDefaults.DefaultOffset);
        this.currentIndex = EditorDefaults.DefaultOffset;
        this.chartGroup = DocumentEditor.DefaultAlignment;

        this.chunkAssembler = new ChunkAssembler(this);
        this.container = new ItemContainer4();
        this.groupCount = 0;
        this.needsGroup = true;

        this.fontCache = new FontCache5(this);
        this.textMeasurer = new TextMeasurer4();
        this.label = EditorDefaults.DefaultLabel;

        this.objectStack = new Stack<IBinaryData>();

        this.canvas = new Canvas4(this.fontStyle);
        this.currentState.SetCenter(this.canvas.GetSize());
        this.currentState.SetFill(this.currentTextRun);

        this.rasterStream = new ImageRasterStream(this.canvas);
        this.recorder = new GraphicsRecorder(this);
        this.itemCache = new LayeredItemCache(this);

        this.InitializeLayer();
    }

    /// <summary>
    /// Returns whether the object was consumed here. A graphics object that is not a DefaultPlugin
    /// ends the nested context and pops a state, so the caller must handle that object itself.
    /// </summary>
    public bool Contains(IBinaryData item)
    {
        if (this.drawContext == null)
        {
            this.ProcessObject(item);
            return true;
        }

        if (!(item is GraphicsObjectBase))
        {
            this.drawContext.Contains(item);
            return true;
        }

        if (item is DefaultPlugin)
        {
            return true;
        }

        // Clearing the context before EndRow means later objects are processed directly again.
        this.drawContext = null;
        this.EndRow();
        return false;
    }

    /// <summary>
    /// The flag chooses between extending the canvas edge and shifting the canvas position by the
    /// amount.
    /// </summary>
    public void ShiftPosition(float amount, bool flag)
    {
        if (flag)
        {
            PageGeometry.ExtendItemEdge(this.canvas, amount);
            return;
        }

        PageGeometry.ShiftItemByAmount(this.canvas, amount);
    }

    /// <summary>
    /// After moving the canvas, its size is rescaled. X is multiplied by opacity2 and scaleX, and Y
    /// by minus opacity2 and scaleY, which flips its sign: size (10,4) with opacity2 2 and both
    /// scales 1 becomes (20,-8).
    /// </summary>
    public void SetRotation(float amount, bool flag)
    {
        if (flag)
        {
            PageGeometry.ExtendItemFromTop(this.canvas, amount);
        }
        else
        {
            PageGeometry.ShiftItemByMargin(this.canvas, amount);
        }

        PointF pointFA = this.canvas.GetSize();
        float x = pointFA.X * this.canvas.GetOpacity2() * this.currentState.GetLayout().GetScaleX();

        pointFA = this.canvas.GetSize();
        float y = pointFA.Y * (-this.canvas.GetOpacity2() * this.currentState.GetLayout().GetScaleY());
        this.canvas.SetSize(new PointF(x, y));

        // The recorder origin follows the rotated canvas point at (0,0), so recorded shapes start
        // from the new position.
        this.recorder.SetOrigin(PageGeometry.ComputeRotatedPointNegated(this.canvas, this.currentState, 0f, 0f));
    }

    /// <summary>
    /// Moves back by one full font height; Restore moves back by half of it.
    /// </summary>
    public void Save()
    {
        PageGeometry.RetreatItemPosition(this.canvas, this.GetActivePalette().GetFontHeight());
    }

    public void Restore()
    {
        PageGeometry.RetreatItemPosition(this.canvas, this.GetActivePalette().GetFontHeight() * 0.5f);
    }

    public void BeginPath()
    {
        PageGeometry.NormalizeItemPosition(this.canvas);
    }

    /// <summary>
    /// Without active text, the canvas just advances by one. With active text, a separator string
    /// is appended when the canvas is still in the bottom edge zone of the text item.
    /// </summary>
    public void ClosePath()
    {
        if (this.activeText == null)
        {
            PageGeometry.OffsetItemByCount(this.canvas, 1);
            return;
        }

        float num = DocumentEditor.DefaultScale;
        // Right is divided by DefaultScale to recover the unscaled width that the edge test
        // expects.
        RectangleF rectangleFB = PageGeometry.MakeRectangle(this.activeItem.Left(), this.activeItem.Top(), this.activeItem.Right() / num, this.activeItem.Bottom());
        if (!PageGeometry.IsPointInBottomEdge(this.canvas, this.currentState.GetLayout().GetRotation(), rectangleFB, new PointF(this.activeItem.Left(), this.activeItem.Top()), this.activeText.GetFill().GetFontHeight(), this.activeText.GetFill().GetFontSize(), this.GetActivePalette().GetAdvance()))
        {
            PageGeometry.OffsetItemByCount(this.canvas, 1);
            return;
        }

        float spaceWidth = PageGeometry.TextHeightFactor(this.canvas.GetWidth());
        this.activeText.SetLabel(this.activeText.GetLabel() + StringDecoder2.GetString(1580706615));
        // The item grows by the scaled width while the canvas moves by the unscaled width, which
        // keeps the two units consistent with Render.
        this.activeItem.SetRight(this.activeItem.Right() + spaceWidth * num);
        PageGeometry.ShiftItemByAmount(this.canvas, spaceWidth);
    }

    public void Fill()
    {
        PageGeometry.ReverseOffsetItem(this.canvas);
    }

    /// <summary>
    /// Advances the canvas by the configured padding count.
    /// </summary>
    public void Stroke()
    {
        PageGeometry.OffsetItemByCount(this.canvas, EditorDefaults.PaddingSize);
    }

    public void SetKnockout(bool flag)
    {
    }

    public void SetFlipped(bool flag)
    {
    }

    public void SetFillRule(int i)
    {
    }

    public void BeginText()
    {
    }

    public void EndText()
    {
    }

    public void ClipPath()
    {
    }

    public bool IsEnabled()
    {
        return true;
    }

    public void ResetTransform()
    {
    }

    /// <summary>
    /// Ends the current item and text run and discards the stack of processed objects; the next
    /// item gets a fresh placeholder group.
    /// </summary>
    public void Flush()
    {
        this.ClearCurrentItem();
        this.ResetActiveText(true);
        this.objectStack = new Stack<IBinaryData>();
    }

    /// <summary>
    /// Moves any recorded shapes into the current layer, with the canvas placed at the recorder
    /// origin, before the cache drops its local items.
    /// </summary>
    public void SetLineWidth(int i)
    {
        this.SetAutoClose(true);
        this.itemCache.ClearLocalItems();
    }

    public void Reset()
    {
        this.RemoveEmptyLayers();
    }

    public void SetOpacity(int i)
    {
    }

    public void SetAntiAlias(bool flag)
    {
    }

    /// <summary>
    /// Starts an image and adds it to the layer at once, so rows written later fill an item that
    /// already has its place in the layer order; the argument is not read.
    /// </summary>
    public void SetDash(int i)
    {
        this.BeginImage();
        this.AddActiveItem();
    }

    public void WriteBytes(byte[] buffer, int i, bool flag)
    {
        // Starts an image on the first row when none is active.
        if (this.activeItem == null)
        {
            this.SetDash(this.rasterStream.GetLineWidth());
        }

        this.rasterStream.WriteRow(buffer, i, flag);
    }

    /// <summary>
    /// Copies the raster result into the active image. Scale and offsetX are reciprocals: a miter
    /// limit of 4 gives 0.25. activeItem is cleared on every path, so the next write starts a new
    /// image.
    /// </summary>
    public void FinishImage(bool flag)
    {
        if (this.activeItem != null && this.activeItem is RenderState9 image)
        {
            image.SetPayload(this.rasterStream.ToArray2());
            image.SetContext(this.rasterStream.GetColorContext());
            image.SetLeft(this.rasterStream.GetOffset().X);
            image.SetTop(this.rasterStream.GetOffset().Y);
            image.SetScale(1f / this.rasterStream.GetMiterLimit());
            image.SetOffsetX(1f / this.rasterStream.GetMargin());
            image.SetRight(this.rasterStream.GetScaleX());
            image.SetBottom(this.rasterStream.GetScaleY());

            // A parent is set only by BeginImage for pattern brushes. When the state is disabled,
            // the image's value is added as a separate hidden item with a white parent.
            if (image.GetParent() != null)
            {
                if (!this.currentState.GetEnabledFlag())
                {
                    RenderState9 mask = (RenderState9)image.GetValue();
                    mask.SetParent(new ColorValue8(255, 255, 255));
                    mask.SetIsVisible(false);
                    this.activeItem = mask;
                    this.AddActiveItem();
                }
            }
        }

        this.activeItem = null;
    }

    /// <summary>
    /// Starts a new image and registers a pen keyed by i under the given scope, then makes it the
    /// cache's current item so that ApplyImageData can fill its pixels later.
    /// </summary>
    public void SetCell(int i, LayerScope scope)
    {
        this.BeginImage();
        if (this.activeItem == null || !(this.activeItem is RenderState9))
        {
            return;
        }

        PenSettings pen = new PenSettings(i, this.rasterStream.GetHeight(), this.rasterStream.GetWidth());
        pen.SetThickness(this.rasterStream.GetScaleX());
        pen.SetMiter(this.rasterStream.GetScaleY());
        pen.SetIsVisible(this.currentState.GetImageVisibility());

        // A position is copied to the pen only when the state carries a non-empty offset.
        if (!this.currentState.GetOffset().IsEmpty)
        {
            pen.SetPosition(this.currentState.GetOffset());
        }

        this.itemCache.SelectItems(scope).Add(i, pen);
        this.itemCache.Current(pen);
    }

    public void ApplyImageData()
    {
        // FinishImage clears activeItem, so the image item is taken before the call.
        BoundsBase item = this.activeItem;
        this.FinishImage(false);

        if (item == null || !(item is RenderState9))
        {
            return;
        }

        RenderState9 image = (RenderState9)item;

        if (image.GetPayload() == null)
        {
            return;
        }

        // Relies on SetCell having made a PenSettings current; any other current item fails this
        // cast.
        PenSettings pen = (PenSettings)this.itemCache.GetCurrent();
        pen.SetPixels(image.GetPayload());
        pen.SetGradient(image.GetContext());
    }

    public void SetRenderMode(int i)
    {
        this.recorder.SetRenderMode(i);
    }

    /// <summary>
    /// Does nothing while the recorder is not visible. Otherwise every recorded series node becomes
    /// an item of the current layer, and the last one is left as activeItem.
    /// </summary>
    public void SetAutoClose(bool flag)
    {
        if (!this.recorder.IsVisible3())
        {
            return;
        }

        PointF pointF;
        // With the flag set, the canvas first moves to the recorder origin.
        if (flag)
        {
            PointF pointF2 = this.recorder.GetOrigin();
            pointF = new PointF(pointF2.X, pointF2.Y);
            this.canvas.SetSize(new PointF(pointF.X, pointF.Y));
        }

        foreach (ShapeNode node in this.recorder.GetSeries())
        {
            this.AddShapeNode(node);
        }
    }

    public void AddReference(ElementRef element)
    {
    }

    private void AddShapeNode(ShapeNode node)
    {
        this.activeItem = node;
        this.AddActiveItem();
    }

    /// <summary>
    /// Prepares the raster stream from the current state and makes a new image the active item
    /// without adding it to the layer; SetDash and WriteBytes add it.
    /// </summary>
    private void BeginImage()
    {
        this.rasterStream.Initialize(this.currentState);
        RenderState9 image = new ImageRenderState();

        if (this.rasterStream.GetDepth() > 0)
        {
            image.SetOffsetY(this.rasterStream.GetDepth());
        }

        // With a pattern fill, the image becomes a hidden child of that pattern; FinishImage later
        // checks for this parent.
        if (this.currentState.GetFillBrush() != null && this.currentState.GetFillBrush().GetKind() == PixelFormat3.Pattern)
        {
            image.SetParent(this.currentState.GetFillBrush());
            image.SetIsVisible(false);
        }

        this.activeItem = image;
    }

    /// <summary>
    /// PointPosition objects keep the active text so that a run can continue across them; any other
    /// object ends it before the object visits this editor.
    /// </summary>
    private void ProcessObject(IBinaryData item)
    {
        this.objectStack.Push(item);

        if (!(item is PointPosition))
        {
            this.ResetActiveText(false);
        }

        item.Accept(this);
    }

    /// <summary>
    /// Runs go to the recorder as glyphs unless IsGlyphRun returns false and the flag is clear.
    /// Otherwise the text is measured and either merged into the active item or started as a new
    /// one.
    /// </summary>
    public void Render(char[] textArray, int[] adjustmentArray, int[] auxArray, bool flag)
    {
        if (this.IsGlyphRun(adjustmentArray, auxArray) || flag)
        {
            this.recorder.DrawGlyphs(textArray, adjustmentArray, auxArray, flag);
            return;
        }

        string fontKey = new string(textArray);
        RectangleF rectangleF = this.textMeasurer.MeasureText(fontKey, this.GetActivePalette());
        if (this.activeText == null || this.activeItem == null)
        {
            this.StartTextItem(fontKey, rectangleF);
        }
        else
        {
            // Rebuilds the active item's rectangle in unscaled units for the edge-zone test.
            RectangleF rectangleFB = PageGeometry.MakeRectangle(this.activeItem.Left(), this.activeItem.Top(), this.activeItem.Right() / DocumentEditor.DefaultScale, this.activeItem.Bottom());

            if (!PageGeometry.IsPointInEdgeZone(this.canvas, this.currentState.GetLayout().GetRotation(), rectangleFB, new PointF(this.activeItem.Left(), this.activeItem.Top()), this.activeText.GetFill().GetFontHeight(), this.activeText.GetFill().GetFontSize(), this.GetActivePalette().GetAdvance()))
            {
                this.StartTextItem(fontKey, rectangleF);
            }
            else
            {
                // On merge, the canvas X returns to the item's left edge, and the rectangle width
                // becomes the total unscaled width. With a scale of 2, Right 20 and a new width of
                // 6, Right becomes 32 and the canvas moves 16 from the left edge.
                this.activeText.SetLabel(this.activeText.GetLabel() + DocumentEditor.NormalizeText(fontKey));
                this.canvas.SetSize(new PointF(this.activeItem.Left(), this.canvas.GetSize().Y));
                float num = rectangleF.Width * DocumentEditor.DefaultScale;
                rectangleF.Width = this.activeItem.Right() / DocumentEditor.DefaultScale + rectangleF.Width;
                this.activeItem.SetRight(this.activeItem.Right() + num);
            }
        }

        // After a merge this moves across the whole item; for a new item it moves across the new
        // run only.
        PageGeometry.ShiftItemByAmount(this.canvas, rectangleF.Width);
    }

    /// <summary>
    /// Creates the nested editor on the first call, sharing this container, and then points it at
    /// the current layer and the current canvas size.
    /// </summary>
    public void BeginRow()
    {
        if (this.drawContext == null)
        {
            this.drawContext = new PageEditor(this.GetBrush());
            this.drawContext.SetNested(true);
            this.drawContext.SetTextCursor(this.container);
        }

        if (this.needsGroup)
        {
            this.drawContext.SetGroupStart(true);
        }

        this.drawContext.SetCurrentLayer(this.currentRecord);
        this.drawContext.GetBlend().SetSize(this.canvas.GetSize());
    }

    /// <summary>
    /// Returns true unless the active palette comes from a source whose text node is an
    /// IndexedBuffer; the arrays are not read.
    /// </summary>
    private bool IsGlyphRun(int[] adjustmentArray, int[] auxArray)
    {
        bool flag = true;
        if (this.GetActivePalette().IsFromSource() && this.GetActivePalette().GetTextSourceNode() != null && this.GetActivePalette().GetTextSourceNode() is IndexedBuffer)
        {
            flag = false;
        }

        return flag;
    }

    /// <summary>
    /// Anchors the new group back by the ascent and leading, stores the scaled width in Right and
    /// the height in Bottom, and adds the group before its text snapshot.
    /// </summary>
    private void StartTextItem(string text, RectangleF bounds)
    {
        PointF pointF = PageGeometry.GetAnchorPointOnEdge(this.canvas, -this.GetActivePalette().GetAscent(), -this.GetActivePalette().GetLeading(), bounds.Width);
        this.BeginShapeItem();
        this.activeItem.SetLeft(pointF.X);
        this.activeItem.SetTop(pointF.Y);
        this.activeItem.SetRight(bounds.Width * DocumentEditor.DefaultScale);
        this.activeItem.SetBottom(bounds.Height);
        this.AddActiveItem();
        text = DocumentEditor.NormalizeText(text);

        if (text != null)
        {
            this.activeText = new StyleSnapshot(text);
            this.activeText.SetFill(this.GetActivePalette().Clone());
            this.recorder.ApplyFont(this.activeText.GetFill());
            ((OpacityGroup)this.activeItem).GetItems().Add(this.activeText);
        }
    }

    /// <summary>
    /// A placeholder group holding an empty snapshot is inserted once for each needsGroup cycle,
    /// ahead of the first real item, and groupCount counts these placeholders.
    /// </summary>
    private void AddActiveItem()
    {
        if (this.needsGroup)
        {
            StyleSnapshot snapshot = new StyleSnapshot();
            OpacityGroup group = new OpacityGroup();
            group.GetItems().Add(snapshot);
            group.SetPlaceholder(true);
            this.currentRecord.GetItems().Add(group);
            this.groupCount++;
            this.needsGroup = false;
        }

        this.currentRecord.GetItems().Add(this.activeItem);
    }

    /// <summary>
    /// A non-zero layout rotation is stored on the group through SetOpacity.
    /// </summary>
    internal void BeginShapeItem()
    {
        OpacityGroup group = new OpacityGroup();
        this.activeItem = group;

        if (this.currentState.GetLayout().GetRotation() != 0)
        {
            group.SetOpacity(this.currentState.GetLayout().GetRotation());
        }
    }

    /// <summary>
    /// Appends a new layer to the container and makes it the target of later items; its header
    /// offset comes from the current style's top and left.
    /// </summary>
    internal void InitializeLayer()
    {
        this.currentRecord = new ConfigRecord2();
        this.container.GetItems().Add(this.currentRecord);

        if (this.currentIndex > 1)
        {
            this.currentRecord.SetScale(180f);
        }

        Offset2D offset = new Offset2D();
        offset.SetVertical(this.fontStyle.get_Top());
        offset.SetHorizontal(this.fontStyle.get_Left());
        this.currentRecord.SetHeader(offset);
    }

    public TextRun2 GetActivePalette()
    {
        return this.currentTextRun;
    }

    private static string NormalizeText(string Text)
    {
        return Text;
    }

    /// <summary>
    /// Ends the current item, forces a new placeholder group and calls Fill on the canvas.
    /// </summary>
    internal void ClearCurrentItem()
    {
        this.activeItem = null;
        this.needsGroup = true;
        this.canvas.Fill();
    }

    private void ResetActiveText(bool flag)
    {
        this.activeText = null;

        if (flag)
        {
            this.activeItem = null;
        }
    }

    /// <summary>
    /// Removal happens in two phases so that no list is changed while it is being walked. Items
    /// without content are dropped from each layer, and layers left without content are dropped
    /// from the container.
    /// </summary>
    public void RemoveEmptyLayers()
    {
        List<ConfigRecord2> list = new List<ConfigRecord2>();

        for (int i = 0; i < this.container.GetItems().Count; i++)
        {
            ConfigRecord2 record = this.container.GetItems()[i];

            if (record.GetItems().Count == 0)
            {
                list.Add(record);
                continue;
            }

            bool flag = false;
            List<BoundsBase> list2 = new List<BoundsBase>();

            for (int num = 0; num < record.GetItems().Count; num++)
            {
                BoundsBase item = record.GetItems()[num];

                if (!DocumentEditor.HasContent(item))
                {
                    list2.Add(item);
                }
                else
                {
                    flag = true;
                }
            }

            foreach (BoundsBase item2 in list2)
            {
                record.GetItems().Remove(item2);
            }

            if (!flag)
            {
                list.Add(record);
            }

            if (record.GetItems().Count > 0)
            {
                BoundsBase item3 = record.GetItems()[record.GetItems().Count - 1];

                // An active group at the end of a layer is removed when its first snapshot has no
                // label, even though HasContent counts active groups as content.
                if (item3 is OpacityGroup && item3.IsActive() && ((OpacityGroup)item3).GetItems()[0].GetLabel() == null)
                {
                    record.GetItems().Remove(item3);
                }
            }
        }

        foreach (ConfigRecord2 record2 in list)
        {
            this.container.GetItems().Remove(record2);
        }
    }

    /// <summary>
    /// An active group, or a group with any non-blank label or selected fill, counts as content.
    /// Images count as content every time, and shape nodes count when they hold items or
    /// attachments.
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
                    StyleSnapshot snapshot = group.GetItems()[i];

                    if (snapshot.GetLabel().Trim().Length > 0 || snapshot.GetFill().IsSelected())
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

        if (node != null && (node.GetItems().Count > 0 || node.GetAttachments().Count > 0))
        {
            return true;
        }

        return false;
    }

    public ItemContainer4 GetTextCursor()
    {
        return this.container;
    }

    public IStyleSetter GetFontState()
    {
        return this.fontCache;
    }

    public TextRun2 GetFont(bool flag)
    {
        return this.currentTextRun;
    }

    public void SetFont(TextRun2 textRun, bool flag)
    {
        this.currentTextRun = textRun;
    }

    public TextRun2 GetTextStyle()
    {
        return this.currentTextRun;
    }

    public void SetTextStyle(TextRun2 textRun)
    {
        this.currentTextRun = textRun;
    }

    public TextRun2 GetStrokeStyle()
    {
        return null;
    }

    public void SetStrokeStyle(TextRun2 textRun)
    {
    }

    public Encoding GetEncoding(bool inlineImage)
    {
        return Encoding.ASCII;
    }

    public void SetEncoding(Encoding encoding, bool inlineImage)
    {
    }

    public IStyleSheet CurrentRow()
    {
        return this.currentState;
    }

    /// <summary>
    /// Stack enumeration starts at the top, so level L needs depth minus L steps: with depth 3 and
    /// level 1, two steps reach the second saved state from the top. The level must lie between 0
    /// and the depth.
    /// </summary>
    public IStyleSheet GetRow(int level)
    {
        if (level == this.stateDepth)
        {
            return this.currentState;
        }

        Stack<ItemStateContainer>.Enumerator enumerator = this.stateStack.GetEnumerator();
        for (int i = this.stateDepth; i > level; i--)
        {
            enumerator.MoveNext();
        }

        return enumerator.Current;
    }

    public int RowCount()
    {
        return this.stateDepth;
    }

    public void SetStackDepth(int i)
    {
        this.stateDepth = i;
    }

    /// <summary>
    /// Saves the canvas position into the current state's center and pushes the state's tag, not
    /// the state itself. EndRow later restores that pushed object.
    /// </summary>
    public void ClearRows()
    {
        this.currentState.SetCenter(new PointF(this.canvas.GetSize().X, this.canvas.GetSize().Y));
        this.stateStack.Push((ItemStateContainer)this.currentState.GetTag());
        this.itemCache.PruneEmpty();
        this.stateDepth++;
    }

    /// <summary>
    /// Pops the saved state and moves the canvas back to its center; it must pair with a prior
    /// ClearRows.
    /// </summary>
    public void EndRow()
    {
        this.itemCache.PruneEmpty();
        this.currentState = this.stateStack.Pop();
        this.canvas.SetSize(new PointF(this.currentState.GetCenter().X, this.currentState.GetCenter().Y));
        this.stateDepth--;
    }

    /// <summary>
    /// Replaces only the current state; the stack and the depth stay as they are.
    /// </summary>
    public void ResetCursor()
    {
        this.currentState = new ItemStateContainer();
    }

    public ColorState2 GetTransform()
    {
        return null;
    }

    public void SetTransform(ColorState2 color)
    {
    }

    public void SetMarginLeft(int i)
    {
    }

    public void SetMarginTop(int i)
    {
    }

    public void PushState()
    {
    }

    public void PopState()
    {
    }

    public IDictionary<int, ColorState2> GetStateMap()
    {
        return null;
    }

    public Stack<ColorState2> GetStateStack()
    {
        return null;
    }

    public void TrimStack(int i)
    {
    }

    public int GetCount()
    {
        return 0;
    }

    public void SetCount(int i)
    {
    }

    public bool IsVisible()
    {
        return this.currentState.GetEnabledFlag();
    }

    public void SetVisible(bool flag)
    {
        this.currentState.SetEnabledFlag(flag);
    }

    public IDrawingState2 GetClipRegion()
    {
        return this.fontStyle;
    }

    /// <summary>
    /// Accepts only FontStyle2 and otherwise throws. The new style is attached to the canvas and
    /// later items start in a new layer.
    /// </summary>
    public void SetClipRegion(IDrawingState2 state)
    {
        FontStyle2 style = state as FontStyle2;

        if (style == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581201367));
        }

        this.fontStyle = style;
        this.canvas.Attach(style);
        this.ClearCurrentItem();
        this.InitializeLayer();
    }

    public int GetIndex()
    {
        return this.currentIndex;
    }

    /// <summary>
    /// Does nothing when the index is unchanged; otherwise it reloads the same entry id under the
    /// new index and opens a new layer.
    /// </summary>
    public void SetIndex(int i)
    {
        if (this.currentIndex == i)
        {
            return;
        }

        this.currentIndex = i;
        this.fontStyle = ChartRegistry.GetEntry(this.fontStyle.GetEntryId(), this.currentIndex);
        this.canvas.Attach(this.fontStyle);
        this.ClearCurrentItem();
        this.InitializeLayer();
    }

    public ChartGroup GetLayer()
    {
        return this.chartGroup;
    }

    public void SetLayer(ChartGroup group)
    {
        this.chartGroup = group;
    }

    public IShape GetBlend()
    {
        return this.canvas;
    }

    public void SetBlend(IShape shape)
    {
        Canvas4 target = shape as Canvas4;

        if (target == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581201270));
        }

        this.canvas = target;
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
    /// flag resets the canvas and item, and flag2 opens a new layer. The index is applied first, so
    /// style lookups by id or by name use the new index.
    /// </summary>
    public void AddHandler(WordBlock block)
    {
        bool flag = false;
        bool flag2 = false;

        if (block.GetWordO() >= 0 && block.GetWordO() != this.currentIndex)
        {
            this.currentIndex = block.GetWordO();
            flag = true;
            flag2 = true;
        }

        if (block.GetWordA() >= 0 && block.GetWordA() != this.fontStyle.GetEntryId())
        {
            this.fontStyle = (FontStyle2)ChartRegistry.GetEntry(block.GetWordA(), this.currentIndex).Scale(this.canvas.GetAlpha());
            this.canvas.Attach(this.fontStyle);
            flag = true;
            flag2 = true;
        }

        IDrawingState2 entry = null;

        if (block.GetWordA() < 0 && block.GetLabel() != null)
        {
            entry = ChartRegistry.GetEntryByName(block.GetLabel(), this.currentIndex);
            if (entry != null)
            {
                this.fontStyle = (FontStyle2)entry.Scale(this.canvas.GetAlpha());
                this.canvas.Attach(this.fontStyle);
                flag = true;
                flag2 = true;
            }
        }

        // A style created from the two positive values is not attached to the canvas and does not
        // start a new layer.
        if (block.GetWordA() < 0 && entry == null && block.GetFirstValue() > 0f && block.GetSecondValue() > 0f)
        {
            this.fontStyle = ChartRegistry.CreateEntry(block.GetFirstValue(), block.GetSecondValue(), block.GetLabel(), this.currentIndex);
        }

        if (block.GetWordH() >= 0)
        {
            ChartGroup group = ChartRegistry.GetGroup(block.GetWordH());
            if (this.chartGroup != group)
            {
                this.chartGroup = group;
            }
        }

        if (flag2)
        {
            this.InitializeLayer();
        }

        if (flag)
        {
            this.canvas.Stroke();
            this.canvas.Fill();
            this.ClearCurrentItem();
        }
    }

    /// <summary>
    /// Completes any pending image before the canvas padding is set from the active font's size,
    /// width, height and font height.
    /// </summary>
    public void SetPrecision(int genericFont)
    {
        this.FinishImage(false);
        TextFont font = this.GetActivePalette().GetTextFont();
        this.canvas.SetPadding(genericFont, (int)font.GetSize(), BitUtilities.GetWidth(font), BitUtilities.GetHeight(font), this.GetActivePalette().GetFontHeight());
    }

    public void SetCompressed(bool flag)
    {
    }

    public bool IsCompressed()
    {
        return false;
    }

    public IStreamState GetShadow()
    {
        return this.rasterStream;
    }

    public void SetShadow(IStreamState stream)
    {
        ImageRasterStream imageStream = stream as ImageRasterStream;

        if (imageStream == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581201403));
        }

        this.rasterStream = imageStream;
    }

    public IGraphicsState4 GetRecorder()
    {
        return this.recorder;
    }

    public BoxBounds GetGradient()
    {
        return null;
    }

    public void SetGradient(BoxBounds box)
    {
    }

    public StreamSession GetImage()
    {
        return this.chunkAssembler;
    }

    public IDisplayState GetDisplayState()
    {
        return this.itemCache;
    }

    /// <summary>
    /// Restores the default canvas fill, sets alpha to 300 and empties the item cache.
    /// </summary>
    public void Sort()
    {
        this.canvas.SetFill(Canvas4.DefaultFill);
        this.canvas.SetAlpha(300f);
        this.itemCache.ClearAll();
    }

    internal TextMeasurer4 GetTextMeasurer()
    {
        return this.textMeasurer;
    }

    internal void SetTextMeasurer(TextMeasurer4 measurer)
    {
        this.textMeasurer = measurer;
    }

    public StyleSnapshot GetActiveText()
    {
        return this.activeText;
    }

    public void SetActiveText(StyleSnapshot snapshot)
    {
        this.activeText = snapshot;
    }

    public BoundsBase GetActiveItem()
    {
        return this.activeItem;
    }

    public void SetActiveItem(BoundsBase item)
    {
        this.activeItem = item;
    }

    public ConfigRecord2 GetCurrentLayer()
    {
        return this.currentRecord;
    }

    public void SetTextCursor(ItemContainer4 cursor)
    {
        this.container = cursor;
    }

    /// <summary>
    /// Accepts only a GraphicsRecorder and throws otherwise, as SetBlend and SetShadow do for their
    /// own types.
    /// </summary>
    internal void SetOverlay(ShapeSketchTool tool)
    {
        GraphicsRecorder graphicsRecorder = tool as GraphicsRecorder;

        if (graphicsRecorder == null)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581201332));
        }

        this.recorder = graphicsRecorder;
    }
}
