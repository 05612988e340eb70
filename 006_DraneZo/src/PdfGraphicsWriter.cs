/// <summary>
/// Turns drawing commands into calls on the current graphic cell, scaling path sizes by pathScale
/// and positions by positionScale, both derived from the output resolution. It keeps a table of
/// command streams, each a stack of levels that ApplyStreamOperation can set, push, pop or peek;
/// each change runs the chosen level through the interpreter, and FinishCell replays the top level
/// of streams not marked non-terminal. Block enter and exit calls move blockDepth, which governs
/// where bordered element rectangles are opened and closed and where output is suspended. Most
/// steps flush the drawer first so buffered output stays ahead of the change.
/// </summary>
internal class PdfGraphicsWriter : ListLayoutProcessor
{
    /// <summary>
    /// Shared by every instance: ResetWithColor overwrites this text and the token list below on
    /// each call.
    /// </summary>
    private static string backgroundProgramText;

    private static System.Collections.Generic.List<int> backgroundProgram;

    private System.Drawing.Drawing2D.Matrix pendingTranslation;
    /// <summary>
    /// Equal to 1/65536, the same divisor ApplyMatrix uses for its matrix factors; UpdateScale
    /// multiplies it by resolution over 1000.
    /// </summary>
    internal static readonly double baseScale = 1.52587890625e-05;
    /// <summary>
    /// Scale for cursor positions and box sizes, kept apart from the path scale by the fixed factor
    /// shown.
    /// </summary>
    internal static readonly double scaledBaseScale = 0.9962640099626402 * baseScale;
    /// <summary>
    /// AddStream refuses to add once the table already holds one less than this, returning -1.
    /// </summary>
    internal static readonly int maxStreamCount = 32768;

    /// <summary>
    /// Cells set aside by SaveState, restored last-in first-out by RestoreState and discarded in
    /// FinishCell.
    /// </summary>
    private readonly System.Collections.Generic.Stack<GraphicElement3> savedStates = new System.Collections.Generic.Stack<GraphicElement3>();

    /// <summary>
    /// Keys run densely from 0 because AddStream uses the current count as the key; FlushStreams
    /// depends on that when it indexes 0 to count-1.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<int, StackedLevels> streams = new System.Collections.Generic.Dictionary<int, StackedLevels>();

    /// <summary>
    /// Both scales are set in UpdateScale; until it runs they are 0 and every scaled value comes
    /// out 0.
    /// </summary>
    private double pathScale;

    private double positionScale;

    /// <summary>
    /// Current block nesting level, raised in OnBlockEnter and lowered in OnBlockExit; element
    /// bounds and suspension compare against it.
    /// </summary>
    private int blockDepth;

    /// <summary>
    /// Distinct image names drawn since the last FinishCell, written to the log at OnPageEnd.
    /// </summary>
    private System.Collections.Generic.List<string> imageNames = new System.Collections.Generic.List<string>();

    private System.Collections.Generic.Stack<ElementNode5> openElements = new System.Collections.Generic.Stack<ElementNode5>();

    /// <summary>
    /// One rectangle per stretch of an element at its own depth: BeginElementBounds appends a
    /// zero-size rectangle and EndElementBounds fills in the last one.
    /// </summary>
    private System.Collections.Generic.Dictionary<ElementNode5, System.Collections.Generic.List<System.Drawing.Rectangle>> elementBounds = new System.Collections.Generic.Dictionary<ElementNode5, System.Collections.Generic.List<System.Drawing.Rectangle>>();

    /// <summary>
    /// -1 means output is not suspended; otherwise it holds the block depth where a Begin marker
    /// suspended it.
    /// </summary>
    private int suspendDepth = -1;

    internal PdfGraphicsWriter()
    {
    }

    internal int StreamCount()
    {
        return streams.Count;
    }

