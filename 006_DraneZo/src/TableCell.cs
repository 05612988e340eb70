/// <summary>
/// Lays out one table cell as an ItemLayout box placed on its parent panel. The constructor marks
/// the table plain unless some grandchild holds content. MeasureSize sets the inherited leading and
/// trailing margins. After the caller sets offsets and extents, LayoutCell builds the box through
/// GetOrCreateBox, adds backgrounds, borders, padding and optional filler, processes pending nodes,
/// then drops the box. Two modes run throughout: a uniform one driven by the row set's spacing
/// values, and a per-cell one driven by the grid model's border layers.
/// </summary>
internal sealed class TableCell : ContentElement
{
    /// <summary>
    /// Grid model supplying this cell's row index, depth, margin bounds, border layers and per-row
    /// item arrays.
    /// </summary>
    internal GridLayout2 Model;
    /// <summary>
    /// Box under construction; created lazily by GetOrCreateBox and reset to null at the end of
    /// LayoutCell, so each pass starts fresh.
    /// </summary>
    private ItemLayout cellLayout;
    private int verticalOffset;
    private int horizontalOffset;
    private int contentWidth;
    /// <summary>
    /// LayoutCell subtracts the start and end row extents from this to get the inner extent.
    /// </summary>
    private int availableExtent;
    private int minimumExtent;
    private bool isPlain;
    private IntVector3 container;
    private int columnIndex;

    public TableCell(ImageXObjectInfo a, GridLayout2 b) : base(a)
    {
        Model = b;
        // Stays plain unless a grandchild is not a ChildBuilder or is one with items; children
        // without a cursor are skipped.
        isPlain = true;
        if (GetTable().HasChildren())
        {
            Node10.NodeEnumerator c = GetTable().GetChildCursor();
            while (c.MoveNext())
            {
                Node10.NodeEnumerator d = c.GetCurrent().GetChildCursor();
                if (d != null)
                {
                    while (d.MoveNext())
                    {
                        object e = d.GetCurrent();
                        if (e is ChildBuilder)
                        {
                            if (((ChildBuilder)e).Items.GetCount() != 0)
                            {
                                isPlain = false;
                            }
                        }
                        else
                        {
                            isPlain = false;
                        }
                    }
                }
            }
        }
    }

    public ImageXObjectInfo GetTable()
    {
        return (ImageXObjectInfo)Source;
    }

    public bool IsPlain()
    {
        return isPlain;
    }

    private bool UsesUniformLayout()
    {
        return GetRowSet().IsUniform();
    }

    public AssignNode GetRowSet()
    {
        return GetTable().ResolveTarget();
    }

    public int GetColumnIndex()
    {
        return columnIndex;
    }

    internal ChartBarPanel GetBorderStyle()
    {
        return (ChartBarPanel)Parent;
    }

    public int GetRowHeight()
    {
        return rowHeight;
    }

    public bool IsRowBordered()
    {
        AssignNode a = GetRowSet();
        if (a.HasRowEntries())
        {
            int b = Model.GetIndex();
            return a.GetRow(b).HasDefaultValue();
        }
        return false;
    }

    /// <summary>
    /// Uniform mode adds half the vertical spacing slot to each model bound, so bounds 4 and 6 with
    /// spacing 10 become 9 and 11. Otherwise the bounds are halved, and the first row gains the
    /// panel's measured height on the leading side. The last row gains the panel's start offset on
    /// the trailing side.
    /// </summary>
    internal override int MeasureSize()
    {
        int[] a = Model.ComputeBounds();
        leading = a[0];
        trailing = a[1];
        if (UsesUniformLayout())
        {
            int b = ((ITimingValues)GetRowSet().GetLayoutStyle().GetSpacing().GetVertical().GetValue()).GetSlot((Argument2)this);
            leading += b / 2;
            trailing += b / 2;
        }
        else
        {
            leading /= 2;
            if (Model.GetIndex() == 0)
            {
                leading += GetBorderStyle().GetMeasuredHeight();
            }
            trailing /= 2;
            // A cell is last when its index plus the strip count equals the row count, e.g. index
            // 3, two strips, five rows.
            if (Model.GetIndex() + GetTable().GetStripCount() == GetRowSet().GetRowCount())
            {
                trailing += GetBorderStyle().GetStartOffset();
            }
        }
        leading += GetTable().GetStyle().SizedKindTwo(false, this);
        trailing += GetTable().GetStyle().SizedKindThree(false, this);
        return leading + trailing;
    }

