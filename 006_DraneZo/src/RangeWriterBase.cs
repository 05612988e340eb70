internal abstract partial class RangeWriterBase : ConverterBase
{
    /// <summary>
    /// Default width loaded lazily by ApplyConversion; zero means not loaded yet, so a font whose
    /// default width is zero is queried again on every call.
    /// </summary>
    protected int cachedLimit = 0;
    protected RangeWriterBase(ValidationContext context, string name) : base(context, name) { }
    /// <summary>
    /// Rewrites a widths list in place and hands it to the target. First, each ungrouped entry's
    /// array element is overwritten with its offset, skipping rows that are not lists. Then each
    /// group is rebuilt by WriteGroup at the end of the list. The old triples are removed over
    /// their sorted start indices, last to first and from the third node back, so indices not yet
    /// used never shift; for example, triples at 0 and 5 drop nodes 7, 6, 5, then 2, 1, 0. Pending
    /// changes are appended last.
    /// </summary>
    protected void WriteRuns(System.Collections.Generic.List<RangeWriterBase.IndexedEntry> entries, System.Collections.Generic.Dictionary<uint, System.Collections.Generic.List<RangeWriterBase.GroupEntry>> groups, System.Collections.Generic.Dictionary<uint, double> changes, INodeList widths, IWidthsTarget target) { System.Collections.Generic.List<int> removed; int index; foreach (RangeWriterBase.IndexedEntry entry in entries) { if (entry.GetFlags() != RangeWriterBase.EntryFlags.None) continue; INodeList row = widths[entry.SheetId] as INodeList; if (row == null) continue; row[entry.RowIndex] = ColorSpaceFactory.CreateNumber(entry.GetOffset()); } removed = new System.Collections.Generic.List<int>(); foreach (uint key in groups.Keys) { removed.Add(WriteGroup(groups[key], widths)); } removed.Sort(); for (index = removed.Count - 1; index > -1; index--) { widths.RemoveAt(removed[index] + 2); widths.RemoveAt(removed[index] + 1); widths.RemoveAt(removed[index]); } foreach (uint code in changes.Keys) { WriteValue(widths, code, changes[code]); } target.SetWidths(widths); }
    /// <summary>
    /// Splits one range group around its overridden codes, appending the result to the list, and
    /// returns where the group's original triple starts. The group is read from the first entry, so
    /// each list passed in must hold entries of one group. Codes before, between and after the
    /// sorted entries keep the group value. For example, group 10–20 with value 500 and entries at
    /// 12 and 15 writes 10 11 500, 12 [offset], 13 14 500, 15 [offset], 16 20 500.
    /// </summary>
    protected int WriteGroup(System.Collections.Generic.List<RangeWriterBase.GroupEntry> entries, INodeList widths) { RangeWriterBase.GroupInfo group = entries[0].Group; entries.Sort((System.Collections.Generic.IComparer<RangeWriterBase.GroupEntry>)(new RangeWriterBase.ByStartComparer())); uint first = group.FirstIndex; uint last = entries[0].GetPosition() - 1u; if (entries[0].GetPosition() > first) WriteSpan(widths, first, last, group); for (int i = 0; i < entries.Count; i++) { RangeWriterBase.GroupEntry entry = entries[i]; WriteValue(widths, entry.GetPosition(), entry.GetOffset()); first = entry.GetPosition() + 1u; last = i < entries.Count - 1 ? entries[i + 1].GetPosition() - 1u : group.LastIndex; WriteSpan(widths, first, last, group); } return group.ArrayIndex; }
    /// <summary>
    /// Appends a code followed by a one-element array holding the value, which is the list form for
    /// a single code.
    /// </summary>
    protected void WriteValue(INodeList widths, uint code, double value) { widths.Add((IDomNode)ColorSpaceFactory.CreateNumber((long)code)); System.Collections.Generic.List<double> values = new System.Collections.Generic.List<double>(); values.Add(value); widths.Add((IDomNode)ColorSpaceFactory.CreateArray((IPropertyNode)widths, values.ToArray())); }
    /// <summary>
    /// Appends the three-number form: first code, last code and the value they share.
    /// </summary>
    protected void WriteRange(INodeList widths, uint first, uint last, double value) { widths.Add((IDomNode)ColorSpaceFactory.CreateNumber((long)first)); widths.Add((IDomNode)ColorSpaceFactory.CreateNumber((long)last)); widths.Add((IDomNode)ColorSpaceFactory.CreateNumber(value)); }
    /// <summary>
    /// Writes nothing when first exceeds last, as happens for adjacent overridden codes (12 and 13
    /// give the span 13–12). Writes a single-code pair when first and last are equal, and a triple
    /// otherwise.
    /// </summary>
    protected void WriteSpan(INodeList widths, uint first, uint last, RangeWriterBase.GroupInfo group) { if (first < last) { WriteRange(widths, first, last, group.Value); return; } if (first == last) { WriteValue(widths, first, group.Value); } }
    /// <summary>
    /// Maps every code covered by the widths list to an entry by walking its two forms. When the
    /// node after a start code reports IsOpen, it reads a first, last, value triple and advances
    /// three. Otherwise that node's parent list holds consecutive values and it advances two. A
    /// code covered twice keeps the later entry. The list must consist of complete forms.
    /// </summary>
    protected System.Collections.Generic.Dictionary<uint, RangeWriterBase.IndexedEntry> BuildIndex(INodeList widths) { int index; System.Collections.Generic.Dictionary<uint, RangeWriterBase.IndexedEntry> result = new System.Collections.Generic.Dictionary<uint, RangeWriterBase.IndexedEntry>(); index = 0; while (index < widths.GetCount()) { uint first = widths[index].GetBaseUri().ToUInt32(); int step; if (widths[index + 1].IsOpen()) { uint last = widths[index + 1].GetBaseUri().ToUInt32(); double value = widths[index + 2].GetBaseUri().ToDouble(); AddRange(first, last, value, index, result); step = 3; } else { INodeList values = widths[index + 1].GetParentNode(); AddEntries(first, values, index + 1, result); step = 2; } index += step; } return result; }
    /// <summary>
    /// One GroupEntry object is shared by every code from first to last inclusive, so a position or
    /// offset set through one code is seen through all of them.
    /// </summary>
    private void AddRange(uint first, uint last, double value, int arrayIndex, System.Collections.Generic.Dictionary<uint, RangeWriterBase.IndexedEntry> result) { RangeWriterBase.GroupEntry entry = new RangeWriterBase.GroupEntry(new RangeWriterBase.GroupInfo(arrayIndex, first, last, value)); for (uint code = first; code <= last; code++) { result[code] = entry; } }
    /// <summary>
    /// Each array element becomes its own entry for code first plus its index. The entry records
    /// the element's number, the position of the array node in the widths list and the element's
    /// index in the array. For example, start 30 with three values gives codes 30, 31 and 32 at
    /// rows 0 to 2.
    /// </summary>
    private void AddEntries(uint first, INodeList values, int sheetId, System.Collections.Generic.Dictionary<uint, RangeWriterBase.IndexedEntry> result) { int index = 0; while (index < values.GetCount()) { IDomNode item = values[index]; uint code = first + (uint)index; result[code] = new RangeWriterBase.IndexedEntry(item.GetBaseUri().GetNumber(), sheetId, index); index++; } }
    /// <summary>
    /// Records a replacement width for one code only when it differs from the font's default. The
    /// code is mapped through the font's cursor when that is present and not empty, then looked up
    /// in the document. A lookup near -1, or near 0 after scaling (within 0.1), is dropped, and so
    /// is a width equal to the cached default. A kept width raises a warning naming the font, and
    /// it is stored in changes only when the settings do not stop on warnings.
    /// </summary>
    protected void ApplyConversion(uint code, System.Collections.Generic.Dictionary<uint, double> changes, ISceneNode font, IDocumentNode2 document, IWarningSource source) { IndexKey key = new IndexKey((uint)(font.GetCursor() == null || font.GetCursor().IsEmpty() ? (int)code : font.GetCursor().Map((int)code))); if (key == (object)IndexKey.GetEmpty()) { return; } double width = NumberHelper.GetWidth((IDocumentNode2)(document as DocumentNode2), (LookupKey)key); if (DictionaryHelper.AreClose(width, -1d, 0.1)) { return; } width = NumberHelper.Scale(width, document); if (DictionaryHelper.AreClose(width, 0d, 0.1)) { return; } if (cachedLimit == 0) { cachedLimit = font.GetInfo().GetDefaultWidth(); } if (width == cachedLimit) { return; } WarningHelper.Reporter.Report(StringTable2.GetString2(2122068763), WarningCategory, source.GetSourceName(), WarningHelper.DefaultLevel, string.Format(StringTable2.GetString2(2121688358), (object)font.GetFontName()), true); if (WarningHelper.Settings.IsStopOnWarning()) { return; } changes[code] = width; }
    /// <summary>
    /// Orders group entries by ascending position so WriteGroup can emit spans from left to right.
    /// </summary>
    protected sealed class ByStartComparer : System.Collections.Generic.IComparer<RangeWriterBase.GroupEntry>
    {
        public int Compare(RangeWriterBase.GroupEntry x, RangeWriterBase.GroupEntry y) { return x.GetPosition().CompareTo(y.GetPosition()); }
    }
    /// <summary>
    /// Describes one range triple: where it begins in the widths list, its inclusive first and last
    /// codes, and the width they share.
    /// </summary>
    protected sealed class GroupInfo
    {
        public int ArrayIndex;
        public uint FirstIndex;
        public uint LastIndex;
        public double Value;
        public GroupInfo(int arrayIndex, uint firstIndex, uint lastIndex, double value) { ArrayIndex = arrayIndex; FirstIndex = firstIndex; LastIndex = lastIndex; Value = value; }
    }
    /// <summary>
    /// Stands for a code inside a range triple. Its flags are Grouped, so the first pass of
    /// WriteRuns, which only handles entries with no flags, leaves it to WriteGroup.
    /// </summary>
    protected sealed class GroupEntry : RangeWriterBase.IndexedEntry
    {
        public RangeWriterBase.GroupInfo Group;
        public GroupEntry(RangeWriterBase.GroupInfo group) { Group = group; Position = 0u; Offset = 0d; Flags = RangeWriterBase.EntryFlags.Grouped; }
        /// <summary>
        /// Returns the shared group value instead of a per-code number.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override double GetValue() { return Group.Value; }
    }
    protected partial class IndexedEntry
    {
        /// <summary>
        /// Number read from the widths array for this code; GroupEntry overrides GetValue and does
        /// not use it.
        /// </summary>
        protected double rawValue;
        /// <summary>
        /// Position of the array node in the widths list, as passed by BuildIndex.
        /// </summary>
        public int SheetId;
        /// <summary>
        /// Index within that array; WriteRuns overwrites this element with the offset.
        /// </summary>
        public int RowIndex;
        /// <summary>
        /// Position and Offset start at zero and are filled by callers through the setters.
        /// WriteGroup sorts by Position and writes Offset as the width.
        /// </summary>
        protected uint Position;
        protected double Offset;
        protected RangeWriterBase.EntryFlags Flags;
        public IndexedEntry(double rawValue, int sheetId, int rowIndex) { this.rawValue = rawValue; SheetId = sheetId; RowIndex = rowIndex; ResetState(); }
        public uint GetPosition() { return Position; }
        public virtual double GetValue() { return rawValue; }
        public double GetOffset() { return Offset; }
        public void SetPosition(uint value) { Position = value; }
        public void SetOffset(double value) { Offset = value; }
        public RangeWriterBase.EntryFlags GetFlags() { return Flags; }
        /// <summary>
        /// Clears position, offset and flags, so a new entry counts as ungrouped until a subclass
        /// sets its flags.
        /// </summary>
        protected void ResetState() { Position = 0u; Offset = 0d; Flags = RangeWriterBase.EntryFlags.None; }
    }
}
