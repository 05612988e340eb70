/// <summary>
/// Detects superscripts and subscripts in a page layout and folds them into ScriptTextBlock items
/// next to their base text. AlignUntilStable repeats whole passes until one reports no change. Each
/// pass first groups adjacent items into blocks. Then, depending on the script-mode option, it
/// either attaches items by size and to existing blocks, or pairs scripts with bases across rows by
/// scoring vertical overlap. Passes mutate PositionedItem entries in place: the surviving entry
/// gets the combined block, the absorbed entry is removed, and the layout is compacted.
/// CombineNodes stores each script's vertical offset through SetRotation, and RealignLine
/// separately reclassifies elements inside one block by font-size ratio, reading the process-wide
/// AppContext options throughout.
/// </summary>
internal sealed class ScriptAligner {
    internal static void AlignUntilStable(PageLayout2 layout) {
        // A null layout returns with no work done.
        if (layout == null) {
            return;
        }
        bool changed;
        // The loop ends only after a full pass in which every step returned false, because each
        // step ORs its result into changed.
        do {
            changed = false;
            layout.IsExhausted();
            changed |= GroupAdjacentItems(layout);
            // Script mode 0 uses size-driven attachment followed by attachment to existing blocks;
            // any other mode value uses cross-row pairing instead.
            if (AppContext.GetCurrent().GetOptions().GetScriptMode() == 0) {
                changed |= AttachBySize(layout);
                changed |= AttachToScriptBlocks(layout);
            } else {
                changed |= PairScriptsAcrossRows(layout);
            }
            // Compacting at the end of each pass means the next pass starts from the layout as it
            // stands after this pass's removals.
            layout.Compact();
        } while (changed);
    }
    /// <summary>
    /// Runs the same alignment with a temporary tolerance in AppContext and puts the previous value
    /// back afterwards, so any code reading the tolerance during the run sees the override.
    /// </summary>
    internal static void AlignUntilStable(PageLayout2 layout, float tolerance) {
        float previous = AppContext.GetCurrent().GetTolerance();
        AppContext.GetCurrent().SetTolerance(tolerance);
        AlignUntilStable(layout);
        AppContext.GetCurrent().SetTolerance(previous);
    }
    /// <summary>
    /// Walks the layout cursor and wraps each run of chained adjacent items into a ScriptTextBlock
    /// stored in the run's first entry. Adjacency is tested against the last member of the run, not
    /// the first. Example: with A~B and B~C adjacent but not C~D, followers collects B and C; at D,
    /// the run A,B,C becomes one block set on A's entry, and D starts a new run. Returns true only
    /// if at least one block was built.
    /// </summary>
    private static bool GroupAdjacentItems(PageLayout2 layout) {
        PositionedItem first;
        ElementCollection4 followers;
        IStateMachine cursor;
        PositionedItem next;
        bool grouped = false;
        cursor = layout.AsCursor();
        while (cursor.IsOpen()) {
            if (cursor.IsClosed()) {
                first = cursor.Handle();
                // With the skip option on, a run may not start at an item that IsWordLike rejects.
                // The next item is taken as the start instead, and when none is available the
                // outer loop goes round again.
                if (AppContext.GetCurrent().GetOptions().SkipsNonWordStart()) {
                    if (!IsWordLike(first.GetItem())) {
                        if (!cursor.IsClosed()) {
                            continue;
                        }
                        first = cursor.Handle();
                    }
                }
                followers = new ElementCollection4();
                PositionedItem last = first;
                // Each Handle call consumes one item. Comparing next against last lets a run grow
                // as a chain.
                while (cursor.IsClosed()) {
                    next = cursor.Handle();
                    if (ElementRelations.AreAdjacent(last.GetItem(), next.GetItem())) {
                        followers.Add(next);
                        last = next;
                    } else {
                        // A lone item with no adjacent follower is left unchanged and does not set
                        // grouped.
                        if (!followers.IsEmpty()) {
                            grouped = true;
                            followers.AddFirst(first);
                            ScriptTextBlock block = new ScriptTextBlock(followers);
                            first.SetItem(block);
                            followers.Clear();
                        }
                        // The item that broke adjacency starts the next run.
                        first = next;
                        last = first;
                    }
                }
                // Flushes the final run when the cursor runs out while a run is still open.
                if (!followers.IsEmpty()) {
                    grouped = true;
                    followers.AddFirst(first);
                    ScriptTextBlock block = new ScriptTextBlock(followers);
                    first.SetItem(block);
                    followers.Clear();
                }
            }
        }
        layout.Compact();
        return grouped;
    }
    /// <summary>
    /// Accepts labels that start with a letter or '(' and labels whose second character is a letter
    /// after a non-letter first character. Examples: "x" and "(a" are true, "-b" is true through
    /// the second check, and "12", "-" and "" are false.
    /// </summary>
    internal static bool IsWordLike(LayoutItem3 item) {
        if (item.GetLabel().Length > 0) {
            if (char.IsLetter(item.GetLabel()[0]) || item.GetLabel()[0] == '(') {
                return true;
            }
        }
        if (item.GetLabel().Length > 1 && !char.IsLetter(item.GetLabel()[0])) {
            return char.IsLetter(item.GetLabel()[1]);
        }
        return false;
    }
    /// <summary>
    /// For each entry, searches the previous row (direction 0), then the next row (direction 1),
    /// using factors 1 and 1. The first ScriptTextBlock there that accepts the item through
    /// TryAttach absorbs it, and the entry is removed. An item found in the next row attaches as a
    /// superscript, and one found in the previous row as a subscript. Because the loop stops once
    /// found is set, a match in the previous row wins.
    /// </summary>
    private static bool AttachToScriptBlocks(PageLayout2 layout) {
        bool attached = false;
        foreach (PositionedItem entry in layout) {
            ScriptTextBlock block, own;
            bool found = false;
            LayoutItem3 item = entry.GetItem();
            for (int direction = 0; direction <= 1 && !found; direction++) {
                ElementCollection4 candidates = direction == 0 ? layout.FindPreviousAll(entry, 1f, 1f) : layout.FindNextAll(entry, 1f, 1f);
                foreach (PositionedItem candidate in candidates) {
                    block = candidate.GetItem() as ScriptTextBlock;
                    if (block != null) {
                        own = item as ScriptTextBlock;
                        // An entry that is already a block is not offered to the next row when it
                        // has subscripts, nor to the previous row when it has superscripts.
                        if (own == null || (!own.HasSubscripts() || direction != 1) && (!own.HasSuperscripts() || direction != 0)) {
                            if (TryAttach(item, block, direction == 1, layout)) {
                                found = true;
                                // The block was already changed by TryAttach; it is written back
                                // into the candidate entry before the absorbed entry is removed.
                                candidate.SetItem(block);
                                entry.Remove();
                                break;
                            }
                        }
                    }
                }
            }
            attached |= found;
        }
        return attached;
    }
    /// <summary>
    /// Requires three tests to pass first: IsFarFromGroup, IsSeparateFragment and a block-level
    /// IsIsolatedPair. It then scans the block's parts in order and attaches at the first part that
    /// also forms an isolated pair with the item. Every part is cast to BlockWrapper, so the
    /// block's parts are expected to be of that type. Returns false when no part qualifies, leaving
    /// the block untouched.
    /// </summary>
    private static bool TryAttach(LayoutItem3 item, ScriptTextBlock block, bool superscript, PageLayout2 layout) {
        bool attached = false;
        if (ElementRelations.IsFarFromGroup(item, block)) {
            if (ElementRelations.IsSeparateFragment(block, item) && ElementRelations.IsIsolatedPair(block, item, layout)) {
                for (int index = 0; index < block.GetItemCount(); index++) {
                    BlockWrapper part = (BlockWrapper)block[index];
                    if (ElementRelations.IsIsolatedPair(part, item, layout)) {
                        if (superscript) {
                            block.AddSuperscript(item);
                        } else {
                            block.AddSubscript(item);
                        }
                        // The offset is the block-origin-to-item vertical distance in units of the
                        // block's font size. Example: origin Y 100, item Y 94 and font size 12
                        // give 0.5.
                        item.SetRotation((block.GetOrigin().Y - item.GetLocation().Y) / block.GetFontSize());
                        attached = true;
                        break;
                    }
                }
            }
        }
        return attached;
    }
    /// <summary>
    /// Flattens all rows into one list, taking rows in the order read backwards from GetSortOrder
    /// on row widths and keeping item order within each row. Example: a sort order of [2,0,1] emits
    /// the items of row 1, then row 0, then row 2.
    /// </summary>
    private static System.Collections.Generic.List<PositionedItem> OrderByRowWidth(PageLayout2 layout) {
        int row, rank, index;
        System.Collections.Generic.List<PositionedItem> ordered = new System.Collections.Generic.List<PositionedItem>();
        float[] widths = new float[layout.GetCount()];
        for (row = 0; row < layout.GetCount(); row++) {
            widths[row] = layout[row].GetBounds2().Width;
        }
        int sortedRow;
        int[] order = ArrayHelper.GetSortOrder(widths);
        for (rank = 0; rank < layout.GetCount(); rank++) {
            for (sortedRow = order[layout.GetCount() - 1 - rank], index = 0; index < layout[sortedRow].GetItemCount(); index++) {
                ordered.Add(layout.ElementAt(sortedRow, index));
            }
        }
        return ordered;
    }
    /// <summary>
    /// Gives the same row sequence as OrderByRowWidth, but returns the row indices rather than
    /// their items.
    /// </summary>
    private static int[] RowsByWidthDescending(PageLayout2 layout) {
        int row, rank;
        float[] widths = new float[layout.GetCount()];
        for (row = 0; row < layout.GetCount(); row++) {
            widths[row] = layout[row].GetBounds2().Width;
        }
        int[] order = ArrayHelper.GetSortOrder(widths);
        int[] result = new int[order.Length];
        for (rank = 0; rank < layout.GetCount(); rank++) {
            result[rank] = order[layout.GetCount() - 1 - rank];
        }
        return result;
    }
    /// <summary>
    /// A plain BlockWrapper is returned as is when its label starts with a word character, and side
    /// stays Regular. Any other item is cast to ScriptTextBlock, so only these two types may be
    /// passed. The block is asked for the character before position at the given level, then the
    /// character after. The first one whose label starts with a word character is returned, with
    /// side reporting that character's level. If both fail, the result is null and side holds what
    /// the last lookup set.
    /// </summary>
    private static BlockWrapper FindScriptCandidate(LayoutItem3 item, float position, ScriptLevel level, out ScriptLevel side) {
        side = ScriptLevel.Regular;
        BlockWrapper wrapper = item as BlockWrapper;
        if (wrapper != null) {
            if (string.IsNullOrEmpty(wrapper.GetLabel())) {
                return null;
            }
            if (!IsWordChar(wrapper.GetLabel()[0])) {
                return null;
            }
            return wrapper;
        }
        wrapper = ((ScriptTextBlock)item).FindCharBefore(position, level, out side);
        if (wrapper != null) {
            if (!string.IsNullOrEmpty(wrapper.GetLabel()) && IsWordChar(wrapper.GetLabel()[0])) {
                return wrapper;
            }
        }
        wrapper = ((ScriptTextBlock)item).FindCharAfter(position, level, out side);
        if (wrapper != null) {
            if (!string.IsNullOrEmpty(wrapper.GetLabel()) && IsWordChar(wrapper.GetLabel()[0])) {
                return wrapper;
            }
        }
        return null;
    }
    /// <summary>
    /// Two runs count as close when their horizontal gap is under 1.2 times the larger space width
    /// of their fonts and their horizontal overlap ratio is under 0.3. Example: space widths 2.5
    /// and 3 give a limit of 3.6, so a gap of 3 with overlap 0.1 passes. A null run adds a space
    /// width of 0, and the gap is taken as 0 unless both runs are present.
    /// </summary>
    private static bool AreCloseNeighbours(BlockWrapper first, BlockWrapper second) {
        float spaceWidth = System.Math.Max(first != null ? ScriptTextBlock.GetSpaceWidth(first.GetFont()) : 0f, second != null ? ScriptTextBlock.GetSpaceWidth(second.GetFont()) : 0f);
        double gap = first != null && second != null ? TextBlockGeometry.HorizontalGap(first.GetBounds2(), second.GetBounds2(), 1d) : 0d;
        double overlap = TextBlockGeometry.HorizontalOverlapRatio(first, second);
        return gap < spaceWidth * 1.2f && overlap < 0.3f;
    }
    /// <summary>
    /// Phase one visits rows widest first and tries each entry as a base against items in the row
    /// above and the row below. Each side has its own factors. A pairing's score is the smaller of
    /// the two vertical overlap ratios and must lie strictly between 0.2 and 0.8. Each script entry
    /// keeps only its best-scoring base. Phase two merges the kept superscript pairings, then the
    /// subscript ones, and returns whether any merge happened.
    /// </summary>
    private static bool PairScriptsAcrossRows(PageLayout2 layout) {
        System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch> match;
        bool merged = false;
        // Maps a script entry from the row above to its chosen base entry and the ScriptMatch that
        // won.
        System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>> raised = new System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>>();
        System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>> lowered = new System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>>();
        // Reverse indexes from a base entry to the script entries currently assigned to it. When a
        // script moves to a better base, it is taken off the old base's list, so these stay in
        // step with raised and lowered.
        System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.IList<PositionedItem>> raisedByBase = new System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.IList<PositionedItem>>();
        System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.IList<PositionedItem>> loweredByBase = new System.Collections.Generic.Dictionary<PositionedItem, System.Collections.Generic.IList<PositionedItem>>();
        foreach (int row in RowsByWidthDescending(layout)) {
            TextLineGroup line = layout[row];
            bool hasPrevious = layout.HasPrevious(row, 0.8f, 0.4f);
            bool hasNext = layout.HasNext(row, 0.87f, 0.4f);
            if (hasPrevious || hasNext) {
                for (int index = 0; index < line.GetItemCount(); index++) {
                    PositionedItem baseEntry = layout.ElementAt(row, index);
                    if (hasPrevious) {
                        ElementCollection4 previousItems = layout.FindPreviousAll(baseEntry, 0.8f, 0.4f);
                        foreach (PositionedItem above in previousItems) {
                            LayoutItem3 baseItem = baseEntry.GetItem();
                            System.Drawing.RectangleF aboveBounds = above.GetItem().GetBounds2();
                            ScriptLevel baseKind;
                            // Finds the base character near the left edge of the item above at
                            // superscript level, then the script character near that base
                            // character's left edge at subscript level.
                            BlockWrapper baseRun = FindScriptCandidate(baseItem, aboveBounds.Left, ScriptLevel.Superscript, out baseKind);
                            if (baseRun != null) {
                                LayoutItem3 aboveItem = above.GetItem();
                                System.Drawing.RectangleF baseBounds = baseRun.GetBounds2();
                                ScriptLevel scriptSide;
                                BlockWrapper scriptRun = FindScriptCandidate(aboveItem, baseBounds.Left, ScriptLevel.Subscript, out scriptSide);
                                if (scriptRun != null) {
                                    float score = System.Math.Min(TextBlockGeometry.VerticalOverlapRatioResolved(baseRun, scriptRun), TextBlockGeometry.VerticalOverlapRatioResolved(scriptRun, baseRun));
                                    if (score < 0.8f && score > 0.2f && AreCloseNeighbours(scriptRun, baseRun) && IsWordText(baseEntry.GetItem())) {
                                        System.Drawing.RectangleF scriptGlyphs = scriptRun.GetGlyphBounds();
                                        // The script's glyph top may sit below the base's glyph
                                        // top by less than 40% of the script's glyph height.
                                        // Example: a script glyph height of 5 and a base top of
                                        // 100 require a script top under 102.
                                        if (scriptGlyphs.Top - baseRun.GetGlyphBounds().Top < 0.4 * scriptRun.GetGlyphBounds().Height) {
                                            // This is a true size-based superscript: a
                                            // regular-level base, a base font over 1.25 times the
                                            // script font (12 over 8 gives 1.5), and a script
                                            // glyph centre above the base's. Otherwise the pairing
                                            // is kept only when the base character is already at a
                                            // script level and both font sizes are exactly equal.
                                            bool sizedAsScript = baseKind == ScriptLevel.Regular && baseRun.GetFontSize() / scriptRun.GetFontSize() > 1.25f
                                                && scriptRun.GetGlyphBounds().Top + scriptRun.GetGlyphBounds().Height / 2f < baseRun.GetGlyphBounds().Top + baseRun.GetGlyphBounds().Height / 2f;
                                            if (!sizedAsScript) {
                                                if (baseKind == ScriptLevel.Regular) {
                                                    continue;
                                                }
                                                if (!baseRun.GetFontSize().Equals(scriptRun.GetFontSize())) {
                                                    continue;
                                                }
                                            }
                                            // Only a strictly higher score replaces an existing
                                            // pairing for the same script, so on a tie the first
                                            // base visited keeps it.
                                            if (raised.ContainsKey(above)) {
                                                match = raised[above];
                                                if (!(match.Value.GetScore() < score)) {
                                                    continue;
                                                }
                                            }
                                            if (raised.ContainsKey(above)) {
                                                if (raisedByBase.ContainsKey(raised[above].Key)) {
                                                    raisedByBase[raised[above].Key].Remove(above);
                                                }
                                            }
                                            raised[above] = new System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>(baseEntry, new ScriptMatch(baseRun, scriptRun, baseKind, scriptSide, score));
                                            if (!raisedByBase.ContainsKey(baseEntry)) {
                                                raisedByBase[baseEntry] = new System.Collections.Generic.List<PositionedItem>();
                                            }
                                            raisedByBase[baseEntry].Add(above);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Mirrors the superscript search for the row below, checking levels the other
                    // way round. The script's glyph bottom may be above the base's by less than
                    // 40% of the script's height, and a size-based subscript needs its centre
                    // below the base's.
                    if (hasNext) {
                        ElementCollection4 nextItems = layout.FindNextAll(baseEntry, 0.87f, 0.4f);
                        foreach (PositionedItem below in nextItems) {
                            LayoutItem3 lowerBaseItem = baseEntry.GetItem();
                            System.Drawing.RectangleF belowBounds = below.GetItem().GetBounds2();
                            ScriptLevel lowerBaseKind;
                            BlockWrapper lowerBaseRun = FindScriptCandidate(lowerBaseItem, belowBounds.Left, ScriptLevel.Subscript, out lowerBaseKind);
                            if (lowerBaseRun != null) {
                                LayoutItem3 belowItem = below.GetItem();
                                System.Drawing.RectangleF lowerBaseBounds = lowerBaseRun.GetBounds2();
                                ScriptLevel lowerScriptSide;
                                BlockWrapper lowerScriptRun = FindScriptCandidate(belowItem, lowerBaseBounds.Left, ScriptLevel.Superscript, out lowerScriptSide);
                                if (lowerScriptRun != null) {
                                    float lowerScore = System.Math.Min(TextBlockGeometry.VerticalOverlapRatioResolved(lowerBaseRun, lowerScriptRun), TextBlockGeometry.VerticalOverlapRatioResolved(lowerScriptRun, lowerBaseRun));
                                    if (lowerScore < 0.8f && lowerScore > 0.2f && AreCloseNeighbours(lowerScriptRun, lowerBaseRun) && IsWordText(baseEntry.GetItem())) {
                                        float baseBottom = lowerBaseRun.GetGlyphBounds().Bottom;
                                        double drop = baseBottom - lowerScriptRun.GetGlyphBounds().Bottom;
                                        if (drop < 0.4 * lowerScriptRun.GetGlyphBounds().Height) {
                                            bool sizedAsScript = lowerBaseKind == ScriptLevel.Regular && lowerBaseRun.GetFontSize() / lowerScriptRun.GetFontSize() > 1.25f
                                                && lowerScriptRun.GetGlyphBounds().Top + lowerScriptRun.GetGlyphBounds().Height / 2f > lowerBaseRun.GetGlyphBounds().Top + lowerBaseRun.GetGlyphBounds().Height / 2f;
                                            if (!sizedAsScript) {
                                                if (lowerBaseKind == ScriptLevel.Regular) {
                                                    continue;
                                                }
                                                if (!lowerBaseRun.GetFontSize().Equals(lowerScriptRun.GetFontSize())) {
                                                    continue;
                                                }
                                            }
                                            if (lowered.ContainsKey(below)) {
                                                match = lowered[below];
                                                if (!(match.Value.GetScore() < lowerScore)) {
                                                    continue;
                                                }
                                            }
                                            if (lowered.ContainsKey(below)) {
                                                match = lowered[below];
                                                if (loweredByBase.ContainsKey(match.Key)) {
                                                    match = lowered[below];
                                                    loweredByBase[match.Key].Remove(below);
                                                }
                                            }
                                            lowered[below] = new System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>(baseEntry, new ScriptMatch(lowerBaseRun, lowerScriptRun, lowerBaseKind, lowerScriptSide, lowerScore));
                                            if (!loweredByBase.ContainsKey(baseEntry)) {
                                                loweredByBase[baseEntry] = new System.Collections.Generic.List<PositionedItem>();
                                            }
                                            loweredByBase[baseEntry].Add(below);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Superscript merges run first. If the same entry also has a lowered pairing with a
        // strictly higher score, it is left for the subscript loop; on a tie, the superscript
        // wins.
        foreach (System.Collections.Generic.KeyValuePair<PositionedItem, System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>> pair in raised) {
            // Pairings whose script item or base item is flagged are not merged.
            if (!pair.Key.GetItem().IsFlagged()) {
                match = pair.Value;
                if (!match.Key.GetItem().IsFlagged()) {
                    if (lowered.ContainsKey(pair.Key)) {
                        match = lowered[pair.Key];
                        float loweredScore = match.Value.GetScore();
                        match = pair.Value;
                        if (loweredScore > match.Value.GetScore()) {
                            continue;
                        }
                    }
                    match = pair.Value;
                    PositionedItem target = match.Key;
                    PositionedItem script = pair.Key;
                    BlockWrapper baseRun = match.Value.GetBaseRun();
                    BlockWrapper scriptRun = match.Value.GetScriptRun();
                    ScriptLevel baseKind = match.Value.GetBaseKind();
                    ScriptLevel scriptSide = match.Value.GetScriptSide();
                    // A merge goes ahead only when either entry is already a block, the script
                    // side equals the default ScriptLevel value, or JoinsWordBoundary accepts the
                    // two runs.
                    if (target.GetItem() is ScriptTextBlock || script.GetItem() is ScriptTextBlock || scriptSide == default(ScriptLevel) || ElementRelations.JoinsWordBoundary(baseRun, scriptRun, baseKind)) {
                        ScriptTextBlock scriptBlock = script.GetItem() as ScriptTextBlock;
                        // A script that is already a block must not hold superscripts of its own,
                        // and when its side is not the default it must not hold subscripts either.
                        if (scriptBlock == null || !scriptBlock.HasSuperscripts() && (scriptSide != default(ScriptLevel) || !scriptBlock.HasSubscripts())) {
                            bool blocked = false;
                            // Blocks the merge when the same base entry has a lowered script
                            // anchored on the very same base run whose label is longer than one
                            // character.
                            if (loweredByBase.ContainsKey(target)) {
                                foreach (PositionedItem other in loweredByBase[target]) {
                                    match = lowered[other];
                                    if (object.ReferenceEquals(match.Value.GetBaseRun(), baseRun) && other.GetItem().GetLabel().Length > 1) {
                                        blocked = true;
                                        break;
                                    }
                                }
                            }
                            if (!blocked) {
                                // Passing true nests the script as a superscript of the target;
                                // the combined item replaces the target's item and the script
                                // entry is removed.
                                target.SetItem(CombineNodes(target.GetItem(), script.GetItem(), true));
                                script.Remove();
                                merged = true;
                            }
                        }
                    }
                }
            }
        }
        // Subscript merges mirror the superscript loop, with Superscript taking the place of the
        // default ScriptLevel value in the side tests. This loop runs second, so score conflicts
        // with raised were already settled there in favour of the higher score.
        foreach (System.Collections.Generic.KeyValuePair<PositionedItem, System.Collections.Generic.KeyValuePair<PositionedItem, ScriptMatch>> pair in lowered) {
            if (!pair.Key.GetItem().IsFlagged()) {
                match = pair.Value;
                if (!match.Key.GetItem().IsFlagged()) {
                    match = pair.Value;
                    PositionedItem target = match.Key;
                    PositionedItem script = pair.Key;
                    BlockWrapper baseRun = match.Value.GetBaseRun();
                    BlockWrapper scriptRun = match.Value.GetScriptRun();
                    ScriptLevel baseKind = match.Value.GetBaseKind();
                    ScriptLevel scriptSide = match.Value.GetScriptSide();
                    if (target.GetItem() is ScriptTextBlock || script.GetItem() is ScriptTextBlock || scriptSide == ScriptLevel.Superscript || ElementRelations.JoinsWordBoundary(baseRun, scriptRun, baseKind)) {
                        ScriptTextBlock scriptBlock = script.GetItem() as ScriptTextBlock;
                        if (scriptBlock == null || !scriptBlock.HasSubscripts() && (scriptSide != ScriptLevel.Superscript || !scriptBlock.HasSuperscripts())) {
                            bool blocked = false;
                            if (raisedByBase.ContainsKey(target)) {
                                foreach (PositionedItem other in raisedByBase[target]) {
                                    match = raised[other];
                                    // Blocks the subscript merge when the same base run already
                                    // has a superscript longer than one character.
                                    if (object.ReferenceEquals(match.Value.GetBaseRun(), baseRun) && other.GetItem().GetLabel().Length > 1) {
                                        blocked = true;
                                        break;
                                    }
                                }
                            }
                            if (!blocked) {
                                target.SetItem(CombineNodes(target.GetItem(), script.GetItem(), false));
                                script.Remove();
                                merged = true;
                            }
                        }
                    }
                }
            }
        }
        return merged;
    }
    /// <summary>
    /// Visits entries widest row first and merges items above and below that are separate fragments
    /// and isolated pairs, within factors 0.75 and 0.75. The combined item is always stored in the
    /// visited entry, and the partner entry is removed. Above items that are blocks with
    /// superscripts, and below items that are blocks with subscripts, are skipped.
    /// </summary>
    private static bool AttachBySize(PageLayout2 layout) {
        ScriptTextBlock aboveBlock;
        ElementCollection4 belowItems;
        ScriptTextBlock belowBlock;
        bool merged = false;
        foreach (PositionedItem entry in OrderByRowWidth(layout)) {
            ElementCollection4 aboveItems = layout.FindPreviousAll(entry, 0.75f, 0.75f);
            foreach (PositionedItem above in aboveItems) {
                if (ElementRelations.IsSeparateFragment(entry.GetItem(), above.GetItem()) && ElementRelations.IsIsolatedPair(entry.GetItem(), above.GetItem(), layout)) {
                    if (above.GetItem() is ScriptTextBlock) {
                        aboveBlock = (ScriptTextBlock)above.GetItem();
                        if (aboveBlock.HasSuperscripts()) {
                            continue;
                        }
                    }
                    // If the entry's line is narrower than the above item's line, the above item
                    // becomes the base and the entry its subscript. Otherwise the entry is the
                    // base and the above item its superscript.
                    if (IsOnNarrowerLine(entry, above)) {
                        entry.SetItem(CombineNodes(above.GetItem(), entry.GetItem(), false));
                    } else {
                        entry.SetItem(CombineNodes(entry.GetItem(), above.GetItem(), true));
                    }
                    above.Remove();
                    merged = true;
                }
            }
            belowItems = layout.FindNextAll(entry, 0.75f, 0.75f);
            foreach (PositionedItem below in belowItems) {
                if (ElementRelations.IsSeparateFragment(entry.GetItem(), below.GetItem()) && ElementRelations.IsIsolatedPair(entry.GetItem(), below.GetItem(), layout)) {
                    if (below.GetItem() is ScriptTextBlock) {
                        belowBlock = (ScriptTextBlock)below.GetItem();
                        if (belowBlock.HasSubscripts()) {
                            continue;
                        }
                    }
                    // The mirror rule for the item below: on a narrower line the entry becomes the
                    // below item's superscript, otherwise the below item becomes the entry's
                    // subscript.
                    if (IsOnNarrowerLine(entry, below)) {
                        entry.SetItem(CombineNodes(below.GetItem(), entry.GetItem(), true));
                    } else {
                        entry.SetItem(CombineNodes(entry.GetItem(), below.GetItem(), false));
                    }
                    below.Remove();
                    merged = true;
                }
            }
        }
        return merged;
    }
    /// <summary>
    /// Compares the widths of the lines holding the two items; equal widths return false.
    /// </summary>
    private static bool IsOnNarrowerLine(PositionedItem first, PositionedItem second) {
        System.Drawing.RectangleF firstBounds = first.GetLine().GetBounds2();
        float firstWidth = firstBounds.Width;
        System.Drawing.RectangleF secondBounds = second.GetLine().GetBounds2();
        return firstWidth < secondBounds.Width;
    }
    /// <summary>
    /// The base must be a ScriptTextBlock or a BlockWrapper, else InvalidOperationException is
    /// thrown; a wrapper is first wrapped in a new block. The returned item is the block now
    /// holding the script, and callers store it in an entry. In script mode 0 the offset passed to
    /// SetRotation is the origin Y difference divided by font size; in other modes it is the
    /// negated raw difference. Example: base origin Y 200, script Y 194, font 12 give 0.5 in mode 0
    /// and -6 otherwise.
    /// </summary>
    internal static LayoutItem3 CombineNodes(LayoutItem3 baseItem, LayoutItem3 scriptItem, bool superscript) {
        ScriptTextBlock block = baseItem as ScriptTextBlock;
        LayoutItem3 result;
        if (block != null) {
            float offset;
            if (AppContext.GetCurrent().GetOptions().GetScriptMode() != 0) {
                offset = -(block.GetOrigin().Y - scriptItem.GetOrigin().Y);
            } else {
                offset = (block.GetOrigin().Y - scriptItem.GetOrigin().Y) / block.GetFontSize();
            }
            scriptItem.SetRotation(offset);
            if (superscript) {
                block.AddSuperscript(scriptItem);
            } else {
                block.AddSubscript(scriptItem);
            }
            result = baseItem;
        } else {
            BlockWrapper wrapper = baseItem as BlockWrapper;
            if (wrapper != null) {
                ScriptTextBlock created = new ScriptTextBlock(wrapper);
                scriptItem.SetRotation(AppContext.GetCurrent().GetOptions().GetScriptMode() == 0 ? (created.GetOrigin().Y - scriptItem.GetOrigin().Y) / created.GetFontSize() : -(created.GetOrigin().Y - scriptItem.GetOrigin().Y));
                if (superscript) {
                    created.AddSuperscript(scriptItem);
                } else {
                    created.AddSubscript(scriptItem);
                }
                result = created;
            } else {
                throw new System.InvalidOperationException(StringTable5.Lookup(-844708846));
            }
        }
        return result;
    }
    /// <summary>
    /// Items that are not BlockWrapper always count as word text. A one-character label fails when
    /// it is a symbol or punctuation, and longer labels pass. Example: "+" is false, "x" and "+1"
    /// are true.
    /// </summary>
    internal static bool IsWordText(LayoutItem3 item) {
        BlockWrapper wrapper = item as BlockWrapper;
        if (wrapper == null) {
            return true;
        }
        if (wrapper.GetLabel().Length <= 1) {
            return !char.IsSymbol(wrapper.GetLabel()[0]) && !char.IsPunctuation(wrapper.GetLabel()[0]);
        }
        return true;
    }
    /// <summary>
    /// Accepts letters, digits, punctuation and symbols, plus any character whose code is above
    /// 43000.
    /// </summary>
    internal static bool IsWordChar(char value) {
        if (char.IsLetterOrDigit(value) || char.IsPunctuation(value) || char.IsSymbol(value)) {
            return true;
        }
        return value > 43000;
    }
    /// <summary>
    /// The same test as IsWordChar but without symbols, so '+' is a word character but not a
    /// boundary character.
    /// </summary>
    internal static bool IsBoundaryChar(char value) {
        if (char.IsLetterOrDigit(value) || char.IsPunctuation(value)) {
            return true;
        }
        return value > 43000;
    }
    /// <summary>
    /// Scans neighbouring elements of one block. A pair qualifies when their vertical overlap is
    /// under 0.75, their gap is under 1, their font-size ratio lies strictly between 1.15 and 2.5,
    /// and their Y positions differ. The smaller element of such a pair, plus its same-size
    /// neighbours, is marked as superscript or subscript of the larger one. The block is rebuilt
    /// only if some element changed level.
    /// </summary>
    internal static void RealignLine(ScriptTextBlock line) {
        LayoutItem3 previous, current;
        int next, index, back;
        System.Collections.Generic.IList<LayoutItem3> ordered = new System.Collections.Generic.List<LayoutItem3>();
        int position;
        // levels holds one entry per element: 0 means regular, 1 superscript and 2 subscript. The
        // ordered list is filled in element order, so levels[position] matches ordered[position]
        // in the rebuild.
        int[] levels = new int[line.CountElements()];
        bool changed = false;
        if (line.CountElements() > 0) {
            ordered.Add(line[0]);
        }
        for (index = 1; index < line.CountElements(); index++) {
            previous = line[index - 1];
            current = line[index];
            ordered.Add(current);
            double overlap = System.Math.Min(TextBlockGeometry.VerticalOverlapRatio(previous, current), TextBlockGeometry.VerticalOverlapRatio(current, previous));
            double gap = TextBlockGeometry.HorizontalGap(current, previous);
            if (overlap < 0.75) {
                if (gap < 1d) {
                    if (previous.GetFontSize() / current.GetFontSize() > 1.15f && previous.GetFontSize() / current.GetFontSize() < 2.5f) {
                        System.Drawing.PointF previousLocation = previous.GetLocation();
                        float previousY = previousLocation.Y;
                        System.Drawing.PointF currentLocation = current.GetLocation();
                        if (!previousY.Equals(currentLocation.Y)) {
                            if (IsWordChar(previous.GetLabel()[previous.GetLabel().Length - 1]) && IsBoundaryChar(current.GetLabel()[0])) {
                                // The level is 1 when the previous element's Y exceeds the current
                                // Y less 5 divided by the current font size, and 2 otherwise.
                                // Example: font 10 gives a margin of 0.5, so previous Y 100 and
                                // current Y 99 give 100 > 98.5, which is level 1.
                                levels[index] = previous.GetBounds2().Y > current.GetBounds2().Y - 5f / current.GetFontSize() ? 1 : 2;
                                line[index].SetRotation(AppContext.GetCurrent().GetOptions().GetScriptMode() == 0 ? (previous.GetLocation().Y - line[index].GetLocation().Y) / previous.GetFontSize() : -(previous.GetLocation().Y - line[index].GetLocation().Y));
                                next = index + 1;
                                // Extends the run to following elements with the current element's
                                // font size. Each must overlap the previous element by less than
                                // 0.75 vertically and sit less than 0.75 from its left neighbour.
                                while (next < line.CountElements() && current.GetFontSize().Equals(line[next].GetFontSize()) && (System.Math.Min(TextBlockGeometry.VerticalOverlapRatio(line[next], previous), TextBlockGeometry.VerticalOverlapRatio(previous, line[next])) < 0.75f && TextBlockGeometry.HorizontalGap(line[next], line[next - 1]) < 0.75)) {
                                    levels[next] = previous.GetBounds2().Y > line[next].GetBounds2().Y - 5f / current.GetFontSize() ? 1 : 2;
                                    line[next].SetRotation(AppContext.GetCurrent().GetOptions().GetScriptMode() == 0 ? (previous.GetLocation().Y - line[next].GetLocation().Y) / previous.GetFontSize() : -(previous.GetLocation().Y - line[next].GetLocation().Y));
                                    ordered.Add(line[next]);
                                    next++;
                                }
                                changed = true;
                                // The element that ended the run is added and index jumps to it,
                                // so it is next compared with its right neighbour and never with
                                // the last script element.
                                if (next < line.CountElements()) {
                                    ordered.Add(line[next]);
                                }
                                index = next;
                                continue;
                            }
                        }
                    }
                    // Handles the opposite case, where the current element is larger. The previous
                    // element becomes its script, and the backward loop extends this to earlier
                    // same-size elements that have no level yet.
                    if (current.GetFontSize() / previous.GetFontSize() > 1.15f && current.GetFontSize() / previous.GetFontSize() < 2.5f) {
                        System.Drawing.PointF previousLocation = previous.GetLocation();
                        float previousY = previousLocation.Y;
                        System.Drawing.PointF currentLocation = current.GetLocation();
                        if (!previousY.Equals(currentLocation.Y) && IsBoundaryChar(previous.GetLabel()[previous.GetLabel().Length - 1]) && IsWordChar(current.GetLabel()[0])) {
                            // The level is 1 when the previous element's Y minus 5 divided by its
                            // own font size is below the current Y, and 2 otherwise.
                            levels[index - 1] = previous.GetBounds2().Y - 5f / previous.GetFontSize() < current.GetBounds2().Y ? 1 : 2;
                            line[index - 1].SetRotation(AppContext.GetCurrent().GetOptions().GetScriptMode() == 0 ? (current.GetLocation().Y - line[index - 1].GetLocation().Y) / current.GetFontSize() : -(current.GetLocation().Y - line[index - 1].GetLocation().Y));
                            back = index - 2;
                            while (back >= 0 && (previous.GetFontSize().Equals(line[back].GetFontSize()) && (System.Math.Min(TextBlockGeometry.VerticalOverlapRatio(line[back], current), TextBlockGeometry.VerticalOverlapRatio(current, line[back])) < 0.75f && (TextBlockGeometry.HorizontalGap(line[back + 1], line[back]) < 0.75 && levels[back] == 0)))) {
                                levels[back] = line[back].GetBounds2().Y - 5f / line[back].GetFontSize() < current.GetBounds2().Y ? 1 : 2;
                                line[back].SetRotation(AppContext.GetCurrent().GetOptions().GetScriptMode() == 0 ? (current.GetLocation().Y - line[back].GetLocation().Y) / current.GetFontSize() : -(current.GetLocation().Y - line[back].GetLocation().Y));
                                back--;
                            }
                            changed = true;
                        }
                    }
                }
            }
        }
        // Clears rows and bounds, then re-adds every element in order through the method matching
        // its level.
        if (changed) {
            line.ClearRows();
            line.ResetBounds();
            for (position = 0; position < ordered.Count; position++) {
                switch (levels[position]) {
                case 0:
                    line.AddElement(ordered[position]);
                    break;
                case 1:
                    line.AddSuperscript(ordered[position]);
                    break;
                case 2:
                    line.AddSubscript(ordered[position]);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Holds one candidate pairing for PairScriptsAcrossRows: the base and script character runs,
    /// the level found for the base, the side found for the script, and the overlap score used to
    /// choose between competing bases. Its values are set only in the constructor.
    /// </summary>
    private sealed class ScriptMatch {
        private BlockWrapper baseRun;
        private BlockWrapper scriptRun;
        private ScriptLevel baseKind;
        private ScriptLevel scriptSide;
        private float score;
        internal ScriptMatch(BlockWrapper baseRun, BlockWrapper scriptRun, ScriptLevel baseKind, ScriptLevel scriptSide, float score) {
            this.baseRun = baseRun;
            this.scriptRun = scriptRun;
            this.baseKind = baseKind;
            this.scriptSide = scriptSide;
            this.score = score;
        }
        internal BlockWrapper GetBaseRun() {
            return baseRun;
        }
        internal BlockWrapper GetScriptRun() {
            return scriptRun;
        }
        internal ScriptLevel GetBaseKind() {
            return baseKind;
        }
        internal ScriptLevel GetScriptSide() {
            return scriptSide;
        }
        internal float GetScore() {
            return score;
        }
    }
}
