/*
 * Runs the layout pipeline that turns a BlockNode into a resolved LayoutSegment by calling many
 * layout helpers in a fixed order. Each pass works on state that earlier passes left in the
 * segment, its staves (atck) and its voices. Compile is the entry point, and PrepareGraph,
 * ConfigureContext, FinalizeFrames and ComputeSpillSlots are its stages. options.isSelected
 * chooses between two spacing and finishing paths. DescribeBlock, DescribeMethod and DumpModule
 * walk the same structures to compose text.
 */
using System;

internal sealed class ModuleCompiler : MemberAccessor {
    public ModuleCompiler() {
        OnInitialized(this);
    }
    protected static void OnInitialized(ModuleCompiler compiler) {
    }
    /// <summary>
    /// Context and routes are set up before the graph passes, lanes and chains. Chain rules are
    /// built before they are processed. options.mode affects only Merger2.dzbu, the SpanMerger step
    /// and SegmentLayouter.
    /// </summary>
    public static LayoutSegment Compile(BlockNode block, RenderOptions4 options) {
        LayoutSegment segment = LayoutSegment.Create(block);
        ConfigureContext(block, segment, options.isSelected);
        PrepareGraph(segment);
        TrackPlanner.AssignLanes(segment, default(Tolerance<bool>));
        Pass.agog(segment);
        ChainRules.BuildAll(block, segment);
        ChainRules.ProcessAll(segment);
        Merger.ApplyLayoutToRows(segment);
        RowLayout.ccak(segment);
        ChainAnalyzer.FindMinDistance(segment, null);
        ChainAnalyzer.ResolveAll(segment);
        LabelPlacer.Arrange(segment);
        // With no staves, the segment is returned here. This skips the per-staff passes, spacing,
        // spill slots, collision resolution, row deduplication and Reporter.canu.
        if (segment.atck.eviz == 0) {
            return segment;
        }
        // ProfilerScope.caod and caoe bracket the per-staff loop and the segment call after it.
        ProfilerScope.caod(StringTable5.Lookup(-843930762));
        ElementList3<object> staves = segment.atck;
        // Each staff is regrouped from scratch and processed with Tolerance(true, true). When
        // RowLayout.ccai returns true for it, the groups are refreshed and processed again with
        // Tolerance(false, true) before line merging.
        for (int i = 0; i < staves.eviz; i++) {
            Staff staff = (Staff)staves[i];
            ChainAnalyzer.ResetGroups(staff);
            ChainAnalyzer.RefreshGroups(staff);
            ChainAnalyzer.FindMinDistance(staff, null);
            ChainAnalyzer.ProcessGroups(staff, segment, new Tolerance<bool>(true, true));
            xbn.fwjk(staff, options.isSelected);
            if (RowLayout.ccai(staff)) {
                ChainAnalyzer.RefreshGroups(staff);
                ChainAnalyzer.FindMinDistance(staff, null);
                ChainAnalyzer.ProcessGroups(staff, segment, new Tolerance<bool>(false, true));
            }
            LineMerger.ProcessDocument(staff, options.isSelected);
            Merger2.dzbu(staff, options.mode);
        }
        segment.__n8642874bbef1dbb7055717f1();
        ProfilerScope.caoe();
        goq.btsr(segment);
        Merger2.dzbr(segment);
        Merger2.dzcn(segment);
        if (options.mode == CompareOptions2.dsme) {
            SpanMerger.MergeGroups(segment);
        }
        // On the selected path the count is read before and after goq.btss, so SpreadPositions
        // gets the new count and FillGaps the old one. For example, 10 before and 12 after gives
        // SpreadPositions(12) and FillGaps(10). Otherwise each staff computes its own spacing.
        if (options.isSelected) {
            int count = segment.__n9a0845c3c45310a5c0d58157();
            goq.btss(segment, count);
            int previousCount = count;
            count = segment.__n9a0845c3c45310a5c0d58157();
            segment.SpreadPositions(count);
            segment.FillGaps(previousCount);
        } else {
            ElementList3<object> spacingStaves = segment.atck;
            for (int i = 0; i < spacingStaves.eviz; i++) {
                Staff staff = (Staff)spacingStaves[i];
                staff.ComputeSpacing();
            }
        }
        // Chain rules are reset and resolved again after spacing, and then spill slots and element
        // validation run on the result.
        ChainRules.ResetAll(segment);
        ChainRules.ResolveAll(segment);
        ComputeSpillSlots(segment);
        RouteBuilder.ValidateElements(segment);
        // Unselected layouts update staff extents and then lay out segments from the original
        // block. Selected layouts finalize the frames of each voice instead.
        if (!options.isSelected) {
            ElementList3<object> extentStaves = segment.atck;
            for (int i = 0; i < extentStaves.eviz; i++) {
                Staff staff = (Staff)extentStaves[i];
                staff.UpdateExtents();
            }
            SegmentLayouter.LayoutSegments(block, options.mode);
        } else {
            FinalizeFrames(segment);
        }
        // Collision resolution, row deduplication and reporting run on both paths, followed by one
        // last segment call.
        Merger.ResolveCollisions(segment);
        CellRowComparer.DeduplicateRows(segment);
        Reporter.canu(segment, options);
        segment.__n8446ef27013c3deba9a3fdd6();
        return segment;
    }
    /// <summary>
    /// Computes bounds, then runs passes, then updates, all on the whole segment; Compile calls
    /// this right after ConfigureContext.
    /// </summary>
    public static void PrepareGraph(LayoutSegment segment) {
        ChainAnalyzer.ComputeBounds(segment);
        ChainAnalyzer.RunPasses(segment);
        ChainAnalyzer.UpdateAll(segment);
    }
    /// <summary>
    /// Processes the block's nets and lays out the rules. Then it removes subsumed routes, creates
    /// routes and executes them. AttachHandlers runs both before and after the route steps.
    /// </summary>
    public static void ConfigureContext(BlockNode block, LayoutSegment segment, bool selected) {
        RouteBuilder.ProcessNets(block, selected);
        LayoutRules.LayoutAll(segment, selected);
        segment.AttachHandlers();
        RouteBuilder.RemoveSubsumed(segment);
        RouteBuilder.CreateRoutes(segment);
        RouteBuilder.Execute(segment);
        segment.AttachHandlers();
    }
    /// <summary>
    /// The count is read once and shared by every voice of every staff. Each voice then gets group
    /// marking, last-segment extension and RowLayout.ccbm with the plot source value and the
    /// segment's points, in that order.
    /// </summary>
    public static void FinalizeFrames(LayoutSegment segment) {
        int count = segment.__n9a0845c3c45310a5c0d58157();
        ElementList3<object> staves = segment.atck;
        for (int i = 0; i < staves.eviz; i++) {
            Staff staff = (Staff)staves[i];
            ElementList3<object> voices = staff.Voices;
            for (int j = 0; j < voices.eviz; j++) {
                BindingInfo voice = (BindingInfo)voices[j];
                TrackPlanner.MarkConnectedGroups(voice, count);
                TrackPlanner.ExtendLastSegment(voice, count);
                RowLayout.ccbm(voice, segment.GetPlot().Source.__n738d9c7c5f6e9f637390fb5a(), segment.Points);
            }
        }
    }
    /// <summary>
    /// For every voice except the last, raises its staff's cfok to the last marker offset of each
    /// qualifying link; the result is never below 0.
    /// </summary>
    public static void ComputeSpillSlots(LayoutSegment segment) {
        int voiceCount = segment.Voices.eviz;
        for (int i = 0; i < voiceCount; i++) {
            BindingInfo voice = (BindingInfo)segment.Voices[i];
            bool isLast = i == segment.Voices.eviz - 1;
            Staff frame = voice.foad;
            ElementList3<object> links = voice.GetLinks();
            for (int j = 0; j < links.eviz; j++) {
                PriceBand item = (PriceBand)links[j];
                // A link qualifies only if it fails the first check, is not flat, has markers and
                // has no binding flag. It must also pass one of the two checks, and its binding
                // must be last in its chain.
                if (!item.__n491ccebe0a8bb4f57cc85811() && !isLast && !item.IsFlat && item.Markers.eviz != 0) {
                    ExtentGroup lastMarker = (ExtentGroup)item.Markers[item.Markers.eviz - 1];
                    if (!item.HasBindingFlag()) {
                        if (item.__nc0cde2e45110708fa4229259() || item.__nd34ea837d56c1b8d79975e79()) {
                            if (item.GetBinding().IsLastInChain()) {
                                // Example: a cfok of 2.5 with an offset of 4 gives 4, and a cfok
                                // of -3 with an offset of -1 gives 0.
                                frame.cfok = Math.Max(0.0, Math.Max(frame.cfok, lastMarker.Offset));
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts from a lookup string. With links, each link adds the text of the nodes in each of its
    /// waves, each followed by a separator, plus a wave separator when there are several waves. A
    /// link with no waves adds its own nodes' text unseparated instead. Each link then adds its
    /// level between two fixed strings. Without links, the voice's own nodes are added, each with a
    /// separator, plus one extra separator.
    /// </summary>
    public static string DescribeBlock(BindingInfo voice) {
        string text = StringTable5.Lookup(-844753847);
        if (voice.GetLinks().eviz > 0) {
            text = ValueConverter2.cqab(text, StringTable5.Lookup(-843930843));
            ElementList3<object> links = voice.GetLinks();
            for (int i = 0; i < links.eviz; i++) {
                PriceBand item = (PriceBand)links[i];
                if (item.Waves != null && item.Waves.eviz > 0) {
                    ElementList3<object> waves = item.Waves;
                    for (int j = 0; j < waves.eviz; j++) {
                        Block block = (Block)waves[j];
                        ElementList3<object> nodes = block.eool;
                        for (int k = 0; k < nodes.eviz; k++) {
                            SegmentNode node = (SegmentNode)nodes[k];
                            text = ValueConverter2.cqab(text, ValueConverter2.cqab(node.GetText(), StringTable5.Lookup(-845065423)));
                        }
                        if (item.Waves.eviz > 1) {
                            text = ValueConverter2.cqab(text, StringTable5.Lookup(-843930822));
                        }
                    }
                } else {
                    ElementList3<object> nodes = item.eool;
                    for (int k = 0; k < nodes.eviz; k++) {
                        SegmentNode node = (SegmentNode)nodes[k];
                        text = ValueConverter2.cqab(text, node.GetText());
                    }
                }
                text = ValueConverter2.cqab(text, ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843930677), ValueConverter2.cpzx((object)item.GetLevel())), StringTable5.Lookup(-844379433)));
            }
        } else {
            ElementList3<object> nodes = voice.eool;
            for (int k = 0; k < nodes.eviz; k++) {
                SegmentNode node = (SegmentNode)nodes[k];
                text = ValueConverter2.cqab(text, ValueConverter2.cqab(node.GetText(), StringTable5.Lookup(-844871914)));
            }
            text = ValueConverter2.cqab(text, StringTable5.Lookup(-844871914));
        }
        return text;
    }
    public static void DescribeMethod(Staff staff, int index) {
        string text = ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843930657), ValueConverter2.cpzx((object)(index + 1))), StringTable5.Lookup(-843930636));
        ElementList3<object> voices = staff.Voices;
        for (int i = 0; i < voices.eviz; i++) {
            BindingInfo voice = (BindingInfo)voices[i];
            text = ValueConverter2.cqab(text, DescribeBlock(voice));
        }
    }
    /// <summary>
    /// When there are staves, each staff is described with its zero-based index, which
    /// DescribeMethod shows one higher. Otherwise the voices are described in order, with a marker
    /// string before each voice whose foal is set.
    /// </summary>
    public static void DumpModule(LayoutSegment segment) {
        if (segment.atck.eviz > 0) {
            ElementList3<object> staves = segment.atck;
            for (int i = 0; i < staves.eviz; i++) {
                Staff staff = (Staff)staves[i];
                DescribeMethod(staff, i);
            }
            return;
        }
        string text = StringTable5.Lookup(-843930745);
        ElementList3<object> voices = segment.Voices;
        for (int i = 0; i < voices.eviz; i++) {
            BindingInfo voice = (BindingInfo)voices[i];
            if (voice.foal) {
                text = ValueConverter2.cqab(text, StringTable5.Lookup(-843930727));
            }
            text = ValueConverter2.cqab(text, DescribeBlock(voice));
        }
    }
}