    public void SetHorizontalOffset(int a)
    {
        horizontalOffset = a;
    }

    public void SetVerticalOffset(int a)
    {
        verticalOffset = a;
    }

    public void SetMinimumExtent(int a)
    {
        minimumExtent = a;
    }

    public void SetAvailableExtent(int a)
    {
        availableExtent = a;
    }

    /// <summary>
    /// extents needs one entry per row from firstRow to lastRow, indexed from zero.
    /// </summary>
    public void LayoutCell<T>(DeferredValue<T> pending, RenderOptions6 options, int[] extents, int firstRow, int lastRow, int startSide, int endSide, bool startEdge, bool endEdge, TextLineLayout4 lineLayout, int pageIndex, bool fillRemainder, int totalHeight) where T : class
    {
        GetOrCreateBox(null);
        BeginLayout();
        int startExtent = Model.ComputeRensaViotent(firstRow, startSide);
        int endExtent = Model.ComputeRowExtent(lastRow, endSide);
        StyleSpec ownerStyle = Model.GetOwner().GetStyle();
        // e.g. availableExtent 120 with row extents 10 and 15 gives 95; a side value of 2 also
        // subtracts that side's owner style size from the content height.
        int innerExtent = availableExtent - startExtent - endExtent;
        int contentHeight = innerExtent;
        contentHeight -= ownerStyle.SizedKindZero(startSide == 2, this);
        contentHeight -= ownerStyle.SizedKindOne(endSide == 2, this);
        AddBackgrounds(lineLayout, pageIndex, startExtent, innerExtent);
        if (UsesUniformLayout())
        {
            // A plain, uncompressed table gets no outer borders in uniform mode.
            if (!isPlain || GetTable().IsCompressed())
            {
                if (startExtent > 0)
                {
                    int spacing = ((ITimingValues)GetTable().ResolveTarget().GetLayoutStyle().GetHorizontal().GetValue()).GetSlot() / 2;
                    ShiftOrder(cellLayout, spacing);
                }
                CacheWriter.ApplyOuterBorders((LayoutBox7)cellLayout, GetTable().GetStyle(), startExtent == 0, endExtent == 0, false, false, (Argument2)this);
            }
        }
        else
        {
            bool isFirstRow = Model.GetIndex() == 0;
            bool isLastRow = Model.GetIndex() + GetTable().GetStripCount() == GetRowSet().GetRowCount();
            // A single-item model puts its borders on the cell box itself; several items get
            // separate border boxes added to the parent.
            if (!Model.HasMultipleItems())
            {
                if (!Model.GetCollapseHorizontal())
                {
                    ShiftOrder(cellLayout, -startExtent);
                }
                // Flag order is start edge, end edge, first row, last row.
                bool[] edges = new bool[] { startEdge, endEdge, isFirstRow, isLastRow };
                CacheWriter.ApplyBorders(cellLayout, Model.GetPrimaryItem(startSide), Model.GetSecondaryItem(endSide), Model.GetPrimaryCursorItem(), Model.GetSecondaryCursorItem(), edges);
            }
            else
            {
                ShiftOrder(cellLayout, startExtent);
                // Entries stay null until EnsureBorder creates a box for a layer with a nonzero
                // half size.
                ItemLayout[][] borders = new ItemLayout[GetTable().GetRowCount()][];
                for (int row = 0; row < GetTable().GetRowCount(); row++)
                {
                    borders[row] = new ItemLayout[GetTable().GetStripCount()];
                }
                ChannelBase2[] items = Model.GetRows()[firstRow];
                for (int col = 0; col < GetTable().GetStripCount(); col++)
                {
                    StyleSpec.StyleLayer layer = items[col].GetPrimaryItem(startSide);
                    int half = layer.GetComponentSize() / 2;
                    if (half > 0)
                    {
                        EnsureBorder(borders, firstRow, col, TypeRegistry5.LeftBorder, layer, startEdge);
                        // At nonzero depth the box moves back and shrinks by half the layer; at
                        // depth 0 it only shrinks by the full size, e.g. size 6 gives -3 and -3,
                        // or -6.
                        if (Model.GetDepth() != 0)
                        {
                            ShiftOrder(borders[firstRow][col], -half);
                            GrowHeight(borders[firstRow][col], -half);
                        }
                        else
                        {
                            GrowHeight(borders[firstRow][col], -layer.GetComponentSize());
                        }
                    }
                }
                items = Model.GetRows()[lastRow];
                for (int col = 0; col < GetTable().GetStripCount(); col++)
                {
                    StyleSpec.StyleLayer layer = items[col].GetSecondaryItem(endSide);
                    int half = layer.GetComponentSize() / 2;
                    if (half > 0)
                    {
                        EnsureBorder(borders, lastRow, col, TypeRegistry5.Slot18, layer, endEdge);
                        GrowHeight(borders[lastRow][col], -half);
                    }
                }
                // The first row's top border also gives up the panel's measured height, and the
                // last row's bottom border gives up its start offset.
                for (int row = firstRow; row <= lastRow; row++)
                {
                    items = Model.GetRows()[row];
                    StyleSpec.StyleLayer layer = items[0].GetPrimaryCursorItem();
                    int half = layer.GetComponentSize() / 2;
                    if (half > 0)
                    {
                        EnsureBorder(borders, row, 0, TypeRegistry5.TopBorder, layer, isFirstRow);
                        if (isFirstRow)
                        {
                            ShiftDepth(borders[row][0], half + GetBorderStyle().GetMeasuredHeight());
                            GrowWidth(borders[row][0], -half - GetBorderStyle().GetMeasuredHeight());
                        }
                        else
                        {
                            ShiftDepth(borders[row][0], half);
                            GrowWidth(borders[row][0], -half);
                        }
                    }
                    // After this loop, items holds lastRow, whose length bounds the columns in the
                    // positioning pass.
                    layer = items[items.Length - 1].GetSecondaryCursorItem();
                    half = layer.GetComponentSize() / 2;
                    if (half > 0)
                    {
                        EnsureBorder(borders, row, items.Length - 1, TypeRegistry5.BottomBorder, layer, isLastRow);
                        if (isLastRow)
                        {
                            GrowWidth(borders[row][items.Length - 1], -half - GetBorderStyle().GetStartOffset());
                        }
                        else
                        {
                            GrowWidth(borders[row][items.Length - 1], -half);
                        }
                    }
                }
                // Each row advances order by its extent, and each column advances depth by the
                // slot of the row-set entry at model index plus column. Earlier adjustments are
                // added to, not overwritten.
                int order = horizontalOffset;
                for (int row = firstRow; row <= lastRow; row++)
                {
                    int spanExtent = extents[row - firstRow];
                    int depth = verticalOffset;
                    for (int col = 0; col < items.Length; col++)
                    {
                        int stepExtent = ((ITimingValues)GetRowSet().GetRow(Model.GetIndex() + col).GetValueNode()).GetSlot((Argument2)GetLayoutRoot());
                        if (borders[row][col] != null)
                        {
                            ItemLayout border = borders[row][col];
                            ShiftOrder(border, order);
                            ShiftDepth(border, depth);
                            GrowWidth(border, stepExtent);
                            GrowHeight(border, spanExtent);
                            Parent.AddChildBox(border);
                        }
                        depth += stepExtent;
                    }
                    order += spanExtent;
                }
            }
        }
        CacheWriter.ApplyFlags(cellLayout, GetTable().GetDecodeFlags());
        CacheWriter.ApplyPadding((LayoutBox7)cellLayout, ownerStyle, startSide == 2, endSide == 2, false, false, (Argument2)this);
        // Filler is used only when requested and the minimum extent is below the content height;
        // the bits-per-component and column checks choose its size.
        if (fillRemainder && minimumExtent < contentHeight)
        {
            if (GetTable().GetBitsPerComponent() == 23)
            {
                ItemLayout spacer = new ItemLayout();
                // e.g. content height 100 and minimum 40 give a spacer of 30.
                spacer.SetHeight((contentHeight - minimumExtent) / 2);
                cellLayout.Append2(spacer);
            }
            else if (GetTable().GetBitsPerComponent() == 3)
            {
                ItemLayout spacer = new ItemLayout();
                spacer.SetHeight(contentHeight - minimumExtent);
                cellLayout.Append2(spacer);
            }
            else if (GetTable().GetColumns() == 12)
            {
                ItemLayout spacer = new ItemLayout();
                // This height comes from totalHeight minus the start-side owner style sizes and
                // the column index, not from the gap.
                int remainder = totalHeight - ownerStyle.CountKindZero(startSide == 2) - ownerStyle.SizedKindZero(startSide == 2, this) - GetColumnIndex();
                spacer.SetHeight(remainder);
                cellLayout.Append2(spacer);
            }
        }
        // Spacers are appended before the pending nodes are processed, so they come first in the
        // box.
        NodeSequencer.ProcessNodes(this, pending, options);
        cellLayout.SetHeight(contentHeight);
        // Only a plain, uncompressed table in uniform mode skips the background.
        if (!UsesUniformLayout() || !isPlain || GetTable().IsCompressed())
        {
            CacheWriter.ApplyBackground((LayoutBox7)cellLayout, GetTable().GetStyle(), (Argument2)this);
        }
        EndLayout();
        cellLayout = null;
        ResetLayout();
    }

