/*
 * Renders records as shapes. RenderRectangle reads each record's ShapeKind, creates or reuses a
 * shape through CreateShape, applies captions and selection, then renders the children in a group
 * placed according to the kind. The fields currentShape and currentShapeKind carry the open shape
 * from record to record and are reset to null and 39 when a shape is finished. Kind 207 diverts
 * text runs into pendingText, and kind 235 records become items of the open ITextBlock. Positions
 * are thousandths, divided by 1000 when shapes are placed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed partial class TextRendererShape : GraphicsRenderer
{
    /// <summary>
    /// Starts with an empty text buffer and kind 39, the value each finished shape resets to, so no
    /// shape is open before the first record.
    /// </summary>
    public TextRendererShape(ReportHost host, List<PageBlock> pages) : base(host, pages)
    {
        pendingText = new StringBuilder();
        currentShapeKind = 39;
    }

    public override string Name()
    {
        return StringTable.GetString(-320213742);
    }

    /// <summary>
    /// Adds the optional OffsetX and OffsetY to xOffset and yCursor, all in thousandths; xOffset
    /// 12000 with OffsetX 500 gives X 12.5. A missing offset counts as zero.
    /// </summary>
    private PointF GetShapeLocation(IStyledRecord record)
    {
        float offsetX = 0f;
        float offsetY = 0f;
        if (record.HasProperty(PropertyId.OffsetX))
        {
            offsetX = (int)record.GetProperty(PropertyId.OffsetX) / 1000f;
        }
        if (record.HasProperty(PropertyId.OffsetY))
        {
            offsetY = (int)record.GetProperty(PropertyId.OffsetY) / 1000f;
        }
        return new PointF(xOffset / 1000f + offsetX, yCursor.GetValue() / 1000f + offsetY);
    }

    private static SizeF GetShapeSize(IStyledRecord record)
    {
        float width = (int)record.GetProperty(PropertyId.Width) / 1000f;
        return new SizeF(width, (int)record.GetProperty(PropertyId.Height) / 1000f);
    }

    /// <summary>
    /// Returns null when the record has no Fill; kinds 212 and 210 then skip SetFill and AddFill.
    /// </summary>
    private ShapeFill GetShapeFill(IStyledRecord record)
    {
        if (!record.HasProperty(PropertyId.Fill))
        {
            return null;
        }
        return ((FillValue)record.GetProperty(PropertyId.Fill)).GetFill();
    }

    /// <summary>
    /// Builds the shape for kind, stores it in currentShape and wraps it in a new GroupContainer
    /// added to the current container. Kinds without a case, such as 211, keep whatever
    /// currentShape already held.
    /// </summary>
    private void CreateShape(int kind, PointF location, SizeF size, ShapeFill fill, string filterId, float centerY, RenderResult result)
    {
        currentShapeKind = kind;
        // Kinds other than 207, 208, 209, 210 and 212 are centred vertically: centerY 20 and
        // height 8 give Y 16.
        if (kind != 212 && kind != 207 && kind != 208 && kind != 209 && kind != 210)
        {
            location = new PointF(location.X, centerY - size.Height / 2f);
        }
        switch (kind)
        {
            case 207:
                {
                    ITextShape textShape = new ITextShape(location, filterId, size, false);
                    textShape.SetFill(fill);
                    result.AddFill(fill);
                    currentShape = textShape;
                    break;
                }
            case 212:
                // A zero-height chart is not created, and clearing currentShape keeps anything
                // from being added below.
                if (size.Height == 0f)
                {
                    currentShape = null;
                }
                else
                {
                    IChartShape chart = new IChartShape(location, filterId, size);
                    chart.GetAttributes().SetAttribute(StringTable.GetString(-320222211), StringTable.GetString(-319895428));
                    if (fill != null)
                    {
                        chart.SetFill(fill);
                        result.AddFill(fill);
                    }
                    currentShape = chart;
                }
                break;
            case 208:
                {
                    // The smaller side is the single size argument, so a 12 by 10 area gives 10;
                    // kind 209 does the same.
                    IRectShape rectangle = new IRectShape(location, filterId, Math.Min(size.Width, size.Height));
                    currentShape = rectangle;
                    break;
                }
            case 210:
                {
                    ITextBlock block = new ITextBlock(location, filterId, new List<string>(), -1);
                    if (fill != null)
                    {
                        block.SetFill(fill);
                        result.AddFill(fill);
                    }
                    block.SetSize(size);
                    currentShape = block;
                    break;
                }
            case 209:
                {
                    IEllipseShape ellipse = new IEllipseShape(location, filterId, Math.Min(size.Width, size.Height));
                    currentShape = ellipse;
                    break;
                }
            case 39:
                currentShape = null;
                break;
            case 211:
                break;
        }
        if (currentShape != null)
        {
            GroupContainer group = new GroupContainer();
            group.Add(currentShape);
            CurrentContainer().Add(group);
        }
    }

    /// <summary>
    /// Joins the text of every ITextRun in items in order, skipping other items; an empty list
    /// yields an empty string.
    /// </summary>
    private static string CollectText(List<RecordItem> items)
    {
        StringBuilder builder = new StringBuilder();
        foreach (RecordItem item in items)
        {
            ITextRun run = (object)item as ITextRun;
            if (run == null)
            {
                continue;
            }
            builder.Append(run.GetText());
        }
        return builder.ToString();
    }

    /// <summary>
    /// Uses the record itself when it is a text run, otherwise its first child, which must then be
    /// an ITextRun or the cast throws InvalidCastException.
    /// </summary>
    private static string GetRecordText(IStyledRecord record)
    {
        if ((object)record is ITextRun)
        {
            return ((ITextRun)(object)record).GetText();
        }
        return ((ITextRun)(object)record.GetChildNodes().ItemAt(0)).GetText();
    }

    /// <summary>
    /// Follows the first child at each level until it reaches an ITextFrame, then returns the text
    /// of that frame's first run. A NullReferenceException on that path yields an empty string.
    /// </summary>
    private static string GetFirstFrameText(IParagraphSource source)
    {
        IRecordNode node = source.GetChildren().ItemAt(0);
        try
        {
            while (node != null && !((object)node is ITextFrame))
            {
                node = ((IContainerNode)(object)node).GetChildren().ItemAt(0);
            }
            if (node != null)
            {
                return GetRecordText((IStyledRecord)(object)((ITextFrame)(object)node).GetRuns().ItemAt(0));
            }
            return string.Empty;
        }
        catch (NullReferenceException)
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// True only when Selected is present and equals 149; any other value, or none, gives false.
    /// </summary>
    private static bool IsSelected(IRecordNode node)
    {
        if (!node.HasProperty(PropertyId.Selected))
        {
            return false;
        }
        return (int)node.GetProperty(PropertyId.Selected) == 149;
    }

    /// <summary>
    /// While a kind 207 shape collects text, each paragraph end after some text adds a newline and
    /// marks the shape multiline; with an empty buffer nothing is added, so leading empty
    /// paragraphs leave no blank line.
    /// </summary>
    protected override void OnParagraphEnd(ITextFrame frame)
    {
        if (collectingText && pendingText.Length != 0)
        {
            ITextShape textShape = currentShape as ITextShape;
            if (textShape != null)
            {
                textShape.SetMultiline(true);
            }
            pendingText.Append('\n');
        }
        base.OnParagraphEnd(frame);
    }

    /// <summary>
    /// During collection a run goes only to pendingText and skips base rendering, so kind 207
    /// receives its text as one string.
    /// </summary>
    protected override void OnTextRun(ITextRun run)
    {
        if (collectingText)
        {
            pendingText.Append(run.GetText());
            return;
        }
        base.OnTextRun(run);
    }

    /// <summary>
    /// A command with a ShapeKind is handled only when the kind is 235 and a list block is open;
    /// others with a ShapeKind are neither handled nor passed to base, while commands without one
    /// go to base.
    /// </summary>
    protected override void OnCommandGroup(CommandRecord command, List<IRecordNode> children)
    {
        if (command.HasProperty(PropertyId.ShapeKind))
        {
            if ((int)command.GetProperty(PropertyId.ShapeKind) == 235 && currentShape is ITextBlock)
            {
                string text = GetFirstFrameText((IParagraphSource)(object)children.ItemAt(0));
                AddListItem(command, text);
                RenderListItem(command, children);
                return;
            }
        }
        else
        {
            base.OnCommandGroup(command, children);
        }
    }

    /// <summary>
    /// Places the record at xOffset and yCursor, moves it by the baseline shift, and passes the
    /// box's vertical centre to CreateShape. The state pushed for the mask is popped in finally, so
    /// every return below leaves it balanced.
    /// </summary>
    protected override void RenderRectangle(IStyledRecord record)
    {
        RectangleF bounds = new RectangleF(xOffset / 1000f, yCursor.GetValue() / 1000f, record.GetWidth() / 1000f, record.GetHeight() / 1000f);
        TransformMatrix shift = new TransformMatrix();
        shift.Translate(0f, record.GetBaselineShift() / 1000f);
        bounds = shift.TransformRect(bounds);
        float centerY = bounds.Top + bounds.Height / 2f;
        string clipId = GetClipId(record);
        RenderResult result = PushElementState((ElementNode)GetMaskElement(record), true);
        try
        {
            bool hasKind = record.HasProperty(PropertyId.ShapeKind);
            if (hasKind)
            {
                int kind = (int)record.GetProperty(PropertyId.ShapeKind);
                if (kind == 39)
                {
                    currentShape = null;
                    currentShapeKind = kind;
                }
                else if (kind == 214 || kind == 235)
                {
                    // Kinds 214 and 235 never create a shape here; a 235 record inside an open
                    // list block adds its text as an item instead.
                    if (kind == 235 && currentShape is ITextBlock)
                    {
                        string text = string.Empty;
                        IStyledRecord child = (object)record.Children.ItemAt(0) as IStyledRecord;
                        if (child != null)
                        {
                            text = GetRecordText(child);
                        }
                        // When the first child is an embedded object, the first-frame text of its
                        // paragraph source replaces any text found above.
                        EmbeddedObjectRecord embedded = (object)record.Children.ItemAt(0) as EmbeddedObjectRecord;
                        if (embedded != null)
                        {
                            text = GetFirstFrameText(((IContentHolder)(object)embedded.GetContent()).GetParagraphSource());
                        }
                        AddListItem(record, text);
                    }
                }
                else if (currentShape == null || currentShape.GetClipPathId() != clipId)
                {
                    // A shape is made only when none is open or the clip id changed, so
                    // consecutive records with one clip id add to the same shape.
                    CreateShape(kind, GetShapeLocation(record), GetShapeSize(record), GetShapeFill(record), GetFilterId(record), centerY, result);
                    if (currentShape != null)
                    {
                        currentShape.SetClipPathId(clipId);
                    }
                }
            }

            // CaptionFromText equal to 149 takes the caption from the children's text runs, for
            // kinds 209 and 212 only.
            if (record.HasProperty(PropertyId.CaptionFromText) && (int)record.GetProperty(PropertyId.CaptionFromText) == 149)
            {
                if (currentShapeKind == 209)
                {
                    IEllipseShape ellipse = currentShape as IEllipseShape;
                    if (ellipse != null)
                    {
                        ellipse.SetCaption(CollectText(record.Children));
                    }
                }
                else if (currentShapeKind == 212)
                {
                    IChartShape chart = currentShape as IChartShape;
                    if (chart != null)
                    {
                        chart.SetText(CollectText(record.Children));
                    }
                }
            }

            // An explicit Caption is converted with ToString and applies only to kinds 208 and
            // 209, as does selection below.
            if (record.HasProperty(PropertyId.Caption))
            {
                if (currentShapeKind == 208)
                {
                    IRectShape rectangle = currentShape as IRectShape;
                    if (rectangle != null)
                    {
                        rectangle.SetCaption(record.GetProperty(PropertyId.Caption).ToString());
                    }
                }
                else if (currentShapeKind == 209)
                {
                    IEllipseShape ellipse = currentShape as IEllipseShape;
                    if (ellipse != null)
                    {
                        ellipse.SetCaption(record.GetProperty(PropertyId.Caption).ToString());
                    }
                }
            }

            if (IsSelected(record))
            {
                if (currentShapeKind == 208)
                {
                    IRectShape rectangle = currentShape as IRectShape;
                    if (rectangle != null)
                    {
                        rectangle.SetChecked(true);
                    }
                }
                else if (currentShapeKind == 209)
                {
                    IEllipseShape ellipse = currentShape as IEllipseShape;
                    if (ellipse != null)
                    {
                        ellipse.SetChecked(true);
                    }
                }
            }

            // A record without a kind matches none of the branches below and falls through to
            // plain base rendering.
            int shapeKind = hasKind ? (int)record.GetProperty(PropertyId.ShapeKind) : 0;

            // Kinds 214 and 212 render their children in a fresh group at origin zero, then
            // restore the cursor and move xOffset past the record: savedX 3000 and width 2000
            // leave 5000.
            if (hasKind && (shapeKind == 214 || shapeKind == 212) && currentShape != null)
            {
                BeginGroup();
                yCursor.Save();
                int savedX = xOffset;
                xOffset = 0;
                yCursor.SetValue(0);
                base.RenderRectangle(record);
                if (currentShape != null)
                {
                    currentShape.SetContainer(CurrentContainer());
                }
                EndGroup();
                yCursor.Restore();
                xOffset = savedX + record.GetWidth();
                if (currentShape != null)
                {
                    // The group stays reachable through the shape but is removed from the
                    // enclosing container, then the shape is closed.
                    CurrentContainer().Remove(currentShape.GetContainer());
                }
                currentShape = null;
                currentShapeKind = 39;
                return;
            }

            // Kind 210 is a list block: its children render into a separate layer, its size is
            // settled, and the first text line in the layer moves into a clipped group owned by
            // the block.
            if (hasKind && shapeKind == 210)
            {
                ITextBlock block = currentShape as ITextBlock;
                // Property 236 sets hasTrailingBreak, which RenderListItem reads when widening the
                // block for a selected last item.
                hasTrailingBreak = record.GetBool(236);
                if (record.HasProperty(238))
                {
                    block.SetDisplayMode(record.GetInt(238));
                }
                if (record.HasProperty(239))
                {
                    block.SetAutoSize(record.GetBool(239));
                }
                lineIndex = 0;
                maxLineIndex = 1;
                yCursor.Save();
                int savedX = xOffset;
                GroupContainer layer = new GroupContainer();
                PushLayer(layer);
                base.RenderRectangle(record);
                PopContainer();
                float width = block.GetSize().Width;
                float height = block.GetSize().Height;
                // With auto size and display mode 0, height is the first item's top plus half of
                // item height times item count: top 2, height 10 and 4 items give 22.
                if (block.IsAutoSize() && block.GetDisplayMode() == 0)
                {
                    float top = block.GetItemBlocks().ItemAt(0).GetLocation().Y;
                    SizeF itemSize = block.GetItemBlocks().ItemAt(0).GetSize();
                    height = top + itemSize.Height * block.GetItemBlocks().Count / 2f;
                }
                block.SetSize(new SizeF(width, height));
                ITextLine line = FindTextLine(layer);
                if (line != null)
                {
                    // The line's first element loses its own first child and takes the block's
                    // bounds; a second rectangle with the same bounds becomes the group's clip.
                    RectangleElement firstRectangle = (RectangleElement)(object)line[0];
                    firstRectangle.Remove(firstRectangle[0]);
                    firstRectangle.SetBounds(block.GetBounds());
                    IShapeGroup group = new IShapeGroup();
                    group.Add(line);
                    layer.Remove(line);
                    ITextLine clipLine = new ITextLine();
                    RectangleElement clipRectangle = new RectangleElement();
                    clipRectangle.SetBounds(block.GetBounds());
                    clipLine.Add(clipRectangle);
                    group.SetClip(clipLine);
                    block.SetContainer(group);
                }
                yCursor.Restore();
                xOffset = savedX + record.GetWidth();
                currentShape = null;
                currentShapeKind = 39;
                return;
            }

            // RenderListItem casts currentShape to ITextBlock, so a list block must be open here.
            if (hasKind && shapeKind == 235)
            {
                RenderListItem(record, null);
                return;
            }

            // Text collection wraps base rendering so OnTextRun and OnParagraphEnd fill
            // pendingText; the buffer then becomes the shape's text and is cleared for the next
            // shape.
            if (hasKind && shapeKind == 207)
            {
                collectingText = true;
                base.RenderRectangle(record);
                collectingText = false;
                ITextShape textShape = currentShape as ITextShape;
                if (textShape != null)
                {
                    textShape.SetText(pendingText.ToString());
                }
                pendingText.Length = 0;
                currentShape = null;
                currentShapeKind = 39;
                return;
            }

            // Other records render normally and leave the current shape open for the records that
            // follow.
            base.RenderRectangle(record);
        }
        finally
        {
            PopElementState();
        }
    }

    /// <summary>
    /// Depth-first search for the first ITextLine in element or nested IShapeGroup children; any
    /// other element type ends its branch with null.
    /// </summary>
    private ITextLine FindTextLine(IShapeElement element)
    {
        if (element == null)
        {
            return null;
        }
        ITextLine line = (object)element as ITextLine;
        if (line != null)
        {
            return line;
        }
        IShapeGroup group = (object)element as IShapeGroup;
        if (group == null)
        {
            return null;
        }
        for (int i = 0; i < group.GetCount(); i++)
        {
            line = FindTextLine(group[i]);
            if (line != null)
            {
                break;
            }
        }
        return line;
    }

    /// <summary>
    /// Appends text as an item of the open list block, creating the list on first use. One table
    /// string is stored as an empty item, and a selected node makes the new item the selected
    /// index, so a selected third item sets index 2.
    /// </summary>
    private void AddListItem(IRecordNode node, string text)
    {
        ITextBlock block = currentShape as ITextBlock;
        if (block == null)
        {
            return;
        }
        if (block.GetItems() == null)
        {
            block.SetItems(new List<string>());
        }
        if (StringTable.GetString(-320222324).Equals(text))
        {
            text = string.Empty;
        }
        block.GetItems().AddItem(text);
        if (IsSelected(node))
        {
            block.SetSelectedIndex(block.GetItems().Count - 1);
        }
    }

    /// <summary>
    /// Adds an item block at the list's location plus the cursor, renders the node in its own
    /// group, and attaches the item to the list block.
    /// </summary>
    private void RenderListItem(IRecordNode node, List<IRecordNode> children)
    {
        ITextBlock block = (ITextBlock)currentShape;
        PointF location = block.GetLocation();
        IShapeBlock item = new IShapeBlock(
            new PointF(location.X + xOffset / 1000f, location.Y + yCursor.GetValue() / 1000f),
            new SizeF(node.GetWidth() / 1000f, node.GetHeight() / 1000f),
            IsSelected(node));
        item.SetData(node.GetProperty(PropertyId.ItemData));
        CurrentContainer().Add(item);
        BeginGroup();
        // Styled records count as one more line and may raise maxLineIndex; command groups set
        // lineIndex back to 0 when positive and otherwise add one.
        if ((object)node is IStyledRecord)
        {
            base.RenderRectangle((IStyledRecord)(object)node);
            lineIndex++;
            if (lineIndex > maxLineIndex)
            {
                maxLineIndex = lineIndex;
            }
        }
        else
        {
            base.OnCommandGroup((CommandRecord)(object)node, children);
            if (lineIndex > 0)
            {
                lineIndex = 0;
            }
            else
            {
                lineIndex++;
            }
        }
        GroupContainer container = CurrentContainer();
        // The group's transform becomes a pure translation of its current offset plus the block's
        // location.
        float translateX = CurrentContainer().GetTransform().GetOffsetX() + block.GetLocation().X;
        float translateY = CurrentContainer().GetTransform().GetOffsetY() + block.GetLocation().Y;
        container.SetTransform(new TransformMatrix(1f, 0f, 0f, 1f, translateX, translateY));
        item.SetContainer(CurrentContainer());
        if (currentShape != null)
        {
            block.AddItemBlock(item);
            float width = block.GetSize().Width;
            // When a trailing break is set and the newest item is selected, an item wider than the
            // block minus 10 widens it by 10 in display modes below 2: block 100 and item 95 give
            // 110.
            if (hasTrailingBreak && block.GetSelectedIndex() == block.GetItemBlocks().Count - 1)
            {
                if (item.GetSize().Width > block.GetSize().Width - 10f && block.GetDisplayMode() < 2)
                {
                    width += 10f;
                }
            }
            block.SetSize(new SizeF(width, block.GetSize().Height));
        }
        else
        {
            // A null currentShape at this point throws instead of adding the item.
            throw new Exception(StringTable.GetString(-320222297));
        }
        EndGroup();
        CurrentContainer().Remove(item.GetContainer());
    }
}
