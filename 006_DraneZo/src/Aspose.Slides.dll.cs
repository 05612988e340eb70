/// <summary>
/// Holds several internal helpers: a type lookup over a type and its interfaces, a writer that
/// normalizes line breaks and wraps long lines, a layout visitor that turns nested ContainerBlock
/// grids into a tree of blocks, rows and cells, a thin renderer wrapper, and a reader and writer
/// for a 14-byte binary header. The layout visitor is the largest part. VisitNode sends each
/// ContainerBlock to LayoutContainer, which recurses through LayoutGrid, the regular-grid paths and
/// LayoutCell. Each Push method adds a node under the context's current header, saves the old
/// header on headerStack and makes the new node current, so every Push must be matched by its Pop
/// in reverse order. The state field records the innermost open kind, and LayoutCell reads it to
/// decide whether to open its own block, row and cell.
/// </summary>
internal static class TypeHierarchyHelper
{
    /// <summary>
    /// Returns the first closed generic type whose definition equals genericDefinition among those
    /// EnumerateBaseTypes yields, or null when none matches. For example, with IList&lt;int&gt;
    /// among the interfaces and genericDefinition IList&lt;&gt;, that interface is returned.
    /// </summary>
    public static System.Type FindGenericBaseType(System.Type type, System.Type genericDefinition)
    {
        foreach (System.Type candidate in EnumerateBaseTypes(type))
        {
            if (TypeHelpers.IsGenericType(candidate) && candidate.GetGenericTypeDefinition() == genericDefinition)
            {
                return candidate;
            }
        }

        return null;
    }

    /// <summary>
    /// Yields the type itself first, only when TypeHelpers.IsClass accepts it, and then each
    /// interface returned by GetInterfaces, in that order.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<System.Type> EnumerateBaseTypes(System.Type type)
    {
        if (TypeHelpers.IsClass(type))
        {
            yield return type;
        }

        foreach (System.Type interfaceType in type.GetInterfaces())
        {
            yield return interfaceType;
        }
    }
}
/// <summary>
/// Wraps another writer. Each string is first normalized so every line break is a CR LF pair, then
/// passed through TextEscaper.Escape. The escaped text is written one character at a time while
/// column tracks the line length, so long lines can be split.
/// </summary>
internal sealed class LineWrappingWriter : BaseVisitor
{
    private readonly System.IO.TextWriter writer;

    /// <summary>
    /// Counts the characters written on the current output line; it is reset to zero at each hard
    /// break and at each inserted soft break.
    /// </summary>
    private int column;

    public LineWrappingWriter(System.IO.TextWriter writer)
    {
        this.writer = writer;
    }

    public override void Write(char value)
    {
        // Sends single characters through the string overload so they get the same normalization,
        // escaping and wrapping.
        Write(value.ToString());
    }

    public override void Write(string value)
    {
        System.Text.StringBuilder builder = StringBuilderPool.Acquire();
        // The first pass rewrites line endings so a lone CR, a lone LF and a CR LF pair all become
        // CR LF. For "a\rb", the CR is copied, 'b' is read ahead, LF is appended, and the index
        // steps back so 'b' is handled on the next iteration, giving "a\r\nb".
        for (int index = 0; index < value.Length; index++)
        {
            char current = value[index];
            if (current == '\r')
            {
                builder.Append(current);
                if (index + 1 < value.Length)
                {
                    index++;
                    current = value[index];
                    builder.Append('\n');
                    // Only a following LF is consumed together with the CR; any other character is
                    // stepped back so the loop processes it normally.
                    if (current != '\n')
                    {
                        index--;
                    }
                }
                else
                {
                    // A CR at the very end of the string still gets its LF, so the pair is
                    // complete.
                    builder.Append('\n');
                }
            }
            else if (current == '\n')
            {
                // A lone LF gets a CR in front of it, which makes it the same pair as the other
                // cases.
                builder.Append('\r');
                builder.Append(current);
            }
            else
            {
                builder.Append(current);
            }
        }

        value = builder.ToString();
        // Escaping runs after normalization, so the escaper sees only CR LF pairs as line breaks.
        value = TextEscaper.Escape(value);
        for (int index = 0; index < value.Length; index++)
        {
            char current = value[index];
            // A CR marks a hard break: the lookup string is written in its place, the column
            // restarts at zero, and the following character is skipped, so the pair is emitted
            // only as that string.
            if (current == '\r')
            {
                column = 0;
                writer.Write(StringTable5.Lookup(-844702103));
                index++;
            }
            else
            {
                // Because && binds tighter than ||, a soft break is inserted before an '=' once
                // more than 72 characters are on the line, or before any character once 75 are.
                // For example, a 76th plain character is preceded by the break string and starts a
                // new line at column 1.
                if (current == '=' && column > 72 || column == 75)
                {
                    column = 0;
                    writer.Write(StringTable5.Lookup(-845092213));
                }

                writer.Write(current);
                column++;
            }
        }

        // The pooled builder is returned only after its text has been copied into value.
        StringBuilderPool.Release(builder);
    }

