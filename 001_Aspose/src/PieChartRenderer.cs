internal partial struct PieChartRenderer
{
    /// <summary>
    /// The DebuggerBrowsable attribute set to Never hides each of these static tuning values from
    /// the debugger's variable windows; the attribute is repeated because it applies to one field
    /// at a time.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int DefaultLevelCount = 2;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static float LabelPadding = 0.05f;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static float defaultSpacing = 0.6f;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static float LabelOffsetFactor = 0.05f;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private static float LabelGapFactor = 0.024f;
    /// <summary>
    /// Dispatches one pie-family series to its layout routine by chart type. The host, the list of
    /// same-type series on the same axis group, and this series' position in that list are read
    /// first. NormalizePercentages runs on the point collection for every series, but drawing
    /// happens only for the series at index 0, so each group is laid out once. Doughnut variants
    /// receive the whole list x so one call can handle every ring; the other types receive only g.
    /// </summary>
    internal static void RenderPieSeries(RenderContext c, System.Drawing.Rectangle e, ChartSeriesNode g, System.Collections.ArrayList i, System.Collections.ArrayList o)
    {
        ChartTitle v = g.GetHost();
        System.Collections.IList x = v.GetCanvas().GetSeriesOfType(g.GetAxisGroup(), g.GetChartType());
        int index = v.GetCanvas().GetSeriesIndex(g, g.GetAxisGroup(), g.GetChartType());
        // This runs before the index check, so every series in the group has its points
        // normalized, not only the first one.
        NormalizePercentages(g.GetSeriesCollection());
        // Later series of the same type and axis group fall through without drawing; the first
        // series stands in for the whole group.
        if (index == 0)
        {
            switch (g.GetChartType())
            {
                // Both 3D pie types break immediately, so this method draws nothing for them.
                case ChartType2.Pie3D:
                case ChartType2.Pie3DExploded:
                    break;
                case ChartType2.Pie:
                    // FitLabelsToPlot takes e by ref and may replace the rectangle. It must run
                    // before the layout call so that LayoutSliceLabels works with the adjusted
                    // rectangle.
                    FitLabelsToPlot(c, v, ref e, g);
                    LayoutSliceLabels(c, v, e, g, i, o);
                    break;
                case ChartType2.PieExploded:
                    // The same order as the plain pie: the rectangle is fitted first, then the
                    // exploded slices are laid out in it.
                    FitLabelsToPlot(c, v, ref e, g);
                    LayoutSlices(c, v, e, g, i, o);
                    break;
                case ChartType2.PieOfPie:
                    DrawPieSeries(c, v, e, g, i, o);
                    break;
                case ChartType2.BarOfPie:
                    DrawPieSeries2(c, v, e, g, i, o);
                    break;
                case ChartType2.Doughnut:
                    // Doughnuts pass the series list x instead of g, because a doughnut can hold
                    // one ring per series.
                    AdjustLabelClusters(c, v, e, x, i, o);
                    break;
                case ChartType2.DoughnutExploded:
                    BuildPieSlices(c, v, e, x, i, o);
                    break;
            }
        }
    }
    /// <summary>
    /// Draws a ring chart with labels into the square centred in e. When the category axis has
    /// multi-level labels, it builds a tree of CategoryTreeNode groups and draws one concentric
    /// band per level. Otherwise it sorts the points by margin and draws a single annulus. All
    /// slice paths are built and filled first, under anti-aliasing. The graphics state is then
    /// restored and each label is drawn rotated at its slice's mid-angle, with the same start angle
    /// and sweep sequence replayed so the labels line up with the slices.
    /// </summary>
    internal static void DrawPieLabels(RenderContext c, System.Drawing.Rectangle e, ChartSeriesNode g)
    {
        // The shorter side sets the diameter, so the chart stays circular. Example: e =
        // (10,20,200,100) gives width 100, radius num 50, centre (110,70) and area
        // (60,20,100,100).
        int width = (e.Width < e.Height) ? e.Width : e.Height;
        double num = (double)width / 2.0;
        double num2 = (double)e.X + e.Width / 2.0;
        double num3 = (double)e.Y + e.Height / 2.0;
        System.Drawing.RectangleF area = new System.Drawing.RectangleF((float)(num2 - num), (float)(num3 - num), (float)width, (float)width);
        // These are the single-level defaults: the inner hole radius num6 and the band num4 are
        // both half the radius, and the ring thickness num5 is the other half. With num 50, the
        // hole is 25 and the ring is 25 thick.
        double num4 = num / 2.0;
        double num5 = num - num4;
        double num6 = num4;
        System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
        System.Collections.ArrayList arrayList2 = new System.Collections.ArrayList();
        System.Collections.ArrayList arrayList3 = new System.Collections.ArrayList();
        // Anti-aliasing holds only until the RestoreState after the fill loop, so labels are drawn
        // with the caller's original smoothing.
        System.Drawing.Drawing2D.GraphicsState savedState = c.Save();
        c.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
        ChartTitle title = g.GetHost();
        ChartAxisScale axis = title.GetPrimaryAxis();
        System.Collections.ArrayList categories = title.GetCanvas().GetCategoryNodes();
        // num7 is the running total that sweeps are computed against. num8 is the current start
        // angle, beginning at -90, which is the top of the circle in GDI+ angle terms. num9 holds
        // each slice's sweep.
        double num7 = 0.0;
        double num8 = -90.0;
        double num9 = 0.0;
        System.Collections.ArrayList arrayList4 = new System.Collections.ArrayList();
        DataPointCollection points = g.GetSeriesCollection();
        // Absolute values are summed, so a negative margin takes up space by its magnitude.
        for (int i = 0; i < points.Count; i++)
        {
            num7 += System.Math.Abs(((ChartElement3)points[i]).GetMargin());
        }
        bool flag = g.GetHost().GetTargetChart().CategoryAxis.HasMultiLevelLabels;
        System.Collections.ArrayList arrayList5 = new System.Collections.ArrayList();
        // Grouping is by consecutive runs only. Adjacent points whose root label text matches
        // share one tree node, but the same text appearing again after a different one starts a
        // new node.
        string lastName = null;
        int num10 = 1;
        if (flag)
        {
            // Each point j is paired with categories[j], so the category list must hold at least
            // as many entries as there are points, or the cast or indexing fails.
            for (int j = 0; j < points.Count; j++)
            {
                ChartElement3 point = (ChartElement3)points[j];
                ChildNode2 categoryNode = (ChildNode2)categories[j];
                CategoryLabel label = categoryNode.GetParent();
                // Points whose category has no parent label are left out of the tree entirely.
                if (label != null)
                {
                    // The stack collects labels from the immediate parent up to the root. num11
                    // counts levels, starting at 2 for the leaf plus its parent. Example: a leaf
                    // with a parent and a grandparent gives num11 = 3. num10 keeps the deepest
                    // count seen, never less than 1.
                    System.Collections.Stack stack = new System.Collections.Stack();
                    stack.Push(label);
                    int num11 = 2;
                    while (label.GetParent() != null)
                    {
                        label = label.GetParent();
                        stack.Push(label);
                        num11++;
                    }
                    if (num11 > num10)
                    {
                        num10 = num11;
                    }
                    // After the climb, label is the root, and its value text is the key used to
                    // merge consecutive points.
                    string text = label.GetValue().ToString();
                    CategoryTreeNode node;
                    if (text == lastName)
                    {
                        node = (CategoryTreeNode)arrayList5[arrayList5.Count - 1];
                    }
                    else
                    {
                        node = new CategoryTreeNode();
                        node.Name = text;
                        arrayList5.Add(node);
                        lastName = text;
                    }
                    // The point is recorded against its root label on the top node. Later code
                    // reads Items[0] of a group to find the point that carries the group's outline
                    // and style.
                    ObjectPair value = new ObjectPair(point, label);
                    node.Items.Add(value);
                    CategoryLabel parentLabel = null;
                    // Popping yields the root first and the immediate parent last, so each
                    // AddChild nests one level deeper. The leaf category node is added last, with
                    // false instead of true.
                    while (stack.Count > 0)
                    {
                        parentLabel = (CategoryLabel)stack.Pop();
                        node = node.AddChild(point, parentLabel, true);
                    }
                    node = node.AddChild(point, categoryNode, false);
                }
            }
            // If no point had a parent label, the tree is empty and the method falls back to the
            // flat single-ring drawing.
            if (arrayList5.Count == 0)
            {
                flag = false;
            }
            else
            {
                // The radius is split into num10 + 1 equal bands: one for the hole and one per
                // level. Example: num 60 and num10 2 give num6 = num4 = 20 and a ring thickness
                // num5 of 40.
                num6 = num / ((double)num10 + 1.0);
                num5 = num - num6;
                num4 = num6;
            }
        }
        // The area shrinks to the hole radius num6. Every later arc is built by growing this
        // rectangle outward. Flat example: num 50 and num6 25 turn (60,20,100,100) into
        // (85,45,50,50).
        area.X += (float)(num - num6);
        area.Y += (float)(num - num6);
        area.Width -= 2f * (float)(num - num6);
        area.Height -= 2f * (float)(num - num6);
        if (flag)
        {
            // Only the copy is sorted. arrayList5 keeps the original order because the style
            // lookup below relies on the index position in that list.
            arrayList4 = new System.Collections.ArrayList(arrayList5);
            arrayList4.Sort(new CategoryTreeNodeComparer());
            // The total is rebuilt from the root groups, so group sweeps add up against the tree
            // totals rather than the raw margin sum.
            num7 = 0.0;
            foreach (CategoryTreeNode item in arrayList4)
            {
                num7 += item.GetTotal();
            }
            for (int k = 0; k < arrayList4.Count; k++)
            {
                CategoryTreeNode group = (CategoryTreeNode)arrayList4[k];
                // A zero-total group draws nothing and does not advance the start angle.
                if (!(group.GetTotal() == 0.0))
                {
                    // flag2 turns false when any node at the deepest level is empty. In that case
                    // the group's own sector stops one band short, and the non-empty deepest nodes
                    // get separate outer sectors below.
                    System.Collections.ArrayList arrayList6 = group.GetNodesAtLevel(num10);
                    bool flag2 = true;
                    for (int l = 0; l < arrayList6.Count; l++)
                    {
                        if (((CategoryTreeNode)arrayList6[l]).IsEmpty)
                        {
                            flag2 = false;
                            break;
                        }
                    }
                    // The GetSweepAngle result is negated before use as a GDI+ sweep. A zero sweep
                    // is replaced by 0.001 so that the arc and the closed figure still get a
                    // non-zero span.
                    num9 = 0.0 - GetSweepAngle(group.GetTotal(), num7);
                    if (num9 == 0.0)
                    {
                        num9 = 0.001;
                    }
                    System.Drawing.Drawing2D.GraphicsPath graphicsPath = new System.Drawing.Drawing2D.GraphicsPath();
                    System.Drawing.Drawing2D.GraphicsPath graphicsPath2 = new System.Drawing.Drawing2D.GraphicsPath();
                    System.Drawing.RectangleF rectangleF = DrawingUtils.CloneRectangleF(area);
                    graphicsPath.AddArc(rectangleF, (float)num8, (float)num9);
                    // The end angle is converted to a math-convention radian, and y is subtracted
                    // from the centre to turn GDI+'s clockwise, y-down angles around. Example:
                    // num8 -90 and num9 -90 give 540°, which is the same as 180°, with cos -1 and
                    // sin 0: the left side, matching a GDI+ angle of -180.
                    double num12 = (360.0 - num8 - num9) * System.Math.PI / 180.0;
                    double x = num6 * System.Math.Cos(num12);
                    double y = num6 * System.Math.Sin(num12);
                    x = num2 + x;
                    y = num3 - y;
                    System.Drawing.PointF pt = new System.Drawing.PointF((float)x, (float)y);
                    // The radial edge runs from the hole radius num6 out to num6 + num5, which is
                    // the full radius num.
                    x = (num6 + num5) * System.Math.Cos(num12);
                    y = (num6 + num5) * System.Math.Sin(num12);
                    x = num2 + x;
                    y = num3 - y;
                    System.Drawing.PointF pt2 = new System.Drawing.PointF((float)x, (float)y);
                    graphicsPath.AddLine(pt, pt2);
                    System.Drawing.RectangleF rectangleF2 = DrawingUtils.CloneRectangleF(area);
                    // One open arc is added per inner level boundary (num10 - 1 arcs), each grown
                    // by one band. The arcs go into graphicsPath2, which is filled later together
                    // with the slice.
                    for (int num14 = num10; num14-- > 1;)
                    {
                        rectangleF2.X -= (float)num6;
                        rectangleF2.Y -= (float)num6;
                        rectangleF2.Width += 2f * (float)num6;
                        rectangleF2.Height += 2f * (float)num6;
                        graphicsPath2.StartFigure();
                        graphicsPath2.AddArc(rectangleF2, (float)(num8 + num9), 0f - (float)num9);
                    }
                    // The outer arc sits at the full radius. When flag2 is false, it is pulled in
                    // by one band num4 so the outermost band is left to the per-node sectors.
                    rectangleF2 = DrawingUtils.CloneRectangleF(area);
                    rectangleF2.X -= (float)num5;
                    rectangleF2.Y -= (float)num5;
                    rectangleF2.Width += 2f * (float)num5;
                    rectangleF2.Height += 2f * (float)num5;
                    if (!flag2)
                    {
                        rectangleF2.X += (float)num4;
                        rectangleF2.Y += (float)num4;
                        rectangleF2.Width += -2f * (float)num4;
                        rectangleF2.Height += -2f * (float)num4;
                    }
                    // The outer arc runs backward, from the end angle to the start. CloseFigure
                    // then adds the second radial edge, from the outer arc's end at the start
                    // angle back to the start of the inner arc.
                    graphicsPath.AddArc(rectangleF2, (float)(num8 + num9), 0f - (float)num9);
                    graphicsPath.CloseFigure();
                    // The first point in the group carries the whole group's outline. Its style is
                    // copied from points[num16], where num16 is the group's position by name in
                    // the unsorted arrayList5. So the k-th group in original order takes the k-th
                    // point's style.
                    ObjectPair pair = (ObjectPair)group.Items[0];
                    ChartElement3 slicePoint = (ChartElement3)pair.Primary;
                    int num16 = 0;
                    while (num16 < arrayList5.Count && !(((CategoryTreeNode)arrayList5[num16]).Name == pair.Secondary.GetValue().ToString()))
                    {
                        num16++;
                    }
                    slicePoint.GetRenderer().SetStyle(points[num16].GetRenderer().GetStyle());
                    slicePoint.GetLineFormat().AddOutline(graphicsPath);
                    // Each non-empty deepest node gets its own annular sector, one band wide, just
                    // outside the pulled-in group arc. Empty nodes only advance num17, which keeps
                    // their gap.
                    if (!flag2)
                    {
                        double num17 = num8;
                        for (int num18 = 0; num18 < arrayList6.Count; num18++)
                        {
                            CategoryTreeNode subNode = (CategoryTreeNode)arrayList6[num18];
                            System.Drawing.Drawing2D.GraphicsPath graphicsPath3 = new System.Drawing.Drawing2D.GraphicsPath();
                            double num19 = 0.0 - GetSweepAngle(subNode.GetTotal(), num7);
                            if (subNode.IsEmpty)
                            {
                                num17 += num19;
                                continue;
                            }
                            if (num19 == 0.0)
                            {
                                num19 = 0.001;
                            }
                            System.Drawing.RectangleF rectangleF3 = DrawingUtils.CloneRectangleF(rectangleF2);
                            double num20 = (360.0 - num17 - num19) * System.Math.PI / 180.0;
                            // num21 is the radius of rectangleF2, the group's outer edge after any
                            // pull-in. That is where this node's sector begins.
                            double num21 = (double)rectangleF3.Width / 2.0;
                            graphicsPath3.AddArc(rectangleF3, (float)num17, (float)num19);
                            rectangleF3 = DrawingUtils.CloneRectangleF(rectangleF3);
                            x = num21 * System.Math.Cos(num20);
                            y = num21 * System.Math.Sin(num20);
                            x = num2 + x;
                            y = num3 - y;
                            System.Drawing.PointF pt3 = new System.Drawing.PointF((float)x, (float)y);
                            x = (num21 + num6) * System.Math.Cos(num20);
                            y = (num21 + num6) * System.Math.Sin(num20);
                            x = num2 + x;
                            y = num3 - y;
                            System.Drawing.PointF pt4 = new System.Drawing.PointF((float)x, (float)y);
                            graphicsPath3.AddLine(pt3, pt4);
                            // The rectangle grows by one band, so the reverse arc forms the node's
                            // outer edge.
                            rectangleF3.X -= (float)num4;
                            rectangleF3.Y -= (float)num4;
                            rectangleF3.Width += 2f * (float)num4;
                            rectangleF3.Height += 2f * (float)num4;
                            num17 += num19;
                            graphicsPath3.AddArc(rectangleF3, (float)num17, 0f - (float)num19);
                            graphicsPath3.CloseFigure();
                            slicePoint.GetLineFormat().AddOutline(graphicsPath3);
                        }
                    }
                    // These three lists stay parallel by index: the point, its main path and its
                    // level-arc path are read back together in the fill loop.
                    arrayList.Add(slicePoint);
                    arrayList2.Add(graphicsPath);
                    arrayList3.Add(graphicsPath2);
                    // The bounds store the centre in X and Y and the outer radius in Width and
                    // Height, not a bounding box. OffsetZ holds the hole radius, OffsetX the start
                    // angle and OffsetY the end angle.
                    slicePoint.SetBounds(new System.Drawing.RectangleF(rectangleF2.X + rectangleF2.Width / 2f, rectangleF2.Y + rectangleF2.Height / 2f, rectangleF2.Width / 2f, rectangleF2.Height / 2f));
                    slicePoint.SetOffsetZ(rectangleF.Width / 2f);
                    slicePoint.SetOffsetX((float)num8);
                    slicePoint.SetOffsetY((float)(num8 + num9));
                    // angleC walks the grandchildren of the group from its start angle and is
                    // advanced by ref in each AddNestedSliceOutline call.
                    double angleC = num8;
                    foreach (object item2 in group.GetChildren())
                    {
                        foreach (CategoryTreeNode child in ((CategoryTreeNode)item2).GetChildren())
                        {
                            // The band width num6 is passed, with a starting radius of twice num6,
                            // so these radial lines begin one band outside the hole.
                            AddNestedSliceOutline(graphicsPath2, child, num6, num6 + num6, num2, num3, ref angleC, num7);
                        }
                    }
                    num8 += num9;
                }
            }
        }
        else
        {
            // This is an insertion sort into ascending margin order that keeps equal margins in
            // arrival order. Example: margins 5, 2, 5, 1 come out as 1, 2, 5, 5.
            num8 = -90.0;
            num9 = 0.0;
            for (int num22 = 0; num22 < points.Count; num22++)
            {
                ChartElement3 candidate = points.GetPoint(num22);
                if (num22 == 0)
                {
                    arrayList4.Add(candidate);
                    continue;
                }
                bool flag3 = false;
                for (int num23 = 0; num23 < arrayList4.Count; num23++)
                {
                    if (((ChartElement3)arrayList4[num23]).GetMargin() > candidate.GetMargin())
                    {
                        arrayList4.Insert(num23, candidate);
                        flag3 = true;
                        break;
                    }
                }
                if (!flag3)
                {
                    arrayList4.Add(candidate);
                }
            }
            for (int num24 = 0; num24 < arrayList4.Count; num24++)
            {
                ChartElement3 slice = (ChartElement3)arrayList4[num24];
                // Zero-margin points are skipped without advancing the angle, so they leave no
                // gap.
                if (slice.GetMargin() == 0.0)
                {
                    continue;
                }
                num9 = 0.0 - GetSweepAngle(slice.GetMargin(), num7);
                if (num9 == 0.0)
                {
                    num9 = 0.001;
                }
                System.Drawing.Drawing2D.GraphicsPath graphicsPath4 = new System.Drawing.Drawing2D.GraphicsPath();
                System.Drawing.RectangleF rectangleF4 = DrawingUtils.CloneRectangleF(area);
                // The sector is built as: inner arc forward, radial line out at the end angle,
                // outer arc backward, then a radial line in at the start angle before closing.
                graphicsPath4.AddArc(rectangleF4, (float)num8, (float)num9);
                double num25 = (360.0 - num8 - num9) * System.Math.PI / 180.0;
                double num26 = num6 * System.Math.Cos(num25);
                double num27 = num6 * System.Math.Sin(num25);
                num26 = num2 + num26;
                num27 = num3 - num27;
                System.Drawing.PointF pt5 = new System.Drawing.PointF((float)num26, (float)num27);
                num26 = (num6 + num5) * System.Math.Cos(num25);
                num27 = (num6 + num5) * System.Math.Sin(num25);
                num26 = num2 + num26;
                num27 = num3 - num27;
                System.Drawing.PointF pt6 = new System.Drawing.PointF((float)num26, (float)num27);
                graphicsPath4.AddLine(pt5, pt6);
                System.Drawing.RectangleF rectangleF5 = DrawingUtils.CloneRectangleF(area);
                rectangleF5.X -= (float)num5;
                rectangleF5.Y -= (float)num5;
                rectangleF5.Width += 2f * (float)num5;
                rectangleF5.Height += 2f * (float)num5;
                graphicsPath4.AddArc(rectangleF5, (float)(num8 + num9), 0f - (float)num9);
                // The radian is now taken from the start angle alone, for the closing radial edge.
                num25 = (360.0 - num8) * System.Math.PI / 180.0;
                num26 = num6 * System.Math.Cos(num25);
                num27 = num6 * System.Math.Sin(num25);
                num26 = num2 + num26;
                num27 = num3 - num27;
                System.Drawing.PointF pt7 = new System.Drawing.PointF((float)num26, (float)num27);
                num26 = (num6 + num5) * System.Math.Cos(num25);
                num27 = (num6 + num5) * System.Math.Sin(num25);
                num26 = num2 + num26;
                num27 = num3 - num27;
                System.Drawing.PointF pt8 = new System.Drawing.PointF((float)num26, (float)num27);
                graphicsPath4.AddLine(pt8, pt7);
                graphicsPath4.CloseFigure();
                slice.GetLineFormat().AddOutline(graphicsPath4);
                arrayList.Add(slice);
                arrayList2.Add(graphicsPath4);
                slice.SetBounds(new System.Drawing.RectangleF(rectangleF5.X + rectangleF5.Width / 2f, rectangleF5.Y + rectangleF5.Height / 2f, rectangleF5.Width / 2f, rectangleF5.Height / 2f));
                slice.SetOffsetZ(rectangleF4.Width / 2f);
                slice.SetOffsetX((float)num8);
                slice.SetOffsetY((float)(num8 + num9));
                num8 += num9;
            }
        }
        // Filling happens only after every path is built. In tree mode the level-arc path at the
        // same index is filled as well.
        for (int num28 = 0; num28 < arrayList.Count; num28++)
        {
            ChartElement3 filled = (ChartElement3)arrayList[num28];
            System.Drawing.Drawing2D.GraphicsPath path = (System.Drawing.Drawing2D.GraphicsPath)arrayList2[num28];
            filled.GetFillFormat().FillPath(path);
            if (flag)
            {
                filled.GetFillFormat().FillPath((System.Drawing.Drawing2D.GraphicsPath)arrayList3[num28]);
            }
        }
        c.RestoreState(savedState);
        // The series name in seperator is the first part of each composed label.
        string seperator = g.GetSeriesName();
        // ldRadius, one band wide, is the width of the box each label is measured in.
        float ldRadius = (float)num6;
        if (flag)
        {
            // The angles are reset so the label pass replays the slice sweeps in the same sorted
            // group order.
            num8 = -90.0;
            num9 = 0.0;
            for (int num29 = 0; num29 < arrayList4.Count; num29++)
            {
                CategoryTreeNode rootNode = (CategoryTreeNode)arrayList4[num29];
                // Every direct child of a root starts from the group's start angle num8, and
                // DrawSliceLabel recurses from level 1 outward.
                foreach (CategoryTreeNode child in rootNode.GetChildren())
                {
                    double angleC2 = num8;
                    DrawSliceLabel(c, child, g, 1, ref angleC2, num6, num2, num3, num7);
                }
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                // Leaf items are gathered depth first, and their sweeps are walked from the group
                // start in that order.
                CollectLeafItems(list, rootNode.GetChildren());
                foreach (object item4 in list)
                {
                    ChartElement3 leafPoint = (ChartElement3)((ObjectPair)item4).Primary;
                    DataLabel3 dataLabel = leafPoint.GetLabel2();
                    // Zero-margin leaves are skipped without advancing num8.
                    if (leafPoint.GetMargin() == 0.0)
                    {
                        continue;
                    }
                    // When linked to source, the category text takes the number format and link
                    // flag of the category node at the point's index. It falls back to an empty
                    // format when the index is past the list.
                    string name = (dataLabel.UsesDefaultFormat() ? string.Empty : dataLabel.GetNumberFormat());
                    string text;
                    if (dataLabel.IsLinkedToSource())
                    {
                        name = ((leafPoint.GetIndex() < categories.Count) ? ((ChildNode2)categories[leafPoint.GetIndex()]).GetNumberFormat() : string.Empty);
                        bool linked = leafPoint.GetIndex() < categories.Count && ((ChildNode2)categories[leafPoint.GetIndex()]).IsFormatLinked();
                        text = DataLabelRenderer.FormatValue(title.GetPrintSettings(), axis.CategoryValues[leafPoint.GetIndex()], name, linked, title.IsEnabledFlag());
                    }
                    else
                    {
                        text = DataLabelRenderer.FormatValue(title.GetPrintSettings(), axis.CategoryValues[leafPoint.GetIndex()], name, dataLabel.ShowCategoryName(), title.IsEnabledFlag());
                    }
                    string text2;
                    if (dataLabel.IsLinkedToSource())
                    {
                        text2 = DataLabelRenderer.FormatValue(title.GetPrintSettings(), leafPoint.GetMargin(), leafPoint.GetCaption(), leafPoint.GetShowCaption(), title.IsEnabledFlag());
                    }
                    else
                    {
                        text2 = (dataLabel.UsesDefaultFormat() ? string.Empty : dataLabel.GetNumberFormat());
                        text2 = DataLabelRenderer.FormatValue(title.GetPrintSettings(), leafPoint.GetMargin(), text2, dataLabel.IsValueFormatLinked(), title.IsEnabledFlag());
                    }
                    string arg = dataLabel.GetSeparator();
                    string text3 = string.Empty;
                    // Text that is not custom is cleared, so the label is rebuilt on every render.
                    // Custom text is kept as-is.
                    if (dataLabel.GetTextSource() == null || !dataLabel.GetTextSource().IsCustom)
                    {
                        dataLabel.SetText(null);
                    }
                    // The parts are joined in a fixed order (series name, category, value), with
                    // the separator only between non-empty parts. Example: series name and value
                    // shown with ", " give "Sales, 42".
                    if (dataLabel.GetText() == null)
                    {
                        if (dataLabel.ShowSeriesName())
                        {
                            text3 += seperator;
                        }
                        if (dataLabel.ShowCategoryName())
                        {
                            if (text3 != string.Empty)
                            {
                                text3 += arg;
                            }
                            text3 += text;
                        }
                        if (dataLabel.ShowValue())
                        {
                            if (text3 != string.Empty)
                            {
                                text3 += arg;
                            }
                            text3 += text2;
                        }
                    }
                    else
                    {
                        text3 = dataLabel.GetText();
                    }
                    dataLabel.SetText(text3);
                    System.Drawing.Font font = dataLabel.GetFontSettings().GetFont();
                    num9 = 0.0 - GetSweepAngle(leafPoint.GetMargin(), num7);
                    // This is the chord across the slice by the law of cosines, num6·√(2 − 2cos
                    // θ), used as the measuring height. Example: num6 20 and a sweep of -90 give
                    // √800 ≈ 28.3.
                    double num32 = System.Math.Sqrt(num6 * num6 + num6 * num6 - 2.0 * num6 * num6 * System.Math.Cos(num9 * System.Math.PI / 180.0));
                    System.Drawing.SizeF proposedSize2 = new System.Drawing.SizeF(ldRadius, (float)num32);
                    System.Drawing.Size textSize2 = TextLayout.MeasureText(c, text3, 0, font, proposedSize2, TextAlignment.Left, TextAlignment.Top, 0, title.IsEnabled());
                    // The label is placed on the slice's mid-angle, converted the same way as the
                    // slice edges.
                    double num33 = (360.0 - num8 - num9 / 2.0) * System.Math.PI / 180.0;
                    // num5 / num10 is one band width, so this radius is the middle of the
                    // outermost band. Example: num6 20, num5 40 and num10 2 give 50.
                    double x2 = (num6 + num5 - num5 / num10 / 2.0) * System.Math.Cos(num33);
                    double y2 = (num6 + num5 - num5 / num10 / 2.0) * System.Math.Sin(num33);
                    x2 = num2 + x2;
                    y2 = num3 - y2;
                    System.Drawing.RectangleF layout2 = new System.Drawing.RectangleF((float)x2 - (float)textSize2.Width / 2f, (float)y2 - (float)textSize2.Height / 2f, textSize2.Width, textSize2.Height);
                    System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
                    // Text that does not fit the measured box is trimmed with an ellipsis rather
                    // than cut off mid-glyph.
                    stringFormat2.Trimming = (System.Drawing.StringTrimming)(stringFormat2.Trimming | System.Drawing.StringTrimming.EllipsisCharacter);
                    System.Drawing.Drawing2D.GraphicsState savedState3 = c.Save();
                    System.Drawing.Drawing2D.Matrix matrix2 = new System.Drawing.Drawing2D.Matrix();
                    System.Drawing.PointF point2 = new System.Drawing.PointF((float)x2, (float)y2);
                    // The mid-angle is folded into the range -90 to 90 so the text is never turned
                    // more than a quarter turn. Because % keeps the sign of the dividend, -135
                    // becomes -45 and -200 becomes -20.
                    float num34 = (float)(num8 + num9 / 2.0);
                    if (num34 < 180f && num34 > 90f)
                    {
                        num34 = num34 % 90f - 90f;
                    }
                    else
                    {
                        num34 %= 90f;
                    }
                    // The rotation is about the label centre and is added to the graphics
                    // transform. The RestoreState below undoes it before the next label.
                    matrix2.RotateAt(num34, point2);
                    c.MultiplyTransform(matrix2);
                    System.Drawing.SolidBrush brush2 = new System.Drawing.SolidBrush(dataLabel.GetFontSettings().GetColor());
                    c.DrawString(text3, font, brush2, layout2, stringFormat2);
                    brush2.Dispose();
                    matrix2.Dispose();
                    stringFormat2.Dispose();
                    c.RestoreState(savedState3);
                    num8 += num9;
                }
            }
            return;
        }
        num8 = -90.0;
        num9 = 0.0;
        // The loop walks arrayList4 in the sorted slice order, so each label uses the same start
        // angle as its slice.
        for (int num35 = 0; num35 < arrayList4.Count; num35++)
        {
            ChartElement3 labeledPoint = (ChartElement3)arrayList4[num35];
            DataLabel3 dataLabel2 = labeledPoint.GetLabel2();
            // A skipped label does not advance num8.
            if (IsLabelSkipped(labeledPoint))
            {
                continue;
            }
            string b;
            if (dataLabel2.IsLinkedToSource())
            {
                b = ((labeledPoint.GetIndex() < categories.Count) ? ((ChildNode2)categories[labeledPoint.GetIndex()]).GetNumberFormat() : string.Empty);
                bool linked2 = labeledPoint.GetIndex() < categories.Count && ((ChildNode2)categories[labeledPoint.GetIndex()]).IsFormatLinked();
                b = DataLabelRenderer.FormatValue(title.GetPrintSettings(), axis.CategoryValues[labeledPoint.GetIndex()], b, linked2, title.IsEnabledFlag());
            }
            else
            {
                b = DataLabelRenderer.FormatValue(title.GetPrintSettings(), axis.CategoryValues[labeledPoint.GetIndex()], (!dataLabel2.UsesDefaultFormat()) ? dataLabel2.GetNumberFormat() : string.Empty, dataLabel2.ShowCategoryName(), title.IsEnabledFlag());
            }
            // When linked to source, the value uses the point's own caption and show flag.
            // Otherwise it uses the label's number format, or an empty one for the default format.
            string text4 = (!dataLabel2.IsLinkedToSource()) ? DataLabelRenderer.FormatValue(title.GetPrintSettings(), labeledPoint.GetMargin(), (!dataLabel2.UsesDefaultFormat()) ? dataLabel2.GetNumberFormat() : string.Empty, dataLabel2.IsValueFormatLinked(), title.IsEnabledFlag()) : DataLabelRenderer.FormatValue(title.GetPrintSettings(), labeledPoint.GetMargin(), labeledPoint.GetCaption(), labeledPoint.GetShowCaption(), title.IsEnabledFlag());
            string arg2 = dataLabel2.GetSeparator();
            string text5 = string.Empty;
            if (dataLabel2.GetTextSource() == null || !dataLabel2.GetTextSource().IsCustom)
            {
                dataLabel2.SetText(null);
            }
            if (dataLabel2.GetText() == null)
            {
                if (dataLabel2.ShowSeriesName())
                {
                    text5 += seperator;
                }
                if (dataLabel2.ShowCategoryName())
                {
                    if (text5 != string.Empty)
                    {
                        text5 += arg2;
                    }
                    text5 += b;
                }
                if (dataLabel2.ShowValue())
                {
                    if (text5 != string.Empty)
                    {
                        text5 += arg2;
                    }
                    text5 += text4;
                }
            }
            else
            {
                text5 = dataLabel2.GetText();
            }
            dataLabel2.SetText(text5);
            System.Drawing.Font font2 = dataLabel2.GetFontSettings().GetFont();
            num9 = 0.0 - GetSweepAngle(labeledPoint.GetMargin(), num7);
            double num36 = System.Math.Sqrt(num6 * num6 + num6 * num6 - 2.0 * num6 * num6 * System.Math.Cos(num9 * System.Math.PI / 180.0));
            System.Drawing.SizeF proposedSize3 = new System.Drawing.SizeF(ldRadius, (float)num36);
            System.Drawing.Size textSize3 = TextLayout.MeasureText(c, text5, 0, font2, proposedSize3, TextAlignment.Left, TextAlignment.Top, 0, title.IsEnabled());
            double num37 = (360.0 - num8 - num9 / 2.0) * System.Math.PI / 180.0;
            // The label sits at mid-ring radius num6 + num5/2. With num6 25 and num5 25, that is
            // 37.5.
            double x3 = (num6 + num5 / 2.0) * System.Math.Cos(num37);
            double y3 = (num6 + num5 / 2.0) * System.Math.Sin(num37);
            x3 = num2 + x3;
            y3 = num3 - y3;
            System.Drawing.RectangleF layout3 = new System.Drawing.RectangleF((float)x3 - (float)textSize3.Width / 2f, (float)y3 - (float)textSize3.Height / 2f, textSize3.Width, textSize3.Height);
            System.Drawing.StringFormat stringFormat3 = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            stringFormat3.Trimming = (System.Drawing.StringTrimming)(stringFormat3.Trimming | System.Drawing.StringTrimming.EllipsisCharacter);
            System.Drawing.Drawing2D.GraphicsState savedState4 = c.Save();
            System.Drawing.Drawing2D.Matrix matrix3 = new System.Drawing.Drawing2D.Matrix();
            System.Drawing.PointF point3 = new System.Drawing.PointF((float)x3, (float)y3);
            float num38 = (float)(num8 + num9 / 2.0);
            // Unlike the tree-mode labels, the angle goes through NormalizeAngle, which first
            // shifts negative angles up by 360.
            num38 = NormalizeAngle(num38);
            matrix3.RotateAt(num38, point3);
            c.MultiplyTransform(matrix3);
            System.Drawing.SolidBrush brush3 = new System.Drawing.SolidBrush(dataLabel2.GetFontSettings().GetColor());
            c.DrawString(text5, font2, brush3, layout3, stringFormat3);
            brush3.Dispose();
            matrix3.Dispose();
            stringFormat3.Dispose();
            c.RestoreState(savedState4);
            num8 += num9;
        }
    }
    /// <summary>
    /// Turns a slice mid-angle into a text rotation between -90 and 90. A negative input is first
    /// shifted up by 360, then angles strictly between 90 and 180 map into (-90, 0) and all others
    /// are taken modulo 90. Examples: -135 gives 225 and then 45; -60 gives 300 and then 30; 120
    /// gives -60. An input below -360 stays negative after the shift, so its modulo is negative.
    /// </summary>
    private static float NormalizeAngle(float c)
    {
        if (c < 0f)
        {
            c += 360f;
        }
        float result;
        if (c < 180f && c > 90f)
        {
            result = c % 90f - 90f;
        }
        else
        {
            result = c % 90f;
        }
        return result;
    }
    /// <summary>
    /// Appends the item pairs of every childless node under e to c, depth first and in child order.
    /// A node with children adds nothing of its own; only its descendants' items are collected.
    /// </summary>
    private static void CollectLeafItems(System.Collections.ArrayList c, System.Collections.ArrayList e)
    {
        foreach (CategoryTreeNode item in e)
        {
            System.Collections.ArrayList arrayList = item.GetItems();
            if (item.Children.Count > 0)
            {
                CollectLeafItems(c, item.GetChildren());
            }
            else
            {
                foreach (ObjectPair item2 in arrayList)
                {
                    c.Add(item2);
                }
            }
        }
    }
    /// <summary>
    /// Adds one radial line for node e at its end angle, from radius i out to i + g, then recurses
    /// into its children one band further out, starting from the same start angle. Finally it
    /// advances x by e's sweep so the next sibling starts where e ended. Each line begins a new
    /// figure so separate lines are not joined. Example: a sweep of -90 from -90 puts the line on
    /// the left side.
    /// </summary>
    private static void AddNestedSliceOutline(System.Drawing.Drawing2D.GraphicsPath c, CategoryTreeNode e, double g, double i, double o, double v, ref double x, double y)
    {
        double num = 0.0 - GetSweepAngle(e.GetTotal(), y);
        // As with the slices, a zero sweep becomes 0.001 so the angle still moves.
        if (num == 0.0)
        {
            num = 0.001;
        }
        double num2 = (360.0 - x - num) * System.Math.PI / 180.0;
        double num3 = i * System.Math.Cos(num2);
        double num4 = i * System.Math.Sin(num2);
        num3 = o + num3;
        num4 = v - num4;
        System.Drawing.PointF pt = new System.Drawing.PointF((float)num3, (float)num4);
        num3 = (i + g) * System.Math.Cos(num2);
        num4 = (i + g) * System.Math.Sin(num2);
        num3 = o + num3;
        num4 = v - num4;
        System.Drawing.PointF pt2 = new System.Drawing.PointF((float)num3, (float)num4);
        c.StartFigure();
        c.AddLine(pt, pt2);
        double childAngle = x;
        foreach (CategoryTreeNode item in e.GetChildren())
        {
            AddNestedSliceOutline(c, item, g, i + g, o, v, ref childAngle, y);
        }
        x += num;
    }
    /// <summary>
    /// Draws the label for tree node e in band i, then recurses into its children in band i + 1.
    /// Childless nodes return at once, because the leaf loop in DrawPieLabels labels them.
    /// Zero-total nodes return without drawing and without advancing o. The text holds only the
    /// series name and the category, with no value. The label centre is at radius v·i + v/2, the
    /// middle of band i: with v 20, level 1 gives 30 and level 2 gives 50.
    /// </summary>
    private static void DrawSliceLabel(RenderContext c, CategoryTreeNode e, ChartSeriesNode g, int i, ref double o, double v, double x, double y, double z)
    {
        if (e.Children.Count == 0)
        {
            return;
        }
        ObjectPair pair = (ObjectPair)e.Items[0];
        ChartElement3 point = (ChartElement3)pair.Primary;
        if (e.GetTotal() == 0.0)
        {
            return;
        }
        CategoryLabel label = pair.Secondary;
        ChartTitle title = point.GetOwner();
        // The formatter is read from the node's first point, so every label in the group uses that
        // point's flags, separator and font.
        DataLabel3 dataLabel = (DataLabel3)point.GetFormatter();
        string name = (dataLabel.UsesDefaultFormat() ? string.Empty : dataLabel.GetNumberFormat());
        // The category text is formatted from the tree label's own value, not from the axis
        // category values.
        string text = DataLabelRenderer.FormatValue(title.GetPrintSettings(), label.GetValue(), name, dataLabel.ShowCategoryName(), title.IsEnabledFlag());
        string arg = dataLabel.GetSeparator();
        string text2 = string.Empty;
        string seperator = g.GetSeriesName();
        if (dataLabel.ShowSeriesName())
        {
            text2 += seperator;
        }
        if (dataLabel.ShowCategoryName())
        {
            if (text2.Length > 0)
            {
                text2 += arg;
            }
            text2 += text;
        }
        double num = v;
        System.Drawing.Font font = dataLabel.GetFontSettings().GetFont();
        double num2 = 0.0 - GetSweepAngle(e.GetTotal(), z);
        double angle = num;
        // The label is measured in a box one band wide, with a height equal to the chord across
        // the node's sweep at radius v.
        double num3 = System.Math.Sqrt(v * v + v * v - 2.0 * v * v * System.Math.Cos(num2 * System.Math.PI / 180.0));
        System.Drawing.SizeF proposedSize = new System.Drawing.SizeF((float)angle, (float)num3);
        System.Drawing.Size textSize = TextLayout.MeasureText(c, text2, 0, font, proposedSize, TextAlignment.Left, TextAlignment.Top, 0, title.IsEnabled());
        double num4 = (360.0 - o - num2 / 2.0) * System.Math.PI / 180.0;
        double num5 = ((double)(num * i) + num / 2.0) * System.Math.Cos(num4);
        double num6 = ((double)(num * i) + num / 2.0) * System.Math.Sin(num4);
        num5 = x + num5;
        num6 = y - num6;
        System.Drawing.RectangleF layout = new System.Drawing.RectangleF((float)num5 - (float)textSize.Width / 2f, (float)num6 - (float)textSize.Height / 2f, textSize.Width, textSize.Height);
        System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
        stringFormat.Trimming = (System.Drawing.StringTrimming)(stringFormat.Trimming | System.Drawing.StringTrimming.EllipsisCharacter);
        System.Drawing.Drawing2D.GraphicsState savedState = c.Save();
        System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix();
        System.Drawing.PointF point2 = new System.Drawing.PointF((float)num5, (float)num6);
        // The same fold as the tree-mode labels in DrawPieLabels: -135 becomes -45 and 120 becomes
        // -60.
        float num7 = (float)(o + num2 / 2.0);
        if (num7 < 180f && num7 > 90f)
        {
            num7 = num7 % 90f - 90f;
        }
        else
        {
            num7 %= 90f;
        }
        matrix.RotateAt(num7, point2);
        c.MultiplyTransform(matrix);
        System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(dataLabel.GetFontSettings().GetColor());
        c.DrawString(text2, font, brush, layout, stringFormat);
        brush.Dispose();
        matrix.Dispose();
        stringFormat.Dispose();
        c.RestoreState(savedState);
        // Children start from this node's start angle. The caller's angle o moves by this node's
        // sweep only after all of them are drawn.
        double num8 = o;
        foreach (CategoryTreeNode item in e.GetChildren())
        {
            DrawSliceLabel(c, item, g, i + 1, ref num8, v, x, y, z);
        }
        o += num2;
    }
}
