/// <summary>
/// Groups one or more SegmentNode spans into a rectangle, with Top kept as the larger vertical
/// value and Bottom the smaller, plus an ordered list of PriceBand links and a doubly linked chain
/// to neighbouring records. FromSpan seeds a record from a first span and the segment's last voice,
/// and IncludeSpan widens it. AddLink and InsertLink register links while UpdateExtremes keeps
/// LatestStartLink and EarliestEndLink current for ComputeExtent's padding rules. MoveTo, MergeInto
/// and MoveLinksTo fold this record's spans, links and bounds into another record, and CopyBoundsTo
/// splices that target into this record's forward place in the chain. The property and method
/// switches expose fields and members by numeric id and pass unknown ids to the base class.
/// </summary>
internal sealed class BindingInfo : NodeBase3 {
    /// <summary>
    /// Read only by ComputeExtent, which falls back to the first link's last marker offset when no
    /// gap padding was added.
    /// </summary>
    public bool UsesFallbackWidth;
    public bool IsBlank;
    public LayoutSegment Segment;
    public Staff Host;
    /// <summary>
    /// Set by FromSpan to the previous voice's Bottom minus this record's Top, e.g. 120 - 100 = 20;
    /// ComputeExtent adds all or half of it as padding.
    /// </summary>
    public double Gap;
    /// <summary>
    /// Counted twice in ComputeExtent, once for each side.
    /// </summary>
    public int Margin;
    /// <summary>
    /// PreviousChain and NextChain form a doubly linked chain; CopyBoundsTo is the only member here
    /// that rewires both directions.
    /// </summary>
    public BindingInfo PreviousChain;
    public BindingInfo NextChain;
    public int Slot;
    public bool IsOpenLeft;
    public bool HasHeader;
    public bool IsMarked;
    /// <summary>
    /// Holds PriceBand instances typed as object, so every read casts; order matters because links
    /// are paired by index and walked left to right.
    /// </summary>
    public ElementList3<object> Links;
    public int Rank;
    public bool IsForced;
    /// <summary>
    /// Link with the greatest Top seen by UpdateExtremes; EarliestEndLink is the one with the
    /// smallest Bottom. Neither is recomputed when Links is replaced through SetProperty.
    /// </summary>
    public PriceBand LatestStartLink;
    public PriceBand EarliestEndLink;
    public bool IsProcessed;
    /// <summary>
    /// Starts at Bottom and is lowered to the owner's bottom for header spans; see FromSpan and
    /// IncludeSpan.
    /// </summary>
    public double EffectiveEnd;
    public int State;
    /// <summary>
    /// The base gets BaseArgs.None and Initialize then sets every field itself.
    /// </summary>
    public BindingInfo(LayoutSegment segment) : base(BaseArgs.None) {
        Initialize(this, segment);
    }
    /// <summary>
    /// Resets all fields except Gap, Rank, IsForced and EffectiveEnd, and gives the record its own
    /// fresh empty Links list. Host stays null, so HasSameHost and HasSameHostAlt need Host
    /// assigned first.
    /// </summary>
    protected static void Initialize(BindingInfo info, LayoutSegment segment) {
        info.State = 0;
        NodeBase3.InitializeNode(info);
        info.Segment = segment;
        info.Host = null;
        info.Margin = 0;
        info.IsMarked = false;
        info.UsesFallbackWidth = false;
        info.PreviousChain = null;
        info.NextChain = null;
        info.IsBlank = false;
        info.Links = new ElementList3<object>();
        info.IsOpenLeft = false;
        info.HasHeader = false;
        info.LatestStartLink = null;
        info.EarliestEndLink = null;
        info.Slot = 0;
        info.IsProcessed = false;
    }
    /// <summary>
    /// Builds a record from a first span; Gap and the span order are read from segment.Voices as it
    /// stands at call time.
    /// </summary>
    public static BindingInfo FromSpan(SegmentNode span, LayoutSegment segment) {
        BindingInfo info = new BindingInfo(segment);
        info.Top = span.Top;
        // A blank level-0 span is capped at ExtentGroup.BaseSize of height: with Top 100, Bottom
        // 40 and BaseSize 12, Bottom becomes Max(88, 40) = 88.
        if (span.ComputeIsBlank() && span.GetStyle().GetLevel() == 0) {
            info.Bottom = System.Math.Max(span.Top - ExtentGroup.BaseSize, span.Bottom);
        } else {
            info.Bottom = span.Bottom;
        }
        info.Left = span.Left;
        info.Right = span.Right;
        // For a header span EffectiveEnd takes the smaller of the record's Bottom and the owner's
        // Bottom, e.g. Bottom 88 and owner Bottom 60 give 60.
        info.EffectiveEnd = info.Bottom;
        if (span.IsHeader) {
            info.EffectiveEnd = System.Math.Min(info.Bottom, span.Owner.Bottom);
        }
        // With no voices yet there is no previous bottom, so the gap is zero.
        if (segment.Voices.Count == 0) {
            info.Gap = 0d;
        } else {
            info.Gap = ((BindingInfo)segment.Voices[segment.Voices.Count - 1]).Bottom - info.Top;
        }
        // IsOpenLeft is set only for a header span whose owner is neither sealed nor suppressed;
        // HasHeader is set for any header span.
        if (span.IsHeader && !span.Owner.IsSealed && !span.Owner.IsSuppressed) {
            info.IsOpenLeft = true;
        }
        if (span.IsHeader) {
            info.HasHeader = true;
        }
        info.Spans.Add(span);
        // Passes the index of the segment's last voice, which is -1 when Voices is empty.
        span.SetOrder(segment.Voices.Count - 1);
        return info;
    }
    /// <summary>
    /// True only when the link has exactly one span, its first entry has a style and it has no
    /// NextNode; TryInsertBefore merges such links instead of inserting them.
    /// </summary>
    public static bool IsTrailingLink(PriceBand link) {
        if (link.Spans.Count != 1) {
            return false;
        }
        if (!link.GetFirstEntry().HasStyle()) {
            return false;
        }
        return link.NextNode == null;
    }
    /// <summary>
    /// TopBound and BottomBound, when present, override Top and Bottom: TopBound 150 with Bottom
    /// 100 gives 50.
    /// </summary>
    public double ComputeHeight() {
        double top = HasTopBound() ? TopBound.Value : Top;
        return top - (HasBottomBound() ? BottomBound.Value : Bottom);
    }
    public double GetEffectiveEnd() {
        return EffectiveEnd;
    }
    public void SetForced(bool forced) {
        IsForced = forced;
    }
    /// <summary>
    /// A forced record counts as unlinked even when it holds links, which turns off ComputeExtent's
    /// gap padding.
    /// </summary>
    public bool IsUnlinked() {
        return IsForced || GetLinks().Count == 0;
    }
    /// <summary>
    /// Skips flat links, such as those made by CreateGapLink, and returns null when every link is
    /// flat or there are none.
    /// </summary>
    public PriceBand FindFirstRealLink() {
        int index = 0;
        ElementList3<object> links = GetLinks();
        while (index < links.Count) {
            PriceBand link = (PriceBand)links[index];
            index++;
            if (!link.IsFlat) {
                return link;
            }
        }
        return null;
    }
    /// <summary>
    /// Makes a flat, zero-width link spanning this record's full Top to Bottom, placed horizontally
    /// at DoubleComparer.Average of the box's edges. position must be between 0 and the current
    /// link count.
    /// </summary>
    public PriceBand CreateGapLink(BoundingBox5 box, int position) {
        PriceBand link = new PriceBand();
        link.IsFlat = true;
        link.Group = position;
        link.Top = Top;
        link.Bottom = Bottom;
        link.Left = DoubleComparer.Average(box.Left, box.Right);
        link.Right = link.Left;
        link.EndGroup = link.Group;
        link.Depth = 0;
        // The neighbours are wired before InsertLink runs, because after insertion index position
        // would hold the new link itself and the old link there would be shifted one place.
        if (position > 0) {
            link.PreviousNode = (PriceBand)GetLinks()[position - 1];
            ((PriceBand)GetLinks()[position - 1]).NextNode = link;
        }
        // When position equals the count the link is appended and has no NextNode.
        if (position < GetLinks().Count) {
            link.NextNode = (PriceBand)GetLinks()[position];
            ((PriceBand)GetLinks()[position]).PreviousNode = link;
        }
        InsertLink(position, link);
        return link;
    }
    /// <summary>
    /// Horizontal bounds always widen; vertical bounds widen only for spans that are not blank
    /// level-0 ones, so unlike FromSpan such spans add no height at all.
    /// </summary>
    public void IncludeSpan(SegmentNode span) {
        Left = System.Math.Min(Left, span.Left);
        Right = System.Math.Max(Right, span.Right);
        if (!span.ComputeIsBlank() || span.GetStyle().GetLevel() != 0) {
            Top = System.Math.Max(Top, span.Top);
            Bottom = System.Math.Min(Bottom, span.Bottom);
        }
        // A header span replaces EffectiveEnd outright, discarding the earlier value; any other
        // span can only lower it.
        if (span.IsHeader) {
            EffectiveEnd = System.Math.Min(Bottom, span.Owner.Bottom);
            return;
        }
        EffectiveEnd = System.Math.Min(Bottom, EffectiveEnd);
    }
    /// <summary>
    /// Appends the same span objects to target without removing them here, so afterwards both
    /// records list them.
    /// </summary>
    public void CopySpansTo(BindingInfo target) {
        int index = 0;
        ElementList3<object> spans = Spans;
        while (index < spans.Count) {
            SegmentNode span = (SegmentNode)spans[index];
            index++;
            target.Spans.Add(span);
        }
    }
    /// <summary>
    /// Pairs links by index, so target must hold at least as many links as this record. Spans are
    /// copied first and bounds and chain links last.
    /// </summary>
    public void MergeInto(BindingInfo target, int mode, CompareOptions2 options) {
        CopySpansTo(target);
        ElementList3<object> links = GetLinks();
        for (int index = 0; index < links.Count; index++) {
            PriceBand sourceLink = (PriceBand)links[index];
            PriceBand targetLink = (PriceBand)target.GetLinks()[index];
            targetLink.MergeFrom(sourceLink, new Tolerance<bool>(false, true));
            // When both sides have waves, they are concatenated, markers pruned and the waves
            // merged again with the given mode and options.
            if (targetLink.Waves != null && sourceLink.Waves != null) {
                targetLink.Waves.Concat(sourceLink.Waves);
                targetLink.PruneMarkers();
                Merger2.MergeWaves(targetLink, mode, options);
            }
            // When only the source has waves, target takes the source's Waves and Markers objects
            // themselves.
            if (sourceLink.Waves != null && targetLink.Waves == null) {
                targetLink.Waves = sourceLink.Waves;
                targetLink.Markers = sourceLink.Markers;
            }
        }
        CopyBoundsTo(target);
    }
    /// <summary>
    /// Target's rectangle becomes the union of both: target Top 100, Bottom 80 with this Top 90,
    /// Bottom 60 gives Top 100, Bottom 60.
    /// </summary>
    public void CopyBoundsTo(BindingInfo target) {
        target.Top = System.Math.Max(target.Top, Top);
        target.Bottom = System.Math.Min(target.Bottom, Bottom);
        target.Left = System.Math.Min(target.Left, Left);
        target.Right = System.Math.Max(target.Right, Right);
        // Target takes this record's forward neighbour and that neighbour now points back at
        // target, so walking the chain skips this record; target's PreviousChain is left as it
        // was.
        target.NextChain = NextChain;
        if (target.NextChain != null) {
            target.NextChain.PreviousChain = target;
        }
    }
    /// <summary>
    /// Both bounds are cleared so that ComputeHeight on target uses the merged Top and Bottom
    /// rather than old overrides.
    /// </summary>
    public void MoveTo(BindingInfo target, bool moveLinks) {
        CopySpansTo(target);
        target.BottomBound = null;
        target.TopBound = null;
        if (moveLinks) {
            MoveLinksTo(target);
        }
        CopyBoundsTo(target);
    }
    /// <summary>
    /// Places each link by the first step that succeeds: merge into an overlapping target link,
    /// then insert before the first target link lying wholly to its right, then append at the end.
    /// </summary>
    public void MoveLinksTo(BindingInfo target) {
        int index = 0;
        ElementList3<object> links = GetLinks();
        while (index < links.Count) {
            PriceBand link = (PriceBand)links[index];
            index++;
            bool placed = TryAttachToLink(target, link);
            if (!placed) {
                placed = TryInsertBefore(target, link);
            }
            if (!placed) {
                AppendLink(target, link);
            }
        }
    }
    /// <summary>
    /// The first overlapping link in target's order absorbs this link; later overlapping links are
    /// not checked.
    /// </summary>
    public bool TryAttachToLink(BindingInfo target, PriceBand link) {
        int index = 0;
        ElementList3<object> links = target.GetLinks();
        while (index < links.Count) {
            PriceBand existing = (PriceBand)links[index];
            index++;
            if (link.Overlaps(existing)) {
                existing.MergeFrom(link, new Tolerance<bool>(false, true));
                UpdateExtremes(existing);
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// False when there is no previous node; otherwise asks whether the previous node's first entry
    /// has a style.
    /// </summary>
    public bool IsPrecededByTerminal(PriceBand link) {
        if (link.PreviousNode == null) {
            return false;
        }
        return link.PreviousNode.GetFirstEntry().HasStyle();
    }
    /// <summary>
    /// position counts the target links passed before the first one whose Left exceeds link.Right.
    /// With lefts 10, 40, 70 and link.Right 50 the link goes in at position 2. Returns false when
    /// no target link lies fully to its right.
    /// </summary>
    public bool TryInsertBefore(BindingInfo target, PriceBand link) {
        int position = 0;
        int index = 0;
        ElementList3<object> links = target.GetLinks();
        while (index < links.Count) {
            PriceBand existing = (PriceBand)links[index];
            index++;
            if (existing.Left > link.Right) {
                // A trailing link is folded into that right-hand neighbour instead of being
                // inserted; in both cases it is then bound to target.
                if (!IsTrailingLink(link)) {
                    target.InsertLink(position, link);
                } else {
                    existing.MergeFrom(link, new Tolerance<bool>(false, true));
                    UpdateExtremes(existing);
                }
                link.SetBinding(target);
                return true;
            }
            position++;
        }
        return false;
    }
    /// <summary>
    /// Goes through target.AddLink, so the link is bound to target and target's extremes are
    /// updated.
    /// </summary>
    public void AppendLink(BindingInfo target, PriceBand link) {
        target.AddLink(link);
    }
    /// <summary>
    /// IsTerminal and IsLeftmost both defer to the first link and return false when there are no
    /// links.
    /// </summary>
    public override bool IsTerminal() {
        if (GetLinks().Count == 0) {
            return false;
        }
        return ((PriceBand)GetLinks()[0]).IsTerminal();
    }
    public override bool IsLeftmost() {
        if (GetLinks().Count == 0) {
            return false;
        }
        return ((PriceBand)GetLinks()[0]).IsLeftmost();
    }
    public bool IsFirstInChain() {
        return PreviousChain == null;
    }
    public bool IsLastInChain() {
        return NextChain == null;
    }
    /// <summary>
    /// True when this record is Host's first voice; HasSameHostAlt checks Host's last voice. Host
    /// must not be null.
    /// </summary>
    public bool HasSameHost() {
        return Host.FirstVoice() == this;
    }
    public bool HasSameHostAlt() {
        return Host.LastVoice() == this;
    }
    /// <summary>
    /// Unlike GetFirstRegion, these link and span getters make no empty check and need at least one
    /// element.
    /// </summary>
    public PriceBand GetFirstLink() {
        return (PriceBand)GetLinks()[0];
    }
    public PriceBand GetLastLink() {
        ElementList3<object> links = GetLinks();
        return (PriceBand)links[links.Count - 1];
    }
    public SegmentNode GetFirstSpan() {
        return (SegmentNode)Spans[0];
    }
    public SegmentNode GetLastSpan() {
        return (SegmentNode)Spans[Spans.Count - 1];
    }
    /// <summary>
    /// Return the first link's StartRegion or the last link's EndRegion, or null when there are no
    /// links.
    /// </summary>
    public SaveState GetFirstRegion() {
        if (Links.Count <= 0) {
            return null;
        }
        return ((PriceBand)Links[0]).StartRegion;
    }
    public SaveState GetLastRegion() {
        if (Links.Count <= 0) {
            return null;
        }
        return GetLastLink().EndRegion;
    }
    /// <summary>
    /// Returns the index given by Links.Add; unlike InsertLink it does not set the link's Ordinal.
    /// </summary>
    public int AddLink(PriceBand link) {
        link.SetBinding(this);
        UpdateExtremes(link);
        return Links.Add(link);
    }
    /// <summary>
    /// Comparisons are strict, so on ties the earlier link is kept: tops 50, 70, 70 leave the
    /// second link as LatestStartLink.
    /// </summary>
    public void UpdateExtremes(PriceBand link) {
        if (LatestStartLink == null) {
            LatestStartLink = link;
        } else if (link.Top > LatestStartLink.Top) {
            LatestStartLink = link;
        }
        if (EarliestEndLink == null) {
            EarliestEndLink = link;
            return;
        }
        if (link.Bottom < EarliestEndLink.Bottom) {
            EarliestEndLink = link;
        }
    }
    /// <summary>
    /// Sets Ordinal to position; the links that shift right keep their old Ordinal values.
    /// </summary>
    public void InsertLink(int position, PriceBand link) {
        link.SetBinding(this);
        link.Ordinal = position;
        UpdateExtremes(link);
        Links.Insert(position, link);
    }
    public int GetRank() {
        return Rank;
    }
    public int SetRank(int rank) {
        Rank = rank;
        return rank;
    }
    /// <summary>
    /// Counts only non-flat links, so links made by CreateGapLink are excluded.
    /// </summary>
    public int CountRealLinks() {
        int count = 0;
        int index = 0;
        ElementList3<object> links = Links;
        while (index < links.Count) {
            PriceBand link = (PriceBand)links[index];
            index++;
            if (!link.IsFlat) {
                count++;
            }
        }
        return count;
    }
    public ElementList3<object> GetLinks() {
        return Links;
    }
    /// <summary>
    /// False for null; true only when this record's size is strictly larger than the span's.
    /// </summary>
    public bool IsLongerThan(SegmentNode span) {
        if (span == null) {
            return false;
        }
        if (GetSize() > span.GetSize()) {
            return true;
        }
        GetSize();
        span.GetSize();
        return false;
    }
    public bool HasMoreLinksThan(int count) {
        return Links.Count > count;
    }
    /// <summary>
    /// Walks consecutive link pairs from start and measures each gap. The first gap becomes the
    /// reference and each later gap counts only if it is within 5 percent of that reference. The
    /// run ends at the first pair that fails a check, and the reference gap is added once if any
    /// later gap counted.
    /// </summary>
    public int CountMergeableLinks(int start) {
        const int tolerancePercent = 5;
        double reference = 0d;
        int count = 0;
        bool keepReference = true;
        int total = GetLinks().Count;
        for (int index = start; index < total; index++) {
            PriceBand link = (PriceBand)GetLinks()[index];
            // A run stops at a leftmost, non-mergeable, caption, heading or flat link, or at the
            // last link, which has no next link to pair with.
            if (link.IsLeftmost() || !link.GetStyle().AllowsMerge() || link.IsCaption() || link.IsHeading() || link.IsFlat || index >= GetLinks().Count - 1) {
                break;
            }
            PriceBand next = (PriceBand)GetLinks()[index + 1];
            if (!next.GetStyle().CanContinue()) {
                break;
            }
            double distance = link.DistanceTo(next);
            // A link whose last entry ends with a mark has its gap widened by LineMerger's
            // threshold for that entry's width. From then on the reference follows the latest
            // accepted gap instead of staying fixed at the first one.
            if (link.GetLastEntry().GetEndsWithMark()) {
                distance += LineMerger.ComputeThreshold(link.GetLastEntry().ComputeWidth());
                keepReference = false;
            }
            next.GetFirstEntry().GetEndsWithMark();
            // Gaps wider than six times the link's peak height end the run, e.g. peak height 3
            // allows gaps up to 18.
            if (distance > link.GetPeakHeight() * 6d) {
                break;
            }
            // Example: gaps 10, 10.2 and 30 give a reference of 10, one count for 10.2 if
            // IsWithinPercent accepts it, a stop at 30 and a result of 2. A single qualifying pair
            // returns 0.
            if (index == start) {
                reference = distance;
            } else {
                if (!DoubleComparer.IsWithinPercent(reference, distance, tolerancePercent)) {
                    break;
                }
                count++;
                if (!keepReference) {
                    reference = distance;
                }
            }
        }
        if (count > 0) {
            count++;
        }
        return count;
    }
    /// <summary>
    /// Uses link summaries, or span texts when there are no links, each followed by the same
    /// separator from the string table.
    /// </summary>
    public string FormatSummary(Tolerance<bool> options) {
        string text = string.Empty;
        if (Links.Count != 0) {
            for (int index = 0; index < Links.Count; index++) {
                PriceBand link = (PriceBand)Links[index];
                text = ValueConverter2.Concat(text, ValueConverter2.Concat(link.GetSummary(), StringTable5.Lookup(-844871914)));
            }
        } else {
            for (int index = 0; index < Spans.Count; index++) {
                SegmentNode span = (SegmentNode)Spans[index];
                text = ValueConverter2.Concat(text, ValueConverter2.Concat(span.GetText(), StringTable5.Lookup(-844871914)));
            }
        }
        // When options holds true only the item text is returned; otherwise Left, Right, Top and
        // Bottom are appended with labels from the string table.
        if (options.HasValue && ValueConverter2.AreEqual(options.GetValue(), true)) {
            return text;
        }
        string bounds = ValueConverter2.Concat(StringTable5.Lookup(-843724096), ValueConverter2.ToText(Left));
        bounds = ValueConverter2.Concat(bounds, StringTable5.Lookup(-843724073));
        bounds = ValueConverter2.Concat(bounds, ValueConverter2.ToText(Right));
        bounds = ValueConverter2.Concat(bounds, StringTable5.Lookup(-843724066));
        bounds = ValueConverter2.Concat(bounds, ValueConverter2.ToText(Top));
        bounds = ValueConverter2.Concat(bounds, StringTable5.Lookup(-843724059));
        bounds = ValueConverter2.Concat(bounds, ValueConverter2.ToText(Bottom));
        return ValueConverter2.Concat(text, bounds);
    }
    /// <summary>
    /// Concatenates the summaries of at most the first three links with no separator; returns an
    /// empty string when there are no links.
    /// </summary>
    public string GetLabelPrefix() {
        string text = string.Empty;
        int remaining = 3;
        int index = 0;
        ElementList3<object> links = Links;
        while (index < links.Count) {
            PriceBand link = (PriceBand)links[index];
            index++;
            text = ValueConverter2.Concat(text, link.GetSummary());
            remaining--;
            if (remaining == 0) {
                break;
            }
        }
        return text;
    }
    /// <summary>
    /// Adds padding only for a linked record and relies on LatestStartLink and EarliestEndLink
    /// being set, which AddLink and InsertLink ensure.
    /// </summary>
    public int ComputeExtent() {
        double extra = 0d;
        if (!IsUnlinked()) {
            // Top-side padding applies only when LatestStartLink's EndKind is the very
            // Alignment6.LegacyProtocol instance, no TopBound is set and a linked previous record
            // exists. It adds the full Gap if that record's EarliestEndLink has code 6 and half of
            // it otherwise.
            if (object.ReferenceEquals(LatestStartLink.EndKind, Alignment6.LegacyProtocol) && !HasTopBound() && !IsFirstInChain() && !PreviousChain.IsUnlinked()) {
                if (PreviousChain.EarliestEndLink.EndKind.Code == 6) {
                    extra += Gap;
                } else {
                    extra += Gap / 2d;
                }
            }
            // Bottom-side padding, with no BottomBound set: a linked next record whose
            // LatestStartLink has code 3 adds half of the next record's Gap, code 5 adds this
            // record's full Gap and other codes add nothing. The last record in a chain adds half
            // its own Gap.
            if (object.ReferenceEquals(EarliestEndLink.EndKind, Alignment6.LegacyProtocol)) {
                if (!IsLastInChain()) {
                    if (!HasBottomBound() && !NextChain.IsUnlinked()) {
                        int code = NextChain.LatestStartLink.EndKind.Code;
                        if (code == 3) {
                            extra += NextChain.Gap / 2d;
                        } else if (code == 5) {
                            extra += Gap;
                        }
                    }
                } else if (!HasBottomBound()) {
                    extra += Gap / 2d;
                }
            }
        }
        // Only when no padding was added is the first link's last marker Offset used instead, and
        // only if UsesFallbackWidth is set and that link has markers.
        if (extra == 0d && UsesFallbackWidth && GetFirstLink().Markers.Count > 0) {
            extra = GetFirstLink().GetLastMarker().Offset;
        }
        // Example: size 40.3, extra 5 and Margin 2 give floor(45.3) + 4 + 1 = 50.
        return (int)System.Math.Floor(GetSize() + extra) + Margin * 2 + 1;
    }
    /// <summary>
    /// Integer fields truncate through the cast, so 3.9 stores 3; the value passed in is returned
    /// unchanged.
    /// </summary>
    public override double SetNumericProperty(string name, int id, double value, bool flag) {
        switch (id) {
        case 1108154633:
            State = (int)value;
            return value;
        case 116883706:
            Rank = (int)value;
            return value;
        case 269704935:
            Gap = value;
            return value;
        case 1433132226:
            EffectiveEnd = value;
            return value;
        case 1414047962:
            SetRank((int)value);
            return value;
        case 1853678556:
            Slot = (int)value;
            return value;
        case 1895036183:
            Margin = (int)value;
            return value;
        default:
            return base.SetNumericProperty(name, id, value, flag);
        }
    }
    /// <summary>
    /// Reference values are cast directly, so a value of the wrong type throws
    /// InvalidCastException. Setting either chain field here does not update the other record's
    /// back-pointer, unlike CopyBoundsTo.
    /// </summary>
    public override object SetProperty(string name, int id, object value, bool flag) {
        switch (id) {
        case 343239919:
            IsProcessed = ValueConverter2.ToBool(value);
            return value;
        case 492145229:
            EarliestEndLink = (PriceBand)value;
            return value;
        case 807357111:
            LatestStartLink = (PriceBand)value;
            return value;
        case 207609411:
            IsForced = ValueConverter2.ToBool(value);
            return value;
        case 116883706:
            Rank = ValueConverter2.ToInt(value);
            return value;
        case 594748865:
            HasHeader = ValueConverter2.ToBool(value);
            return value;
        case 658500337:
            IsOpenLeft = ValueConverter2.ToBool(value);
            return value;
        case 173134521:
            NextChain = (BindingInfo)value;
            return value;
        case 269704935:
            Gap = ValueConverter2.ToDouble(value);
            return value;
        case 859090836:
            Segment = (LayoutSegment)value;
            return value;
        case 1108154633:
            State = ValueConverter2.ToInt(value);
            return value;
        case 1433132226:
            EffectiveEnd = ValueConverter2.ToDouble(value);
            return value;
        case 1136675985:
            Links = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)value);
            return value;
        case 2024628727:
            IsMarked = ValueConverter2.ToBool(value);
            return value;
        case 1414047962:
            SetRank(ValueConverter2.ToInt(value));
            return value;
        case 1853678556:
            Slot = ValueConverter2.ToInt(value);
            return value;
        case 1781384696:
            PreviousChain = (BindingInfo)value;
            return value;
        case 1895036183:
            Margin = ValueConverter2.ToInt(value);
            return value;
        case 891511447:
            Host = (Staff)value;
            return value;
        case 1504773667:
            IsBlank = ValueConverter2.ToBool(value);
            return value;
        case 1608599866:
            UsesFallbackWidth = ValueConverter2.ToBool(value);
            return value;
        default:
            return base.SetProperty(name, id, value, flag);
        }
    }
    /// <summary>
    /// Ids that name methods return a PropertyAccessor carrying this record, a name from the string
    /// table and the same id that InvokeMethod dispatches on; the other ids return field or
    /// computed values.
    /// </summary>
    public override object GetProperty(string name, int id, bool forWrite, bool deep, bool evaluate) {
        switch (id) {
        case 272147634:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724154), 272147634);
        case 946786476:
            return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
        case 150258088:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723961), 150258088);
        case 1108154633:
            return State;
        case 446109896:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723926), 446109896);
        case 564590581:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723910), 564590581);
        case 665330043:
            return new PropertyAccessor(this, StringTable5.Lookup(-845001575), 665330043);
        case 807394259:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723845), 807394259);
        case 269634495:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721633), 269634495);
        case 688045771:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721717), 688045771);
        case 85512599:
            return new PropertyAccessor(this, StringTable5.Lookup(-843730982), 85512599);
        case 74831868:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721693), 74831868);
        case 79389676:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721524), 79389676);
        case 92683961:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721477), 92683961);
        case 221081545:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721590), 221081545);
        case 145030822:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721565), 145030822);
        case 426287638:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721350), 426287638);
        case 458969515:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721427), 458969515);
        case 942568103:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721276), 942568103);
        case 343239919:
            return IsProcessed;
        case 492145229:
            return EarliestEndLink;
        case 807357111:
            return LatestStartLink;
        case 207609411:
            return IsForced;
        case 116883706:
            return Rank;
        case 479498718:
            return ComputeHeight();
        case 594748865:
            return HasHeader;
        case 658500337:
            return IsOpenLeft;
        case 173134521:
            return NextChain;
        case 783808312:
            return GetLastLink();
        case 442400210:
            return GetFirstLink();
        case 829544700:
            return HasSameHostAlt();
        case 914215542:
            return HasSameHost();
        case 580039540:
            return IsFirstInChain();
        case 269704935:
            return Gap;
        case 891511447:
            return Host;
        case 859090836:
            return Segment;
        case 1351559943:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724053), 1351559943);
        case 1489507425:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724142), 1489507425);
        case 1320687343:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723948), 1320687343);
        case 1689260029:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724005), 1689260029);
        case 1514342641:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723991), 1514342641);
        case 1584086945:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723833), 1584086945);
        case 2113561699:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723815), 2113561699);
        case 1430088946:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723797), 1430088946);
        case 1872585865:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723898), 1872585865);
        case 1546167535:
            return new PropertyAccessor(this, StringTable5.Lookup(-843726549), 1546167535);
        case 1913691991:
            return new PropertyAccessor(this, StringTable5.Lookup(-843729053), 1913691991);
        case 1674685249:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723886), 1674685249);
        case 1539461545:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723857), 1539461545);
        case 1451697975:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721614), 1451697975);
        case 2078415748:
            return new PropertyAccessor(this, StringTable5.Lookup(-843731156), 2078415748);
        case 1777436310:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721680), 1777436310);
        case 1204790228:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721489), 1204790228);
        case 2126449235:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722966), 2126449235);
        case 1366683430:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721544), 1366683430);
        case 1836460274:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721391), 1836460274);
        case 1717602485:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721363), 1717602485);
        case 1605068346:
            return new PropertyAccessor(this, StringTable5.Lookup(-843737964), 1605068346);
        case 1779985734:
            return new PropertyAccessor(this, StringTable5.Lookup(-843721441), 1779985734);
        case 2143383778:
            return GetEffectiveEnd();
        case 1433132226:
            return EffectiveEnd;
        case 1136675985:
            return Links;
        case 2024628727:
            return IsMarked;
        case 1414047962:
            return GetRank();
        case 1853678556:
            return Slot;
        case 1781384696:
            return PreviousChain;
        case 1468643430:
            return GetLastSpan();
        case 1805685760:
            return GetFirstSpan();
        case 1374173870:
            return IsLastInChain();
        case 1895036183:
            return Margin;
        case 1504773667:
            // With evaluate set this id reports IsUnlinked(); otherwise it reports the stored
            // IsBlank field.
            return evaluate ? IsUnlinked() : IsBlank;
        case 1608599866:
            return UsesFallbackWidth;
        case 1458420849:
            return GetLinks();
        default:
            return base.GetProperty(name, id, forWrite, deep, evaluate);
        }
    }
    /// <summary>
    /// Covers only the numeric fields and computed values; every other id goes to the base class.
    /// </summary>
    public override double GetNumericProperty(string name, int id, bool forWrite, bool deep) {
        switch (id) {
        case 1108154633:
            return State;
        case 116883706:
            return Rank;
        case 479498718:
            return ComputeHeight();
        case 269704935:
            return Gap;
        case 2143383778:
            return GetEffectiveEnd();
        case 1433132226:
            return EffectiveEnd;
        case 1414047962:
            return GetRank();
        case 1853678556:
            return Slot;
        case 1895036183:
            return Margin;
        default:
            return base.GetNumericProperty(name, id, forWrite, deep);
        }
    }
    /// <summary>
    /// Arguments are taken by position and cast or converted, so callers must supply them in the
    /// member's order. A missing optional FormatSummary argument becomes null before wrapping.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args) {
        switch (id) {
        case 85512599:
        case 2078415748:
            return ValueConverter2.InvokeByName(this, name, args);
        case 272147634:
            return GetLabelPrefix();
        case 946786476:
            return FormatSummary(Tolerance<object>.From<bool>(args.Length > 0 ? args[0] : null));
        case 150258088:
            return HasMoreLinksThan(ValueConverter2.ToInt(args[0]));
        case 1320687343:
            return IsLongerThan((SegmentNode)args[0]);
        case 446109896:
            return GetLinks();
        case 564590581:
            return CountRealLinks();
        case 665330043:
            InsertLink(ValueConverter2.ToInt(args[0]), (PriceBand)args[1]);
            return null;
        case 807394259:
            return HasSameHostAlt();
        case 269634495:
            return HasSameHost();
        case 688045771:
            return IsFirstInChain();
        case 74831868:
            AppendLink((BindingInfo)args[0], (PriceBand)args[1]);
            return null;
        case 79389676:
            return IsPrecededByTerminal((PriceBand)args[0]);
        case 1204790228:
            return TryAttachToLink((BindingInfo)args[0], (PriceBand)args[1]);
        case 92683961:
            MoveLinksTo((BindingInfo)args[0]);
            return null;
        case 221081545:
            CopyBoundsTo((BindingInfo)args[0]);
            return null;
        case 145030822:
            MergeInto((BindingInfo)args[0], ValueConverter2.ToInt(args[1]), (CompareOptions2)args[2]);
            return null;
        case 426287638:
            return FindFirstRealLink();
        case 458969515:
            return GetEffectiveEnd();
        case 942568103:
            return ComputeHeight();
        case 1351559943:
            return ComputeExtent();
        case 1489507425:
            return CountMergeableLinks(ValueConverter2.ToInt(args[0]));
        case 1689260029:
            return SetRank(ValueConverter2.ToInt(args[0]));
        case 1514342641:
            return GetRank();
        case 1584086945:
            UpdateExtremes((PriceBand)args[0]);
            return null;
        case 2113561699:
            return AddLink((PriceBand)args[0]);
        case 1430088946:
            return GetLastRegion();
        case 1872585865:
            return GetFirstRegion();
        case 1546167535:
            return GetLastSpan();
        case 1913691991:
            return GetFirstSpan();
        case 1674685249:
            return GetLastLink();
        case 1539461545:
            return GetFirstLink();
        case 1451697975:
            return IsLastInChain();
        case 1777436310:
            return TryInsertBefore((BindingInfo)args[0], (PriceBand)args[1]);
        case 2126449235:
            MoveTo((BindingInfo)args[0], ValueConverter2.ToBool(args[1]));
            return null;
        case 1366683430:
            CopySpansTo((BindingInfo)args[0]);
            return null;
        case 1836460274:
            IncludeSpan((SegmentNode)args[0]);
            return null;
        case 1717602485:
            return CreateGapLink((BoundingBox5)args[0], ValueConverter2.ToInt(args[1]));
        case 1605068346:
            return IsUnlinked();
        case 1779985734:
            SetForced(ValueConverter2.ToBool(args[0]));
            return null;
        default:
            return base.InvokeMethod(name, id, args);
        }
    }
    /// <summary>
    /// Adds thirty-two names from the string table before the base class adds its own.
    /// </summary>
    public override void RegisterPropertyNames(ElementList3<string> names) {
        names.Add(StringTable5.Lookup(-843721253));
        names.Add(StringTable5.Lookup(-843721229));
        names.Add(StringTable5.Lookup(-843721330));
        names.Add(StringTable5.Lookup(-843721319));
        names.Add(StringTable5.Lookup(-843721287));
        names.Add(StringTable5.Lookup(-843721144));
        names.Add(StringTable5.Lookup(-843740881));
        names.Add(StringTable5.Lookup(-843721126));
        names.Add(StringTable5.Lookup(-845001579));
        names.Add(StringTable5.Lookup(-843721108));
        names.Add(StringTable5.Lookup(-843721211));
        names.Add(StringTable5.Lookup(-843721200));
        names.Add(StringTable5.Lookup(-843721182));
        names.Add(StringTable5.Lookup(-843733599));
        names.Add(StringTable5.Lookup(-843721165));
        names.Add(StringTable5.Lookup(-843721022));
        names.Add(StringTable5.Lookup(-843721005));
        names.Add(StringTable5.Lookup(-843723549));
        names.Add(StringTable5.Lookup(-843730740));
        names.Add(StringTable5.Lookup(-843720988));
        names.Add(StringTable5.Lookup(-843720971));
        names.Add(StringTable5.Lookup(-843721083));
        names.Add(StringTable5.Lookup(-843721059));
        names.Add(StringTable5.Lookup(-843721036));
        names.Add(StringTable5.Lookup(-843720895));
        names.Add(StringTable5.Lookup(-843720867));
        names.Add(StringTable5.Lookup(-843732390));
        names.Add(StringTable5.Lookup(-843725850));
        names.Add(StringTable5.Lookup(-843720854));
        names.Add(StringTable5.Lookup(-843737587));
        names.Add(StringTable5.Lookup(-843723397));
        names.Add(StringTable5.Lookup(-843720953));
        base.RegisterPropertyNames(names);
    }
}
