/*
 * Checks each glyph of the owner's flle.bvqs() against a value measured from an OpenType document,
 * and collects the glyphs that disagree for BuildTracks. Run returns early on an empty list, a
 * non-OpenType document or missing glyph advances. It may instead send the whole font to
 * GlyphHelper.ConvertAndRender. Otherwise it puts each glyph into plain entries, per-ajtx range
 * lists or ApplyCorrection. HasConsistentSharedValues compares the cached values with those of
 * other containers reached through the owner's flow graph.
 */
using System.Collections.Generic;

internal sealed class DistanceApplier : AnimationTrackBase
{
    public override void Run()
    {
        // With an empty character list no container, document or measurer is touched.
        if (this.owner.flle.bvqs().Length == 0)
            return;

        var container = this.owner.flle.GetMetrics() as PdfFontWrapper;

        IContentNode target = container.GetWrappedTarget();

        IDocumentNode3 document = this.owner.flle.bvrm();
        // The as test rejects any document that is not an OpenTypeFont, and the later cast for
        // UnitMath.Measure depends on it.
        if (document == null || document as OpenTypeFont == null)
            return;

        System.Collections.Generic.Dictionary<uint, AnimationTrackBase.KeyEntry> cache;
        double current_pc;
        AnimationTrackBase.RangeEntry batch_item;
        System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<AnimationTrackBase.RangeEntry>> range_items;
        SymbolKey key;

        var sdl = target.GlyphAdvances();
        // Without advances there is nothing to compare, so one message is logged and, when the
        // fllh flag is set, the selection goes to ProcessSelectedItems instead.
        if (sdl == null)
        {
            this.owner.fllg.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), this.resourceName, container.__n36ed031f86baed71a7a0b0b7(), this.owner.fllf, string.Format(StringDecoder2.GetString(1581145091), target.GetLayer()), true);
            if (this.owner.fllh.__n4c371b3ca6d05071130e29fd())
                GlyphHelper.ProcessSelectedItems(this.owner, container, document, this.resourceName);
            return;
        }

        // cache is keyed by glyph id, and glyphs missing from it are never measured but go to
        // ApplyCorrection.
        cache = BuildSegmentMap(sdl);

        System.Collections.Generic.Dictionary<uint, double> unfilled_items;
        System.Collections.Generic.List<AnimationTrackBase.KeyEntry> batch_items;

        int channel;

        var measurer = HandlerFactory2.CreateRenderer(document, this.owner, this.resourceName);

        // With the fllh flag set, a degenerate measurer together with values that differ from
        // another shared container sends the whole font to ConvertAndRender and skips the
        // per-glyph pass.
        if (this.owner.fllh.__n4c371b3ca6d05071130e29fd())
            if (measurer.IsDegenerate() && !HasConsistentSharedValues(target, cache))
            {
                GlyphHelper.ConvertAndRender(this.owner.flle.GetMetrics(), this.owner);
                return;
            }
        bool emit_warning = false;

        bool drawable = UnitMath.IsDrawable(document);
        unfilled_items = new System.Collections.Generic.Dictionary<uint, double>();
        batch_items = new System.Collections.Generic.List<AnimationTrackBase.KeyEntry>();
        range_items = new System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<AnimationTrackBase.RangeEntry>>();
        foreach (FontCharacterKey cs in this.owner.flle.bvqs())
            if (cache.ContainsKey(cs.GetGlyphId()))
            {
                key = cs.GetStyle() as SymbolKey;
                // A missing or blank style key is rebuilt from the glyph id, which is mapped
                // through djwu unless the target's table is null or reports djxc().
                if (GlyphHelper.IsMissingOrBlank(key))
                {
                    channel = target.__nabcab0cb9d54a0b5948ed6c1() == null || target.__nabcab0cb9d54a0b5948ed6c1().djxc() ? ((int)cs.GetGlyphId()) : target.__nabcab0cb9d54a0b5948ed6c1().djwu((int)cs.GetGlyphId());
                    key = new SymbolKey((uint)channel);
                }
                else
                    channel = (int)key.GetRawValue();

                // This is a reference comparison with the shared empty key, and such glyphs get no
                // entry.
                if ((object)key == SymbolKey.GetEmpty())
                    continue;

                // This check runs only for drawable documents. Skip drops the glyph, Warn drops it
                // but schedules one eogx call after the loop, and Conflict drops it only when
                // __nee486fe8c6cea3d08d4b2ada() is true.
                if (drawable)
                    switch (measurer.GetFirstKind(key, cache[cs.GetGlyphId()].GetValue()))
                    {
                        case RuleResult.Skip:
                            continue;
                        case RuleResult.Warn:
                            emit_warning = true;
                            continue;
                        case RuleResult.Conflict:
                            if (this.owner.fllh.__nee486fe8c6cea3d08d4b2ada())
                                continue;
                            break;
                        default:
                            break;
                    }

                current_pc = UnitMath.Measure((OpenTypeFont)document, channel);

                // A measurement within 0.1 of -1 is left raw and, by the next test, is neither
                // logged nor collected. Any other value is converted to document units before it
                // is compared.
                if (!CommonHelpers.IsWithinTolerance(current_pc, -1, 0.1))
                    current_pc = UnitMath.ConvertToUnits(current_pc, document);

                if (!CommonHelpers.IsWithinTolerance(current_pc, -1, 0.1) && !UnitMath.AreEqual(cache[cs.GetGlyphId()].GetValue(), current_pc))
                {
                    this.owner.fllg.__nd6f52228beca0a50d98c7ffd(StringDecoder2.GetString(1580487510), this.resourceName, container.__n36ed031f86baed71a7a0b0b7(), this.owner.fllf, string.Format(StringDecoder2.GetString(1581145485), target.GetLayer()), true);
                    // Kind-0 entries are updated in place, so the cached entry itself carries the
                    // new value and key time into batch_items.
                    if (this.owner.fllh.__n4c371b3ca6d05071130e29fd())
                        if (cache[cs.GetGlyphId()].GetKind() == 0)
                        {
                            cache[cs.GetGlyphId()].SetInterpolatedValue(current_pc);
                            cache[cs.GetGlyphId()].SetKeyTime(cs.GetGlyphId());

                            batch_items.Add(cache[cs.GetGlyphId()]);
                        }
                        else
                        {
                            // Range entries are copied from the cached entry's ajum, so the cached
                            // entry stays unchanged, and each copy is grouped under its ajum.ajtx.
                            batch_item = new AnimationTrackBase.RangeEntry((cache[cs.GetGlyphId()] as AnimationTrackBase.RangeEntry).ajum);
                            batch_item.SetKeyTime(cs.GetGlyphId());
                            batch_item.SetInterpolatedValue(current_pc);
                            if (!range_items.ContainsKey(batch_item.ajum.ajtx))
                                range_items.Add(batch_item.ajum.ajtx, new System.Collections.Generic.List<AnimationTrackBase.RangeEntry>());

                            range_items[batch_item.ajum.ajtx].Add(batch_item);
                        }
                }
            }
            else
                ApplyCorrection(cs.GetGlyphId(), unfilled_items, target, document, container);

        // The flag that drops conflicts also skips the warning and BuildTracks, so the collected
        // entries are discarded.
        if (this.owner.fllh.__nee486fe8c6cea3d08d4b2ada())
            return;

        if (emit_warning)
            GlyphHelper.eogx(target as FontFile, document, this.owner);

        if ((batch_items.Count != 0) || (range_items.Count != 0) || (unfilled_items.Count != 0))
            BuildTracks(batch_items, range_items, unfilled_items, sdl, target as FontFile);
    }

    /// <summary>
    /// Returns false at the first glyph id that both filled_items and another container's map hold
    /// with unequal values. A missing stream, a missing successor chain, or a target id already in
    /// fyud counts as consistent.
    /// </summary>
    private bool HasConsistentSharedValues(IContentNode target, System.Collections.Generic.Dictionary<uint, AnimationTrackBase.KeyEntry> filled_items)
    {
        FlowGraphBuilder graph;
        PdfStream stream = this.owner.flle.bvrj();
        if (stream == null || stream.__n83105f9f05433dc44be515ee() == null)
            return true;

        PdfFontWrapper scope;
        System.Collections.Generic.Dictionary<uint, AnimationTrackBase.KeyEntry> foreign_items;

        int scop_index = stream.__n83105f9f05433dc44be515ee().__n36ed031f86baed71a7a0b0b7();

        graph = this.owner.fllh.__nf2d07e681945b113c507e717();
        System.Collections.Generic.List<int> container_index;
        double foreign_pc;
        System.Collections.Generic.List<int> scop_chain;

        if (!graph.blockSuccessors.TryGetValue(scop_index, out scop_chain))
            return true;

        if (graph.fyud.ContainsKey(target.__n36ed031f86baed71a7a0b0b7()))
            return true;

        // Each operation key of every successor block is checked. The target's own id and ids
        // without a non-empty fyud list are skipped, and only the first index in a list is used.
        foreach (int sid in scop_chain)
            foreach (ValueKey struct_item in graph.operations[sid])
                if (struct_item.GetKey() != target.__n36ed031f86baed71a7a0b0b7() && graph.fyud.TryGetValue(struct_item.GetKey(), out container_index) && (container_index.Count != 0))
                {
                    scope = this.owner.fllh.__n709a9786e77aca0cafb832a7().bpxa()[container_index[0]].GetMetrics() as PdfFontWrapper;
                    if (scope == null)
                        continue;

                    foreign_items = BuildSegmentMap(scope.GetWrappedTarget().GlyphAdvances());
                    // Only ids present in both maps are compared, so maps that share no ids leave
                    // the result true.
                    foreach (uint channel in filled_items.Keys)
                        if (foreign_items.ContainsKey(channel))
                        {
                            double current_pc = filled_items[channel].GetValue();
                            foreign_pc = foreign_items[channel].GetValue();
                            if (!UnitMath.AreEqual(current_pc, foreign_pc))
                                return false;
                        }
                }
        return true;
    }
}