    /// <summary>
    /// The row background is queued on the parent at -leading, the root element's goes to the line
    /// layout, and the label's is adopted by the parent and styled across its content width.
    /// </summary>
    private void AddBackgrounds(TextLineLayout4 a, int b, int c, int d)
    {
        ContainerNode3 e = GetRowSet().GetRow(Model.GetIndex());
        ItemLayout f;
        if (e.GetStyle().HasVisibleContent())
        {
            f = CreateBackground(d, c);
            ((ChartBarPanel)Parent).QueueDraw(e, f, -leading);
        }
        if (Model.GetRootElement().GetStyle().HasVisibleContent())
        {
            a.AddItem(CreateBackground(d, c));
        }
        ProfileComponent g = Model.GetLabelInfo();
        if (g != null)
        {
            if (g.GetStyle().HasVisibleContent())
            {
                ItemLayout h = CreateBackground(d, c);
                ((ChartBarPanel)Parent).AdoptVisual(h);
                CacheWriter.ApplyBackground((LayoutBox7)h, g.GetStyle(), (Argument2)Parent, -verticalOffset - leading, -c, Parent.GetContentWidth(), b);
            }
        }
    }

    /// <summary>
    /// A box reached twice, such as the first cell of the first row, holds several side properties;
    /// the key kind is KindRight when f is true, else KindLeft.
    /// </summary>
    private static void EnsureBorder(ItemLayout[][] a, int b, int c, int d, StyleSpec.StyleLayer e, bool f)
    {
        if (a[b][c] == null)
        {
            a[b][c] = new ItemLayout();
            a[b][c].SetProperty(TypeRegistry5.Slot31, true);
            a[b][c].SetLevel(2);
        }
        a[b][c].SetProperty(d, new TextStyleKey(e.GetKind(), e.GetComponentSize(), e.GetTint(), f ? TextStyleKey.KindRight : TextStyleKey.KindLeft, e.Binding, 0, 0));
    }