    internal void ResetWithColor(System.Drawing.Color color)
    {
        // The color components go in as fractions of 255 formatted with the invariant culture, so
        // the text does not vary with the current culture; the result is inserted into a second
        // format together with 1, 10 and 1.
        backgroundProgramText = string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable5.Lookup(-843644500), string.Format(System.Globalization.CultureInfo.InvariantCulture, StringTable5.Lookup(-844740112), color.R / 255f, color.G / 255f, color.B / 255f), 1, 10, 1);
        backgroundProgram = BuildProgram(backgroundProgramText);
        StackedLevels levels = new StackedLevels(ColorSpaceKind3.Relative, true);
        levels.Push(backgroundProgram);
        // Dictionary.Add throws if key 0 already exists, so this must run once and before any
        // AddStream call, which would otherwise take key 0 itself.
        streams.Add(0, levels);
    }

    private System.Collections.Generic.List<int> BuildProgram(string text)
    {
        System.Collections.Generic.List<int> program = new System.Collections.Generic.List<int>();
        for (int i = 0; i < text.Length; i++)
        {
            char character = text[i];
            TokenKind3 kind = GetTokenKind(character);
            // Packs the token kind above the character code: for kind value k and the character
            // '5' (code 53) the entry is k * 256 + 53.
            program.Add((int)kind * 256 + character);
        }
        return program;
    }

    private TokenKind3 GetTokenKind(char character)
    {
        if (character >= '0' && character <= '9')
            return TokenKind3.Digit;
        // Only '0' to '9' count as digits and only the plain space as a space; letters, signs,
        // periods and tabs all fall into Other.
        return character != ' ' ? TokenKind3.Other : TokenKind3.Space;
    }

    internal void ProcessDrawCommand(NumberedEntry entry)
    {
        // Buffered drawer output is sent first so it lands before the image or annotation.
        GetDrawer().Flush();
        int code = entry.GetCodeNumber();
        // Codes above 256 are folded onto the low range, so 268 is handled like 12; 256 itself
        // stays as is and matches no case.
        if (code > 256)
            code -= 256;
        switch (code)
        {
            case 12:
                ImageBlock2 image = (ImageBlock2)entry;
                BlockNode3 block = (BlockNode3)image.GetBlock();
                // Each name is recorded once no matter how often the image is drawn.
                if (!imageNames.Contains(image.GetName()))
                {
                    imageNames.Add(image.GetName());
                }

                // The cursor Y is the baseline, so adding the block depth moves down to the lower
                // edge, and the drawn height spans height plus depth.
                System.Drawing.PointF location = new System.Drawing.PointF((float)(GetCursorX() * positionScale), (float)((GetCursorY() + block.Depth) * positionScale));
                System.Drawing.SizeF size = new System.Drawing.SizeF((float)(block.Width * positionScale), (float)((block.Height + block.Depth) * positionScale));
                // Image kinds other than Raw and Framed draw nothing, though the name was still
                // recorded above.
                switch (image.GetResource().GetKind())
                {
                    case ImageResource.ImageKind.Raw:
                        GetCell().DrawImageBytes(location, size, ((BitmapImageResource)image.GetResource()).GetBytes());
                        break;
                    case ImageResource.ImageKind.Framed:
                        ImageSizeReader reader = (ImageSizeReader)image.GetResource();
                        // Framed resources are drawn by source name, with the entry's frame index
                        // picking one of the reader's frames.
                        GetCell().DrawCached(location, size, reader.GetSourceName(), reader.GetFrames(), image.GetFrameIndex());
                        break;
                }

                break;
            case 17:
                // Annotations are added only when the cell supports text placement; otherwise code
                // 17 is dropped without a message.
                if (GetCell() is ITextPlacement)
                {
                    // The page bounds go to the page after the current count, with a fixed 10 by
                    // 10 rectangle at the origin.
                    TextNode4 text = (TextNode4)entry.GetDetails();
                    ((ITextPlacement)GetCell()).AddAnnotation(text.GetText(), new System.Drawing.PointF((float)(GetCursorX() * positionScale), (float)(GetCursorY() * positionScale)));
                    ((ITextPlacement)GetCell()).AddPageBounds(GetPageCount() + 1, new System.Drawing.RectangleF(0.0f, 0.0f, 10f, 10f));
                }
                break;
        }
    }

    internal void ProcessStream(IndexListNode node)
    {
        ExecuteStream(node.GetIndices(), (ColorSpaceKind3)node.GetPlacement());
    }

    private void ExecuteStream(System.Collections.Generic.List<int> indices, ColorSpaceKind3 placement)
    {
        GetDrawer().Flush();
        // Placements outside 0 to 2 are reported through ReportError before the checks below.
        if ((int)placement < 0 || (int)placement > 2)
            GetOutput().ReportError(StringTable5.Lookup(-843644309));
        // Relative streams are drawn under a translation to the current cursor, and that
        // translation is undone only when ExecutePathList returns true.
        if (placement == ColorSpaceKind3.Relative)
            ApplyTranslation();
        if (((ContentStreamInterpreter)GetContext()).ExecutePathList(indices))
            RevertTranslation();
    }

    internal void PushElement(ElementNode5 element)
    {
        GetDrawer().Flush();
        // The element takes the current block depth, so its bounds are tracked only in blocks at
        // this same nesting level.
        openElements.Push(element);
        element.SetDepth(blockDepth);
        BeginElementBounds(element, GetCurrentBlock());
    }

    internal void PopElement()
    {
        if (openElements.Count == 0)
        {
            GetOutput().Warn(StringTable5.Lookup(-843644292), StringTable5.Lookup(-843644415), true);
        }
        GetDrawer().Flush();
        ElementNode5 element = openElements.Peek();
        // EndElementBounds does nothing when the depth differs, the same case the warning below
        // reports, leaving that rectangle at zero size so DrawElementBorders skips it.
        EndElementBounds(element, GetCurrentBlock());
        if (blockDepth != element.GetDepth())
        {
            GetOutput().ReportWarning(null, StringTable5.Lookup(-843644223), true, true);
        }
        openElements.Pop();
    }

    internal int AddStream(System.Collections.Generic.List<int> indices, ColorSpaceKind3 placement, bool isNonTerminal)
    {
        // Once 32767 entries exist this returns -1; after ResetWithColor, for example, the first
        // call gets index 1.
        if (streams.Count + 1 == maxStreamCount)
            return -1;
        StackedLevels levels = new StackedLevels(placement, isNonTerminal);
        levels.Push(indices);
        // The new key is the old count, which keeps keys contiguous.
        streams.Add(streams.Count, levels);
        return streams.Count - 1;
    }

    internal void ApplyStreamOperation(SlotElement slot)
    {
        SlotKind kind = slot.GetSlotKind();
        int index = slot.GetSlotIndex();
        // An index at or past the table size is logged with the index and the operation is
        // dropped.
        if (index >= StreamCount())
        {
            GetOutput().GetLog().WriteLine(string.Empty).Write(StringTable5.Lookup(-843644280)).WriteInt(index).Write(StringTable5.Lookup(-843644251)).WriteLine(string.Empty);
            return;
        }
        StackedLevels levels = streams[index];
        switch (kind)
        {
            // Set replaces the current level and Push adds a new one; either way the supplied
            // items run at once if there are any.
            case SlotKind.Set:
                levels.SetCurrent(slot.GetSlotItems());
                if (slot.GetSlotItems().Count > 0)
                {
                    ExecuteStream(slot.GetSlotItems(), levels.Source());
                }
                return;
            case SlotKind.Push:
                levels.Push(slot.GetSlotItems());
                if (slot.GetSlotItems().Count > 0)
                {
                    ExecuteStream(slot.GetSlotItems(), levels.Source());
                }
                return;
            case SlotKind.Pop:
            case SlotKind.Peek:
                {
                    System.Collections.Generic.List<int> list;
                    // Peek reruns the top level without changing the stack.
                    if (kind == SlotKind.Peek)
                    {
                        list = levels.Peek();
                        if (list.Count > 0)
                        {
                            ExecuteStream(list, levels.Source());
                        }
                        break;
                    }
                    list = levels.Pop();
                    // When Pop yields null a warning names the stream index and the top level is
                    // run instead.
                    if (list == null)
                    {
                        GetOutput().ReportWarning(StringTable5.Lookup(-843645640), string.Format(StringTable5.Lookup(-843644094), index), true, true);
                        list = levels.Peek();
                    }
                    if (list.Count > 0)
                    {
                        ExecuteStream(list, levels.Source());
                    }
                    break;
                }
        }
    }

    private void BeginElementBounds(ElementNode5 element, BlockNode3 block)
    {
        // Elements opened at another nesting level are ignored, so nested child blocks do not
        // start extra rectangles.
        if (element.GetDepth() != blockDepth)
        {
            return;
        }
        System.Collections.Generic.List<System.Drawing.Rectangle> list;
        if (!elementBounds.TryGetValue(element, out list))
        {
            list = new System.Collections.Generic.List<System.Drawing.Rectangle>();
            elementBounds.Add(element, list);
        }
        // The rectangle starts at the cursor and extends up by the box height, or by the block
        // height when that is Unset; with cursor (100, 500) and block height 40 it starts as (100,
        // 460, 0, 0).
        list.Add(new System.Drawing.Rectangle(GetCursorX(), GetCursorY() - ((element.GetBox().Height == BlockNode3.Unset) ? block.Height : element.GetBox().Height), 0, 0));
    }

    private void EndElementBounds(ElementNode5 element, BlockNode3 block)
    {
        if (element.GetDepth() != blockDepth)
        {
            return;
        }
        if (elementBounds.TryGetValue(element, out var value))
        {
            // Padding from settings widens each side: from (100, 460, 0, 0) with padding 2, cursor
            // X 180, block height 40 and depth 10, all box sizes Unset, the result is (98, 458,
            // 84, 54).
            int padding = GetOutput().GetSetting(DescriptorRegistry.ItemDescriptorFive);
            // Only the last rectangle is updated, the one the latest Begin added.
            System.Drawing.Rectangle rectangle = value[value.Count - 1];
            value[value.Count - 1] = new System.Drawing.Rectangle(rectangle.X - padding, rectangle.Y - padding, ((element.GetBox().Width == BlockNode3.Unset) ? (GetCursorX() - rectangle.X) : element.GetBox().Width) + 2 * padding, ((element.GetBox().Height == BlockNode3.Unset) ? block.Height : element.GetBox().Height) + ((element.GetBox().Depth == BlockNode3.Unset) ? block.Depth : element.GetBox().Depth) + 2 * padding);
        }
    }

    private void ApplyTranslation()
    {
        // The offset is stored so RevertTranslation can apply exactly the opposite shift.
        pendingTranslation = new System.Drawing.Drawing2D.Matrix(1f, 0.0f, 0f, 1f, (float)(GetCursorX() * positionScale), (float)(GetCursorY() * positionScale));
        GetCell().ApplyTransform(pendingTranslation);
    }

    private void RevertTranslation()
    {
        if (pendingTranslation != null)
        {
            // Elements 4 and 5 of the matrix are its X and Y offsets; negating them cancels the
            // earlier translation, and clearing the field makes a second revert do nothing.
            GetCell().ApplyTransform(new System.Drawing.Drawing2D.Matrix(1f, 0.0f, 0f, 1f, 0f - pendingTranslation.Elements[4], 0f - pendingTranslation.Elements[5]));
            pendingTranslation = null;
        }
    }

    protected override void OnElementStart(BlockNode3 block)
    {
        // Each offset is a setting plus the margin on that axis.
        SetOffsetX(GetOutput().GetSetting(DescriptorRegistry.ItemDescriptorOne) + GetOutput().GetMarginLeft());
        SetOffsetY(GetOutput().GetSetting(DescriptorRegistry.ItemDescriptorTwo) + GetOutput().GetMarginTop());
        SetMaxX(GetOutput().GetSetting(DescriptorRegistry.ItemDescriptorThree));
        // A zero setting means the extent is derived from the block plus offsets on both sides: a
        // block 500 wide with offset 20 gives 540.
        if (GetMaxX() == 0)
            SetMaxX(block.Width + 2 * GetOffsetX());
        SetMaxY(GetOutput().GetSetting(DescriptorRegistry.ItemDescriptorFour));
        if (GetMaxY() == 0)
        {
            SetMaxY(block.Height + block.Depth + 2 * GetOffsetY());
        }
    }

    protected override void OnContentStart(BlockNode3 block)
    {
        SetCursorX(GetOffsetX());
        // The cursor starts at the left offset with Y on the first baseline, one block height
        // below the top offset.
        SetCursorY(block.Height + GetOffsetY());
    }

    protected override void InitializeDrawer()
    {
        ContentStreamInterpreter interpreter = (ContentStreamInterpreter)GetContext();
        interpreter.RefreshConfigState();
        // A positive configured value swaps in an EmptyGraphicElement before the base drawer setup
        // runs.
        if (interpreter.GetConfiguredValue() > 0)
        {
            SetCell(new EmptyGraphicElement());
        }
        base.InitializeDrawer();
    }

    protected override void UpdateScale()
    {
        // Resolution over 1000 times the base: at resolution 72, a value of 65,536,000 units
        // scales to 72.
        pathScale = PdfGraphicsWriter.baseScale * (double)GetOutput().GetResolution() / 1000.0;
        positionScale = PdfGraphicsWriter.scaledBaseScale * (double)GetOutput().GetResolution() / 1000.0;
    }

    protected override void FinishCell()
    {
        base.FinishCell();
        // Saved states are dropped after the base finish, then each terminal stream replays its
        // top level, and the image name list starts empty for the next cell.
        savedStates.Clear();
        FlushStreams();
        imageNames.Clear();
    }

    private void FlushStreams()
    {
        int count = StreamCount();
        for (int i = 0; i < count; i++)
        {
            // Streams reporting IsNonTerminal are skipped, and empty top levels run nothing.
            if (!streams[i].IsNonTerminal())
            {
                System.Collections.Generic.List<int> list = streams[i].Peek();
                if (list.Count > 0)
                {
                    ExecuteStream(list, streams[i].Source());
                }
            }
        }
    }

    protected override void OnPageEnd()
    {
        base.OnPageEnd();
        // Borders are drawn before the image names are logged; DrawElementBorders also clears the
        // collected bounds.
        DrawElementBorders();
        foreach (string item in imageNames)
        {
            // Each name is written as a space followed by the name in angle brackets.
            GetOutput().GetLog().WriteChar(' ').WriteChar('<').Write(item)
                .WriteChar('>');
        }
    }

    protected override void OnPageFinished()
    {
        base.OnPageFinished();
        // Drops any rectangles collected after OnPageEnd drew and cleared them.
        elementBounds.Clear();
    }

    protected override void OnBlockEnter()
    {
        // The depth rises before Begin runs, so only elements whose stored depth equals the new
        // level start a rectangle: an element pushed at depth 2 gets a fresh rectangle each time a
        // later block at depth 2 is entered.
        blockDepth++;
        System.Collections.Generic.List<ElementNode5> list = new System.Collections.Generic.List<ElementNode5>(openElements);
        // The stack enumerates newest first; reversing visits elements in the order they were
        // pushed.
        list.Reverse();
        foreach (ElementNode5 element in list)
        {
            BeginElementBounds(element, (BlockNode3)GetCurrentNode());
        }
        // Re-entering the depth where output was suspended suspends it again.
        if (blockDepth == suspendDepth && GetCell() is ISuspendable suspendable)
        {
            SuspendOutput(suspendable);
        }
    }

    protected override void OnBlockExit()
    {
        System.Collections.Generic.List<ElementNode5> list = new System.Collections.Generic.List<ElementNode5>(openElements);
        list.Reverse();
        foreach (ElementNode5 element in list)
        {
            // Bounds are closed before the depth falls so the depth still matches the level where
            // they were opened.
            EndElementBounds(element, (BlockNode3)GetCurrentNode());
        }
        blockDepth--;
        // Leaving the block where suspension started resumes output.
        if (blockDepth < suspendDepth && GetCell() is ISuspendable suspendable)
        {
            ResumeOutput(suspendable);
        }
    }

    private void DrawElementBorders()
    {
        foreach (ElementNode5 key in elementBounds.Keys)
        {
            if (!elementBounds.TryGetValue(key, out var value))
            {
                continue;
            }
            System.Collections.Generic.List<System.Drawing.Rectangle>.Enumerator enumerator2 = value.GetEnumerator();
            try
            {
                while (enumerator2.MoveNext())
                {
                    System.Drawing.Rectangle current2 = enumerator2.Current;
                    // Rectangles with no width or height, such as ones begun but never closed, are
                    // not drawn.
                    if (current2.Width > 0 && current2.Height > 0)
                    {
                        // Box coordinates use positionScale while the border pen width uses
                        // pathScale.
                        GetCell().DrawBox(new System.Drawing.RectangleF((float)((double)current2.Left * positionScale), (float)((double)current2.Top * positionScale), (float)((double)current2.Width * positionScale), (float)((double)current2.Height * positionScale)), new System.Drawing.Pen(key.GetBorderColor().ToColor(), (float)((double)key.GetBorderWidth().GetValue() * pathScale)), key.GetBorderStyle().GetName());
                    }
                }
            }
            finally
            {
                enumerator2.Dispose();
            }
        }
        elementBounds.Clear();
    }

    protected override void OnMarker(ListLevelKind marker)
    {
        // Markers take effect only when the cell's source is suspendable and the cell itself
        // implements ISuspendable.
        if (!GetCell().GetSource().IsSuspendable())
            return;
        ISuspendable suspendable = GetCell() as ISuspendable;
        if (suspendable == null)
            return;
        // A Begin while already suspended is ignored, and an End counts only at the same depth as
        // its Begin, so nested markers are not counted.
        if (marker == ListLevelKind.Begin && suspendDepth < 0)
        {
            suspendDepth = blockDepth;
            SuspendOutput(suspendable);
        }
        else if (marker == ListLevelKind.End && suspendDepth == blockDepth)
        {
            ResumeOutput(suspendable);
            suspendDepth = -1;
        }
    }

    private void SuspendOutput(ISuspendable target)
    {
        // Flushing first sends buffered output before the state change takes effect.
        GetDrawer().Flush();
        target.Suspend();
    }

    private void ResumeOutput(ISuspendable target)
    {
        GetDrawer().Flush();
        target.Resume();
    }

    internal void EnsureInitialized()
    {
        // Flushes buffered drawer output when a drawer exists; nothing else is set up here.
        if (GetDrawer() != null)
        {
            GetDrawer().Flush();
        }
    }

    internal void SetState(GraphicElement3 state)
    {
        SetCell(state);
    }

    internal void SaveState()
    {
        if (GetDrawer() != null)
        {
            GetDrawer().Flush();
        }
        // The current cell is remembered and drawing moves to its owner until RestoreState.
        savedStates.Push(GetCell());
        SetCell(GetCell().GetOwner());
    }

    internal bool RestoreState()
    {
        // Returns false with nothing changed when no state was saved.
        if (savedStates.Count == 0)
        {
            return false;
        }
        if (GetDrawer() != null)
        {
            GetDrawer().Flush();
        }
        // The cell being left is told it changed before the saved one returns.
        GetCell().OnChanged();
        SetCell(savedStates.Pop());
        return true;
    }

    internal void ApplyMatrix(int[] values)
    {
        // The four linear factors are divided by 65536, so 65536 gives 1.0 and 32768 gives 0.5;
        // the two offsets use pathScale like path coordinates.
        GetCell().ApplyTransform(new System.Drawing.Drawing2D.Matrix((float)values[0] / 65536f, (float)values[1] / 65536f, (float)values[2] / 65536f, (float)values[3] / 65536f, (float)((double)values[4] * pathScale), (float)((double)values[5] * pathScale)));
    }

    internal void SetPaintColor(ColorSpace4 colorSpace, float[] components, bool isFill)
    {
        System.Drawing.Color color = ToColor(colorSpace, components);
        // Fill replaces the brush; a stroke color makes a pen if none exists, else recolors the
        // existing pen and keeps its width and dash settings.
        if (isFill)
        {
            GetCell().SetFillBrush(new System.Drawing.SolidBrush(color));
        }
        else if (GetCell().GetOutlinePen() == null)
        {
            GetCell().SetOutlinePen(new System.Drawing.Pen(new System.Drawing.SolidBrush(color)));
        }
        else
        {
            GetCell().GetOutlinePen().Color = color;
        }
    }

    private System.Drawing.Color ToColor(ColorSpace4 colorSpace, float[] components)
    {
        switch (colorSpace)
        {
            case ColorSpace4.Gray:
                // Gray and RGB fractions are scaled by 255 and truncated; Color.FromArgb throws
                // for results outside 0 to 255.
                return System.Drawing.Color.FromArgb((int)(components[0] * 255f), (int)(components[0] * 255f), (int)(components[0] * 255f));
            case ColorSpace4.Cmyk:
                // Each channel is 255 times one minus its ink times one minus black: cyan 0 with
                // black 0.5 gives red 127, since 127.5 is truncated.
                return System.Drawing.Color.FromArgb((int)(255f * (1f - components[0]) * (1f - components[3])), (int)(255f * (1f - components[1]) * (1f - components[3])), (int)(255f * (1f - components[2]) * (1f - components[3])));
            case ColorSpace4.RgbBytes:
                // RgbBytes components are already 0 to 255 and are only truncated to int.
                return System.Drawing.Color.FromArgb((int)components[0], (int)components[1], (int)components[2]);
            case ColorSpace4.Rgb:
            // Rgb and any unlisted color space are read as 0-to-1 RGB fractions.
            default:
                return System.Drawing.Color.FromArgb((int)(components[0] * 255f), (int)(components[1] * 255f), (int)(components[2] * 255f));
        }
    }

    internal void SetLineWidth(int width)
    {
        // EnsurePen lets pen settings arrive before any stroke color; the pen then starts with
        // Color.Empty.
        EnsurePen();
        GetCell().GetOutlinePen().Width = (float)((double)width * pathScale);
    }

    internal void SetLineJoin(int join)
    {
        EnsurePen();
        GetCell().GetOutlinePen().LineJoin = LineJoinMap.GetLineJoin(join);
    }

    internal void SetMiterLimit(int limit)
    {
        EnsurePen();
        GetCell().GetOutlinePen().MiterLimit = (float)((double)limit * pathScale);
    }

    internal void SetStartCap(int cap)
    {
        EnsurePen();
        GetCell().GetOutlinePen().StartCap = LineCapMap.ToLineCap(cap);
    }

    internal void SetEndCap(int cap)
    {
        EnsurePen();
        GetCell().GetOutlinePen().EndCap = LineCapMap.ToLineCap(cap);
    }

    internal void SetDashCap(int cap)
    {
        EnsurePen();
        // Cap 1 selects round dash ends; every other value gives flat.
        GetCell().GetOutlinePen().DashCap = ((cap == 1) ? System.Drawing.Drawing2D.DashCap.Round : System.Drawing.Drawing2D.DashCap.Flat);
    }

    internal void SetDashPattern(int[] pattern, int offset)
    {
        EnsurePen();
        // An empty pattern means a solid line and leaves the old dash offset untouched.
        if (pattern.Length == 0)
        {
            GetCell().GetOutlinePen().DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            return;
        }
        // Setting Custom after the pattern and offset makes the pen use them.
        GetCell().GetOutlinePen().DashPattern = ScaleDashPattern(pattern);
        GetCell().GetOutlinePen().DashOffset = (float)((double)offset * pathScale);
        GetCell().GetOutlinePen().DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
    }

    private float[] ScaleDashPattern(int[] pattern)
    {
        float[] array = new float[pattern.Length];
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (float)((double)pattern[i] * pathScale);
        }
        return array;
    }

    private void EnsurePen()
    {
        if (GetCell().GetOutlinePen() == null)
        {
            GetCell().SetOutlinePen(new System.Drawing.Pen(System.Drawing.Color.Empty));
        }
    }

    internal void SetFlatness(float value, bool vertical)
    {
        // Vertical values go to SetScaleY, others to SetScaleX.
        if (vertical)
        {
            GetCell().SetScaleY(value);
        }
        else
        {
            GetCell().SetScaleX(value);
        }
    }

    private System.Drawing.Drawing2D.GraphicsPath ScalePath(PathCommand command)
    {
        System.Drawing.Drawing2D.PathData pathData = command.GetPath().PathData;
        // An empty source path yields a new empty path that keeps the fill mode.
        if (pathData.Points.Length == 0)
        {
            return new System.Drawing.Drawing2D.GraphicsPath(command.GetPath().FillMode);
        }
        System.Drawing.PointF[] array = new System.Drawing.PointF[pathData.Points.Length];
        byte[] array2 = new byte[pathData.Types.Length];
        for (int i = 0; i < pathData.Points.Length; i++)
        {
            // Each point is scaled by pathScale while its type byte is copied unchanged, so curves
            // and closed figures keep their structure.
            array[i] = new System.Drawing.PointF((float)((double)pathData.Points[i].X * pathScale), (float)((double)pathData.Points[i].Y * pathScale));
            array2[i] = pathData.Types[i];
        }
        return new System.Drawing.Drawing2D.GraphicsPath(array, array2)
        {
            FillMode = command.GetPath().FillMode
        };
    }

    internal void AddPath(PathCommand command)
    {
        // The scaled path joins the current path without being painted.
        GetCell().AddPath(ScalePath(command));
    }

    internal void DrawPath(PathCommand command)
    {
        // The path is scaled once and the same object is used for the add, fill and stroke below.
        System.Drawing.Drawing2D.GraphicsPath graphicsPath = ScalePath(command);
        // With no paint mode the path only joins the current path. Stroke and Fill are independent
        // flags, and when both are set the fill is issued first.
        if (command.GetPaintMode() == PathPaintMode.None)
        {
            GetCell().AddPath(graphicsPath);
        }
        if ((command.GetPaintMode() & PathPaintMode.Fill) == PathPaintMode.Fill)
        {
            GetCell().FillPath(graphicsPath);
        }
        if ((command.GetPaintMode() & PathPaintMode.Stroke) == PathPaintMode.Stroke)
        {
            GetCell().DrawPath(graphicsPath);
        }
    }
}
