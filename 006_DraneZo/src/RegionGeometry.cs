/// <summary>
/// Works on System.Drawing regions of filled paths, each held as a RegionEntry with an order
/// number, a region, its path and an optional group. BuildSelectionHandles puts single-rectangle
/// regions into a SpatialIndex and, along each edge, adds small filled rectangles over neighbouring
/// regions that share the same solid colour. GroupRegionsIntoShapes merges regions of equal order
/// and queries a caller-built index for lower-order blocks beneath them. It accumulates how much of
/// each block is covered, and once a block is more than 80% covered it turns the block's text into
/// glyph-outline groups via CreateShape. RegroupChildren then places those groups in the covering
/// path's group.
/// </summary>
internal sealed class RegionGeometry {
    /// <summary>
    /// Reads the pen's source first, but a non-null brush overwrites that result with its own
    /// ContextBinding cast, so a brush of another type leaves no binding even when the pen had one.
    /// It returns true only when a ContextBinding was found; otherwise color stays
    /// ColorValue6.Empty.
    /// </summary>
    private static bool TryGetSolidColor(PathElement path, out ColorValue6 color) {
        color = ColorValue6.Empty;
        ContextBinding binding = null;
        if (path.GetPen() != null) {
            if (path.GetPen().GetSource() != null) {
                binding = path.GetPen().GetSource() as ContextBinding;
            }
        }
        if (path.GetBrush() != null) {
            binding = path.GetBrush() as ContextBinding;
        }
        if (binding != null) {
            color = binding.GetSource();
        }
        return binding != null;
    }
    /// <summary>
    /// Two paths match only if both resolve to a solid colour and those colours are Equal; a path
    /// with no solid colour never matches anything.
    /// </summary>
    private static bool HaveSameColor(PathElement first, PathElement second) {
        ColorValue6 firstColor;
        if (!TryGetSolidColor(first, out firstColor)) {
            return false;
        }
        ColorValue6 secondColor;
        if (!TryGetSolidColor(second, out secondColor)) {
            return false;
        }
        return firstColor.Equals(secondColor);
    }
    /// <summary>
    /// Only entries whose region, read with an identity matrix, is exactly one rectangle are
    /// indexed. Others get no handles and are never candidates. The index is built before the loop
    /// because AddEdgeHandle queries it, and all handles go into one new group added to the
    /// container.
    /// </summary>
    internal static void BuildSelectionHandles(Container3 container, System.Collections.Generic.List<RegionGeometry.RegionEntry> entries) {
        float half;
        SpatialIndex index = new SpatialIndex();
        GroupElement2 group;
        float offset;
        System.Collections.Generic.List<SpatialIndex.IndexEntry> indexEntries = new System.Collections.Generic.List<SpatialIndex.IndexEntry>();
        foreach (RegionGeometry.RegionEntry entry in entries) {
            System.Drawing.RectangleF[] scans = entry.GetRegion().GetRegionScans(new System.Drawing.Drawing2D.Matrix());
            if (scans.Length != 1) {
                continue;
            }
            indexEntries.Add(new SpatialIndex.IndexEntry(scans[0], entry));
        }
        index.Build(indexEntries);
        group = new GroupElement2();
        container.Add(group);
        foreach (SpatialIndex.IndexEntry indexEntry in indexEntries) {
            RegionGeometry.RegionEntry entry = indexEntry.GetTag() as RegionGeometry.RegionEntry;
            if (entry == null) {
                continue;
            }
            System.Drawing.RectangleF n = indexEntry.GetBounds();
            offset = 0.1f;
            half = 0.5f;
            // Each call handles one edge; the flag is true for top and bottom edges and false for
            // left and right. Example for the top edge of n = (10, 20, 30 wide, 40 tall): the
            // search strip spans y 19.9–21.9, the outer probe y 19–20, the inner probe y
            // 20.5–21.5, and the handle area LTRB(10.25, 19.5, 39.75, 21). The bottom edge mirrors
            // this at y 60, with a search strip of 58.1–60.1.
            AddEdgeHandle(group, index, entry, true, new System.Drawing.RectangleF(n.Left, n.Top - offset, n.Width, 2f), new System.Drawing.RectangleF(n.Left, n.Top - 1f, n.Width, 1f), new System.Drawing.RectangleF(n.Left, n.Top + half, n.Width, 1f), System.Drawing.RectangleF.FromLTRB(n.Left + 0.25f, n.Top - half, n.Right - 0.25f, n.Top + 1f), ColorValue6.Red);
            AddEdgeHandle(group, index, entry, true, new System.Drawing.RectangleF(n.Left, n.Bottom - 2f + offset, n.Width, 2f), new System.Drawing.RectangleF(n.Left, n.Bottom, n.Width, 1f), new System.Drawing.RectangleF(n.Left, n.Bottom - half - 1f, n.Width, 1f), System.Drawing.RectangleF.FromLTRB(n.Left + 0.25f, n.Bottom - 1f, n.Right - 0.25f, n.Bottom + half), ColorValue6.Green);
            AddEdgeHandle(group, index, entry, false, new System.Drawing.RectangleF(n.Left - offset, n.Top, 2f, n.Height), new System.Drawing.RectangleF(n.Left - 1f, n.Top, 1f, n.Height), new System.Drawing.RectangleF(n.Left + half, n.Top, 1f, n.Height), System.Drawing.RectangleF.FromLTRB(n.Left - half, n.Top + 0.25f, n.Left + 1f, n.Bottom - 0.25f), ColorValue6.Blue);
            AddEdgeHandle(group, index, entry, false, new System.Drawing.RectangleF(n.Right - 2f + offset, n.Top, 2f, n.Height), new System.Drawing.RectangleF(n.Right, n.Top, 1f, n.Height), new System.Drawing.RectangleF(n.Right - half - 1f, n.Top, 1f, n.Height), System.Drawing.RectangleF.FromLTRB(n.Right - 1f, n.Top + 0.25f, n.Right + half, n.Bottom - 0.25f), ColorValue6.Yellow);
        }
    }
    private static void AddEdgeHandle(Container3 container, SpatialIndex index, RegionGeometry.RegionEntry entry, bool horizontal, System.Drawing.RectangleF searchArea, System.Drawing.RectangleF outerProbe, System.Drawing.RectangleF innerProbe, System.Drawing.RectangleF handleArea, ColorValue6 color) {
        System.Collections.Generic.List<object> candidates;
        PathBuilder7 builder;
        PathElement handlePath;
        System.Drawing.RectangleF otherBounds;
        System.Drawing.RectangleF ownBounds = entry.GetRegion().GetRegionScans(new System.Drawing.Drawing2D.Matrix())[0];
        // Because && binds tighter than ||, an entry narrower than 2 is skipped for every edge,
        // and one shorter than 2 only for horizontal edges.
        if (horizontal && ownBounds.Height < 2f || ownBounds.Width < 2f) {
            return;
        }
        candidates = new System.Collections.Generic.List<object>();
        // Candidates in the search strip are sorted highest order first. Those with the entry's
        // own order are skipped. The loop stops at the first candidate whose solid colour differs
        // or is missing, so only the leading run of same-colour candidates can produce handles.
        index.Query(searchArea, candidates);
        candidates.Sort(new RegionGeometry.DescendingOrderComparer());
        System.Drawing.RectangleF outer, inner, handle;
        // The cast holds because BuildSelectionHandles tags every index entry with a RegionEntry.
        foreach (RegionGeometry.RegionEntry other in candidates) {
            if (other.GetOrder() == entry.GetOrder()) {
                continue;
            }
            if (!HaveSameColor(entry.GetPath(), other.GetPath())) {
                break;
            }
            otherBounds = other.GetRegion().GetRegionScans(new System.Drawing.Drawing2D.Matrix())[0];
            if (horizontal && otherBounds.Height < 2f) {
                continue;
            }
            // Applies to the neighbour the same minimum-size rule that was applied to the entry
            // itself.
            if (otherBounds.Width < 2f) {
                continue;
            }
            // The neighbour must cover at least 5 of 16 perimeter samples of the strip just
            // outside this edge, limited to where the two bounds overlap.
            outer = ProjectIntersection(horizontal, outerProbe, otherBounds);
            if (outerProbe.IsEmpty || !other.IsSufficientlyVisible(outer, true)) {
                continue;
            }
            // If the neighbour also covers the strip just inside this entry's edge (strict test:
            // the centre plus 9 samples), the regions overlap rather than abut, and no handle is
            // drawn.
            inner = ProjectIntersection(horizontal, innerProbe, ownBounds);
            if (!inner.IsEmpty && other.IsSufficientlyVisible(inner, false)) {
                continue;
            }
            // Handles smaller than 4 square units are dropped. A 29.5 × 1.5 handle (area 44.25) is
            // kept; a 2 × 1.5 handle (area 3) is not.
            handle = ProjectIntersection(horizontal, handleArea, otherBounds);
            if (handle.IsEmpty || handle.Height * handle.Width < 4f) {
                continue;
            }
            builder = new PathBuilder7();
            builder.AddRectangle(handle);
            builder.SetClosed(true);
            handlePath = new PathElement();
            handlePath.Add(builder);
            // The cast cannot fail here: HaveSameColor only succeeded if the brush is null or a
            // ContextBinding.
            handlePath.SetBrush((ContextBinding)entry.GetPath().GetBrush());
            container.Add(handlePath);
        }
    }
    /// <summary>
    /// Keeps the overlap's extent along the edge and the probe's thickness across it. Example:
    /// horizontal probe x 10–40, y 19–20 against bounds starting at x 25 gives LTRB(25, 19, 40,
    /// 20). With no overlap, Intersect returns an empty rectangle, so the result has zero length
    /// along the edge.
    /// </summary>
    private static System.Drawing.RectangleF ProjectIntersection(bool horizontal, System.Drawing.RectangleF probe, System.Drawing.RectangleF bounds) {
        System.Drawing.RectangleF overlap = System.Drawing.RectangleF.Intersect(probe, bounds);
        System.Drawing.RectangleF result = horizontal ? System.Drawing.RectangleF.FromLTRB(overlap.Left, probe.Top, overlap.Right, probe.Bottom) : System.Drawing.RectangleF.FromLTRB(probe.Left, overlap.Top, probe.Right, overlap.Bottom);
        return result;
    }
    internal static void GroupRegionsIntoShapes(SpatialIndex index, System.Collections.Generic.List<RegionGeometry.RegionEntry> entries) {
        int f;
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RegionGeometry.RegionEntry>> byOrder;
        System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<GroupElement2>> shapesByOrder;
        System.Collections.Generic.List<object> blocks;
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<object>> queryCache = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<object>>();
        byOrder = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<RegionGeometry.RegionEntry>>();
        System.Drawing.Region region;
        string key;
        System.Drawing.RectangleF overlap;
        System.Collections.Generic.List<GroupElement2> shapes;
        System.Drawing.Drawing2D.FillMode fillMode;
        System.Drawing.RectangleF[] scans;
        // Buckets entries by order. Dictionary enumeration order is not guaranteed, so orders are
        // not visited in sorted order.
        foreach (RegionGeometry.RegionEntry entry in entries) {
            if (!byOrder.ContainsKey(entry.GetOrder())) {
                byOrder.Add(entry.GetOrder(), new System.Collections.Generic.List<RegionGeometry.RegionEntry>());
            }
            byOrder[entry.GetOrder()].Add(entry);
        }
        foreach (System.Collections.Generic.List<RegionGeometry.RegionEntry> sameOrder in byOrder.Values) {
            if (sameOrder.Count == 0) {
                continue;
            }
            RegionGeometry.RegionEntry first = sameOrder[0];
            // An order is skipped when its first path has no subpaths, when that path's brush is a
            // solid colour whose alpha is not 255, or when an ancestor excludes it.
            if (first.GetPath().GetCount() == 0) {
                continue;
            }
            ContextBinding binding = first.GetPath().GetBrush() as ContextBinding;
            if (binding != null && binding.GetSource().GetAlpha() != 255) {
                continue;
            }
            if (!HasExcludedAncestor(first.GetPath())) {
                // The region is cloned so that merging never changes the first entry's own region.
                // Alternate fill mode XORs the other regions in; other fill modes union them.
                region = first.GetRegion().Clone();
                fillMode = first.GetPath().GetFillMode();
                if (sameOrder.Count > 1) {
                    for (f = 1; f < sameOrder.Count; f++) {
                        if (fillMode == System.Drawing.Drawing2D.FillMode.Alternate) {
                            region.Xor(sameOrder[f].GetRegion());
                        } else {
                            region.Union(sameOrder[f].GetRegion());
                        }
                    }
                }
                // When the path has a clip, the scans are taken through the path's transform;
                // otherwise an identity matrix is used.
                scans = region.GetRegionScans(first.GetPath().GetClip() != null ? MatrixConverter.ToMatrix(first.GetPath().GetTransform()) : new System.Drawing.Drawing2D.Matrix());
                shapesByOrder = new System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<GroupElement2>>();
                foreach (System.Drawing.RectangleF scan in scans) {
                    // Query results are cached by the rectangle's string form, so identical scan
                    // rectangles from any order reuse one result list.
                    key = scan.ToString();
                    if (!queryCache.ContainsKey(key)) {
                        blocks = new System.Collections.Generic.List<object>();
                        index.Query(scan, blocks);
                        queryCache[key] = blocks;
                    } else {
                        blocks = queryCache[key];
                    }
                    foreach (BlockWrapper block in blocks) {
                        // Only blocks not yet converted and with a lower order than the covering
                        // path are considered.
                        if (!block.IsProcessed() && first.GetOrder() > block.GetOrder()) {
                            overlap = System.Drawing.RectangleF.Intersect(scan, block.GetBounds());
                            // Proceeds unless both width and height are 0 or less, so an overlap
                            // with a positive size in just one direction still counts.
                            if (!(overlap.Width <= 0f) || !(overlap.Height <= 0f)) {
                                // Coordinates are scaled by 10 before they are added to the
                                // block's covered region, and GetCoverageRatio divides by 100 to
                                // undo this. Coverage accumulates on the block across scans and
                                // across orders.
                                overlap = System.Drawing.RectangleF.FromLTRB(overlap.Left * 10f, overlap.Top * 10f, overlap.Right * 10f, overlap.Bottom * 10f);
                                block.GetCoveredRegion().Union(overlap);
                                // Converts once coverage exceeds 0.8. Example: bounds 20 × 10
                                // (area 200) covered by 20 × 9 store 200 × 90 = 18000, and 18000 /
                                // (200 × 100) = 0.9, so the block converts.
                                if (!(GetCoverageRatio(block) <= 0.8f)) {
                                    if (!shapesByOrder.TryGetValue(block.GetOrder(), out shapes)) {
                                        shapes = new System.Collections.Generic.List<GroupElement2>();
                                        shapesByOrder.Add(block.GetOrder(), shapes);
                                    }
                                    shapes.Add(CreateShape(block.GetSource().GetTextElement(), block.GetOrder()));
                                    // Marking the block processed keeps any later scan or order
                                    // from converting it again. The block is hidden only when the
                                    // render mode's numeric value is 0.
                                    block.SetProcessed(true);
                                    if ((int)AppContext.Current().GetOptions().GetRenderMode() == 0) {
                                        block.Hide();
                                    }
                                }
                            }
                        }
                    }
                }
                // Regrouping needs a target group and at least one converted shape.
                if (first.GetGroup() != null && shapesByOrder.Count != 0) {
                    RegroupChildren(first.GetGroup(), shapesByOrder);
                }
            }
        }
    }
    private static void RegroupChildren(GroupElement2 group, System.Collections.Generic.SortedDictionary<int, System.Collections.Generic.List<GroupElement2>> shapesByOrder) {
        GroupElement2 wrapper;
        // Moves only the group's first child into a new wrapper, which takes over the group's
        // transform, clip and id. Any other existing children stay where they are.
        Element4 original = group[0];
        group.Remove(original);
        wrapper = new GroupElement2();
        wrapper.SetTransform(group.GetTransform());
        wrapper.SetClip(group.GetClip());
        wrapper.SetId(group.GetId());
        wrapper.Add(original);
        // The group's transform, clip and id are cleared so they are not applied twice: the
        // wrapper already carries them, and each shape brings its own transform from its text.
        group.SetTransform(null);
        group.SetClip(null);
        group.SetId(string.Empty);
        // SortedDictionary yields shapes in ascending block order, and the wrapper holding the
        // original child is added after all of them.
        foreach (int order in shapesByOrder.Keys) {
            foreach (GroupElement2 shape in shapesByOrder[order]) {
                group.Add(shape);
            }
        }
        group.Add(wrapper);
    }
    internal static GroupElement2 CreateShape(TextElement text, int order) {
        // Uses the text's own transform.
        GroupElement2 shape = CreateShape(text, order, text.GetTransform());
        return shape;
    }
    internal static GroupElement2 CreateShape(TextElement text, int order, TransformMatrix2 transform) {
        GroupElement2 group = new GroupElement2();
        PathElement combined;
        // Builds outline paths for the text's glyphs, then flattens them into one PathElement
        // placed in a new group.
        PathElement glyphs = PathElement.FromText(text.GetText(), text.GetFont(), text.GetTextOptions(), (PenSettings)null);
        group.SetClip(text.GetClip());
        // The transform is cloned so that the translation below never changes the transform passed
        // in or the text's own transform.
        group.SetTransform(transform == null ? new TransformMatrix2() : transform.Clone());
        TransformMatrix2 matrix = group.GetTransform();
        // Prepending moves to the text's x position and to the baseline minus the font size,
        // applied before the existing transform.
        matrix.Translate(text.GetPosition().X, text.GetBaseline().Y - text.GetFont().Size(), System.Drawing.Drawing2D.MatrixOrder.Prepend);
        group.SetOpacity(text.GetOpacity());
        group.SetVisible(text.GetVisible());
        group.SetId(text.GetId());
        combined = new PathElement();
        PathElement glyph;
        // Each glyph's transform is baked into its geometry and then cleared, so all glyph
        // subpaths can share one PathElement without losing their placement.
        for (int h = 0; h < glyphs.GetCount(); h++) {
            glyph = (PathElement)glyphs[h];
            glyph.ApplyTransform(glyph.GetTransform());
            glyph.SetTransform(null);
            for (int i = 0; i < glyph.GetCount(); i++) {
                combined.Add((PathBuilder7)glyph[i]);
            }
        }
        // The merged path's id is the block order, and it takes the brush and pen of the glyph
        // set.
        combined.SetId(order.ToString());
        combined.SetBrush(glyphs.GetBrush());
        combined.SetPen(glyphs.GetPen());
        if (glyphs.GetPen() != null) {
            PenSettings pen = combined.GetPen();
            // Pen width is scaled by font size / 20480, so a size of 20480 keeps the width and a
            // size of 10240 halves it.
            pen.SetWidth(pen.GetWidth() * (text.GetFont().Size() / 20480f));
        }
        group.Add(combined);
        return group;
    }
    /// <summary>
    /// Like CreateShape, except each glyph stays a separate path. The counter passed by reference
    /// gives each glyph the next number (the first glyph gets counter + 1), so numbering continues
    /// across calls.
    /// </summary>
    internal static GroupElement2 CreateNumberedShape(TextElement text, ref int counter, TransformMatrix2 transform) {
        PathElement glyph;
        GroupElement2 group;
        StyledFont font;
        PathElement glyphs;
        int h;
        // Fonts smaller than 0.001 are enlarged 10000 times and the transform is scaled by 1/10000
        // to compensate. Example: size 0.0005 becomes 5, with a scale of 0.0001.
        if (text.GetFont().Size() < 0.001) {
            int scale = 10000;
            font = new StyledFont(text.GetFont().Size() * scale, text.GetFont().Style(), text.GetFont().Font(), text.GetFont().Caps());
            if (transform == null) {
                transform = new TransformMatrix2();
            }
            transform.Scale(1f / scale, 1f / scale);
        } else {
            font = text.GetFont();
        }
        group = new GroupElement2();
        glyphs = PathElement.FromText(text.GetText(), font, text.GetTextOptions(), (PenSettings)null);
        group.SetClip(text.GetClip());
        group.SetTransform(transform == null ? new TransformMatrix2() : transform.Clone());
        // Uses the possibly enlarged font size, matching the glyphs built with that font.
        group.GetTransform().Translate(text.GetPosition().X, text.GetBaseline().Y - font.Size(), System.Drawing.Drawing2D.MatrixOrder.Prepend);
        group.SetOpacity(text.GetOpacity());
        group.SetVisible(text.GetVisible());
        group.SetId(text.GetId());
        for (h = 0; h < glyphs.GetCount(); h++) {
            counter = counter + 1;
            glyph = (PathElement)glyphs[h];
            glyph.ApplyTransform(glyph.GetTransform());
            glyph.SetTransform(null);
            glyph.SetId(counter.ToString());
            glyph.SetBrush(glyphs.GetBrush());
            glyph.SetPen(glyphs.GetPen());
            if (glyph.GetPen() != null) {
                PenSettings pen = glyph.GetPen();
                // Uses the same pen-width rule as CreateShape, but based on the possibly enlarged
                // font size.
                pen.SetWidth(pen.GetWidth() * (font.Size() / 20480f));
            }
            group.Add(glyph);
        }
        return group;
    }
    private static float GetCoverageRatio(BlockWrapper block) {
        float covered = 0f;
        // Region scans are disjoint rectangles, so the sum of their areas is the covered area in
        // the ×10 space. Dividing by bounds area × 100 gives a fraction of the block.
        foreach (System.Drawing.RectangleF scan in block.GetCoveredRegion().GetRegionScans(new System.Drawing.Drawing2D.Matrix())) {
            covered += scan.Width * scan.Height;
        }
        return covered / (block.GetBounds().Width * block.GetBounds().Height * 100f);
    }
    internal static bool IsPlainElement(BrushBase3 brush) {
        // Returns false as soon as any colour has alpha above 0: a solid ContextBinding, any font
        // spec style of a BoundsProvider, or, when there are no specs, its start or end colour. A
        // null brush or another type returns true.
        ContextBinding binding = brush as ContextBinding;
        if (binding != null && binding.GetSource().GetAlpha() > 0) {
            return false;
        }
        BoundsProvider provider = brush as BoundsProvider;
        if (provider != null) {
            if (provider.GetFontSpecs() != null) {
                foreach (FontSpec spec in provider.GetFontSpecs()) {
                    if (spec.GetStyle().GetAlpha() > 0) {
                        return false;
                    }
                }
            } else if (provider.GetStartColor().GetAlpha() > 0 || provider.GetEndColor().GetAlpha() > 0) {
                return false;
            }
        }
        return true;
    }
    private static bool HasExcludedAncestor(PathElement path) {
        // Walks every ancestor. Only AncestorNode instances are tested.
        for (Element4 node = path.GetParent(); node != null; node = node.GetParent()) {
            AncestorNode ancestor = node as AncestorNode;
            if (ancestor == null) {
                continue;
            }
            // An alignment of Start or Center excludes the path.
            System.Nullable<Alignment3> alignment = ancestor.GetAlignment();
            if (alignment.HasValue) {
                System.Nullable<Alignment3> value = ancestor.GetAlignment();
                if (value.Value == Alignment3.Start || ancestor.GetAlignment().Value == Alignment3.Center) {
                    return true;
                }
            }
            // So does a looked-up attribute whose lowercased value equals a second looked-up
            // string.
            if (ancestor.GetAttributes().ContainsKey(StringTable5.Lookup(-844737472)) && ancestor.GetAttributes()[StringTable5.Lookup(-844737472)].ToLower() == StringTable5.Lookup(-844711913)) {
                return true;
            }
        }
        return false;
    }
    private sealed class DescendingOrderComparer : System.Collections.Generic.IComparer<object> {
        /// <summary>
        /// Sorts higher orders first and treats equal orders as equal. Items that are not
        /// RegionEntry throw an InvalidCastException.
        /// </summary>
        public int Compare(object a, object b) {
            RegionGeometry.RegionEntry first = (RegionGeometry.RegionEntry)a;
            RegionGeometry.RegionEntry second = (RegionGeometry.RegionEntry)b;
            if (first.GetOrder() == second.GetOrder()) {
                return 0;
            }
            if (first.GetOrder() > second.GetOrder()) {
                return -1;
            }
            return 1;
        }
    }
    /// <summary>
    /// Holds one filled region together with its order, the path it came from and an optional group
    /// used by RegroupChildren.
    /// </summary>
    internal sealed class RegionEntry {
        private int order;
        private System.Drawing.Region region;
        private PathElement path;
        private GroupElement2 group;
        public RegionEntry(int order, System.Drawing.Region region, PathElement path, GroupElement2 group = null) {
            SetOrder(order);
            SetRegion(region);
            SetPath(path);
            SetGroup(group);
        }
        internal int GetOrder() {
            return order;
        }
        internal void SetOrder(int value) {
            order = value;
        }
        internal System.Drawing.Region GetRegion() {
            return region;
        }
        internal void SetRegion(System.Drawing.Region value) {
            region = value;
        }
        internal PathElement GetPath() {
            return path;
        }
        internal void SetPath(PathElement value) {
            path = value;
        }
        internal GroupElement2 GetGroup() {
            return group;
        }
        internal void SetGroup(GroupElement2 value) {
            group = value;
        }
        /// <summary>
        /// Tests 16 points around the rectangle's perimeter: the corners plus the quarter points of
        /// each edge. An empty rectangle fails at once.
        /// </summary>
        internal bool IsSufficientlyVisible(System.Drawing.RectangleF rect, bool relaxed) {
            if (rect.IsEmpty) {
                return false;
            }
            // The relaxed test needs 5 samples inside the region. The strict test needs 9 and also
            // the centre. With 8 samples inside, relaxed passes and strict fails.
            int required = relaxed ? 5 : 9;
            System.Drawing.PointF center = new System.Drawing.PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);
            if (!relaxed && !GetRegion().IsVisible(center)) {
                return false;
            }
            System.Drawing.PointF[] samples = new System.Drawing.PointF[] {
                rect.Location,
                new System.Drawing.PointF(rect.X + rect.Width * 0.25f, rect.Top),
                new System.Drawing.PointF(rect.X + rect.Width * 0.5f, rect.Top),
                new System.Drawing.PointF(rect.X + rect.Width * 0.75f, rect.Top),
                new System.Drawing.PointF(rect.Right, rect.Top),
                new System.Drawing.PointF(rect.Right, rect.Y + rect.Height * 0.25f),
                new System.Drawing.PointF(rect.Right, rect.Y + rect.Height * 0.5f),
                new System.Drawing.PointF(rect.Right, rect.Y + rect.Height * 0.75f),
                new System.Drawing.PointF(rect.Right, rect.Bottom),
                new System.Drawing.PointF(rect.X + rect.Width * 0.25f, rect.Bottom),
                new System.Drawing.PointF(rect.X + rect.Width * 0.5f, rect.Bottom),
                new System.Drawing.PointF(rect.X + rect.Width * 0.75f, rect.Bottom),
                new System.Drawing.PointF(rect.Left, rect.Bottom),
                new System.Drawing.PointF(rect.Left, rect.Y + rect.Height * 0.25f),
                new System.Drawing.PointF(rect.Left, rect.Y + rect.Height * 0.5f),
                new System.Drawing.PointF(rect.Left, rect.Y + rect.Height * 0.75f)
            };
            int visible = 0;
            foreach (System.Drawing.PointF sample in samples) {
                if (GetRegion().IsVisible(sample)) {
                    visible++;
                }
            }
            // Corners shared by two edges are sampled only once, so 16 is the most that can be
            // counted.
            return visible >= required;
        }
    }
}