    private static void ShiftDepth(ItemLayout a, int b)
    {
        a.SetDepthState(a.GetDepth() + b, false, false);
    }

    private static void ShiftOrder(ItemLayout a, int b)
    {
        a.SetOrderState(a.GetOrder2() + b, false, false);
    }

    private static void GrowWidth(ItemLayout a, int b)
    {
        a.SetWidth(a.GetWidth() + b);
    }

    private static void GrowHeight(ItemLayout a, int b)
    {
        a.SetHeight(a.GetHeight() + b);
    }

    /// <summary>
    /// Depth starts c above the cell's leading edge so the background spans the style area, e.g.
    /// offset 10, leading 5 and c 3 give depth 12.
    /// </summary>
    private ItemLayout CreateBackground(int a, int b)
    {
        StyleSpec e = GetTable().GetStyle();
        int c = e.SizedKindTwo(false, this);
        int d = e.SizedKindThree(false, this);
        ItemLayout h = new ItemLayout();
        string j = GetRowSet().GetStyleName();
        CacheWriter.ApplyClassName(h, j);
        h.SetLevel(2);
        h.SetWidth(contentWidth + c + d);
        h.SetHeight(a);
        h.SetDepthState(verticalOffset + leading - c, false, false);
        h.SetOrderState(horizontalOffset + b, false, false);
        return h;
    }

