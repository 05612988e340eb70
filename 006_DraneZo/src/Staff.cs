/// <summary>
/// Staff keeps an ordered list of layout columns (Points, BoundingBox5 boxes) and a list of voices
/// (BindingInfo), whose notes (PriceBand) line up with those columns by index. Its methods add or
/// insert columns and matching notes in every voice, size columns from level-1 notes, and fill gaps
/// so its columns line up with another staff's. AttachTo merges one staff into another in a fixed
/// order: clear pending state, sync columns, link and move voices, then remove the source from its
/// segment. Fields and methods are also reachable through integer-hash dispatch. The file also
/// holds PanelState, a plain holder of view, controller and dirty flag, and ChunkWriter, which
/// writes count-prefixed bit-packed records through a BitWriter3.
/// </summary>
internal class Staff : RangeNode3 {
    public ElementList3<object> Points;
    public ElementList3<object> Voices;
    public LayoutSegment Segment;
    public Dimensions3 Frame;
    public Staff Previous;
    public Staff Next;
    public int Multiplicity;
    public double Spacing;
    public bool IsLocked;
    public bool PendingUpdate;
    public double Gap;
    public double Shift;
    public Dimensions3 Anchor;
    /// <summary>
    /// The base constructor gets an empty argument set; all real setup happens in InitializeStaff,
    /// so subclasses can reuse the same defaults.
    /// </summary>
    public Staff (LayoutSegment segment) : base(BaseArgs.Empty) {
        InitializeStaff(this, segment);
    }
    /// <summary>
    /// RangeNode3.Initialize runs first so the staff-specific defaults set afterwards are not
    /// overwritten by base setup; both horizontal edges start at -1, Multiplicity at 1 and Spacing
    /// at 36.
    /// </summary>
    protected static void InitializeStaff (Staff staff, LayoutSegment segment) {
        RangeNode3.Initialize(staff);
        staff.Segment = segment;
        staff.Right = -1d;
        staff.Left = -1d;
        staff.Voices = new ElementList3<object> ();
        staff.Points = new ElementList3<object> ();
        staff.Gap = 0d;
        staff.Shift = 0d;
        staff.IsLocked = false;
        staff.Anchor = null;
        staff.Previous = null;
        staff.Next = null;
        staff.Multiplicity = 1;
        staff.Spacing = 36d;
        staff.PendingUpdate = false;
        staff.Frame = null;
    }
    public virtual bool HasAnchor() {
        return Anchor != null;
    }
    /// <summary>
    /// Needs at least one point: with an empty list the index becomes -1.
    /// </summary>
    public virtual BoundingBox5 LastPoint() {
        return (BoundingBox5) Points [Points.Count - 1];
    }
    /// <summary>
    /// Needs at least one voice; LinkTo, ResetTopLinks and ClearPendingUpdate all call this without
    /// checking Voices.Count.
    /// </summary>
    public virtual BindingInfo FirstVoice() {
        return (BindingInfo) Voices [0];
    }
    public virtual BindingInfo LastVoice() {
        return (BindingInfo) Voices [Voices.Count - 1];
    }
    /// <summary>
    /// Appends one new box per recursive call until the list is long enough, each built from the
    /// same arguments, then returns the box at index. Example: with 2 points and index 4, three
    /// boxes are appended (positions 2, 3, 4) and the one at 4 is returned. Note that height is not
    /// passed to the constructor but set afterwards, and top and bottom go in the constructor's
    /// last two places.
    /// </summary>
    public virtual BoundingBox5 GetOrAddPoint(int index, double left, double right, double height, double top, double bottom) {
        if (Points.Count <= index) {
            BoundingBox5 point = new BoundingBox5(left, right, top, bottom);
            point.Height = height;
            Points.Add(point);
            return GetOrAddPoint(index, left, right, height, top, bottom);
        }
        return (BoundingBox5) Points [index];
    }
    /// <summary>
    /// For every level-1 note in every voice, works out a width and widens the column whose index
    /// equals the note's Group; columns are never narrowed. Points must already hold an entry for
    /// every Group used, or the lookup fails.
    /// </summary>
    public virtual void ComputeSpacing() {
        PriceBand note;
        double width = 0d;
        int voiceIndex = 0;
        int noteIndex, group;
        ElementList3<object> voices = Voices;
        while (voiceIndex < voices.Count) {
            ElementList3<object> notes;
            BindingInfo voice = (BindingInfo) voices [voiceIndex];
            voiceIndex++;
            noteIndex = 0;
            notes = voice.GetNotes();
            while (noteIndex < notes.Count) {
                note = (PriceBand) notes [noteIndex];
                noteIndex++;
                group = note.Group;
                if (note.GetLevel() == 1) {
                    width = note.ToBounds().GetWidth();
                    // The extra span is added only when the note has no edge and its next note
                    // exists, has no right anchor, sits in the very next group, carries markers,
                    // is also level 1, and starts with neither Leading nor Trailing (compared by
                    // reference through the object casts).
                    if (!note.HasAnyEdge() && note.NextNode != null && !note.NextNode.HasRightAnchor() && note.Group == note.NextNode.Group - 1 && note.NextNode.Markers.Count > 0 && note.NextNode.GetLevel() == 1 && (object) note.NextNode.StartKind != (object) Alignment6.Leading && (object) note.NextNode.StartKind != (object) Alignment6.Trailing) {
                        // Example: span length 30, effective extra 4 and next inset width 6 add
                        // 20, so a bounds width of 12 becomes 32.
                        width += note.GetSpanLength() - note.GetEffectiveExtra() - note.NextNode.GetInsetWidth();
                    }
                    // A final note with markers and no edge gets a fixed 5 units of extra room.
                    if (!note.HasAnyEdge() && note.NextNode == null && note.Markers.Count > 0) {
                        width += 5d;
                    }
                    // Only a wider value is written, and it goes to both Height and Width of the
                    // column box, so the two stay equal after any update made here.
                    if (((BoundingBox5) Points [group]).Width < width) {
                        ((BoundingBox5) Points [group]).Height = width;
                        ((BoundingBox5) Points [group]).Width = width;
                    }
                }
            }
        }
    }
    /// <summary>
    /// The new column takes this staff's Top and Bottom, is inserted into Points at index, and each
    /// voice inserts a matching note there; those notes get Ordinal equal to index and are marked
    /// pinned and flat, so UpdateExtents ignores them.
    /// </summary>
    public virtual void InsertPoint(int index, double left, double right) {
        int voiceIndex;
        PriceBand note;
        BoundingBox5 point = new BoundingBox5(left, right, Top, Bottom);
        Points.Insert(index, point);
        voiceIndex = 0;
        ElementList3<object> voices = Voices;
        while (voiceIndex < voices.Count) {
            BindingInfo voice = (BindingInfo) voices [voiceIndex];
            voiceIndex++;
            note = voice.InsertNoteAt(point, index);
            note.Ordinal = index;
            note.IsPinned = true;
            note.IsFlat = true;
        }
    }
    /// <summary>
    /// Inserts a flat placeholder note at index + offset in every voice, spanning the given box
    /// horizontally and the voice vertically, then bumps the Ordinal of every note after it by one.
    /// Points itself is not changed.
    /// </summary>
    public virtual void ShiftNotes(BoundingBox5 point, int index, int offset) {
        BindingInfo voice;
        PriceBand note;
        int voiceIndex = 0;
        int noteIndex;
        ElementList3<object> voices = Voices;
        while (voiceIndex < voices.Count) {
            voice = (BindingInfo) voices [voiceIndex];
            voiceIndex++;
            note = new PriceBand();
            note.Right = point.Right;
            note.Left = point.Left;
            note.Top = voice.Top;
            note.Bottom = voice.Bottom;
            note.IsFlat = true;
            voice.InsertNote(index + offset, note);
            int position = index + offset;
            // The loop starts one past the inserted note. Example: inserting at 2 into a voice
            // that then holds 6 notes raises the Ordinal of notes 3, 4 and 5.
            if (position < voice.GetNotes().Count + 1) {
                noteIndex = position + 1;
                int current;
                int count = voice.GetNotes().Count;
                while (noteIndex < count) {
                    current = noteIndex++;
                    ElementList3<object> targets = voice.GetNotes();
                    ElementList3<object> sources = voice.GetNotes();
                    ((PriceBand) targets [current]).Ordinal = ((PriceBand) sources [current]).Ordinal + 1;
                }
            }
        }
    }
    /// <summary>
    /// Walks this staff's columns while shift counts the placeholders inserted so far, so own
    /// column i is compared with the other's column i + shift. When that column ends left of where
    /// own column i starts, it has no match here, so a placeholder is inserted at that position.
    /// Example: own columns [10-20],[40-50] and other's [10-20],[25-35],[40-50]: at i=1, 35 &lt;
    /// 40, so a placeholder goes in at 1 and shift becomes 1. At most one placeholder is added per
    /// own column, and other.Points must be long enough for every i + shift.
    /// </summary>
    public virtual void AlignTo(Staff other) {
        int shift = 0;
        int index = 0;
        int current;
        ElementList3<object> points = Points;
        while (index < points.Count) {
            BoundingBox5 point = (BoundingBox5) points [index];
            current = index++;
            if (((BoundingBox5) other.Points [current + shift]).Right < point.Left) {
                ShiftNotes((BoundingBox5) other.Points [current + shift], current, shift);
                shift++;
            }
        }
    }
    /// <summary>
    /// Acts only on the other staff: when its update is pending, both pending flags are cleared
    /// before the first voice's main note goes to Merger.Process.
    /// </summary>
    public virtual void ClearPendingUpdate(Staff other) {
        if (other.PendingUpdate) {
            other.PendingUpdate = false;
            other.FirstVoice().IsPending = false;
            Merger.Process(other.FirstVoice().GetMainNote());
        }
    }
    /// <summary>
    /// When this staff has more columns, other takes this Points list, and any of other's voices
    /// with exactly one note has its main note's level set to the new column count. The second
    /// check runs after that assignment, so when the first branch ran the counts are equal and
    /// AlignTo is skipped; AlignTo runs only when other has more columns.
    /// </summary>
    public virtual void SyncPoints(Staff other) {
        if (Points.Count > other.Points.Count) {
            other.Points = Points;
            int voiceIndex = 0;
            ElementList3<object> voices = other.Voices;
            while (voiceIndex < voices.Count) {
                BindingInfo voice = (BindingInfo) voices [voiceIndex];
                voiceIndex++;
                if (voice.GetNotes().Count == 1) {
                    voice.GetMainNote().SetLevel(other.Points.Count);
                }
            }
        }
        if (other.Points.Count > Points.Count) {
            AlignTo(other);
        }
    }
    /// <summary>
    /// Links this staff's first voice to other's last voice in both directions, pairs vertically
    /// overlapping notes of those two voices, then moves every voice of this staff down by a common
    /// offset and appends it to other's voices.
    /// </summary>
    public virtual void LinkTo(Staff other) {
        int lowerIndex, upperIndex, voiceIndex, noteIndex;
        PriceBand note, lower, upper;
        BindingInfo voice;
        BlockNode plot = Segment.GetPlot();
        // Offset example: other.Bottom 200, plot Offset 30 and plot top 10 give 200 - 20 - 30 + 10
        // = 160, which is added to every note's Top and Bottom below.
        double shift = other.Bottom - 20d - plot.Offset + plot.GetTop();
        FirstVoice().JoinedVoice = other.LastVoice();
        other.LastVoice().JoinTarget = FirstVoice();
        lowerIndex = 0;
        ElementList3<object> lowerNotes = other.LastVoice().GetNotes();
        ElementList3<object> upperNotes;
        while (lowerIndex < lowerNotes.Count) {
            lower = (PriceBand) lowerNotes [lowerIndex];
            lowerIndex++;
            upperIndex = 0;
            upperNotes = FirstVoice().GetNotes();
            while (upperIndex < upperNotes.Count) {
                upper = (PriceBand) upperNotes [upperIndex];
                upperIndex++;
                // Overlap is tested before the vertical move below, so it uses the notes' old
                // coordinates; when several upper notes overlap one lower note, the last one
                // checked stays in LinkedBelow.
                if (lower.IsOverlappingY(upper)) {
                    lower.LinkedBelow = upper;
                    upper.LinkedAbove = lower;
                }
            }
        }
        voiceIndex = 0;
        ElementList3<object> voices = Voices;
        while (voiceIndex < voices.Count) {
            ElementList3<object> notes;
            voice = (BindingInfo) voices [voiceIndex];
            voiceIndex++;
            noteIndex = 0;
            notes = voice.GetNotes();
            while (noteIndex < notes.Count) {
                note = (PriceBand) notes [noteIndex];
                noteIndex++;
                note.Top = shift + note.Top;
                note.Bottom = shift + note.Bottom;
            }
            // The voice now belongs to other but is not removed from this staff's Voices list.
            voice.Owner = other;
            other.Voices.Add(voice);
        }
    }
    /// <summary>
    /// Order matters: pending state is cleared and columns are synced before LinkTo moves the
    /// voices, so the moved notes line up with other's columns. Previous and Next links are left
    /// unchanged here.
    /// </summary>
    public virtual void AttachTo(Staff other) {
        ClearPendingUpdate(other);
        SyncPoints(other);
        LinkTo(other);
        other.Gap = Gap;
        Segment.Staves.Remove(this);
    }
    /// <summary>
    /// For each column, raises its Top to the highest note Top and lowers its Bottom to the lowest
    /// note Bottom found in that column across all voices. column always equals the current point
    /// index. Voices with too few notes and flat placeholder notes are skipped.
    /// </summary>
    public virtual void UpdateExtents() {
        int column = 0;
        int pointIndex = 0;
        BoundingBox5 point;
        int voiceIndex;
        BindingInfo voice;
        ElementList3<object> points = Points;
        while (pointIndex < points.Count) {
            point = (BoundingBox5) points [pointIndex];
            pointIndex++;
            voiceIndex = 0;
            ElementList3<object> voices = Voices;
            while (voiceIndex < voices.Count) {
                voice = (BindingInfo) voices [voiceIndex];
                voiceIndex++;
                if (voice.GetNotes().Count > column && !((PriceBand) voice.GetNotes() [column]).IsFlat) {
                    point.Top = System.Math.Max(point.Top, ((PriceBand) voice.GetNotes() [column]).Top);
                    point.Bottom = System.Math.Min(point.Bottom, ((PriceBand) voice.GetNotes() [column]).Bottom);
                }
            }
            column++;
        }
    }
    /// <summary>
    /// Returns 0 when there are no voices.
    /// </summary>
    public virtual int MaxNoteCount() {
        int max = 0;
        int voiceIndex = 0;
        ElementList3<object> voices = Voices;
        while (voiceIndex < voices.Count) {
            BindingInfo voice = (BindingInfo) voices [voiceIndex];
            voiceIndex++;
            if (max < voice.GetNotes().Count) {
                max = voice.GetNotes().Count;
            }
        }
        return max;
    }
    /// <summary>
    /// Starts from a fixed looked-up string and appends, for each voice, its formatted text
    /// followed by a second looked-up string; ToString returns this result.
    /// </summary>
    public virtual string DescribeVoices() {
        string text = StringTable5.Lookup(-843723025);
        int voiceIndex = 0;
        ElementList3<object> voices = Voices;
        while (voiceIndex < voices.Count) {
            BindingInfo voice = (BindingInfo) voices [voiceIndex];
            voiceIndex++;
            text = ValueConverter2.Concat(text, ValueConverter2.Concat(ObjectFormatter.Format(voice), StringTable5.Lookup(-843723019)));
        }
        return text;
    }
    /// <summary>
    /// Returns a new list holding every note, voice by voice in list order, each voice's notes in
    /// order; the voices' own lists are not changed.
    /// </summary>
    public virtual ElementList3<object> CollectNotes() {
        int voiceIndex, noteIndex;
        ElementList3<object> result = new ElementList3<object> ();
        voiceIndex = 0;
        ElementList3<object> voices = Voices;
        while (voiceIndex < voices.Count) {
            ElementList3<object> notes;
            BindingInfo voice = (BindingInfo) voices [voiceIndex];
            voiceIndex++;
            noteIndex = 0;
            notes = voice.GetNotes();
            while (noteIndex < notes.Count) {
                PriceBand note = (PriceBand) notes [noteIndex];
                noteIndex++;
                result.Add(note);
            }
        }
        return result;
    }
    public virtual bool IsFirst() {
        return Previous == null;
    }
    public virtual bool IsLast() {
        return Next == null;
    }
    public virtual bool HasMultiplicity() {
        return Multiplicity > 1;
    }
    /// <summary>
    /// Leaves Gap unchanged when the staff has no voices or is first in the chain. Otherwise Gap is
    /// this staff's bottom (its bottom anchor position when present) minus the previous staff's top
    /// (its left anchor position when present). Example: bottom 120 and previous top 80 give a Gap
    /// of 40.
    /// </summary>
    public virtual void UpdateGap() {
        if (Voices.Count == 0) {
            return;
        }
        if (Previous == null) {
            return;
        }
        double bottom = Bottom;
        if (HasBottomAnchor()) {
            bottom = BottomAnchor.Position;
        }
        double top = Previous.Top;
        if (Previous.HasLeftAnchor()) {
            top = Previous.LeftAnchor.Position;
        }
        Gap = bottom - top;
    }
    /// <summary>
    /// Clears LeftAnchor on the staff, its first voice, each of that voice's notes and each note's
    /// first marker, and also the notes' FirstAux. Requires at least one voice.
    /// </summary>
    public virtual void ResetTopLinks() {
        LeftAnchor = null;
        FirstVoice().LeftAnchor = null;
        int noteIndex = 0;
        ElementList3<object> notes = FirstVoice().GetNotes();
        while (noteIndex < notes.Count) {
            PriceBand note = (PriceBand) notes [noteIndex];
            noteIndex++;
            note.LeftAnchor = null;
            note.FirstAux = null;
            if (note.GetFirstMarker() != null) {
                note.GetFirstMarker().LeftAnchor = null;
            }
        }
    }
    /// <summary>
    /// Mirror of ResetTopLinks for the last voice: clears BottomAnchor at every level and each
    /// note's SecondAux.
    /// </summary>
    public virtual void ResetBottomLinks() {
        BottomAnchor = null;
        LastVoice().BottomAnchor = null;
        int noteIndex = 0;
        ElementList3<object> notes = LastVoice().GetNotes();
        while (noteIndex < notes.Count) {
            PriceBand note = (PriceBand) notes [noteIndex];
            noteIndex++;
            note.BottomAnchor = null;
            note.SecondAux = null;
            if (note.GetLastMarker() != null) {
                note.GetLastMarker().BottomAnchor = null;
            }
        }
    }
    /// <summary>
    /// Numeric setter keyed by hash, covering the four numeric fields; unknown hashes go to the
    /// base class. Multiplicity is truncated by the int cast, so 2.9 is stored as 2.
    /// </summary>
    public override double SetNumberField(string field, int hash, double value, bool handleProperties) {
        switch (hash) {
        case 2072926069:
            Shift = value;
            return value;
        case 152858073:
            Gap = value;
            return value;
        case 1861792571:
            Spacing = value;
            return value;
        case 2009548364:
            Multiplicity = (int) value;
            return value;
        default:
            return base.SetNumberField(field, hash, value, handleProperties);
        }
    }
    /// <summary>
    /// General setter keyed by hash; shared fields use the same hashes as the numeric path so both
    /// setters reach the same field. Voices and Points are unwrapped from an IAttributeMap2, and
    /// reference values are cast directly, so a value of the wrong type makes the cast throw. The
    /// original value, not the converted one, is returned.
    /// </summary>
    public override object SetField(string field, int hash, object value, bool handleProperties) {
        switch (hash) {
        case 152858073:
            Gap = ValueConverter2.ToDouble(value);
            return value;
        case 484663410:
            Anchor = (Dimensions3) value;
            return value;
        case 528838148:
            PendingUpdate = ValueConverter2.ToBoolean(value);
            return value;
        case 571636042:
            Segment = (LayoutSegment) value;
            return value;
        case 803000763:
            Frame = (Dimensions3) value;
            return value;
        case 914891065:
            Voices = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) value);
            return value;
        case 2072926069:
            Shift = ValueConverter2.ToDouble(value);
            return value;
        case 1098959383:
            IsLocked = ValueConverter2.ToBoolean(value);
            return value;
        case 1861792571:
            Spacing = ValueConverter2.ToDouble(value);
            return value;
        case 2009548364:
            Multiplicity = ValueConverter2.ToInt32(value);
            return value;
        case 1169396639:
            Next = (Staff) value;
            return value;
        case 1947674400:
            Previous = (Staff) value;
            return value;
        case 1084937405:
            Points = (ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) value);
            return value;
        default:
            return base.SetField(field, hash, value, handleProperties);
        }
    }
    /// <summary>
    /// Getter keyed by hash: field hashes return the stored value, a few compute a result
    /// (LastPoint, FirstVoice, IsFirst and others), and the remaining ones return a
    /// PropertyAccessor bound to this staff with a looked-up name and the same hash. Those hashes
    /// are the ones InvokeMethod dispatches on.
    /// </summary>
    public override object GetField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
        switch (hash) {
        case 135738860:
            return LastPoint();
        case 152858073:
            return Gap;
        case 163932328:
            return HasAnchor();
        case 170898249:
            return new PropertyAccessor(this, StringTable5.Lookup(-843731936), 170898249);
        case 238869538:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722766), 238869538);
        case 271938559:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724569), 271938559);
        case 310998902:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722854), 310998902);
        case 430457728:
            return IsFirst();
        case 474321899:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724791), 474321899);
        case 484663410:
            return Anchor;
        case 528838148:
            return PendingUpdate;
        case 571636042:
            return Segment;
        case 613084322:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724708), 613084322);
        case 620581188:
            return LastVoice();
        case 636431649:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722920), 636431649);
        case 692218011:
            return new PropertyAccessor(this, StringTable5.Lookup(-843723012), 692218011);
        case 720875867:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724767), 720875867);
        case 750913131:
            return new PropertyAccessor(this, StringTable5.Lookup(-843722820), 750913131);
        case 803000763:
            return Frame;
        case 808924950:
            return new PropertyAccessor(this, StringTable5.Lookup(-843724681), 808924950);
        case 856612685:
            return HasMultiplicity();
        case 1836343421:
            return new PropertyAccessor(this, StringTable5.Lookup( -843723117), 1836343421);
        case 1657094572:
            return new PropertyAccessor(this, StringTable5.Lookup( -843723091), 1657094572);
        case 934136790:
            return new PropertyAccessor(this, StringTable5.Lookup( -843722929), 934136790);
        case 1886299101:
            return new PropertyAccessor(this, StringTable5.Lookup( -843731762), 1886299101);
        case 946786476:
            return new PropertyAccessor(this, StringTable5.Lookup( -844386471), 946786476);
        case 1797925647:
            return new PropertyAccessor(this, StringTable5.Lookup( -843722891), 1797925647);
        case 1330820899:
            return new PropertyAccessor(this, StringTable5.Lookup( -843722999), 1330820899);
        case 2126449235:
            return new PropertyAccessor(this, StringTable5.Lookup( -843722966), 2126449235);
        case 1449448457:
            return new PropertyAccessor(this, StringTable5.Lookup( -843722948), 1449448457);
        case 1860450815:
            return new PropertyAccessor(this, StringTable5.Lookup( -843722790), 1860450815);
        case 2145505267:
            return new PropertyAccessor(this, StringTable5.Lookup( -843724737), 2145505267);
        case 2114764341:
            return new PropertyAccessor(this, StringTable5.Lookup( -843724596), 2114764341);
        case 2072926069:
            return Shift;
        case 1098959383:
            return IsLocked;
        case 1786004422:
            return IsLast();
        case 1861792571:
            return Spacing;
        case 2009548364:
            return Multiplicity;
        case 1169396639:
            return Next;
        case 1947674400:
            return Previous;
        case 1254628330:
            return FirstVoice();
        case 914891065:
            return Voices;
        case 1084937405:
            return Points;
        default:
            return base.GetField(field, hash, throwErrors, isCheck, handleProperties);
        }
    }
    /// <summary>
    /// Numeric counterpart of GetField for the same four fields; Multiplicity is widened to double.
    /// </summary>
    public override double GetNumberField(string field, int hash, bool throwErrors, bool handleProperties) {
        switch (hash) {
        case 2072926069:
            return Shift;
        case 152858073:
            return Gap;
        case 1861792571:
            return Spacing;
        case 2009548364:
            return Multiplicity;
        default:
            return base.GetNumberField(field, hash, throwErrors, handleProperties);
        }
    }
    /// <summary>
    /// Dispatches method calls by hash; arguments are converted with ValueConverter2 or cast, and
    /// their count is not checked. Void methods break out of the switch and end up returning null.
    /// </summary>
    public override object InvokeMethod(string field, int hash, object [] arguments) {
        switch (hash) {
        case 170898249:
            return IsFirst();
        case 238869538:
            ClearPendingUpdate((Staff) arguments [0]);
            break;
        case 271938559:
            return HasAnchor();
        case 310998902:
            AlignTo((Staff) arguments [0]);
            break;
        case 474321899:
            return GetOrAddPoint(ValueConverter2.ToInt32(arguments [0]), ValueConverter2.ToDouble(arguments [1]), ValueConverter2.ToDouble(arguments [2]), ValueConverter2.ToDouble(arguments [3]), ValueConverter2.ToDouble(arguments [4]), ValueConverter2.ToDouble(arguments [5]));
        case 613084322:
            InsertPoint(ValueConverter2.ToInt32(arguments [0]), ValueConverter2.ToDouble(arguments [1]), ValueConverter2.ToDouble(arguments [2]));
            break;
        case 636431649:
            return CollectNotes();
        case 692218011:
            ResetBottomLinks();
            break;
        case 720875867:
            return LastVoice();
        case 750913131:
            ShiftNotes((BoundingBox5) arguments [0], ValueConverter2.ToInt32(arguments [1]), ValueConverter2.ToInt32(arguments [2]));
            break;
        case 808924950:
            ComputeSpacing();
            break;
        case 1836343421:
            ResetTopLinks();
            break;
        case 1657094572:
            UpdateGap();
            break;
        case 934136790:
            return HasMultiplicity();
        case 1886299101:
            return IsLast();
        case 946786476:
            return DescribeVoices();
        case 1797925647:
            return MaxNoteCount();
        case 1330820899:
            UpdateExtents();
            break;
        case 2126449235:
            AttachTo((Staff) arguments [0]);
            break;
        case 1449448457:
            LinkTo((Staff) arguments [0]);
            break;
        case 1860450815:
            SyncPoints((Staff) arguments [0]);
            break;
        case 2145505267:
            return FirstVoice();
        case 2114764341:
            return LastPoint();
        default:
            return base.InvokeMethod(field, hash, arguments);
        }
        return null;
    }
    /// <summary>
    /// Adds this class's property names first, then the base class appends its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> names) {
        names.Add(StringTable5.Lookup( -843724545));
        names.Add(StringTable5.Lookup( -843724659));
        names.Add(StringTable5.Lookup( -843732546));
        names.Add(StringTable5.Lookup( -843732403));
        names.Add(StringTable5.Lookup( -843724647));
        names.Add(StringTable5.Lookup( -843724617));
        names.Add(StringTable5.Lookup( -843731596));
        names.Add(StringTable5.Lookup( -843731705));
        names.Add(StringTable5.Lookup( -843732598));
        names.Add(StringTable5.Lookup( -843724466));
        names.Add(StringTable5.Lookup( -843724456));
        names.Add(StringTable5.Lookup( -843724427));
        names.Add(StringTable5.Lookup( -843724544));
        names.Add(StringTable5.Lookup( -843724517));
        names.Add(StringTable5.Lookup( -845035902));
        names.Add(StringTable5.Lookup( -843724489));
        names.Add(StringTable5.Lookup( -843724346));
        names.Add(StringTable5.Lookup( -843724344));
        names.Add(StringTable5.Lookup( -844739637));
        names.Add(StringTable5.Lookup( -844228809));
        base.ListProperties(names);
    }
    /// <summary>
    /// Same text as DescribeVoices, so it depends on every voice's formatting.
    /// </summary>
    public override string ToString() {
        return DescribeVoices();
    }
}
/// <summary>
/// Holds a view, a controller and a dirty flag behind get/set pairs with no further logic; nothing
/// here ties the flag to the other two values.
/// </summary>
internal sealed class PanelState {
    private ScopeState2 view;
    private IStyleBuilder controller;
    private bool dirty;
    public ScopeState2 GetView() {
        return view;
    }
    public void SetView(ScopeState2 value) {
        view = value;
    }
    public IStyleBuilder GetController() {
        return controller;
    }
    public void SetController(IStyleBuilder value) {
        controller = value;
    }
    public bool IsDirty() {
        return dirty;
    }
    public void SetDirty(bool value) {
        dirty = value;
    }
}
/// <summary>
/// Wraps a BitWriter3 passed in once; all writes go through it in call order.
/// </summary>
internal sealed class ChunkWriter {
    private BitWriter3 writer;
    public ChunkWriter(BitWriter3 writer) {
        this.writer = writer;
    }
    /// <summary>
    /// Record layout: the value count as a 16-bit field, so the header holds 0 to 65535. Only a
    /// nonzero count is followed by the bit width, each value packed into that many bits, and the
    /// trailer. An empty record is just the count.
    /// </summary>
    internal void WriteNoteRecord(NoteRecord record) {
        writer.WriteUInt16(( ushort) record.GetCount());
        if (record.GetCount() > 0) {
            writer.WriteBitWidth(record.GetBitWidth());
            for (int index = 0; index < record.GetCount(); index++) {
                writer.WriteBits(record.GetBitWidth(), record.GetValues() [index]);
            }
            writer.WriteTrailer(record.GetTrailer());
        }
    }
    /// <summary>
    /// Same record, preceded by a 64-bit position.
    /// </summary>
    internal void WriteNoteRecord(NoteRecord record, long position) {
        writer.WriteInt64(position);
        WriteNoteRecord(record);
    }
}
