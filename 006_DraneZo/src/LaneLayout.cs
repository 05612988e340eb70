/*
 * Groups each lane's segments, merging a segment into the one before it when their lines read as
 * one run, and then turns each cell's lines into Marker entries with vertical offsets. ReflowLane
 * drives the pass. TryAssign, with IsBlocked, HasCrossingChild, IsOffsetFromParent and AssignSide,
 * decides whether a segment gets the ahsn flag. CanAttachTo and ResolveOverlap decide merges, and
 * LayoutCells then walks every cell's lines. ShouldStack is the shared test for whether one line
 * continues another, and is used both for merging segments and for folding lines into an existing
 * marker. In phase Last2, PropagateMarker splits marker offsets into whole slots and inserts one
 * generated marker per slot.
 */
using System;

internal sealed class LaneLayout : LayoutBase
{
    public LaneLayout()
    {
        Initialize(this);
    }

    // Methods
    protected static void Initialize(LaneLayout layout)
    {
    }

    /// <summary>
    /// Flags a lane only when it has exactly one segment and that segment's
    /// __n58fca94cf8251dc4a4d87f90 collection has exactly one entry. It then also needs either the
    /// __nace0e2ec0df9fc51d4cf81e9 check to fail or depq.fepr + 5 to exceed the canvas cweh.depk
    /// (fepr 100, depk 103 gives 105 &gt; 103, so it is flagged). It returns true only when it set
    /// ahsn.
    /// </summary>
    public static bool TryMarkSoloLane(Lane lane)
    {
        if ((lane.fkmr.dtzo == 1) && (((Segment) lane.fkmr[0]).__n58fca94cf8251dc4a4d87f90().dtzo == 1))
        {
            if ((!lane.__nf4a742ce31f15cee34a9660c().__n22d2e779878a59fb397a68eb().__nace0e2ec0df9fc51d4cf81e9()) || ((lane.__nf4a742ce31f15cee34a9660c().__n22d2e779878a59fb397a68eb().depq.fepr + 5) > lane.fkms.__n304b8abcaad789618468779e().cweh.depk))
            {
                lane.__nf4a742ce31f15cee34a9660c().ahsn = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Does not stop at the first hit, so every qualifying lane in item.fewa is flagged; returns
    /// true when at least one was.
    /// </summary>
    public static bool MarkSoloLanes(IItem item)
    {
        bool marked = false;
        for (int i = 0; i < item.fewa.dtzo; i++)
        {
            Lane lane = (Lane) item.fewa[i];
            if (TryMarkSoloLane(lane))
            {
                marked = true;
            }
        }
        return marked;
    }

    /// <summary>
    /// Yields Blocked at once when any of the three cell predicates holds. Otherwise it scans
    /// segment's cells in order and the first decisive cell wins, so a Forced cell can end the scan
    /// before a later cell with depr would have blocked it. Free means no cell decided.
    /// </summary>
    public static Verdict ResolveOverlap(Cell2 cell, Segment segment, Lane lane)
    {
        if ((cell.__n924837338bb4e6d91157a263() || cell.__n3e1a8cc61a145568a1d74242()) || cell.__n3d42696cb26c184373665c45())
        {
            return Verdict.Blocked;
        }
        for (int i = 0; i < segment.__n58fca94cf8251dc4a4d87f90().dtzo; i++)
        {
            Cell2 other = (Cell2) segment.__n58fca94cf8251dc4a4d87f90()[i];
            if (other.depr != null)
            {
                return Verdict.Blocked;
            }
            // Only cells related to cell by __n57e7ca371c21a99974e5d53b, where both have lines in
            // bgsb, take part in the stacking test; ShouldStack runs lenient and not strict.
            if (cell.__n57e7ca371c21a99974e5d53b(other) && ((cell.bgsb.dtzo > 0) && (other.bgsb.dtzo > 0)))
            {
                if (ShouldStack(other.__n16d41d9216b2ab812ab1578d(), cell.__nf5092e602bff3677c6d3f3c9(), lane, true, false))
                {
                    return Verdict.Forced;
                }
                if (!other.__ne035991c84c89838a32409b8() && !cell.__ne035991c84c89838a32409b8())
                {
                    return Verdict.Blocked;
                }
            }
        }
        return Verdict.Free;
    }

    /// <summary>
    /// Needs a previous segment and a successful TryAssign for the current one. Because lenient is
    /// false here, ShouldStack's first shortcut also requires the previous line's
    /// __n4a67ea199cc5ebeae717967a value to exceed 0.6 of the item's.
    /// </summary>
    public static bool CanAttachTo(Segment segment, Segment previous, bool assigned, Lane lane)
    {
        if ((previous != null) && assigned)
        {
            return ShouldStack(previous.__n9b9c7c893fd82bae42014b39().__n16d41d9216b2ab812ab1578d(), segment.__n9b9c7c893fd82bae42014b39().__nf5092e602bff3677c6d3f3c9(), lane, false, false);
        }
        return false;
    }

    /// <summary>
    /// The first loop merges segments in place, and the second loop lays out the cells of the
    /// segments that remain. The return value reports whether any merge happened.
    /// </summary>
    public static bool ReflowLane(Lane lane, Phase2 phase)
    {
        IItem item;
        bool assigned;
        Segment current;
        Segment previous = null;
        int i = 0;
        bool merged = false;
        item = lane.fkms;
        assigned = true;
        i = 0;
        previous = null;
        Segment next = null;
        // Ends because each pass either advances i or removes current from lane.fkmr. After a
        // removal the element that was next moves to index i and is tested against the same
        // previous.
        while (i < lane.fkmr.dtzo)
        {
            current = (Segment) lane.fkmr[i];
            if (i < (lane.fkmr.dtzo - 1))
            {
                next = (Segment) lane.fkmr[i + 1];
            }
            else
            {
                next = null;
            }
            // assigned carries over whether the prior segment's TryAssign succeeded, and it gates
            // both CanAttachTo and the flagging branch inside TryAssign.
            if (TryAssign(current, assigned, previous, next, item))
            {
                if (CanAttachTo(current, previous, assigned, lane))
                {
                    // Current is folded into previous and only afterwards dropped from both the
                    // item's and the lane's lists, so the merge still sees it in place.
                    current.__n141b39a2cf1ba683251956da(previous, true);
                    xvj.fylk(previous);
                    item.fkmr.duah(current);
                    lane.fkmr.duah(current);
                    merged = true;
                }
                else
                {
                    previous = current;
                    i++;
                }
                assigned = true;
            }
            else
            {
                // Without assignment, a merge needs at least one Forced verdict and no Blocked
                // one, while Free cells count for neither. Free, Forced, Free merges; Forced then
                // Blocked does not, because Blocked resets forced and stops the scan.
                assigned = false;
                if (previous != null)
                {
                    bool forced = false;
                    for (int j = 0; j < current.__n58fca94cf8251dc4a4d87f90().dtzo; j++)
                    {
                        Cell2 cell = (Cell2) current.__n58fca94cf8251dc4a4d87f90()[j];
                        Verdict verdict = ResolveOverlap(cell, previous, lane);
                        if (verdict == Verdict.Blocked)
                        {
                            forced = false;
                            break;
                        }
                        if (verdict == Verdict.Forced)
                        {
                            forced = true;
                        }
                    }
                    if (forced)
                    {
                        current.__n141b39a2cf1ba683251956da(previous, true);
                        xvj.fylk(previous);
                        lane.fkmr.duah(current);
                        item.fkmr.duah(current);
                        merged = true;
                    }
                    else
                    {
                        previous = current;
                        i++;
                    }
                }
                else
                {
                    previous = current;
                    i++;
                }
            }
            // Once the last element is handled, the last kept segment has its ahsu link cleared.
            // previous is set here, because either it was just assigned or a merge required it.
            if (i == lane.fkmr.dtzo)
            {
                previous.ahsu = null;
            }
        }
        // When the canvas cwdv check holds, flagged segments use the cell at index 1 instead of
        // index 0.
        int first = 0;
        if (lane.fkms.__n304b8abcaad789618468779e().cwdv.__n404a6ffc3fb16adaf0d2e8c7())
        {
            first = 1;
        }
        int index = 0;
        // index counts the kept segments, so LayoutCells can find the segment after this one in
        // the same lane.
        for (int k = 0; k < lane.fkmr.dtzo; k++)
        {
            Segment segment = (Segment) lane.fkmr[k];
            if (segment.ahsn)
            {
                // When a flagged segment has more cells than the chosen one, that cell takes the
                // segment's cbip and goes through xvj.fyll. Only that one cell is laid out,
                // whereas unflagged segments lay out every cell.
                if (segment.__n58fca94cf8251dc4a4d87f90().dtzo > (first + 1))
                {
                    ((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[first]).cbip = segment.cbip;
                    xvj.fyll((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[first], item);
                }
                LayoutCells((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[first], index, lane, phase);
            }
            else
            {
                for (int l = 0; l < segment.__n58fca94cf8251dc4a4d87f90().dtzo; l++)
                {
                    Cell2 cell = (Cell2) segment.__n58fca94cf8251dc4a4d87f90()[l];
                    LayoutCells(cell, index, lane, phase);
                }
            }
            index++;
        }
        return merged;
    }

    /// <summary>
    /// For a cell's first marker (previous null) this sets bwmp from the cell's depp.feps minus
    /// depm. For later markers it sets bwmq on the cell's __n41075fdc92bb430bcf8e4a0a object to
    /// that object's depn minus this marker's depm.
    /// </summary>
    public static void ApplyOffsets(LayoutLine previous, Marker marker)
    {
        Cell2 cell = marker.aeus;
        if (previous == null)
        {
            if (cell.__n924837338bb4e6d91157a263())
            {
                marker.bwmp = cell.depp.feps - cell.depm;
                if (cell.__n3b925313b424f2dd7d7ac872().ahsn && (cell.__n3b925313b424f2dd7d7ac872().ahst != null) && cell.__n3b925313b424f2dd7d7ac872().ahst.ahsn)
                {
                    marker.depp = cell.depp;
                }
                else
                {
                    // bwnc records that depp was not copied. It also lets the next test apply even
                    // when the marker's own __n924837338bb4e6d91157a263 check fails.
                    marker.bwnc = true;
                }
                if ((marker.__n924837338bb4e6d91157a263() || marker.bwnc) && (cell.__ne50e848d1b00784a9f079f02() && (marker.bwmp >= marker.__nf5092e602bff3677c6d3f3c9().__n65395f03903ae593dca11281())))
                {
                    // Takes off half of the reference value when bwmp is at least that large. With
                    // bwmp 30 and value 12, bwmp becomes 24.
                    marker.bwmp -= marker.__nf5092e602bff3677c6d3f3c9().__n65395f03903ae593dca11281() * 0.5;
                }
            }
        }
        else
        {
            cell.__n41075fdc92bb430bcf8e4a0a().bwmq = cell.__n41075fdc92bb430bcf8e4a0a().depn - marker.depm;
        }
        // depr is copied only for a cell in a flagged segment that has markers, and only when that
        // segment's ahsu is absent or flagged.
        if (((cell.__n3b925313b424f2dd7d7ac872().ahsn && cell.__n3c230b2d3aa1ad5b4d473058()) && (cell.bgsf.dtzo > 0)) && ((cell.__n3b925313b424f2dd7d7ac872().ahsu == null) || ((cell.__n3b925313b424f2dd7d7ac872().ahsu != null) && cell.__n3b925313b424f2dd7d7ac872().ahsu.ahsn)))
        {
            cell.__n41075fdc92bb430bcf8e4a0a().depr = cell.depr;
        }
    }

    /// <summary>
    /// Adds one new lane per whole slot that fits between canvas cweh.depn and
    /// __n2f233a4d4b587cd6c0e94f13. Each lane holds one segment, one cell, one Span and one
    /// generated marker.
    /// </summary>
    public static void AddLaneRow(IItem item)
    {
        Canvas2 canvas = item.__n304b8abcaad789618468779e();
        double top = canvas.cweh.depn;
        // The slot size comes from the default cell style and is truncated to an int before any
        // use.
        int slotSize = (int) NoteService.amwk(Cell2.bgtq(), StringTable.bjbg(391541305), 1280549057, true);
        int count = CountSlots(canvas.cweh.depn - canvas.__n2f233a4d4b587cd6c0e94f13(), slotSize);
        for (int i = 0; i < count; i++)
        {
            // Lanes are stacked downward, and the first one starts one slot below top. With top
            // 800, slot 12 and cdhw 1, lane 0 spans 788 to 776 and lane 1 spans 776 to 764.
            double upper = top - (((i + 1) * slotSize) * ilw.cdhw);
            double lower = upper - (slotSize * ilw.cdhw);
            Lane lane = new Lane(item);
            Segment segment = new Segment(item);
            Cell2 cell = new Cell2();
            segment.ahsq = lane;
            lane.fkmr.dtzz(segment);
            // The segment and the cell both run horizontally from item.depl to item.depl + 10.
            segment.depl = item.depl;
            segment.depk = item.depl + 10f;
            segment.depm = upper;
            segment.depn = lower;
            cell.depm = upper;
            cell.depn = lower;
            cell.depl = item.depl;
            cell.depk = item.depl + 10f;
            segment.__nb9bfc437180f7185445541d4(cell);
            lane.fkmq.dtzz(new Span(item.depl, 10.0, canvas.cweh.depn, canvas.__n2f233a4d4b587cd6c0e94f13()));
            cell.bgsf.dtzz(CreateMarker(cell, Cell2.bgtq()));
            item.fewa.dtzz(lane);
        }
    }

    /// <summary>
    /// Acts only when the marker's __n50cc380f076413079f72353f object and its
    /// __n2deece595f596771b66044d8 object exist and dkuk is false. bwmp adds markers before this
    /// marker and bwmq adds them after it, both with the same style.
    /// </summary>
    public static void PropagateMarker(Marker marker)
    {
        if (((marker.__n50cc380f076413079f72353f() != null) && (marker.__n50cc380f076413079f72353f().__n2deece595f596771b66044d8() != null)) && !marker.__n50cc380f076413079f72353f().__n2deece595f596771b66044d8().dkuk)
        {
            object style = marker.__n50cc380f076413079f72353f().__n2deece595f596771b66044d8().__n190301120c7daf06f18fb688();
            marker.bwmp = ReserveSlots(marker, marker.bwmp, style, true);
            marker.bwmq = ReserveSlots(marker, marker.bwmq, style, false);
        }
    }

    /// <summary>
    /// Counts the whole slots of slotSize * cdhw that fit in length, clamped at zero. Length 50
    /// with slot 12 and cdhw 1 gives floor(4.17) = 4, and a negative length gives 0.
    /// </summary>
    public static int CountSlots(double length, int slotSize)
    {
        double minimum = 0.0;
        double available = length;
        return (int) Math.Floor(Math.Max(minimum, (double) (int) Math.Floor(available / (slotSize * ilw.cdhw))));
    }
    
    /// <summary>
    /// Removes whole slots from offset and returns what is left. Offset 50 with slot 12 returns 2
    /// and inserts 4 markers, while an offset below one slot is returned unchanged and inserts
    /// none.
    /// </summary>
    public static double ReserveSlots(Marker marker, double offset, object style, bool before)
    {
        int slotSize = (int) NoteService.amwk(style, StringTable.bjbg(391541305), 1280549057, true);
        int count = CountSlots(offset, slotSize);
        if (count != 0)
        {
            offset -= ((slotSize * count) * ilw.cdhw);
        }
        // Writes NumericHelper.RoundToNearest of the slot size back to the style under the same
        // key that was read, even when no slot was taken.
        NoteService.amwm(style, StringTable.bjbg(391541305), 1280549057, (double) NumericHelper.RoundToNearest(slotSize));
        int added = 0;
        int total = count;
        while (added < total)
        {
            added++;
            if (before)
            {
                // The position is looked up again on every pass through dtzw. Inserting at it
                // pushes the marker back, so with before set every new marker lands ahead of it,
                // and otherwise one past it.
                marker.aeus.bgsf.duag(marker.aeus.bgsf.dtzw(marker, new RuleValue<int>()), CreateMarker(marker.aeus, style));
            }
            else
            {
                marker.aeus.bgsf.duag(marker.aeus.bgsf.dtzw(marker, new RuleValue<int>()) + 1, CreateMarker(marker.aeus, style));
            }
        }
        return offset;
    }

    /// <summary>
    /// Builds a marker with no line and no owner passed in, then sets bwms from the style's slot
    /// size, bwmt from the style's second key, aeus to cell, and bwmu to true.
    /// </summary>
    public static Marker CreateMarker(Cell2 cell, object style)
    {
        return new Marker((LayoutLine) null, (Cell2) null) { bwms = (int) NoteService.amwk(style, StringTable.bjbg(391541305), 1280549057, true), bwmt = NoteService.amxe(NoteService.amwj(style, StringTable.bjbg(391402158), 1266519994, true)), aeus = cell, bwmu = true };
    }

    /// <summary>
    /// Does nothing for a null cell or one with bgsi set. It then sets the closing bwmq and, in
    /// phase Last2, splits every marker's offsets into slots.
    /// </summary>
    public static void LayoutCells(Cell2 cell, int index, Lane lane, Phase2 phase)
    {
        LayoutLine line, previous = null;
        if ((cell != null) && !cell.bgsi)
        {
            for (int i = 0; i < cell.bgsb.dtzo; i++)
            {
                line = (LayoutLine) cell.bgsb[i];
                // A line is folded into the cell's __n41075fdc92bb430bcf8e4a0a marker when
                // ShouldStack passes, lenient and strict, and its first anchor fails
                // __n96fef46f5bbdd3df07a0d50d. Otherwise it starts its own Marker. previous moves
                // on either way, so the test always compares neighbouring lines.
                if ((previous != null) && (!((Anchor) line.cbip[0]).__n96fef46f5bbdd3df07a0d50d() && ShouldStack(previous, line, lane, true, true)))
                {
                    cell.__n41075fdc92bb430bcf8e4a0a().__n36bb748572680236e47dffd1(line);
                }
                else
                {
                    Marker element = new Marker(line, cell);
                    ApplyOffsets(previous, element);
                    cell.bgsf.dtzz(element);
                }
                previous = line;
            }
            // bwmq is measured against depr.feps when depr is present, otherwise against the next
            // segment's depm in the same lane, and for the lane's last segment it takes the lane's
            // fkna.
            if (cell.depr != null)
            {
                cell.__n41075fdc92bb430bcf8e4a0a().bwmq = cell.__n41075fdc92bb430bcf8e4a0a().depn - cell.depr.feps;
            }
            else if ((index + 1) < cell.__n3b925313b424f2dd7d7ac872().ahsq.fkmr.dtzo)
            {
                if (!cell.__n3e1a8cc61a145568a1d74242() && !cell.__n3d42696cb26c184373665c45())
                {
                    cell.__n41075fdc92bb430bcf8e4a0a().bwmq = cell.__n41075fdc92bb430bcf8e4a0a().depn - ((Segment) cell.__n3b925313b424f2dd7d7ac872().ahsq.fkmr[index + 1]).depm;
                }
            }
            else
            {
                cell.__n41075fdc92bb430bcf8e4a0a().bwmq = cell.__n3b925313b424f2dd7d7ac872().ahsq.fkna;
            }
            if (phase == Phase2.Last2)
            {
                if (!cell.bgsi)
                {
                    // The count is read again on each pass, so markers inserted by PropagateMarker
                    // change what later indices refer to.
                    for (int j = 0; j < cell.bgsf.dtzo; j++)
                    {
                        Marker marker = (Marker) cell.bgsf[j];
                        PropagateMarker(marker);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Needs at least one character whose case mapping changes, with no uppercase among them.
    /// "abc1" gives true, while "123", "aB" and the empty string give false. IsUpperCase mirrors
    /// this.
    /// </summary>
    public static bool IsLowerCase(string text)
    {
        return ((text.ToLowerInvariant() != text.ToUpperInvariant()) && (text == text.ToLowerInvariant()));
    }

    public static bool IsUpperCase(string text)
    {
        return ((text.ToLowerInvariant() != text.ToUpperInvariant()) && (text == text.ToUpperInvariant()));
    }
    
    /// <summary>
    /// Requires at least two anchors, and a gap no larger than line.gsee plus a third of next's
    /// __n65395f03903ae593dca11281. gsee holds the gap that ShouldStack stored when line itself was
    /// tested.
    /// </summary>
    public static bool IsCloseAhead(LayoutLine line, LayoutLine next, double gap)
    {
        if ((line.cbip.dtzo <= 1) || (gap > (line.gsee + (next.__n65395f03903ae593dca11281() / 3.0))))
        {
            return false;
        }
        // A line that was already chained this way (gsej) keeps the chain going when its depl and
        // next's depl pass geri, with a third of the second anchor's value as the RuleValue.
        if (line.gsej && RuleChecker.geri(line.depl, next.depl, new RuleValue<double>(((Anchor) line.cbip[1]).__n4a67ea199cc5ebeae717967a() / 3.0, true)))
        {
            return true;
        }
        if (line.__n988914302db6cb768eadf82b())
        {
            return RuleChecker.geri(((Anchor) line.cbip[1]).depl, next.depl, new RuleValue<double>(((Anchor) line.cbip[1]).__n4a67ea199cc5ebeae717967a() / 3.0, true));
        }
        return false;
    }

    /// <summary>
    /// Tests run in order and the first decisive one wins. current.gsee is written before any
    /// return, so IsCloseAhead can read it on the next call even when the result is false.
    /// </summary>
    public static bool ShouldStack(LayoutLine previous, LayoutLine current, Lane lane, bool lenient, bool strict)
    {
        IItem item = lane.fkms;
        string text = previous.__n371f9f2483218bca9140b44a();
        string word = current.__n8ca8eef98b1f665b3e5f62e0();
        double spacing = current.__n9e6f0b49c9733c94347dce44().__n4a67ea199cc5ebeae717967a();
        double gap = current.__nf93418dabea85e98369e4c9c(previous);
        current.gsee = gap;
        if (nuk.dmer(text))
        {
            if (word != null)
            {
                // Passes when the next word is lowercase or the ratio is above 1.5. A value of 15
                // over a gap of 8 gives 1.875, which passes.
                if (IsLowerCase(word) || (Math.Abs((double) (current.__n65395f03903ae593dca11281() / gap)) > 1.5))
                {
                    if (lenient || (previous.__n4a67ea199cc5ebeae717967a() > (lane.fkms.__n4a67ea199cc5ebeae717967a() * 0.6)))
                    {
                        return true;
                    }
                }
            }
        }
        if (IsCloseAhead(previous, current, gap))
        {
            current.gsej = true;
            return true;
        }
        if (nuk.dmeq(text))
        {
            return false;
        }
        // reach is computed with the raw per-character value. The later Math.Max with gseg only
        // widens the tolerance of the indent test further down.
        double charWidth = previous.__n2deece595f596771b66044d8().__n4a67ea199cc5ebeae717967a() / previous.__n2deece595f596771b66044d8().__n91a47851d004ce8292b979f1();
        double indent = previous.depl - current.depl;
        double reach = ((previous.__n4a67ea199cc5ebeae717967a() + indent) + spacing) + (charWidth * 3);
        charWidth = Math.Max(charWidth, (double) previous.gseg);
        if (!previous.__n988914302db6cb768eadf82b() && (reach < current.aeus.__n4a67ea199cc5ebeae717967a()))
        {
            return false;
        }
        if (previous.aeus.__ne50e848d1b00784a9f079f02() && (((item.depk - previous.depk) > (spacing + 10.0)) || (previous.__n4a67ea199cc5ebeae717967a() < (item.__n4a67ea199cc5ebeae717967a() / ((double) (2 * lane.fkmv))))))
        {
            return false;
        }
        // A previous line whose gsef is below 6 never stacks past this point.
        if (previous.gsef < 6)
        {
            return false;
        }
        // The indent window runs from a twentieth to a tenth of the item value. For a value of 600
        // that means 30 <= indent < 60.
        double minIndent = item.__n4a67ea199cc5ebeae717967a() / 20.0;
        double maxIndent = item.__n4a67ea199cc5ebeae717967a() / 10.0;
        if (((reach > current.__n4a67ea199cc5ebeae717967a()) && (indent >= minIndent)) && ((indent < maxIndent) && previous.aeus.__ne50e848d1b00784a9f079f02()))
        {
            return true;
        }
        if ((((reach > current.__n4a67ea199cc5ebeae717967a()) && RuleChecker.geri(indent, 0.0, new RuleValue<double>(charWidth, true))) && ((current.aeus.__ne50e848d1b00784a9f079f02() && previous.aeus.__ne50e848d1b00784a9f079f02()) && (previous.__n4a67ea199cc5ebeae717967a() > ((item.__n4a67ea199cc5ebeae717967a() * 0.8) / ((double) lane.fkmv))))) && ((previous.depn - current.depm) < (current.__n65395f03903ae593dca11281() / 2.0)))
        {
            return true;
        }
        // The alignment tolerance is 1% of the smaller value: 400 and 300 give 3.
        double tolerance = Math.Min(current.__n4a67ea199cc5ebeae717967a(), previous.__n4a67ea199cc5ebeae717967a()) * 0.01;
        bool leftAligned = RuleChecker.geri(current.depl, previous.depl, new RuleValue<double>(tolerance, true));
        bool rightAligned = RuleChecker.geri(current.depk, previous.depk, new RuleValue<double>(tolerance, true));
        // Strict mode also needs the vertical gap previous.depn - current.depm to be under half of
        // current's __n65395f03903ae593dca11281.
        if ((strict && ((previous.depn - current.depm) < (current.__n65395f03903ae593dca11281() / 2.0))) && (leftAligned & rightAligned))
        {
            return true;
        }
        bool centered = RuleChecker.geri(current.__nf4f287d6f7dc873cf1055c1c(), previous.__nf4f287d6f7dc873cf1055c1c(), new RuleValue<double>(tolerance, true));
        if (((strict && ((previous.depn - current.depm) < (current.__n65395f03903ae593dca11281() / 2.0))) && (leftAligned || rightAligned)) && ((previous.__n4a67ea199cc5ebeae717967a() > current.__n4a67ea199cc5ebeae717967a()) || RuleChecker.geri(previous.__n4a67ea199cc5ebeae717967a(), current.__n4a67ea199cc5ebeae717967a(), new RuleValue<double>(((previous.__n4a67ea199cc5ebeae717967a() / ((double) previous.gsef)) * 1.5), true))))
        {
            if (leftAligned && current.aeus.bgsd)
            {
                return true;
            }
            if (rightAligned && current.aeus.bgse)
            {
                return true;
            }
        }
        // Lines that match on no edge and not on the centre are rejected unless one of them passes
        // __n988914302db6cb768eadf82b or previous passes IsBelowNeighbor.
        if ((!leftAligned && !rightAligned) && ((!centered && !current.__n988914302db6cb768eadf82b()) && (!previous.__n988914302db6cb768eadf82b() && !IsBelowNeighbor(previous))))
        {
            return false;
        }
        if ((word != null) && IsLowerCase(word) && !current.__n988914302db6cb768eadf82b())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True when the related object's depn exceeds the line's depn by more than 2.
    /// </summary>
    public static bool IsBelowNeighbor(LayoutLine line)
    {
        return (line.__n3485f871e89f42b8dcdedee0().depn > (line.depn + 2f));
    }

    /// <summary>
    /// A hit from fewe over the item's horizontal range and the segment's vertical range blocks the
    /// segment, with one exception. When the segment passes both predicates, it is blocked only if
    /// ahsu exists, passes __n924837338bb4e6d91157a263, and shares the same depp.feps as the
    /// segment's depr.feps.
    /// </summary>
    public static bool IsBlocked(Segment segment, IItem item)
    {
        if (item.fewe.__n7265f7bafd06713f61de311a(item.depl, item.depk, segment.depm, segment.depn))
        {
            if (segment.__n3c230b2d3aa1ad5b4d473058() && segment.__n924837338bb4e6d91157a263())
            {
                return ((segment.ahsu != null) && segment.ahsu.__n924837338bb4e6d91157a263() && (segment.ahsu.depp.feps == segment.depr.feps));
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only segments whose __ncabe18caaef4f6f052977117 equals 1 are considered. Any of the early
    /// tests below rejects the segment before a flag is set.
    /// </summary>
    public static bool TryAssign(Segment segment, bool assigned, Segment previous, Segment next, IItem item)
    {
        if (segment.__ncabe18caaef4f6f052977117() == 1)
        {
            Cell2 cell = segment.__n9b9c7c893fd82bae42014b39();
            if (cell.__n3e1a8cc61a145568a1d74242() && (cell.__ne39b700ee468e0a585273c08().chvk || cell.__ne39b700ee468e0a585273c08().chvl))
            {
                return false;
            }
            if (IsBlocked(segment, item))
            {
                return false;
            }
            if ((previous != null) && HasCrossingChild(previous, segment))
            {
                return false;
            }
            if ((next != null) && HasCrossingChild(next, segment))
            {
                return false;
            }
            // The limit is (item.depl + value) / 3, not item.depl plus a third of the value: depl
            // 50 with value 400 gives 150.
            if (IsOffsetFromParent(cell) && (cell.depl > ((item.depl + item.__n4a67ea199cc5ebeae717967a()) / 3f)))
            {
                return false;
            }
            if ((cell.bgrx != null) && ((cell.bgrx.bgrv != null) && (cell.depl > cell.bgrx.bgrv.depk)))
            {
                return false;
            }
            bool placed = false;
            // After a failed assignment ReflowLane passes false, so that segment can then be
            // placed only through the lookahead branch. That branch reports success even when next
            // does not qualify and nothing is flagged.
            if (assigned && !segment.ahsn && !IsBlocked(segment, item))
            {
                segment.ahsn = true;
                placed = true;
            }
            else if (next != null)
            {
                if ((next.__ncabe18caaef4f6f052977117() == 1) && !IsBlocked(next, item))
                {
                    next.ahsn = true;
                    segment.ahsn = true;
                }
                placed = true;
            }
            if (placed)
            {
                AssignSide(item, segment);
            }
            return placed;
        }
        return false;
    }

    /// <summary>
    /// Requires bgrx, its __n3485f871e89f42b8dcdedee0 object and that object's dkuq to exist, and
    /// then a cell more than 1 unit right of bgrx.depl.
    /// </summary>
    public static bool IsOffsetFromParent(Cell2 cell)
    {
        if (((cell.bgrx != null) && (cell.bgrx.__n3485f871e89f42b8dcdedee0() != null)) && (cell.bgrx.__n3485f871e89f42b8dcdedee0().dkuq != null))
        {
            return (cell.depl > (cell.bgrx.depl + 1f));
        }
        return false;
    }

    /// <summary>
    /// Both margins are capped at 90. With arxk 600, depl 50 and depk 520 this gives left 50, right
    /// 80 and width 470, so the centre band for the midpoint runs from 242.7 to 327.3.
    /// </summary>
    public static void AssignSide(IItem item, Segment segment)
    {
        double left = Math.Min(90.0, item.depl);
        double right = Math.Min(90.0, item.__n304b8abcaad789618468779e().arxk - item.depk);
        double width = (item.__n304b8abcaad789618468779e().arxk - left) - right;
        if (segment.depl > (left + (width * 0.1)))
        {
            if ((segment.depk < ((item.__n304b8abcaad789618468779e().arxk - right) - (width * 0.1))) && ((segment.__nf4f287d6f7dc873cf1055c1c() > (left + (width * 0.41))) && (segment.__nf4f287d6f7dc873cf1055c1c() < (left + (width * 0.59)))))
            {
                if (!((segment.__n22d2e779878a59fb397a68eb().__nbcbf3f083dea69b69197ad8e().__n4a82d78455b4af5cc46ef648() >= (segment.__n22d2e779878a59fb397a68eb().__nbcbf3f083dea69b69197ad8e().__n4a5c98caa10833eabc6f2187() * 2)) && !segment.__n22d2e779878a59fb397a68eb().__nbcbf3f083dea69b69197ad8e().__n57d25cc7864656c8d2c7e5ed()))
                {
                    segment.__n22d2e779878a59fb397a68eb().bgsl = Side.Upper;
                }
                // A segment inside the centre band returns here even when Upper is not set, so it
                // can never become Lower or Inner.
                return;
            }
        }
        // Lower needs a start beyond 20% of the width and an end within the last 10%. Inner is
        // tried only when that position test fails, not when the count test inside it fails.
        if ((segment.depl > (left + (width * 0.2))) && (segment.depk > ((item.__n304b8abcaad789618468779e().arxk - right) - (width * 0.1))))
        {
            if ((segment.__n22d2e779878a59fb397a68eb().__nbcbf3f083dea69b69197ad8e().__n4a82d78455b4af5cc46ef648() <= segment.__n22d2e779878a59fb397a68eb().__nbcbf3f083dea69b69197ad8e().__n6f7d99fbdb03de2c99400f4a()) && (segment.__n22d2e779878a59fb397a68eb().__n3485f871e89f42b8dcdedee0().dkuq == null))
            {
                segment.__n22d2e779878a59fb397a68eb().bgsl = Side.Lower;
            }
        }
        else if (Geometry.cdba(segment.__n22d2e779878a59fb397a68eb(), item))
        {
            segment.__n22d2e779878a59fb397a68eb().bgsl = Side.Inner;
        }
    }

    public static bool HasSingleChild(Lane lane)
    {
        return (lane.fkmq.dtzo == 1);
    }

    /// <summary>
    /// Stores in each lane's fkmz whether its fkmq holds exactly one entry.
    /// </summary>
    public static void UpdateLeafFlags(IItem item)
    {
        for (int i = 0; i < item.fewa.dtzo; i++)
        {
            Lane lane = (Lane) item.fewa[i];
            lane.fkmz = HasSingleChild(lane);
        }
    }

    /// <summary>
    /// Looks for a point in segment's cell list where the __n57e7ca371c21a99974e5d53b relation to
    /// other's cell switches on, where the previous cell lacks it and this one has it, and one of
    /// three further checks also holds. The scan starts at index 1, so a segment with fewer than
    /// two cells returns false.
    /// </summary>
    public static bool HasCrossingChild(Segment segment, Segment other)
    {
        Cell2 cell = other.__n22d2e779878a59fb397a68eb();
        for (int i = 1; i < segment.__n58fca94cf8251dc4a4d87f90().dtzo; i++)
        {
            if ((((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[i]).__n57e7ca371c21a99974e5d53b(cell) && !((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[i - 1]).__n57e7ca371c21a99974e5d53b(cell)) && ((((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[i]).__n50aacbf2b79665ec56597f0d(cell) || ((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[i]).__n7a3b0e12f26db619ea4f29b5(cell)) || ((Cell2) segment.__n58fca94cf8251dc4a4d87f90()[i]).__nc46e094e33bbecd5730ad87d(cell)))
            {
                return true;
            }
        }
        return false;
    }
}