    /// <summary>
    /// Width is the row entry's extent for the model depth, or DefaultExtent, minus MeasureSize;
    /// without row entries it is the content width.
    /// </summary>
    public override LayoutBox7 GetOrCreateBox(LayoutBox7 a)
    {
        if (cellLayout == null)
        {
            cellLayout = new ItemLayout();
            cellLayout.SetProperty(TypeRegistry5.Slot31, true);
            CacheWriter.ApplyClassName(cellLayout, GetTable().GetStyleName());
            cellLayout.SetLevel(2);
            cellLayout.SetDepthState(verticalOffset + leading, false, false);
            cellLayout.SetOrderState(horizontalOffset, false, false);
            ContainerNode3 b;
            AssignNode c = GetRowSet();
            if (c.HasRowEntries())
            {
                int d = Model.GetDepth();
                int e;
                int f = Model.GetIndex();
                b = c.GetRow(f);
                e = b.DefaultExtent;
                if (b.Extents.ContainsKey(d))
                {
                    e = b.Extents[d];
                }
                cellLayout.SetWidth(e - MeasureSize());
            }
            else
            {
                cellLayout.SetWidth(contentWidth);
            }
            Parent.GetOrCreateBox(cellLayout);
            RegisterBox(cellLayout);
        }
        return cellLayout;
    }

    /// <summary>
    /// Boxes arriving outside a layout pass, or of another type, are ignored.
    /// </summary>
    public override void AddChildBox(LayoutBox7 a)
    {
        if (cellLayout != null)
        {
            ItemLayout b = a as ItemLayout;
            if (b == null)
            {
                return;
            }
            cellLayout.Append2(b);
        }
    }

    public override int MeasureGap(int a, OperandBase b)
    {
        return 0;
    }

    public override void ApplyStyle(Segment a)
    {
    }

    public override AlignmentKind GetTopBorderKind()
    {
        return AlignmentKind.None;
    }

    public override AlignmentKind GetBottomBorderKind()
    {
        return AlignmentKind.None;
    }

    public override AlignmentKind GetSideBorderKind()
    {
        return AlignmentKind.None;
    }

    public override int GetContentWidth()
    {
        return contentWidth;
    }

    /// <summary>
    /// Returns -1 when no box exists outside a layout pass.
    /// </summary>
    public override int GetBoxHeight()
    {
        if (cellLayout == null)
        {
            return -1;
        }
        return cellLayout.GetHeight();
    }

    public override bool CanSplit()
    {
        return true;
    }

    public override bool CanSplitAcross()
    {
        return true;
    }

    public IntVector3 GetContainer()
    {
        return container;
    }
}