    public override System.Text.Encoding Encoding
    {
        get
        {
            // Reports the wrapped writer's encoding, since all output goes to it.
            return writer.Encoding;
        }
    }
}
/// <summary>
/// Turns ContainerBlock grids into nested header nodes: an ElementGroup block for each container,
/// and a GroupNode2 row and a ColumnWidth cell for each grid slot. The container's content is
/// visited inside the innermost cell. Items that are not containers, or that this class does not
/// handle, are passed on to the base visitor.
/// </summary>
internal sealed class LayoutBuilder3 : LayoutVisitor
{
    /// <summary>
    /// Holds the innermost kind of node currently open: None, Block, Row or Cell. Each Push and Pop
    /// sets it, and LayoutCell opens a wrapper only when it is not Cell.
    /// </summary>
    private LayoutState4 state;

    /// <summary>
    /// Stores the previous headers. Each Push saves the header it replaced and the matching Pop
    /// restores it, so Push and Pop calls must nest exactly.
    /// </summary>
    private readonly System.Collections.Generic.Stack<ContentNode> headerStack = new System.Collections.Generic.Stack<ContentNode>();

    internal LayoutBuilder3(LayoutVisitor next, LayoutState layoutState) : base(next, layoutState)
    {
    }

    /// <summary>
    /// Without an explicit next visitor, a ParagraphLayouter over the same layout state is used as
    /// the next visitor.
    /// </summary>
    internal LayoutBuilder3(LayoutState layoutState) : base(new ParagraphLayouter(layoutState), layoutState)
    {
    }

    internal override bool VisitNode(LayoutItem3 item)
    {
        bool handled = false;
        ContainerBlock container = item as ContainerBlock;
        // The state is reset for each visited item, so a value left over from an earlier item
        // cannot stop LayoutCell from opening its wrapper.
        state = LayoutState4.None;
        if (container != null)
        {
            handled = LayoutContainer(container);
        }

        if (!handled)
        {
            handled = base.VisitNode(item);
        }
        else if (item.GetOwner() != null)
        {
            // Only items laid out here that are attached to an owner are finished through
            // FinishItem.
            LayoutVisitor.FinishItem(item, Context);
        }

        return handled;
    }

    private bool LayoutContainer(ContainerBlock container)
    {
        // Compact runs before the grid is inspected, so the child count checked below is that of
        // the compacted grid.
        container.Compact();
        bool result;
        if (container.GetGrid().GetChildCount() != 0)
        {
            result = LayoutGrid(container);
        }
        else
        {
            result = LayoutCell(container);
        }

        return result;
    }

    /// <summary>
    /// Opens one block for the container. Child results are combined with &amp;=, and a failure
    /// stops the remaining children, but the open row and block are still popped.
    /// </summary>
    internal bool LayoutGrid(ContainerBlock container)
    {
        bool result = true;
        PushBlock(GetAlignment(container), GetLeftOffset(container), GetTopOffset(container));
        // Regular grids are laid out slot by slot. Otherwise each child goes back through
        // LayoutContainer, which can open further nested blocks.
        if (IsRegularGrid(container))
        {
            result = LayoutRegularGrid(container);
        }
        else
        {
            int row, column;
            // In a leaf grid each child becomes its own row holding one cell. Otherwise all
            // children share one row, whose height is taken from the first child, and each child
            // becomes a cell.
            if (container.GetGrid().IsLeaf())
            {
                for (row = 0; row < container.GetGrid().GetChildCount(); row++)
                {
                    PushRow(container.GetGrid()[row].GetBounds().Height);
                    PushCell(container.GetGrid()[row].GetBounds().Width, container.GetGrid()[row].IsVisible());
                    result &= LayoutContainer((ContainerBlock)container.GetGrid()[row].GetOwner());
                    PopCell();
                    PopRow();
                    if (!result)
                    {
                        break;
                    }
                }
            }
            else
            {
                PushRow(container.GetGrid()[0].GetBounds().Height);
                for (column = 0; column < container.GetGrid().GetChildCount(); column++)
                {
                    PushCell(container.GetGrid()[column].GetBounds().Width, container.GetGrid()[column].IsVisible());
                    result &= LayoutContainer((ContainerBlock)container.GetGrid()[column].GetOwner());
                    PopCell();
                    if (!result)
                    {
                        break;
                    }
                }

                PopRow();
            }
        }

        PopBlock();
        return result;
    }

