/// <summary>
/// Writes one font dictionary as a series of entries taken from a FontParseState. Each entry is
/// written only when its value differs from the value its check treats as the default.
/// WriteDictionary fixes the order: header and name entries, bounding box, numeric, matrix and
/// string entries, CID entries, and finally the WriteContent hook of the subclass. A writer built
/// without a parent takes its state from the font source and acts as the top-level dictionary. One
/// built with a parent takes the parent's state and records its level. The CID block runs only when
/// the source returns CID info.
/// </summary>
internal abstract class FontDictionaryWriter : NumericBase, FontObject {
    protected FontParseState state;
    protected StreamWriterState fontContext;
    protected CffFont2 parent;
    protected int level;
    protected abstract void WriteContent(FontParseState state, long startPosition);
    /// <summary>
    /// Top-level form: parent stays null, which selects the top-level branches in
    /// WriteHeaderEntries and in the CID block.
    /// </summary>
    public FontDictionaryWriter(BinaryStreamWriter writer, StreamWriterState fontContext) : base(writer) {
        this.fontContext = fontContext;
        state = this.fontContext.Source.GetParseState();
    }
    /// <summary>
    /// Nested form: the state comes from the parent font instead of the font source.
    /// </summary>
    public FontDictionaryWriter(BinaryStreamWriter writer, StreamWriterState fontContext, CffFont2 parent, int level) : base(writer) {
        this.fontContext = fontContext;
        state = parent.GetParseState();
        this.parent = parent;
        this.level = level;
    }
    public void WriteDictionary() {
        FontParseState current = state;
        // Captured before any entry is written, so WriteContent knows where this dictionary's
        // output began.
        long startPosition = writer.GetPosition();
        WriteHeaderEntries(current);
        // The box is written as four ints in the order XMin, YMin, XMax, YMax, and only when it
        // does not match the default box.
        if (!current.BoundingBox().Matches(FontDefaults.DefaultBBox)) {
            WriteArrayEntry(new int[]{(int)current.BoundingBox().XMin, (int)current.BoundingBox().YMin, (int)current.BoundingBox().XMax, (int)current.BoundingBox().YMax}, (byte)5, false);
        }
        if (current.Weight() != -1) {
            WriteStringEntry(current.Weight(), (byte)21, true);
        }
        if (current.Offset() != 0L) {
            WriteNumberEntry(current.Offset(), 2, true);
        }
        if (!current.Matrix().Matches(FontDefaults.FontMatrix)) {
            WriteArrayEntry(new double[]{current.Matrix().A, current.Matrix().B, current.Matrix().C, current.Matrix().D, current.Matrix().TX, current.Matrix().TY}, (byte)7, true);
        }
        if (current.MinBound() != -100L) {
            WriteNumberEntry(current.MinBound(), 3, true);
        }
        if (current.MaxBound() != 50L) {
            WriteNumberEntry(current.MaxBound(), 4, true);
        }
        if (current.Precision() != 2) {
            WriteNumberEntry(current.Precision(), 6, true);
        }
        if (current.Slot() != -1) {
            WriteStringEntry(current.Slot(), (byte)22, true);
        }
        if (current.FirstIndex() != -1) {
            WriteStringEntry(current.FirstIndex(), (byte)0, false);
        }
        if (current.ThirdIndex() != -1) {
            WriteStringEntry(current.ThirdIndex(), (byte)0, true);
        }
        if (current.FourthIndex() != -1) {
            WriteStringEntry(current.FourthIndex(), (byte)2, false);
        }
        if (current.FifthIndex() != -1) {
            WriteStringEntry(current.FifthIndex(), (byte)3, false);
        }
        if (current.IsDirty()) {
            WriteBooleanEntry(current.IsDirty(), 1, true);
        }
        if (current.Revision() != 0) {
            WriteNumberEntry(current.Revision(), 5, true);
        }
        if (current.Stage() != -1) {
            WriteNumberEntry(current.Stage(), 13, false);
        }
        if (current.Leading() != 0) {
            WriteNumberEntry(current.Leading(), 8, true);
        }
        if (current.Precision() != 2) {
            WriteNumberEntry(current.Precision(), 6, true);
        }
        // A top-level dictionary writes each CID entry that differs from its default, for example
        // the one tested against 8720. A nested dictionary writes only the Selected string entry.
        if (fontContext.Source.GetCidInfo() != null) {
            if (parent == null) {
                if (current.Version() != 8720) {
                    WriteNumberEntry(current.Version(), 34, true);
                }
                if (current.Tag() != 0) {
                    WriteNumberEntry(current.Tag(), 31, true);
                }
                if (current.Index() != 0) {
                    WriteNumberEntry(current.Index(), 32, true);
                }
                if (current.Group() != 0) {
                    WriteNumberEntry(current.Group(), 33, true);
                }
                if (current.Cursor() != -1) {
                    WriteNumberEntry(current.Cursor(), 36, true);
                }
            } else if (current.Selected() != -1) {
                WriteStringEntry(current.Selected(), (byte)38, true);
            }
        }
        WriteContent(current, startPosition);
    }
    /// <summary>
    /// A top-level dictionary whose state is ready starts with an array of Height, Left and Right
    /// and skips the checksum. Any other dictionary writes the checksum unless it equals
    /// long.MinValue. Both paths end with the same name entries.
    /// </summary>
    private void WriteHeaderEntries(FontParseState current) {
        if (parent == null && state.IsReady()) {
            WriteArrayEntry(new int[]{current.Height(), current.Left(), current.Right()}, (byte)30, true);
            WriteNameEntries(current);
            return;
        }
        if (current.Checksum() != long.MinValue) {
            WriteNumberEntry(current.Checksum(), 20, true);
        }
        WriteNameEntries(current);
    }
    /// <summary>
    /// Each string entry is written only when its index is not -1, the value the checks here treat
    /// as absent.
    /// </summary>
    private void WriteNameEntries(FontParseState current) {
        if (current.SecondIndex() != -1) {
            WriteStringEntry(current.SecondIndex(), (byte)1, false);
        }
        if (current.SixthIndex() != -1) {
            WriteStringEntry(current.SixthIndex(), (byte)4, false);
        }
    }
}