    private bool LayoutRegularGrid(ContainerBlock container)
    {
        bool result = true;
        // Leaf grids are traversed row by row; all others are traversed by columns.
        if (container.GetGrid().IsLeaf())
        {
            result = LayoutByRows(container, result);
        }
        else
        {
            result = LayoutByColumns(container, result);
        }

        return result;
    }

    /// <summary>
    /// The incoming result starts as true. Each grid child becomes a row at its own height, and its
    /// slots become cells; when it has no slots, the child itself fills a single cell. LayoutCell
    /// is called directly because IsRegularGrid has already required that these slots have no
    /// children.
    /// </summary>
    private bool LayoutByRows(ContainerBlock container, bool result)
    {
        for (int row = 0; row < container.GetGrid().GetChildCount(); row++)
        {
            PushRow(container.GetGrid()[row].GetBounds().Height);
            if (container.GetGrid()[row].GetChildCount() != 0)
            {
                for (int column = 0; column < container.GetGrid()[row].GetChildCount(); column++)
                {
                    PushCell(container.GetGrid()[row][column].GetBounds().Width, container.GetGrid()[row][column].IsVisible());
                    result &= LayoutCell((ContainerBlock)container.GetGrid()[row][column].GetOwner());
                    PopCell();
                    if (!result)
                    {
                        // This break only leaves the column loop; the check after PopRow ends the
                        // row loop, so the row is still closed first.
                        break;
                    }
                }
            }
            else
            {
                PushCell(container.GetGrid()[row].GetBounds().Width, container.GetGrid()[row].IsVisible());
                result &= LayoutCell((ContainerBlock)container.GetGrid()[row].GetOwner());
                PopCell();
            }

            PopRow();
            if (!result)
            {
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// When the first child has slots, the output is transposed. There is one row for each slot
    /// index of the first child, sized by that slot, and each grid child contributes its slot at
    /// that index, or itself when it has fewer slots.
    /// </summary>
    private bool LayoutByColumns(ContainerBlock container, bool result)
    {
        int row;
        float width;
        if (container.GetGrid()[0].GetChildCount() != 0)
        {
            for (int column = 0; column < container.GetGrid()[0].GetChildCount(); column++)
            {
                PushRow(container.GetGrid()[0][column].GetBounds().Height);
                for (row = 0; row < container.GetGrid().GetChildCount(); row++)
                {
                    if (column < container.GetGrid()[row].GetChildCount())
                    {
                        PushCell(container.GetGrid()[row][column].GetBounds().Width, container.GetGrid()[row][column].IsVisible());
                        result &= LayoutCell((ContainerBlock)container.GetGrid()[row][column].GetOwner());
                    }
                    else
                    {
                        PushCell(container.GetGrid()[row].GetBounds().Width, container.GetGrid()[row].IsVisible());
                        result &= LayoutCell((ContainerBlock)container.GetGrid()[row].GetOwner());
                    }

                    PopCell();
                    if (!result)
                    {
                        break;
                    }
                }

                PopRow();
                if (!result)
                {
                    break;
                }
            }
        }
        else
        {
            // Otherwise all children sit left to right in one row that has the height of the whole
            // grid.
            PushRow(container.GetGrid().GetBounds().Height);
            int index;
            float gap = 0f;
            LayoutItem3 owner;
            QuadNode cell, next;
            float left;
            for (index = 0; index < container.GetGrid().GetChildCount(); index++)
            {
                // Before the first cell, a spacer cell holding an empty node covers the distance
                // to this container's left edge. That distance is measured from the left edge of
                // the nearest ContainerBlock ancestor, or from the root LeftMargin when there is
                // none. Distances of 1 or less get no spacer.
                if (index == 0)
                {
                    owner = container.GetOwner();
                    for (; owner != null; owner = owner.GetOwner())
                    {
                        if (owner is ContainerBlock)
                        {
                            break;
                        }
                    }

                    left = owner != null ? owner.GetBounds2().Left : (float)Context.GetRootChildren().GetProperties()[PropertyKey.LeftMargin];
                    width = container.GetBounds2().Left - left;
                    if (width > 1f)
                    {
                        PushCell(width, true);
                        Context.GetHeader().AddChild(LayoutVisitor.CreateEmptyNode());
                        PopCell();
                    }
                }

                cell = container.GetGrid()[index];
                width = cell.GetBounds().Width;
                // An unselected cell gets a gap added to its width. The gap is 4, or the next
                // selected cell's width minus 1 when that width is above 4. A selected cell loses
                // the current gap but never drops below 1. Example: unselected 50 then selected 10
                // gives gap 9 and widths 59 and 1. Example: unselected 50 then selected 3 gives
                // gap 4 and widths 54 and 1.
                if (cell.IsSelected())
                {
                    if (gap > width - 1f)
                    {
                        width = 1f;
                    }
                    else
                    {
                        width -= gap;
                    }
                }
                else
                {
                    // The gap keeps its last value across iterations. Consecutive selected cells
                    // therefore each subtract the same gap, and a selected first cell subtracts
                    // zero.
                    gap = 4f;
                    if (index + 1 != container.GetGrid().GetChildCount())
                    {
                        next = container.GetGrid()[index + 1];
                        if (next.IsSelected())
                        {
                            if (next.GetBounds().Width > gap)
                            {
                                gap = next.GetBounds().Width - 1f;
                            }
                        }
                    }

                    width += gap;
                }

                PushCell(width, cell.IsVisible());
                result &= LayoutCell((ContainerBlock)cell.GetOwner());
                PopCell();
                if (!result)
                {
                    break;
                }
            }

            PopRow();
        }

        return result;
    }

    /// <summary>
    /// Lays out a container that has no grid children as a single cell, and throws
    /// ArgumentException otherwise. Inside an already open cell it writes straight into that cell;
    /// otherwise it wraps itself in a block, row and cell sized from its grid bounds.
    /// </summary>
    private bool LayoutCell(ContainerBlock container)
    {
        bool result = false;
        GroupLayout group;
        ElementCollection4 processed;
        bool openCell = state != LayoutState4.Cell;
        if (container.GetGrid().GetChildCount() != 0)
        {
            throw new System.ArgumentException(StringTable5.Lookup(-844710103));
        }

        if (openCell)
        {
            PushBlock(GetAlignment(container), GetLeftOffset(container), GetTopOffset(container));
            PushRow(container.GetGrid().GetBounds().Height);
            PushCell(container.GetGrid().GetBounds().Width, container.GetGrid().IsVisible());
        }

        ShapeGroup clone;
        if (container.CountElements() != 0)
        {
            // When the element at [0][0] is a GroupLayout, its positioned items are visited one at
            // a time and recorded in processed, so repeated items are skipped.
            group = container[0][0] as GroupLayout;
            if (group != null)
            {
                if (!group.IsEmptyLayout())
                {
                    processed = new ElementCollection4();
                    foreach (PositionedItem positioned in group)
                    {
                        if (!processed.Contains(positioned))
                        {
                            result = base.VisitNode(positioned.GetItem());
                            // If an item fails, the group is cloned and GroupNodes is applied to
                            // the group with the items processed so far. The clone is then
                            // reparented to this container and visited, and that visit's result
                            // replaces the failure.
                            if (!result)
                            {
                                clone = LayoutOptimizer.CloneTree(group);
                                LayoutOptimizer.GroupNodes(group, processed);
                                clone.SetOwner(container);
                                result = base.VisitNode(clone);
                            }

                            processed.Add(positioned);
                        }
                    }
                }
                else
                {
                    // An empty group layout still places an empty node in the cell and counts as
                    // handled.
                    Context.GetHeader().AddChild(LayoutVisitor.CreateEmptyNode());
                    result = true;
                }
            }
            else
            {
                // Otherwise every positioned item is visited, and only the result of the last
                // visit is kept.
                foreach (PositionedItem positioned in container)
                {
                    result = base.VisitNode(positioned.GetItem());
                }
            }
        }
        else
        {
            // A container with no elements counts as handled.
            result = true;
        }

        if (openCell)
        {
            PopCell();
            PopRow();
            PopBlock();
        }

        return result;
    }

    /// <summary>
    /// An offset is computed only for a container whose owner exists but is not a ContainerBlock,
    /// and whose content starts exactly at its own top. The offset is the Y of the owner's anchored
    /// point for the container's top-left corner under the context Y offset, minus the context
    /// scale. Every other case gives 0.
    /// </summary>
    private float GetTopOffset(ContainerBlock container)
    {
        float offset = 0f;
        if (!(container.GetOwner() is ContainerBlock))
        {
            if (container.GetContentBounds().Top - container.GetBounds2().Top == 0f && container.GetOwner() != null)
            {
                offset = container.GetOwner().GetAnchoredPoint(new System.Drawing.PointF(container.GetBounds2().Left, container.GetBounds2().Top), Context.GetOffsetY()).Y - Context.GetScale();
            }
        }

        return offset;
    }

    /// <summary>
    /// Adds a new ElementGroup under the current header and makes it current. The alignment is
    /// always stored, the left margin only when positive, and the top margin only when above 1.
    /// </summary>
    private void PushBlock(Alignment alignment, float left, float top)
    {
        ElementGroup block = new ElementGroup();
        block.GetProperties().Set(PropertyKey.HorizontalAlignment, alignment);
        if (left > 0f)
        {
            block.GetProperties().Set(PropertyKey.LeftMargin, left);
        }

        if (top > 1f)
        {
            block.GetProperties().Set(PropertyKey.TopMargin, top);
        }

        Context.GetHeader().AddChild(block);
        headerStack.Push(Context.GetHeader());
        Context.SetHeader(block);
        state = LayoutState4.Block;
    }

    private void PopBlock()
    {
        Context.SetHeader(headerStack.Pop());
        state = LayoutState4.None;
    }

    private void PushRow(float height)
    {
        // The row height is capped at the root page height.
        GroupNode2 row = new GroupNode2(ArrayHelper.Min(height, Context.GetRootChildren().GetPageSize().Height));
        Context.GetHeader().AddChild(row);
        headerStack.Push(Context.GetHeader());
        Context.SetHeader(row);
        state = LayoutState4.Row;
    }

    private void PopRow()
    {
        Context.SetHeader(headerStack.Pop());
        state = LayoutState4.Block;
    }

    private void PushCell(float width, bool visible)
    {
        // The cell width is capped at the root page width, and the visibility flag is carried into
        // the ColumnWidth.
        float clampedWidth = ArrayHelper.Min(width, Context.GetRootChildren().GetPageSize().Width);
        ColumnWidth cell = visible ? new ColumnWidth(clampedWidth, true) : new ColumnWidth(clampedWidth, false);
        Context.GetHeader().AddChild(cell);
        headerStack.Push(Context.GetHeader());
        Context.SetHeader(cell);
        state = LayoutState4.Cell;
    }

    private void PopCell()
    {
        Context.SetHeader(headerStack.Pop());
        state = LayoutState4.Row;
    }

    /// <summary>
    /// A grid is regular when three things hold. Every non-empty child has as many slots as the
    /// first child, the interior split positions line up across children, and no slot has children
    /// of its own. Splits are the X of right edges for leaf grids and the Y of bottom edges
    /// otherwise, compared with LineSegment.AreEqual. For example, if the first child splits at X
    /// 100 and 200, each later child must split at the same positions.
    /// </summary>
    private static bool IsRegularGrid(ContainerBlock container)
    {
        int row, column;
        bool regular = true;
        int expectedCount = -1;
        System.Collections.Generic.List<float> splits = new System.Collections.Generic.List<float>();
        for (row = 0; row < container.GetGrid().GetChildCount(); row++)
        {
            float position;
            if (expectedCount == -1)
            {
                expectedCount = container.GetGrid()[row].GetChildCount();
                for (column = 0; column < container.GetGrid()[row].GetChildCount() - 1; column++)
                {
                    splits.Add(container.GetGrid().IsLeaf() ? container.GetGrid()[row][column].GetRight().GetStart().X : container.GetGrid()[row][column].GetBottom().GetStart().Y);
                }
            }
            else
            {
                // A child with no slots passes the count check and has no splits to compare.
                if (container.GetGrid()[row].GetChildCount() != 0 && expectedCount != container.GetGrid()[row].GetChildCount())
                {
                    regular = false;
                    break;
                }

                for (column = 0; column < container.GetGrid()[row].GetChildCount() - 1; column++)
                {
                    if (!container.GetGrid().IsLeaf())
                    {
                        position = container.GetGrid()[row][column].GetBottom().GetStart().Y;
                    }
                    else
                    {
                        position = container.GetGrid()[row][column].GetRight().GetStart().X;
                    }

                    if (!LineSegment.AreEqual(position, splits[column]))
                    {
                        regular = false;
                        break;
                    }
                }
            }
        }

        if (regular)
        {
            // In the second pass, any slot that has children makes the grid irregular, since the
            // regular paths hand slots to LayoutCell, which throws on them.
            for (row = 0; row < container.GetGrid().GetChildCount(); row++)
            {
                for (column = 0; column < container.GetGrid()[row].GetChildCount(); column++)
                {
                    if (container.GetGrid()[row][column].GetChildCount() != 0)
                    {
                        regular = false;
                        break;
                    }
                }
            }
        }

        return regular;
    }

    /// <summary>
    /// Picks the owner edge the content lies closest to by comparing the distances between left
    /// edges, right edges and horizontal centres; the smallest chooses Left, Right or Center. The
    /// result is Center when there is no owner or its bounds are empty. Example: content spanning
    /// 10 to 90 in an owner spanning 0 to 100 gives distances 10, 10 and 0, so Center.
    /// </summary>
    private static Alignment GetAlignment(ContainerBlock container)
    {
        Alignment alignment = Alignment.Center;
        if (container.GetOwner() != null && !container.GetOwner().GetBounds2().IsEmpty)
        {
            System.Collections.Generic.List<double> distances = new System.Collections.Generic.List<double>(3);
            distances.Add(System.Math.Abs(container.GetContentBounds().Left - container.GetOwner().GetBounds2().Left));
            distances.Add(System.Math.Abs(container.GetContentBounds().Right - container.GetOwner().GetBounds2().Right));
            distances.Add(System.Math.Abs(ArrayHelper.GetCenter(container.GetContentBounds()).X - ArrayHelper.GetCenter(container.GetOwner().GetBounds2()).X));
            int index;
            ExtremaFinder.FindMinimum(distances, out index);
            switch (index)
            {
                case 0:
                    alignment = Alignment.Left;
                    break;
                case 1:
                    alignment = Alignment.Right;
                    break;
                case 2:
                    alignment = Alignment.Center;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(StringTable5.Lookup(-844751518), StringTable5.Lookup(-844711834));
            }
        }

        return alignment;
    }

    /// <summary>
    /// The value is positive when the content starts left of the container bounds: a bounds left of
    /// 20 and a content left of 15 give 5. PushBlock drops values that are not positive.
    /// </summary>
    private static float GetLeftOffset(ContainerBlock container)
    {
        return container.GetBounds2().Left - container.GetContentBounds().Left;
    }
}
/// <summary>
/// Forwards rendering to a ViewRenderer built from the declaration. The cast throws
/// InvalidCastException when the declaration is not a ParagraphStyleBase.
/// </summary>
internal sealed class SheetRenderer
{
    private readonly ViewRenderer renderer;

    public SheetRenderer(DeclarationNode2 declaration)
    {
        renderer = new ViewRenderer((ParagraphStyleBase)declaration);
    }

    public ValueBinding2 Render(PageContext2 context)
    {
        return renderer.Render(context);
    }
}
/// <summary>
/// Holds a 14-byte binary header, stored little-endian through BinaryReader and BinaryWriter in
/// this order: a 16-bit signature, a 32-bit file size, two 16-bit reserved words and a 32-bit data
/// offset.
/// </summary>
internal sealed class BitmapFileHeader
{
    private ushort signature;

    internal uint FileSize;

    internal ushort Reserved1;

    internal ushort Reserved2;

    internal uint DataOffset;

    internal BitmapFileHeader()
    {
        // A new header starts with this default signature; Read overwrites it with the stored
        // value.
        SetSignature(19778);
    }

    internal void Read(System.IO.BinaryReader reader)
    {
        SetSignature(reader.ReadUInt16());
        FileSize = reader.ReadUInt32();
        Reserved1 = reader.ReadUInt16();
        Reserved2 = reader.ReadUInt16();
        DataOffset = reader.ReadUInt32();
    }

    internal void Write(System.IO.BinaryWriter writer)
    {
        // Each field is written at the same width Read consumes it, so a read followed by a write
        // produces the same 14-byte layout.
        writer.Write((short)GetSignature());
        writer.Write((int)FileSize);
        writer.Write((short)Reserved1);
        writer.Write((short)Reserved2);
        writer.Write((int)DataOffset);
    }

    internal ushort GetSignature()
    {
        return signature;
    }

    internal void SetSignature(ushort value)
    {
        signature = value;
    }
}
