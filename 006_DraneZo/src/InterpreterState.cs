/*
 * Keeps an interpreter's whole mutable state in one slot array, split into regions whose start
 * indices come from counts in a LookupTables3 object: character data, a string-id range that grows
 * downward, placements, sequences, references, integer tables, options and results. The
 * constructor computes that layout in InitializeSlotIndices and may fill every region with
 * defaults. A subclass then calls Initialize to register built-in names, and each name becomes an
 * IndexedReference stored both in its slot and in namedEntries. Later changes go through SetSlot,
 * which above level 1 pushes undo records so that EndScope can roll slots back when a group
 * closes. CommitStatement snapshots stream nodes that RollbackStatements restores, and the string
 * table and two header values can be written out and read back with matching calls.
 */
using System;
using System.Collections.Generic;

internal partial class InterpreterState
{
    /// <summary>
    /// Supplies the counts, keys, glyphs, names, records and tags from which every region base is
    /// computed, and the names that Initialize registers.
    /// </summary>
    private readonly LookupTables3 tables;
    /// <summary>
    /// The slot array itself, sized by tables.GetTotalCount(); every Get/Set helper below reads or
    /// writes it by an absolute index derived from slotIndices.
    /// </summary>
    private readonly ProfiledArray slots;
    /// <summary>
    /// Next string id to hand out. AddString decrements it before use, so ids are taken from
    /// CodeEnd - 1 downward, and the table counts as full once it reaches CodeStart.
    /// </summary>
    private int nextStringId;
    /// <summary>
    /// markerId is the slot index returned when Initialize registers one particular name;
    /// markerLimit is always set 0xfff above it, both in Initialize and in ReadHeader.
    /// </summary>
    private int markerId;
    private int markerLimit;
    /// <summary>
    /// Both limits are fixed in the constructor at 0xfff above the Slot11 index, so they are only
    /// valid after InitializeSlotIndices has run.
    /// </summary>
    private readonly int firstLimit;
    private readonly int secondLimit;
    /// <summary>
    /// Slot index of another registered name, captured in Initialize and saved and restored
    /// together with markerId by WriteHeader and ReadHeader.
    /// </summary>
    private int errorOffset;
    /// <summary>
    /// Computed once in the constructor as 0xfff above the NullObject slot index.
    /// </summary>
    private readonly int topOffset;
    /// <summary>
    /// When true, the constructor ignores populateDefaults and always fills the defaults.
    /// </summary>
    private readonly bool forcePopulate = false;
    private bool populate = true;
    /// <summary>
    /// When true, every string added through AddString increments stringsAdded.
    /// </summary>
    private readonly bool countStrings = true;
    /// <summary>
    /// Maps each TableSlot key to an absolute slot index. InitializeSlotIndices adds the keys,
    /// including computed enum values past CodeEnd, SequenceBase and EntryBase. The plain getters
    /// therefore throw KeyNotFoundException for a key that was never set, whereas the Sequence1–4
    /// getters return -1.
    /// </summary>
    private readonly Dictionary<TableSlot, int> slotIndices
        = new Dictionary<TableSlot, int>();
    /// <summary>
    /// Set from the run-time type of the tables object in the constructor.
    /// </summary>
    private bool isErrorCatalog = false;
    /// <summary>
    /// Save stack used for undo, keyed by stack position from 0 up to undoTop - 1. It holds frame
    /// markers, scope markers, statement markers and saved or default slot values, and EndScope
    /// removes each entry as it pops it.
    /// </summary>
    private readonly Dictionary<int, UndoRecord> undoRecords
        = new Dictionary<int, UndoRecord>();
    /// <summary>
    /// Every entry made by RegisterName, keyed by slot index, so GetNamedEntry can still find the
    /// registered entry after SetSlot has replaced what the slot holds.
    /// </summary>
    private readonly Dictionary<int, IndexedReference> namedEntries
        = new Dictionary<int, IndexedReference>();
    /// <summary>
    /// While true, GetStringId allocates no ids for unknown names and returns the RootEntry index
    /// instead. Initialize clears it for the duration of its registrations and sets it again at the
    /// end.
    /// </summary>
    private bool generating = true;
    /// <summary>
    /// Number of strings counted as added: AddString increments it, WriteStringTable recomputes it
    /// and ReadStringTable loads it.
    /// </summary>
    private int stringsAdded = 0;
    /// <summary>
    /// Maps each name to its owning id. Several ids can carry the same name in stringNames, for
    /// example the fixed slots Initialize copies, but only one id owns the name here;
    /// WriteStringTable records this as a flag byte.
    /// </summary>
    private readonly Dictionary<string, int> stringIds
        = new Dictionary<string, int>();
    /// <summary>
    /// Maps each id to its name in insertion order, so WriteStringTable writes entries in the order
    /// they were added and ReadStringTable re-adds them in that order.
    /// </summary>
    private readonly OrderedDictionary<int, string> stringNames
        = new OrderedDictionary<int, string>();
    /// <summary>
    /// Highest undoTop seen by TrackUndoDepth.
    /// </summary>
    private int maxUndoDepth = 0;
    /// <summary>
    /// Current grouping level, starting at 1. SetSlot tags values with it and only saves old values
    /// when it is above 1. BeginUndoFrame reports at 255 before incrementing, because incrementing
    /// a byte past 255 wraps it to 0.
    /// </summary>
    private byte level = 1;
    /// <summary>
    /// Next free position in undoRecords; each push writes at undoTop and then increments it.
    /// </summary>
    private int undoTop = 0;
    /// <summary>
    /// Scope kind of the innermost open frame. BeginUndoFrame saves the previous kind in the frame
    /// marker, and EndScope or RestoreFrame puts it back.
    /// </summary>
    private ScopeKind scopeKind = ScopeKind.None;
    /// <summary>
    /// Position in undoRecords of the current frame's marker. Each new marker saves the old value
    /// in its Index, and EndScope restores it from there.
    /// </summary>
    private int frameStart = 0;
    /// <summary>
    /// Level at which pendingNodes was last started; CommitStatement opens a new batch whenever the
    /// current level differs from it.
    /// </summary>
    private int statementLevel = 0;
    /// <summary>
    /// Snapshots of stream nodes taken by CommitStatement since the last statement marker;
    /// RollbackStatements undoes them newest first.
    /// </summary>
    private List<StreamNode> pendingNodes = new List<StreamNode>();
    /// <summary>
    /// Node tracker from which RollbackStatements removes each node it undoes.
    /// </summary>
    internal readonly LayerCache Reporter = new LayerCache();
    internal InterpreterState(LookupTables3 lookupTables, bool populateDefaults)
    {
        // The flag is settled first because the last step of the constructor uses it to decide
        // whether PopulateDefaults runs.
        populate = populateDefaults;
        if (forcePopulate)
        {
            populate = true;
        }
        tables = lookupTables;
        isErrorCatalog = tables is ErrorCatalog2;
        // The layout must be computed before anything below, since the string-id start, the limits
        // and the defaults all read slot indices.
        InitializeSlotIndices();
        // Ids are handed out downward from CodeEnd; see AddString.
        nextStringId = GetCodeEnd();
        firstLimit = 0xfff + GetSlot11();
        secondLimit = 0xfff + GetSlot11();
        topOffset = 0xfff + GetNullObject();
        // The array is built only after the layout, and PopulateDefaults then writes into it, so
        // these steps must stay in this order.
        slots = new ProfiledArray(tables.GetTotalCount(), false);
        if (populate)
        {
            PopulateDefaults();
        }
    }
    internal bool ShouldPopulate()
    {
        return populate;
    }
    internal void SetPopulate(bool value)
    {
        populate = value;
    }
    internal bool CountsStrings()
    {
        return countStrings;
    }
    internal virtual DateTime GetCurrentTime()
    {
        return DateTime.Now;
    }
    internal bool IsErrorCatalog()
    {
        return isErrorCatalog;
    }
    /// <summary>
    /// Each region getter returns the index stored by InitializeSlotIndices: DataStart, DataEnd and
    /// DataLength come first, then the string-id range from CodeStart to CodeEnd.
    /// </summary>
    internal int GetDataStart()
    {
        return slotIndices[TableSlot.DataStart];
    }
    private void SetDataStart(int value)
    {
        slotIndices[TableSlot.DataStart] = value;
    }
    internal int GetDataEnd()
    {
        return slotIndices[TableSlot.DataEnd];
    }
    private void SetDataEnd(int value)
    {
        slotIndices[TableSlot.DataEnd] = value;
    }
    internal int GetDataLength()
    {
        return slotIndices[TableSlot.DataLength];
    }
    private void SetDataLength(int value)
    {
        slotIndices[TableSlot.DataLength] = value;
    }
    internal int GetCodeStart()
    {
        return slotIndices[TableSlot.CodeStart];
    }
    private void SetCodeStart(int value)
    {
        slotIndices[TableSlot.CodeStart] = value;
    }
    internal int GetCodeEnd()
    {
        return slotIndices[TableSlot.CodeEnd];
    }
    private void SetCodeEnd(int value)
    {
        slotIndices[TableSlot.CodeEnd] = value;
    }
    /// <summary>
    /// Slot6 through Slot17, NullObject and SelfReference have no setter here. Their keys are
    /// written only by the loops in InitializeSlotIndices that assign computed enum values.
    /// </summary>
    internal int GetSlot6()
    {
        return slotIndices[TableSlot.Slot6];
    }
    internal int GetSlot7()
    {
        return slotIndices[TableSlot.Slot7];
    }
    internal int GetSlot8()
    {
        return slotIndices[TableSlot.Slot8];
    }
    internal int GetSlot9()
    {
        return slotIndices[TableSlot.Slot9];
    }
    internal int GetSlot10()
    {
        return slotIndices[TableSlot.Slot10];
    }
    internal int GetSlot11()
    {
        return slotIndices[TableSlot.Slot11];
    }
    internal int GetSlot12()
    {
        return slotIndices[TableSlot.Slot12];
    }
    internal int GetSlot13()
    {
        return slotIndices[TableSlot.Slot13];
    }
    internal int GetNullObject()
    {
        return slotIndices[TableSlot.NullObject];
    }
    internal int GetSelfReference()
    {
        return slotIndices[TableSlot.SelfReference];
    }
    internal int GetSlot17()
    {
        return slotIndices[TableSlot.Slot17];
    }
    internal int GetSlot16()
    {
        return slotIndices[TableSlot.Slot16];
    }
    internal int GetStringBase()
    {
        return slotIndices[TableSlot.StringBase];
    }
    private void SetStringBase(int value)
    {
        slotIndices[TableSlot.StringBase] = value;
    }
    internal int GetRootEntry()
    {
        return slotIndices[TableSlot.RootEntry];
    }
    private void SetRootEntry(int value)
    {
        slotIndices[TableSlot.RootEntry] = value;
    }
    internal int GetPlacementBase()
    {
        return slotIndices[TableSlot.PlacementBase];
    }
    private void SetPlacementBase(int value)
    {
        slotIndices[TableSlot.PlacementBase] = value;
    }
    internal int GetSlot21()
    {
        return slotIndices[TableSlot.Slot21];
    }
    private void SetSlot21(int value)
    {
        slotIndices[TableSlot.Slot21] = value;
    }
    internal int GetSlot22()
    {
        return slotIndices[TableSlot.Slot22];
    }
    private void SetSlot22(int value)
    {
        slotIndices[TableSlot.Slot22] = value;
    }
    internal int GetStyleBase()
    {
        return slotIndices[TableSlot.StyleBase];
    }
    private void SetStyleBase(int value)
    {
        slotIndices[TableSlot.StyleBase] = value;
    }
    internal int GetSequenceBase()
    {
        return slotIndices[TableSlot.SequenceBase];
    }
    private void SetSequenceBase(int value)
    {
        slotIndices[TableSlot.SequenceBase] = value;
    }
    internal int GetSlot25()
    {
        return slotIndices[TableSlot.Slot25];
    }
    private void SetSlot25(int value)
    {
        slotIndices[TableSlot.Slot25] = value;
    }
    internal int GetSlot26()
    {
        return slotIndices[TableSlot.Slot26];
    }
    private void SetSlot26(int value)
    {
        slotIndices[TableSlot.Slot26] = value;
    }
    internal int GetSlot27()
    {
        return slotIndices[TableSlot.Slot27];
    }
    private void SetSlot27(int value)
    {
        slotIndices[TableSlot.Slot27] = value;
    }
    internal int GetSlot28()
    {
        return slotIndices[TableSlot.Slot28];
    }
    private void SetSlot28(int value)
    {
        slotIndices[TableSlot.Slot28] = value;
    }
    internal int GetSlot29()
    {
        return slotIndices[TableSlot.Slot29];
    }
    private void SetSlot29(int value)
    {
        slotIndices[TableSlot.Slot29] = value;
    }
    internal int GetSlot30()
    {
        return slotIndices[TableSlot.Slot30];
    }
    private void SetSlot30(int value)
    {
        slotIndices[TableSlot.Slot30] = value;
    }
    internal int GetSlot31()
    {
        return slotIndices[TableSlot.Slot31];
    }
    private void SetSlot31(int value)
    {
        slotIndices[TableSlot.Slot31] = value;
    }
    internal int GetSlot32()
    {
        return slotIndices[TableSlot.Slot32];
    }
    private void SetSlot32(int value)
    {
        slotIndices[TableSlot.Slot32] = value;
    }
    internal int GetSlot33()
    {
        return slotIndices[TableSlot.Slot33];
    }
    private void SetSlot33(int value)
    {
        slotIndices[TableSlot.Slot33] = value;
    }
    internal int GetSlot34()
    {
        return slotIndices[TableSlot.Slot34];
    }
    private void SetSlot34(int value)
    {
        slotIndices[TableSlot.Slot34] = value;
    }
    internal int GetSlot35()
    {
        return slotIndices[TableSlot.Slot35];
    }
    private void SetSlot35(int value)
    {
        slotIndices[TableSlot.Slot35] = value;;
    }
    internal int GetSlot36()
    {
        return slotIndices[TableSlot.Slot36];
    }
    private void SetSlot36(int value)
    {
        slotIndices[TableSlot.Slot36] = value;
    }
    internal int GetSlot37()
    {
        return slotIndices[TableSlot.Slot37];
    }
    private void SetSlot37(int value)
    {
        slotIndices[TableSlot.Slot37] = value;
    }
    internal int GetSlot38()
    {
        return slotIndices[TableSlot.Slot38];
    }
    private void SetSlot38(int value)
    {
        slotIndices[TableSlot.Slot38] = value;
    }
    internal int GetSlot39()
    {
        return slotIndices[TableSlot.Slot39];
    }
    private void SetSlot39(int value)
    {
        slotIndices[TableSlot.Slot39] = value;
    }
    internal int GetEntryBase()
    {
        return slotIndices[TableSlot.EntryBase];
    }
    private void SetEntryBase(int value)
    {
        slotIndices[TableSlot.EntryBase] = value;
    }
    /// <summary>
    /// This key may never have been written, so -1 stands in as the result, and GetSequence1 turns
    /// -1 into a null sequence; the other three Sequence getters follow the same rule.
    /// </summary>
    internal int GetSequence1Slot()
    {
        return slotIndices.ContainsKey(TableSlot.Sequence1) ? slotIndices[TableSlot.Sequence1] : -1;
    }
    private void SetSequence1Slot(int value)
    {
        slotIndices[TableSlot.Sequence1] = value;
    }
    internal int GetSequence2Slot()
    {
        return slotIndices.ContainsKey(TableSlot.Sequence2) ? slotIndices[TableSlot.Sequence2] : -1;
    }
    private void SetSequence2Slot(int value)
    {
        slotIndices[TableSlot.Sequence2] = value;
    }
    internal int GetSequence3Slot()
    {
        return slotIndices.ContainsKey(TableSlot.Sequence3) ? slotIndices[TableSlot.Sequence3] : -1;
    }
    private void SetSequence3Slot(int value)
    {
        slotIndices[TableSlot.Sequence3] = value;
    }
    internal int GetSequence4Slot()
    {
        return slotIndices.ContainsKey(TableSlot.Sequence4) ? slotIndices[TableSlot.Sequence4] : -1;
    }
    private void SetSequence4Slot(int value)
    {
        slotIndices[TableSlot.Sequence4] = value;
    }
    internal int GetSlot45()
    {
        return slotIndices[TableSlot.Slot45];
    }
    private void SetSlot45(int value)
    {
        slotIndices[TableSlot.Slot45] = value;
    }
    internal int GetReferenceBase()
    {
        return slotIndices[TableSlot.ReferenceBase];
    }
    private void SetReferenceBase(int value)
    {
        slotIndices[TableSlot.ReferenceBase] = value;
    }
    internal int GetStringLengthSlot()
    {
        return slotIndices[TableSlot.StringLengthSlot];
    }
    private void SetStringLengthSlot(int value)
    {
        slotIndices[TableSlot.StringLengthSlot] = value;
    }
    internal int GetStreamBase()
    {
        return slotIndices[TableSlot.StreamBase];
    }
    private void SetStreamBase(int value)
    {
        slotIndices[TableSlot.StreamBase] = value;
    }
    internal int GetCharKindBase()
    {
        return slotIndices[TableSlot.CharKindBase];
    }
    private void SetCharKindBase(int value)
    {
        slotIndices[TableSlot.CharKindBase] = value;
    }
    internal int GetLowerCaseBase()
    {
        return slotIndices[TableSlot.LowerCaseBase];
    }
    private void SetLowerCaseBase(int value)
    {
        slotIndices[TableSlot.LowerCaseBase] = value;
    }
    internal int GetUpperCaseBase()
    {
        return slotIndices[TableSlot.UpperCaseBase];
    }
    private void SetUpperCaseBase(int value)
    {
        slotIndices[TableSlot.UpperCaseBase] = value;
    }
    internal int GetCharMetricBase()
    {
        return slotIndices[TableSlot.CharMetricBase];
    }
    private void SetCharMetricBase(int value)
    {
        slotIndices[TableSlot.CharMetricBase] = value;
    }
    internal int GetCharCodeBase()
    {
        return slotIndices[TableSlot.CharCodeBase];
    }
    private void SetCharCodeBase(int value)
    {
        slotIndices[TableSlot.CharCodeBase] = value;
    }
    internal int GetOptionBase()
    {
        return slotIndices[TableSlot.OptionBase];
    }
    private void SetOptionBase(int value)
    {
        slotIndices[TableSlot.OptionBase] = value;
    }
    internal int GetSlot55()
    {
        return slotIndices[TableSlot.Slot55];
    }
    private void SetSlot55(int value)
    {
        slotIndices[TableSlot.Slot55] = value;
    }
    internal int GetSlot56()
    {
        return slotIndices[TableSlot.Slot56];
    }
    private void SetSlot56(int value)
    {
        slotIndices[TableSlot.Slot56] = value;
    }
    internal int GetResultBase()
    {
        return slotIndices[TableSlot.ResultBase];
    }
    private void SetResultBase(int value)
    {
        slotIndices[TableSlot.ResultBase] = value;
    }
    internal int GetSlot58()
    {
        return slotIndices[TableSlot.Slot58];
    }
    private void SetSlot58(int value)
    {
        slotIndices[TableSlot.Slot58] = value;
    }
    internal int GetLastSlot()
    {
        return slotIndices[TableSlot.LastSlot];
    }
    private void SetLastSlot(int value)
    {
        slotIndices[TableSlot.LastSlot] = value;
    }
    /// <summary>
    /// Reads the integer stored at StringLengthSlot, giving 0 if that slot is null.
    /// </summary>
    internal int GetStringLength()
    {
        return ReadInteger(GetStringLengthSlot());
    }
    /// <summary>
    /// The table is full once every id from CodeEnd - 1 down to CodeStart has been handed out.
    /// Example: CodeStart 17 and CodeEnd 117 give ids 116 down to 17, a hundred ids, and the
    /// hundred-and-first request sees 17 == CodeStart.
    /// </summary>
    private bool IsStringTableFull()
    {
        return nextStringId == GetCodeStart();
    }
    internal int GetStringsAdded()
    {
        return stringsAdded;
    }
    internal bool IsGenerating()
    {
        return generating;
    }
    internal void SetGenerating(bool value)
    {
        generating = value;
    }
    internal int GetUndoTop()
    {
        return undoTop;
    }
    internal void SetUndoTop(int value)
    {
        undoTop = value;
    }
    internal int GetMaxUndoDepth()
    {
        return maxUndoDepth;
    }
    internal byte GetLevel()
    {
        return level;
    }
    internal void SetLevel(byte value)
    {
        level = value;
    }
    internal ScopeKind GetScopeKind()
    {
        return scopeKind;
    }
    internal void SetScopeKind(ScopeKind value)
    {
        scopeKind = value;
    }
    internal int GetFrameStart()
    {
        return frameStart;
    }
    internal int GetMarkerId()
    {
        return markerId;
    }
    internal int GetMarkerLimit()
    {
        return markerLimit;
    }
    internal int GetFirstLimit()
    {
        return firstLimit;
    }
    internal int GetSecondLimit()
    {
        return secondLimit;
    }
    /// <summary>
    /// The base implementation always throws ApplicationException with the message and limit
    /// formatted into a decoded template. Subclasses may override it, and callers such as
    /// AddString, TrackUndoDepth and BeginUndoFrame continue past the call if it returns.
    /// </summary>
    internal virtual void WriteIndexedAssign(string message, int limit)
    {
        throw new ApplicationException(string.Format(StringDecoder2.GetString(1579608247), message, limit));
    }
    /// <summary>
    /// Works like WriteIndexedAssign for a message without a limit; EndScope calls it when no group
    /// is open to close.
    /// </summary>
    internal virtual void WriteCallStatement(string message)
    {
        throw new ApplicationException(string.Format(StringDecoder2.GetString(1579608939), message));
    }
    /// <summary>
    /// Returns string.Empty for an id that has no name.
    /// </summary>
    internal string TryGetString(int id)
    {
        string name;
        return stringNames.TryGetValue(id, out name) ? name : string.Empty;
    }
    /// <summary>
    /// Lays out every region back to back, each base being the previous base plus a size taken from
    /// tables. Example: data size 10, extent 5 and code capacity 100 give DataStart 1, DataEnd 11,
    /// DataLength 16, CodeStart 17 and CodeEnd 117. The statement order matters because each setter
    /// reads bases set earlier, and StringBase needs Slot17, which only the key loop sets.
    /// </summary>
    private void InitializeSlotIndices()
    {
        SetDataStart(1);
        SetDataEnd(GetDataStart() + tables.GetDataSize());
        SetDataLength(GetDataEnd() + tables.GetDataExtent());
        SetCodeStart(GetDataLength() + 1);
        SetCodeEnd(GetCodeStart() + tables.GetCodeCapacity());
        // Fills the enum values directly after CodeEnd, one per key, each at CodeEnd plus that
        // key's own offset rather than at consecutive indices.
        for (int keyIndex = 0; keyIndex < tables.GetKeys().Count; keyIndex++)
        {
            slotIndices[TableSlot.CodeEnd + keyIndex + 1] = GetCodeEnd() + tables.GetKeys()[keyIndex].GetOffset();
        }
        // StringBase is the same index as Slot17, and RootEntry follows after the string capacity;
        // every later base is counted from RootEntry.
        SetStringBase(GetSlot17());
        SetRootEntry(GetSlot17() + tables.GetStringCapacity());
        SetPlacementBase(GetRootEntry() + 1);
        SetSlot21(GetPlacementBase() + tables.GetValues().Count);
        SetSlot22(GetSlot21() + tables.GetGroupCount());
        SetStyleBase(GetSlot22() + tables.GetItemCount());
        // SequenceBase shares its index with StyleBase. The glyph loop then fills the enum values
        // after SequenceBase with StyleBase plus each glyph's code; the loop counter is 1-based
        // while the glyph list is 0-based.
        SetSequenceBase(GetStyleBase());
        for (int glyphIndex = 1; glyphIndex <= tables.GetGlyphs().Count; glyphIndex++)
        {
            slotIndices[TableSlot.SequenceBase + glyphIndex] = GetStyleBase() + tables.GetGlyphs()[glyphIndex - 1].GetCode();
        }
        // Slot39 lies one past the end of the glyph count, and EntryBase adds a further offset
        // from tables.
        SetSlot39(GetStyleBase() + tables.GetGlyphs().Count + 1);
        SetEntryBase(GetSlot39() + tables.GetEntryOffset());
        // Uses the same pattern for names: each enum value after EntryBase gets EntryBase plus
        // that name's code.
        for (int nameIndex = 1; nameIndex <=  tables.GetNames().Count; nameIndex++)
        {
            slotIndices[TableSlot.EntryBase + nameIndex] = GetEntryBase() + tables.GetNames()[nameIndex - 1].Code();
        }
        SetSlot45(GetEntryBase() + tables.GetNames().Count);
        // References start at Slot45, so both names denote the same index.
        SetReferenceBase(GetSlot45());
        SetStringLengthSlot(GetReferenceBase() + tables.GetReferenceCount());
        // StringLengthSlot is a single slot between the references and the streams; the five
        // character tables follow the streams.
        SetStreamBase(GetStringLengthSlot() + 1);
        SetCharKindBase(GetStreamBase() + tables.GetStreamCount());
        SetLowerCaseBase(GetCharKindBase() + tables.GetCharKindCount());
        SetUpperCaseBase(GetLowerCaseBase() + tables.GetLowerCaseCount());
        SetCharMetricBase(GetUpperCaseBase() + tables.GetUpperCaseCount());
        SetCharCodeBase(GetCharMetricBase() + tables.GetCharMetricCount());
        SetOptionBase(GetCharCodeBase() + tables.GetCharCodeCount());
        SetSlot55(GetOptionBase() + tables.GetRecords().Count);
        SetSlot56(GetSlot55() + tables.GetSlot55Size());
        SetResultBase(GetSlot56() + tables.GetSlot56Size());
        SetSlot58(GetResultBase() + tables.GetTags().Count);
        // LastSlot is inclusive, hence the - 1; PopulateDefaults fills up to and including it.
        SetLastSlot(GetSlot58() + tables.GetSlot58Size() - 1);
    }
    /// <summary>
    /// Fills every region with its starting value. Some ranges share one object across all their
    /// slots: the placements, the sequence operand, and the stream and char-kind integers.
    /// References and options get one object per slot. SetSlot always replaces a slot's object, but
    /// SetRequestAt and SetIntegerAt change the object they find in the slot, and that change
    /// reaches every slot sharing it.
    /// </summary>
    private void PopulateDefaults()
    {
        // RootEntry holds the value that EndScope copies back into a slot whose undo record is of
        // the default kind.
        slots[GetRootEntry()] = IndexedReference.Empty;
        // Empty fills every index from DataStart up to RootEntry, covering the data, string-id,
        // fixed-slot and string ranges.
        for (int index = GetDataStart(); index <= GetRootEntry() - 1; index++)
        {
            slots[index] = IndexedReference.Empty;
        }
        // One LinkedRequest with Plain placement is shared by PlacementBase and the rest of the
        // range up to StyleBase, which covers the Slot21 and Slot22 groups.
        LinkedRequest request = new LinkedRequest(TokenKind3.Placement, TextPlacement.Plain, 1);
        slots[GetPlacementBase()] = request;
        for (int index = GetPlacementBase() + 1; index <= GetStyleBase() - 1; index++)
        {
            slots[index] = request;
        }
        // The shared operand is built with a null sequence; GetDefaultSequence reads the target
        // from this slot.
        TargetedOperand operand = new TargetedOperand(TokenKind3.Sequence, 1, null);
        slots[GetSequenceBase()] = operand;
        // Only SequenceBase and the range from EntryBase to Slot45 - 1 get the operand; the range
        // from Slot25 to EntryBase - 1 is set to Empty just below.
        for (int index = GetEntryBase(); index <= GetSlot45() - 1; index++)
        {
            slots[index] = operand;
        }
        for (int index = GetSlot25(); index <= GetEntryBase() - 1; index++)
        {
            slots[index] = IndexedReference.Empty;
        }
        // Each reference slot gets its own ResourceReference with a null element, so
        // SetReferenceAt on one slot changes only that slot.
        slots[GetReferenceBase()] = new ResourceReference(TokenKind3.Reference, null, 1);
        for (int index = GetReferenceBase() + 1; index <= GetStringLengthSlot() - 1; index++)
        {
            slots[index] = new ResourceReference(TokenKind3.Reference, null, 1);
        }
        // This zero integer is shared by StringLengthSlot, the stream range and the char-kind
        // range. PopulateCharTables then replaces the first 256 char-kind slots with their own
        // values.
        IntegerValue9 integer = new IntegerValue9(TokenKind3.IntegerValue, 0, 1);
        slots[GetStringLengthSlot()] = integer;
        for (int index = GetStreamBase(); index <= GetLowerCaseBase() -1; index++)
        {
            slots[index] = integer;
        }
        // Must run after the shared integer fill, since it overwrites char-kind entries that the
        // fill left behind.
        PopulateCharTables();
        // Options get separate zeros, so each SetOption call below, which changes a value in
        // place, affects only one option.
        slots[GetOptionBase()] = new IntegerValue9(0);
        for (int index = GetOptionBase() + 1; index <= GetSlot56() - 1; index++)
        {
            slots[index] = new IntegerValue9(0);
        }
        // Non-zero option defaults, each written through SetIntegerAt into that option's own
        // object.
        SetOption(NamedValue3.Option17, 1000);
        SetOption(NamedValue3.Option1, 10000);
        SetOption(NamedValue3.Option41, 1);
        SetOption(NamedValue3.Option40, 25);
        SetOption(NamedValue3.Option45, 92);
        SetOption(NamedValue3.Option48, 13);
        // The Slot56 range starts at -1, except offset 46, which is set back to 0 below.
        for (int index = GetSlot56(); index <= GetResultBase() - 1; index++)
        {
            slots[index] = new IntegerValue9(-1);
        }
        slots[GetSlot56() + 46] = new IntegerValue9(0);
        // Results and the Slot58 range through LastSlot (inclusive) start at 0.
        slots[GetResultBase()] = new IntegerValue9(0);
        for (int index = GetResultBase() + 1; index <= GetLastSlot(); index++)
        {
            slots[index] = new IntegerValue9(0);
        }
        // The self-reference slot points at its own index and is registered in both string maps
        // under one decoded name.
        slots[GetSelfReference()] = new IndexedReference(TokenKind3.SelfReference, GetSelfReference());
        stringIds[StringDecoder2.GetString(1579608841)] = GetSelfReference();
        stringNames[GetSelfReference()] = StringDecoder2.GetString(1579608841);
        // Slot16 gets a name but no stringIds entry, so GetStringId never resolves to it. Slot6 is
        // the reverse: it is registered in both maps, but its slot keeps the value filled above.
        slots[GetSlot16()] = new IndexedReference(TokenKind3.Kind39, 1, 1);
        stringNames[GetSlot16()] = StringDecoder2.GetString(1579595490);
        stringIds[StringDecoder2.GetString(1579608858)] = GetSlot6();
        stringNames[GetSlot6()] = StringDecoder2.GetString(1579608858);
        // NullObject is registered in both maps, and its slot holds an IndexedReference with
        // operand -1.
        stringIds[StringDecoder2.GetString(1579608871)] = GetNullObject();
        stringNames[GetNullObject()] = StringDecoder2.GetString(1579608871);
        slots[GetNullObject()] = new IndexedReference(TokenKind3.Null, 1, -1);
    }
    /// <summary>
    /// Pops a frame by reading the record at undoTop itself, not undoTop - 1, then jumping undoTop
    /// to that record's Index and restoring the scope kind from its Value. Unlike EndScope, it
    /// restores no slot values and removes no records; it lowers the level only when asked.
    /// </summary>
    internal void RestoreFrame(bool leaveLevel)
    {
        UndoRecord record = undoRecords[undoTop];
        scopeKind = (ScopeKind)record.Value;
        undoTop = record.Index;
        if (leaveLevel)
        {
            level--;
        }
    }
    /// <summary>
    /// Raw access to a slot by absolute index. SetEntry bypasses SetSlot, so the change is not
    /// tagged with a level and is never undone.
    /// </summary>
    internal ComponentBase3 GetEntry(int index)
    {
        return slots[index];
    }
    internal void SetEntry(int index, ComponentBase3 value)
    {
        slots[index] = value;
    }
    /// <summary>
    /// Returns null for an index that no RegisterName or SetNamedEntry call has used.
    /// </summary>
    internal IndexedReference GetNamedEntry(int index)
    {
        IndexedReference entry;
        return namedEntries.TryGetValue(index, out entry) ? entry : null;
    }
    internal void SetNamedEntry(int index, IndexedReference entry)
    {
        namedEntries[index] = entry;
    }
    /// <summary>
    /// Casting getter: a slot holding another component type throws InvalidCastException, while a
    /// null slot yields null.
    /// </summary>
    private LinkedRequest GetRequestAt(int index)
    {
        return (LinkedRequest)GetEntry(index);
    }
    /// <summary>
    /// Changes the placement inside the existing object without saving anything for undo.
    /// </summary>
    private void SetRequestAt(int index, TextPlacement placement)
    {
        LinkedRequest request = GetRequestAt(index);
        request.SetRequest(placement);
    }
    /// <summary>
    /// Replaces the slot with a new LinkedRequest through SetSlot, so the old value is saved for
    /// undo when the level requires it.
    /// </summary>
    internal void AssignRequestAt(int index, TextPlacement placement, bool global)
    {
        SetSlot(index, new LinkedRequest(TokenKind3.Placement, placement), global);
    }
    /// <summary>
    /// Returns Plain when the slot is null.
    /// </summary>
    internal TextPlacement GetPlacement(int index)
    {
        LinkedRequest request = GetRequestAt(index);
        return request == null ? TextPlacement.Plain : request.GetRequest();
    }
    internal TextPlacement GetSlot21Placement(int offset)
    {
        return GetPlacement(GetSlot21() + offset);
    }
    internal TextPlacement GetSlot22Placement(int offset)
    {
        return GetPlacement(GetSlot22() + offset);
    }
    /// <summary>
    /// A token type's placement lives at PlacementBase plus its numeric code. The Get, Set and
    /// Assign methods below all use this index and differ only as GetPlacement, SetRequestAt and
    /// AssignRequestAt do.
    /// </summary>
    internal TextPlacement GetTokenPlacement(TokenType tokenType)
    {
        return GetPlacement(GetPlacementBase() + tokenType.GetNumericCode());
    }
    internal void SetTokenPlacement(TokenType tokenType, TextPlacement placement)
    {
        SetRequestAt(GetPlacementBase() + tokenType.GetNumericCode(), placement);
    }
    internal void AssignTokenPlacement(TokenType tokenType, TextPlacement placement, bool global)
    {
        AssignRequestAt(GetPlacementBase() + tokenType.GetNumericCode(), placement, global);
    }
    /// <summary>
    /// Makes each token type's text resolve to an entry of that type's kind, whose operand is the
    /// token type's placement slot.
    /// </summary>
    private void RegisterTokenTypes()
    {
        TokenType tokenType = default(TokenType);
        foreach (var item in tables.GetValues())
        {
            tokenType = item;
            RegisterName(tokenType.GetText(), tokenType.ToTokenKind(), GetPlacementBase() + tokenType.GetNumericCode());
        }
    }
    /// <summary>
    /// Casts the SequenceBase slot; the default fill places a TargetedOperand there.
    /// </summary>
    internal NodeSequence GetDefaultSequence()
    {
        return ((TargetedOperand)GetEntry(GetSequenceBase())).GetTarget2();
    }
    internal void AssignSequence(int index, NodeSequence sequence, bool global)
    {
        SetSlot(index, new TargetedOperand(TokenKind3.Sequence, sequence), global);
    }
    /// <summary>
    /// Uses a type test rather than a cast, so a slot holding anything else yields null instead of
    /// throwing.
    /// </summary>
    private IdentifierSet GetIdentifierSet(int index)
    {
        IdentifierSet identifierSet = default(IdentifierSet);
        var entry = GetEntry(index);
        if (entry is IdentifierSet)
        {
            identifierSet = (IdentifierSet)entry;
        }
        return identifierSet;
    }
    /// <summary>
    /// Returns null when the slot does not hold an IdentifierSet.
    /// </summary>
    internal List<int> GetIdentifiers(int index)
    {
        IdentifierSet identifierSet = GetIdentifierSet(index);
        return identifierSet == null ? null : identifierSet.GetItems();
    }
    /// <summary>
    /// Returns null when Sequence1 has no slot index; otherwise it casts that slot to
    /// TargetedOperand. The other three methods follow the same rule.
    /// </summary>
    internal NodeSequence GetSequence1()
    {
        return GetSequence1Slot() == -1 ? null : ((TargetedOperand)GetEntry(GetSequence1Slot())).GetTarget2();
    }
    internal NodeSequence GetSequence2()
    {
        return GetSequence2Slot() == -1 ? null : ((TargetedOperand)GetEntry(GetSequence2Slot())).GetTarget2();
    }
    internal NodeSequence GetSequence3()
    {
        return GetSequence3Slot() == -1 ? null : ((TargetedOperand)GetEntry(GetSequence3Slot())).GetTarget2();
    }
    internal NodeSequence GetSequence4()
    {
        return GetSequence4Slot() == -1 ? null : ((TargetedOperand)GetEntry(GetSequence4Slot())).GetTarget2();
    }
    /// <summary>
    /// Same casting pattern as the placement helpers; GetStyledElement below returns null only for
    /// a null slot.
    /// </summary>
    private ResourceReference GetReferenceAt(int index)
    {
        return (ResourceReference)GetEntry(index);
    }
    private void SetReferenceAt(int index, StyledElement2 element)
    {
        ResourceReference reference = GetReferenceAt(index);
        reference.SetReference(element);
    }
    private void AssignReferenceAt(int index, StyledElement2 element, bool global)
    {
        SetSlot(index, new ResourceReference(TokenKind3.Reference, element), global);
    }
    /// <summary>
    /// Offsets are counted from ReferenceBase.
    /// </summary>
    internal StyledElement2 GetStyledElement(int offset)
    {
        ResourceReference reference = GetReferenceAt(GetReferenceBase() + offset);
        return reference == null ? null : reference.GetReference();
    }
    internal void SetStyledElement(int offset, StyledElement2 element)
    {
        SetReferenceAt(GetReferenceBase() + offset, element);
    }
    internal void AssignStyledElement(int offset, StyledElement2 element, bool global)
    {
        AssignReferenceAt(GetReferenceBase() + offset, element, global);
    }
    /// <summary>
    /// Throws InvalidCastException when the slot holds another type; ReadInteger wraps this getter
    /// and maps null to 0.
    /// </summary>
    internal IntegerValue9 GetIntegerAt(int index)
    {
        return (IntegerValue9)GetEntry(index);
    }
    /// <summary>
    /// Changes the value in place, so where a slot shares its IntegerValue9 with others (see
    /// PopulateDefaults), all of them change.
    /// </summary>
    private void SetIntegerAt(int index, int value)
    {
        IntegerValue9 integer = GetIntegerAt(index);
        integer.SetValue(value);
    }
    /// <summary>
    /// Replaces the slot through SetSlot, saving the old value for undo when the level requires it.
    /// </summary>
    internal void AssignIntegerAt(int index, int value, bool global)
    {
        SetSlot(index, new IntegerValue9(value), global);
    }
    internal int ReadInteger(int index)
    {
        IntegerValue9 integer = GetIntegerAt(index);
        return integer == null ? 0 : integer.GetValue();
    }
    /// <summary>
    /// Each table below is indexed by an offset from its base; for the character tables, the offset
    /// is a character code from 0 to 255, as filled by PopulateCharTables.
    /// </summary>
    internal int GetStreamValue(int offset)
    {
        return ReadInteger(GetStreamBase() + offset);
    }
    internal TokenKind3 GetCharKind(int offset)
    {
        return (TokenKind3)ReadInteger(GetCharKindBase() + offset);
    }
    internal int GetLowerCase(int offset)
    {
        return ReadInteger(GetLowerCaseBase() + offset);
    }
    internal int GetCharMetric(int offset)
    {
        return ReadInteger(GetCharMetricBase() + offset);
    }
    internal int GetCharCode(int offset)
    {
        return ReadInteger(GetCharCodeBase() + offset);
    }
    /// <summary>
    /// Registers each glyph label as a Style entry pointing at StyleBase plus the glyph code,
    /// matching the indices computed in InitializeSlotIndices.
    /// </summary>
    private void RegisterStyles()
    {
        StyleKind5 style = default(StyleKind5);
        foreach (var item in tables.GetGlyphs())
        {
            style = item;
            RegisterName(style.GetLabel(), TokenKind3.Style, GetStyleBase() + style.GetCode());
        }
    }
    /// <summary>
    /// Registers each name's label as an Entry pointing at EntryBase plus its code.
    /// </summary>
    private void RegisterEntries()
    {
        RegistryEntry entry = default(RegistryEntry);
        foreach (var item in tables.GetNames())
        {
            entry = item;
            RegisterName(entry.Label(), TokenKind3.Entry, GetEntryBase() + entry.Code());
        }
    }
    /// <summary>
    /// Fills five tables for codes 0 to 255. By default a code gets kind Regular, lower and upper
    /// 0, metric 1000, and an unchanged mapped value; six characters get their own kinds. Letters
    /// get kind Letter and a mapped value of code + 28672 + 256. Example: 'A' (65) gives lower 97,
    /// upper 65, metric 999, mapped 28993; 'a' (97) gives lower 97, upper 65, metric 1000, mapped
    /// 29025; '0' (48) keeps Regular, 0, 0, 1000, 48. Each table must hold at least 256 slots
    /// before the next base begins.
    /// </summary>
    private void PopulateCharTables()
    {
        char character;
        for (int code = 0; code <= 255; code++)
        {
            character = (char)code;
            TokenKind3 kind = TokenKind3.Regular;
            int lower = 0;
            int upper = 0;
            int metric = 1000;
            int mapped = code;
            switch (character)
            {
                case '\0': kind = TokenKind3.Kind9; /* NUL */ break;
                case '\r': kind = TokenKind3.Kind5; /* CR */ break;
                case ' ': kind = TokenKind3.Space; /* SP */ break;
                case '\\': kind = TokenKind3.Kind0; /* \ */ break;
                case '%': kind = TokenKind3.Kind14; /* % */ break;
                case (char)127: kind = TokenKind3.Kind15; /* DEL */ break;
                default:
                    {
                        // Both cases share the kind and mapped value. The two checks below set the
                        // case data separately, and only upper-case letters lower the metric to
                        // 999.
                        if ((character >= 'A' && character <= 'Z') || (character >= 'a' && character <= 'z'))
                        {
                            kind = TokenKind3.Letter;
                            mapped = code + 28672 + 256;
                        }
                        if (character >= 'A' && character <= 'Z')
                        {
                            lower = code + 'a' - 'A';
                            upper = code;
                            metric = 999;
                        }
                        if (character >= 'a' && character <= 'z')
                        {
                            lower = code;
                            upper = code - 'a' + 'A';
                        }
                        break;
                    }
            }
            // Each table entry gets its own IntegerValue9, replacing the shared integer that
            // PopulateDefaults left in the char-kind range.
            slots[GetCharKindBase() + code] = new IntegerValue9((int)kind);
            slots[GetLowerCaseBase() + code] = new IntegerValue9(lower);
            slots[GetUpperCaseBase() + code] = new IntegerValue9(upper);
            slots[GetCharMetricBase() + code] = new IntegerValue9(metric);
            slots[GetCharCodeBase() + code] = new IntegerValue9(mapped);
        }
    }
    internal int GetSlot56Value(int offset)
    {
        return ReadInteger(GetSlot56() + offset);
    }
    internal int GetSlot55Value(int offset)
    {
        return ReadInteger(GetSlot55() + offset);
    }
    /// <summary>
    /// An option lives at OptionBase plus its ordinal. GetOption reads it, SetOption changes it in
    /// place without undo, and AssignOption replaces it through SetSlot.
    /// </summary>
    internal int GetOption(NamedValue3 option)
    {
        return ReadInteger(GetOptionBase() + option.GetOrdinal());
    }
    internal void SetOption(NamedValue3 option, int value)
    {
        SetIntegerAt(GetOptionBase() + option.GetOrdinal(), value);
    }
    internal void AssignOption(NamedValue3 option, int value, bool global)
    {
        AssignIntegerAt(GetOptionBase() + option.GetOrdinal(), value, global);
    }
    /// <summary>
    /// Reads 64 slots past OptionBase plus the offset, a fixed distance rather than one based on
    /// the option count.
    /// </summary>
    protected int GetOptionExtra(int offset)
    {
        return ReadInteger(GetOptionBase() + 64 + offset);
    }
    /// <summary>
    /// Registers each record's label as an Option entry pointing at its option slot.
    /// </summary>
    private void RegisterOptions()
    {
        NamedValue3 option = default(NamedValue3);
        foreach (var item in tables.GetRecords())
        {
            option = item;
            RegisterName(option.GetLabel(), TokenKind3.Option, GetOptionBase() + option.GetOrdinal());
        }
    }
    /// <summary>
    /// Stores four options: the time of day in seconds since midnight, then the day, month and
    /// year. Example: 14:05:09 gives 14*3600 + 5*60 + 9 = 50709. The time comes from the virtual
    /// GetCurrentTime, which a subclass may override to supply a different time.
    /// </summary>
    internal void EmitCurrentTime()
    {
        DateTime now = GetCurrentTime();
        SetOption(NamedValue3.Option20, now.Hour * 60 * 60 + now.Minute * 60 + now.Second);
        SetOption(NamedValue3.Option21, now.Day);
        SetOption(NamedValue3.Option22, now.Month);
        SetOption(NamedValue3.Option23, now.Year);
    }
    internal int GetSlot58Value(int offset)
    {
        return ReadInteger(GetSlot58() + offset);
    }
    /// <summary>
    /// A result lives at ResultBase plus its code; the three methods differ in the same way as the
    /// option methods.
    /// </summary>
    internal int GetResult(ResultCode result)
    {
        return ReadInteger(GetResultBase() + result.GetCode());
    }
    internal void SetResult(ResultCode result, int value)
    {
        SetIntegerAt(GetResultBase() + result.GetCode(), value);
    }
    internal void AssignResult(ResultCode result, int value, bool global)
    {
        AssignIntegerAt(GetResultBase() + result.GetCode(), value, global);
    }
    /// <summary>
    /// Registers each tag label as a Result entry pointing at its result slot.
    /// </summary>
    private void RegisterResults()
    {
        ResultCode result = default(ResultCode);
        foreach (var item in tables.GetTags())
        {
            result = item;
            RegisterName(result.GetLabel(), TokenKind3.Result, GetResultBase() + result.GetCode());
        }
    }
    /// <summary>
    /// Casting getter for entries created by RegisterName and PopulateDefaults.
    /// </summary>
    internal IndexedReference GetIndexedReference(int index)
    {
        return (IndexedReference)GetEntry(index);
    }
    /// <summary>
    /// Uses the indexer, so an offset whose id has no name throws KeyNotFoundException;
    /// TryGetString is the non-throwing form. StringBase equals Slot17, so offset 0 returns the
    /// name Initialize gives that slot.
    /// </summary>
    internal string GetName(int offset)
    {
        return stringNames[GetStringBase() + offset];
    }
    internal void SetName(int offset, string name)
    {
        stringNames[GetStringBase() + offset] = name;
    }
    /// <summary>
    /// Has three outcomes: a known name returns its id; an unknown name while generating returns
    /// the RootEntry index without allocating; otherwise a new id is allocated. Outside Initialize,
    /// generating is true unless SetGenerating has changed it.
    /// </summary>
    internal int GetStringId(string name)
    {
        int id;
        return stringIds.TryGetValue(name, out id) ? id : (generating ? GetRootEntry() : AddString(name));
    }
    /// <summary>
    /// Allocates the next id downward from CodeEnd and records it in both maps. This path is
    /// reached only after GetStringId found no entry, so stringIds.Add never meets a duplicate name
    /// from here.
    /// </summary>
    private int AddString(string name)
    {
        // The check runs before the decrement, so the last id handed out is CodeStart itself.
        if (IsStringTableFull())
        {
            WriteIndexedAssign(StringDecoder2.GetString(1579608884), tables.GetCodeCapacity());
        }
        nextStringId--;
        stringIds.Add(name, nextStringId);
        if (countStrings)
        {
            stringsAdded++;
        }
        stringNames.Add(nextStringId, name);
        return nextStringId;
    }
    /// <summary>
    /// A one-character name below code 256 maps straight to DataEnd plus its code and never enters
    /// the string table. Any other name goes through GetStringId, which allocates only while
    /// generating is false. Example: with DataEnd 11, "x" (120) maps to 131. The same entry object
    /// goes into the slot and into namedEntries, and registering a name again overwrites both.
    /// Returns the slot index used.
    /// </summary>
    private int RegisterName(string name, TokenKind3 kind, int value)
    {
        var index = name.Length == 1 && name[0] < 256 ? name[0] + GetDataEnd() : GetStringId(name);
        IndexedReference entry = new IndexedReference(kind, 1, value);
        slots[index] = entry;
        namedEntries[index] = entry;
        return index;
    }
    /// <summary>
    /// Records a new high-water mark for undoTop and reports once it exceeds 5994, passing 6000 as
    /// the limit. Every push calls this first.
    /// </summary>
    private void TrackUndoDepth()
    {
        if (undoTop <= maxUndoDepth)
        {
        }
        else
        {
            maxUndoDepth = undoTop;
            if (maxUndoDepth > 5994)
            {
                WriteIndexedAssign(StringDecoder2.GetString(1579609028), 6000);
            }
        }
    }
    /// <summary>
    /// Reads the Index of the record at undoTop + offset. SetUndoIndex replaces that record with
    /// one built from just an index.
    /// </summary>
    internal int GetUndoIndex(int offset)
    {
        return undoRecords[undoTop + offset].Index;
    }
    internal void SetUndoIndex(int offset, int index)
    {
        undoRecords[undoTop + offset] = new UndoRecord(index);
    }
    /// <summary>
    /// Opens a frame. The marker pushed at undoTop keeps the previous scope kind in Value and the
    /// previous frameStart in Index, and EndScope reads both back when it pops down to this marker.
    /// frameStart then points at the new marker. The 255 check comes before level++ because
    /// incrementing a byte past 255 wraps it to 0.
    /// </summary>
    internal void BeginUndoFrame(ScopeKind kind)
    {
        TrackUndoDepth();
        OnBlockStart();
        undoRecords[undoTop] = new UndoRecord(UndoKind.FrameMarker, (int)scopeKind, frameStart);
        if (level == 255)
        {
            WriteIndexedAssign(StringDecoder2.GetString(1579609044), 255);
        }
        frameStart = undoTop;
        scopeKind = kind;
        OnFrameBegun();
        level++;
        undoTop++;
    }
    /// <summary>
    /// Hook called by SetSlot for a value that is overwritten without an undo record; the base does
    /// nothing.
    /// </summary>
    internal void ReleaseValue(ComponentBase3 value)
    {
    }
    /// <summary>
    /// Saves a slot's current value before SetSlot replaces it. A value with non-zero flags takes
    /// two records: one holding the object, then a SavedValue record with its flags and slot index.
    /// A value with flags 0 takes a single DefaultValue record, and EndScope restores such a slot
    /// from RootEntry. The templates are cloned so the static instances never change.
    /// </summary>
    internal void RecordUndoSlot(int index)
    {
        TrackUndoDepth();
        ComponentBase3 current = slots[index];
        if (current.GetFlags() != 0)
        {
            undoRecords[undoTop] = new UndoRecord(current);
            undoTop++;
        }
        UndoRecord record = current.GetFlags() == 0 ? UndoRecord.DefaultValueTemplate.Clone() : UndoRecord.SavedValueTemplate.Clone();
        undoRecords[undoTop] = record;
        record.Value = current.GetFlags();
        record.Index = index;
        undoTop++;
    }
    /// <summary>
    /// Snapshots a stream node before it changes. If the level has changed since the last batch,
    /// the current batch is pushed as a statement marker holding the old level, and a new batch
    /// starts. The copy keeps the node's current value and byte and links back to the node through
    /// SetNext, so RollbackStatements can write the old value back.
    /// </summary>
    protected void CommitStatement(StreamNode node)
    {
        if (GetLevel() != statementLevel)
        {
            TrackUndoDepth();
            UndoRecord record = UndoRecord.StatementTemplate.Clone();
            undoRecords[undoTop] = record;
            record.Value = statementLevel;
            record.Nodes = pendingNodes;
            undoTop++;
            pendingNodes = new List<StreamNode>();
            statementLevel = GetLevel();
        }
        // The owner kind selects the component type the stream is cast to; any kind not listed is
        // treated as a ResourceReference.
        OperandKind2 kind = node.GetOwner();
        StreamNode copy;
        switch(kind)
        {
            case OperandKind2.Integer:
            case OperandKind2.IntegerAlt:
                copy = new StreamNode(kind, new IntegerValue9(((IntegerValue9)node.GetStream()).GetValue()));
                break;
            case OperandKind2.Placement:
            case OperandKind2.PlacementAlt:
                copy = new StreamNode(kind, new LinkedRequest(TokenKind3.Placement, ((LinkedRequest)node.GetStream()).GetRequest()));
                break;
            case OperandKind2.Identifiers:
                copy = new StreamNode(kind, new IdentifierSet(TokenKind3.Identifiers, ((IdentifierSet)node.GetStream()).GetItems()));
                break;
            default:
                copy = new StreamNode(kind, new ResourceReference(TokenKind3.Reference, ((ResourceReference)node.GetStream()).GetReference()));
                break;
        }
        copy.SetNext(node);
        copy.WriteByte(node.ReadByte());
        pendingNodes.Add(copy);
        node.IncrementUsage();
    }
    /// <summary>
    /// Central assignment; a subclass can take over through ResolveMethod. Otherwise the old value
    /// is only released when it is replaced globally or was already set at this level, and it is
    /// saved for undo only above level 1. Example: at level 3, a slot with flags 1 is saved and the
    /// new value is tagged 3; a second local assignment at level 3 sees flags 3 and saves nothing
    /// more. A global assignment tags the value 1, and EndScope then leaves it in place.
    /// </summary>
    internal void SetSlot(int index, ComponentBase3 value, bool global)
    {
        if (ResolveMethod(index, value, global))
        {
            return;
        }
        // Requires the slot to be non-null, since GetFlags is called on it.
        if (global || slots[index].GetFlags() == level)
        {
            ReleaseValue(slots[index]);
        }
        else if(level > 1)
        {
            RecordUndoSlot(index);
        }
        value.SetFlags(global ? (byte)1 : level);
        slots[index] = value;
        OnTrace(index);
    }
    /// <summary>
    /// At level 1 or below there is no frame to end, so no marker is pushed. Above it, a
    /// ScopeMarker carrying the scope number is pushed, and OnScopeEnd receives that number when
    /// EndScope reaches the marker.
    /// </summary>
    internal void BeginScope(int scope)
    {
        if (level <= 1)
        {
        }
        else
        {
            TrackUndoDepth();
            undoRecords[undoTop] = new UndoRecord(UndoKind.ScopeMarker, 0, scope, true);
            undoTop++;
        }
    }
    /// <summary>
    /// Closes the innermost frame: it lowers the level, then pops records down to the frame marker,
    /// undoing each. Scope markers go to OnScopeEnd with one shared handled flag that starts false.
    /// Statement markers roll back the current batch and reinstate the older batch and level. Value
    /// records put saved objects back unless the slot now holds a value tagged 1 (global), which is
    /// kept. Finally the frame marker's Value and Index restore scopeKind and frameStart, leaving
    /// undoTop at the marker's old position.
    /// </summary>
    internal void EndScope()
    {
        if (level <= 1)
        {
            WriteCallStatement(StringDecoder2.GetString(1579609058));
        }
        level--;
        UndoKind kind;
        UndoRecord record;
        bool handled = false;
        do
        {
            // Each pass pops one record and removes it, so the stack shrinks back to the frame
            // marker.
            undoTop--;
            record = undoRecords[undoTop];
            undoRecords.Remove(undoTop);
            kind = record.Kind;
            if (kind == UndoKind.FrameMarker)
            {
                break;
            }
            switch (kind)
            {
                case UndoKind.ScopeMarker:
                    OnScopeEnd(record.Scope, ref handled);
                    break;
                case UndoKind.StatementMarker:
                    RollbackStatements();
                    pendingNodes = record.Nodes;
                    statementLevel = record.Value;
                    break;
                default:
                    ComponentBase3 restored;
                    // A SavedValue record sits above the record that holds the object, so a second
                    // pop fetches that object. A DefaultValue record restores the RootEntry slot's
                    // object instead.
                    if (kind == UndoKind.SavedValue)
                    {
                        undoTop--;
                        restored = undoRecords[undoTop].SavedValue;
                        undoRecords.Remove(undoTop);
                    }
                    else
                    {
                        restored = slots[GetRootEntry()];
                    }
                    undoRecords.Remove(undoTop);
                    ComponentBase3 current = slots[record.Index];
                    // Flags 1 mark a global assignment, which survives the end of the group; the
                    // hook receives a different message in each branch.
                    if (current.GetFlags() == 1)
                    {
                        OnRestore(record.Index, StringDecoder2.GetString(1579609075));
                    }
                    else
                    {
                        slots[record.Index] = restored;
                        OnRestore(record.Index, StringDecoder2.GetString(1579608963));
                    }
                    break;
            }
        }
        while (true);
        // record is the frame marker that ended the loop; its Value and Index are the scope kind
        // and frameStart saved by BeginUndoFrame.
        OnExit(record);
        scopeKind = (ScopeKind)record.Value;
        frameStart = record.Index;
    }
    /// <summary>
    /// Hooks with empty base bodies. OnScopeEnd may set handled, and later scope markers in the
    /// same EndScope call see the change.
    /// </summary>
    protected virtual void OnScopeEnd(int scope, ref bool handled)
    {
    }
    protected virtual void OnRestore(int index, string message)
    {
    }
    /// <summary>
    /// Walks the batch from newest to oldest, so a node changed twice ends with the value from its
    /// earliest snapshot. Nodes whose byte reads 1 are only reported; the others get their stream
    /// value and byte restored from the snapshot. Each node is removed from Reporter, and the batch
    /// is emptied, ready for EndScope to reinstate the older batch.
    /// </summary>
    internal virtual void RollbackStatements()
    {
        int index = pendingNodes.Count - 1;
        while (index >= 0)
        {
            // GetNext returns the original node that CommitStatement linked to this snapshot.
            StreamNode node = pendingNodes[index].GetNext();
            OperandKind2 kind;
            if (node.ReadByte() == 1)
            {
                WriteIokLineIfDebug(node, StringDecoder2.GetString(1579609075));
            }
            else
            {
                kind = node.GetOwner();
                switch (kind)
                {
                    case OperandKind2.Integer:
                    case OperandKind2.IntegerAlt:
                        ((IntegerValue9)node.GetStream()).SetValue(((IntegerValue9)pendingNodes[index].GetStream()).GetValue());
                        break;
                    case OperandKind2.Placement:
                    case OperandKind2.PlacementAlt:
                        ((LinkedRequest)node.GetStream()).SetRequest(((LinkedRequest)pendingNodes[index].GetStream()).GetRequest());
                        break;
                    case OperandKind2.Identifiers:
                        ((IdentifierSet)node.GetStream()).SetItems(((IdentifierSet)pendingNodes[index].GetStream()).GetItems());
                        break;
                    default:
                        ((ResourceReference)node.GetStream()).SetReference(((ResourceReference)pendingNodes[index].GetStream()).GetReference());
                        break;
                }
                node.WriteByte(pendingNodes[index].ReadByte());
                OnNodeRestored(node, StringDecoder2.GetString(1579608963));
            }
            Reporter.RemoveNode(node);
            index--;
        }
        pendingNodes.Clear();
    }
    protected virtual void OnNodeRestored(StreamNode node, string message)
    {
    }
    protected virtual void WriteIokLineIfDebug(StreamNode node, string message)
    {
    }
    /// <summary>
    /// Extension points called from BeginUndoFrame, SetSlot and EndScope. The base versions do
    /// nothing, and ResolveMethod returns false, so SetSlot always proceeds.
    /// </summary>
    protected virtual void OnBlockStart()
    {
    }
    protected virtual void OnFrameBegun()
    {
    }
    protected virtual bool ResolveMethod(int index, ComponentBase3 value, bool global)
    {
        return false;
    }
    protected virtual void OnTrace(int index)
    {
    }
    protected virtual void OnExit(UndoRecord record)
    {
    }

    /// <summary>
    /// Registers every built-in name. generating is cleared first so that multi-character names
    /// allocate string ids, then set again at the end so that later lookups of unknown names return
    /// RootEntry instead of allocating. This needs the layout and, for the copies into fixed slots,
    /// the slot array built by the constructor.
    /// </summary>
    protected void Initialize()
    {
        generating = false;
        // The table-driven groups come first, then the fixed names. Each RegisterName call stores
        // an IndexedReference of the given kind with the given operand.
        RegisterTokenTypes();
        RegisterStyles();
        RegisterEntries();
        RegisterOptions();
        RegisterResults();
        RegisterName(StringDecoder2.GetString(1580706615), TokenKind3.Kind64, 0);
        RegisterName(StringDecoder2.GetString(1580711127), TokenKind3.Kind44, 0);
        RegisterName(StringDecoder2.GetString(1579595359), TokenKind3.Kind45, 0);
        RegisterName(StringDecoder2.GetString(1579595346), TokenKind3.Kind90, 0);
        RegisterName(StringDecoder2.GetString(1579595360), TokenKind3.Kind40, 0);
        RegisterName(StringDecoder2.GetString(1579595278), TokenKind3.Kind41, 0);
        RegisterName(StringDecoder2.GetString(1579595305), TokenKind3.Kind61, 0);
        RegisterName(StringDecoder2.GetString(1580663235), TokenKind3.Kind16, 0);
        RegisterName(StringDecoder2.GetString(1579595156), TokenKind3.Kind107, 0);
        RegisterName(StringDecoder2.GetString(1580922739), TokenKind3.Kind15, 0);
        RegisterName(StringDecoder2.GetString(1580564605), TokenKind3.Kind92, 0);
        RegisterName(StringDecoder2.GetString(1579595179), TokenKind3.Kind67, 0);
        // Some names are also mirrored into a fixed slot. The fixed slot gets the same name in
        // stringNames and the same entry object, but no stringIds entry, so name lookups still
        // return the registered index.
        int index = RegisterName(StringDecoder2.GetString(1579595320), TokenKind3.Kind62, 0);
        stringNames[GetSlot8()] = StringDecoder2.GetString(1579595320);
        slots[GetSlot8()] = slots[index];
        RegisterName(StringDecoder2.GetString(1579595465), TokenKind3.Kind102, 0);
        RegisterName(StringDecoder2.GetString(1580697201), TokenKind3.Kind88, 0);
        RegisterName(StringDecoder2.GetString(1579595289), TokenKind3.Kind77, 0);
        RegisterName(StringDecoder2.GetString(1579595483), TokenKind3.Kind32, 0);
        RegisterName(StringDecoder2.GetString(1579595502), TokenKind3.Kind36, 0);
        RegisterName(StringDecoder2.GetString(1579595407), TokenKind3.Kind39, 0);
        RegisterName(StringDecoder2.GetString(1579633457), TokenKind3.Kind37, 0);
        RegisterName(StringDecoder2.GetString(1580375662), TokenKind3.Kind18, 0);
        RegisterName(StringDecoder2.GetString(1579595416), TokenKind3.Kind46, 0);
        RegisterName(StringDecoder2.GetString(1579595435), TokenKind3.Kind17, 0);
        RegisterName(StringDecoder2.GetString(1579595448), TokenKind3.Kind54, 0);
        RegisterName(StringDecoder2.GetString(1580564734), TokenKind3.Kind91, 0);
        RegisterName(StringDecoder2.GetString(1579594059), TokenKind3.Kind34, 0);
        RegisterName(StringDecoder2.GetString(1579594073), TokenKind3.Kind65, 0);
        RegisterName(StringDecoder2.GetString(1579594088), TokenKind3.Kind103, 0);
        RegisterName(StringDecoder2.GetString(1579594105), TokenKind3.Kind55, 0);
        RegisterName(StringDecoder2.GetString(1579593993), TokenKind3.Kind63, 0);
        // The operand here is the SequenceBase index rather than a small constant.
        RegisterName(StringDecoder2.GetString(1579592362), TokenKind3.Entry, GetSequenceBase());
        RegisterName(StringDecoder2.GetString(1579635230), TokenKind3.Kind42, 0);
        RegisterName(StringDecoder2.GetString(1579594021), TokenKind3.Kind80, 0);
        RegisterName(StringDecoder2.GetString(1580596989), TokenKind3.Kind66, 0);
        RegisterName(StringDecoder2.GetString(1581228054), TokenKind3.Kind96, 0);
        index = RegisterName(StringDecoder2.GetString(1579593986), TokenKind3.Kind0, 256);
        stringNames[GetSlot13()] = StringDecoder2.GetString(1579593986);
        slots[GetSlot13()] = slots[index];
        RegisterName(StringDecoder2.GetString(1579594006), TokenKind3.Kind98, 0);
        RegisterName(StringDecoder2.GetString(1579594170), TokenKind3.Kind109, 0);
        RegisterName(StringDecoder2.GetString(1579595084), TokenKind3.Identifiers, 0);
        RegisterName(StringDecoder2.GetString(1579593804), TokenKind3.Kind38, 0);
        RegisterName(StringDecoder2.GetString(1580369309), TokenKind3.Kind33, 0);
        RegisterName(StringDecoder2.GetString(1579633478), TokenKind3.Kind56, 0);
        RegisterName(StringDecoder2.GetString(1579593842), TokenKind3.Kind35, 0);
        // markerId keeps the index this name received, and markerLimit is derived from it exactly
        // as ReadHeader derives it.
        markerId = RegisterName(StringDecoder2.GetString(1580947078), TokenKind3.Kind13, 256);
        markerLimit = 0xfff + markerId;
        RegisterName(StringDecoder2.GetString(1580592362), TokenKind3.Kind104, 0);
        RegisterName(StringDecoder2.GetString(1579593734), TokenKind3.Kind104, 1);
        RegisterName(StringDecoder2.GetString(1579593980), TokenKind3.Kind110, 0);
        RegisterName(StringDecoder2.GetString(1579593766), TokenKind3.Kind110, 1);
        RegisterName(StringDecoder2.GetString(1579593782), TokenKind3.Kind110, 2);
        RegisterName(StringDecoder2.GetString(1579593924), TokenKind3.Kind110, 3);
        RegisterName(StringDecoder2.GetString(1579593939), TokenKind3.Kind110, 4);
        RegisterName(StringDecoder2.GetString(1580718927), TokenKind3.Kind89, 0);
        RegisterName(StringDecoder2.GetString(1579595237), TokenKind3.Kind89, 1);
        RegisterName(StringDecoder2.GetString(1579635833), TokenKind3.Kind89, 2);
        RegisterName(StringDecoder2.GetString(1579592343), TokenKind3.Kind89, 3);
        RegisterName(StringDecoder2.GetString(1579593970), TokenKind3.Kind79, 102);
        RegisterName(StringDecoder2.GetString(1579593884), TokenKind3.Kind79, 1);
        RegisterName(StringDecoder2.GetString(1579593900), TokenKind3.Kind82, 0);
        RegisterName(StringDecoder2.GetString(1579593919), TokenKind3.Kind82, 1);
        RegisterName(StringDecoder2.GetString(1579594579), TokenKind3.Kind83, 1);
        RegisterName(StringDecoder2.GetString(1580605490), TokenKind3.Kind83, 2);
        RegisterName(StringDecoder2.GetString(1579594602), TokenKind3.Kind83, 3);
        RegisterName(StringDecoder2.GetString(1579594621), TokenKind3.Kind70, 0);
        RegisterName(StringDecoder2.GetString(1579594511), TokenKind3.Kind70, 1);
        RegisterName(StringDecoder2.GetString(1579594524), TokenKind3.Kind70, 2);
        RegisterName(StringDecoder2.GetString(1579594541), TokenKind3.Kind70, 4);
        RegisterName(StringDecoder2.GetString(1579597107), TokenKind3.Kind70, 5);
        RegisterName(StringDecoder2.GetString(1580383480), TokenKind3.Kind108, 0);
        RegisterName(StringDecoder2.GetString(1579597249), TokenKind3.Kind108, 1);
        RegisterName(StringDecoder2.GetString(1581229740), TokenKind3.Kind108, 2);
        RegisterName(StringDecoder2.GetString(1579597266), TokenKind3.Kind108, 3);
        RegisterName(StringDecoder2.GetString(1580689337), TokenKind3.Kind108, 4);
        RegisterName(StringDecoder2.GetString(1579597280), TokenKind3.Kind108, 33);
        RegisterName(StringDecoder2.GetString(1580222593), TokenKind3.Kind105, 0);
        RegisterName(StringDecoder2.GetString(1579597012), TokenKind3.Kind105, 1);
        RegisterName(StringDecoder2.GetString(1579597032), TokenKind3.Kind105, 2);
        RegisterName(StringDecoder2.GetString(1579597052), TokenKind3.Kind105, 3);
        RegisterName(StringDecoder2.GetString(1579597040), TokenKind3.Kind105, 4);
        RegisterName(StringDecoder2.GetString(1579596932), TokenKind3.Kind105, 5);
        RegisterName(StringDecoder2.GetString(1579596954), TokenKind3.Kind105, 6);
        RegisterName(StringDecoder2.GetString(1579596968), TokenKind3.Kind105, 7);
        RegisterName(StringDecoder2.GetString(1579596990), TokenKind3.Kind105, 8);
        RegisterName(StringDecoder2.GetString(1579597644), TokenKind3.Kind105, 9);
        RegisterName(StringDecoder2.GetString(1579597635), TokenKind3.Kind105, 10);
        RegisterName(StringDecoder2.GetString(1579597654), TokenKind3.Kind105, 11);
        RegisterName(StringDecoder2.GetString(1579597669), TokenKind3.Kind105, 12);
        RegisterName(StringDecoder2.GetString(1579597695), TokenKind3.Kind105, 13);
        RegisterName(StringDecoder2.GetString(1579597683), TokenKind3.Kind105, 14);
        RegisterName(StringDecoder2.GetString(1579597574), TokenKind3.Kind105, 15);
        RegisterName(StringDecoder2.GetString(1579597588), TokenKind3.Kind105, 16);
        index = RegisterName(StringDecoder2.GetString(1580711544), TokenKind3.Kind106, 2);
        stringNames[GetSlot10()] = StringDecoder2.GetString(1580711544);
        slots[GetSlot10()] = slots[index];
        RegisterName(StringDecoder2.GetString(1580631674), TokenKind3.Kind106, 4);
        RegisterName(StringDecoder2.GetString(1580880824), TokenKind3.Kind106, 3);
        index = RegisterName(StringDecoder2.GetString(1579593683), TokenKind3.Kind87, 0);
        stringNames[GetSlot17()] = StringDecoder2.GetString(1579593683);
        slots[GetSlot17()] = slots[index];
        RegisterName(StringDecoder2.GetString(1580694163), TokenKind3.Kind4, 256);
        index = RegisterName(StringDecoder2.GetString(1580671752), TokenKind3.Kind5, 257);
        stringNames[GetSlot7()] = StringDecoder2.GetString(1580671752);
        slots[GetSlot7()] = slots[index];
        RegisterName(StringDecoder2.GetString(1579597718), TokenKind3.Kind5, 258);
        // Slot12 and Slot11 share one name but get fresh entries that are not registered under any
        // name, so GetStringId cannot reach them.
        stringNames[GetSlot12()] = StringDecoder2.GetString(1579608979);
        stringNames[GetSlot11()] = StringDecoder2.GetString(1579608979);
        slots[GetSlot12()] = new IndexedReference(TokenKind3.Kind9, 1, 0);
        slots[GetSlot11()] = new IndexedReference(TokenKind3.Kind115, 1, 0);
        RegisterName(StringDecoder2.GetString(1579597739), TokenKind3.Kind81, 0);
        RegisterName(StringDecoder2.GetString(1579597752), TokenKind3.Kind81, 1);
        RegisterName(StringDecoder2.GetString(1579597384), TokenKind3.Kind81, 2);
        RegisterName(StringDecoder2.GetString(1579597402), TokenKind3.Kind81, 3);
        RegisterName(StringDecoder2.GetString(1579597409), TokenKind3.Kind81, 4);
        RegisterName(StringDecoder2.GetString(1579597327), TokenKind3.Kind81, 5);
        RegisterName(StringDecoder2.GetString(1579597332), TokenKind3.Kind81, 6);
        RegisterName(StringDecoder2.GetString(1579597351), TokenKind3.Kind81, 7);
        RegisterName(StringDecoder2.GetString(1580668665), TokenKind3.Kind14, 0);
        RegisterName(StringDecoder2.GetString(1579597367), TokenKind3.Kind14, 1);
        RegisterName(StringDecoder2.GetString(1579597512), TokenKind3.Kind26, 4);
        RegisterName(StringDecoder2.GetString(1579597532), TokenKind3.Kind26, 0);
        RegisterName(StringDecoder2.GetString(1579597521), TokenKind3.Kind26, 1);
        RegisterName(StringDecoder2.GetString(1579597541), TokenKind3.Kind26, 2);
        RegisterName(StringDecoder2.GetString(1579597567), TokenKind3.Kind26, 3);
        RegisterName(StringDecoder2.GetString(1579597453), TokenKind3.Kind27, 4);
        RegisterName(StringDecoder2.GetString(1579597441), TokenKind3.Kind27, 0);
        RegisterName(StringDecoder2.GetString(1579597466), TokenKind3.Kind27, 1);
        RegisterName(StringDecoder2.GetString(1579597486), TokenKind3.Kind27, 2);
        RegisterName(StringDecoder2.GetString(1579597472), TokenKind3.Kind27, 3);
        RegisterName(StringDecoder2.GetString(1579597494), TokenKind3.Kind28, 5);
        RegisterName(StringDecoder2.GetString(1580674452), TokenKind3.Kind29, 1);
        RegisterName(StringDecoder2.GetString(1579596106), TokenKind3.Kind30, 3);
        RegisterName(StringDecoder2.GetString(1579596142), TokenKind3.Kind21, 1);
        RegisterName(StringDecoder2.GetString(1579596126), TokenKind3.Kind21, 0);
        RegisterName(StringDecoder2.GetString(1579596159), TokenKind3.Kind22, 1);
        RegisterName(StringDecoder2.GetString(1580456280), TokenKind3.Kind22, 0);
        RegisterName(StringDecoder2.GetString(1580411663), TokenKind3.Kind20, 0);
        RegisterName(StringDecoder2.GetString(1580454527), TokenKind3.Kind20, 1);
        RegisterName(StringDecoder2.GetString(1579596147), TokenKind3.Kind20, 2);
        RegisterName(StringDecoder2.GetString(1579636073), TokenKind3.Kind20, 3);
        RegisterName(StringDecoder2.GetString(1579594864), TokenKind3.Kind20, 4);
        RegisterName(StringDecoder2.GetString(1579635980), TokenKind3.Kind20, 5);
        RegisterName(StringDecoder2.GetString(1579594879), TokenKind3.Kind20, 106);
        RegisterName(StringDecoder2.GetString(1579596085), TokenKind3.Kind31, 99);
        RegisterName(StringDecoder2.GetString(1579596033), TokenKind3.Kind31, 100);
        RegisterName(StringDecoder2.GetString(1579596055), TokenKind3.Kind31, 101);
        RegisterName(StringDecoder2.GetString(1579596068), TokenKind3.Kind31, 102);
        RegisterName(StringDecoder2.GetString(1580693881), TokenKind3.Kind43, 1);
        RegisterName(StringDecoder2.GetString(1579596235), TokenKind3.Kind43, 0);
        RegisterName(StringDecoder2.GetString(1579596258), TokenKind3.Kind25, 12);
        RegisterName(StringDecoder2.GetString(1579596271), TokenKind3.Kind25, 11);
        RegisterName(StringDecoder2.GetString(1579596248), TokenKind3.Kind25, 10);
        RegisterName(StringDecoder2.GetString(1579596274), TokenKind3.Kind23, 0);
        RegisterName(StringDecoder2.GetString(1579596161), TokenKind3.Kind23, 1);
        RegisterName(StringDecoder2.GetString(1579595842), TokenKind3.Kind24, 0);
        RegisterName(StringDecoder2.GetString(1579596183), TokenKind3.Kind24, 1);
        RegisterName(StringDecoder2.GetString(1580698598), TokenKind3.Kind47, 1);
        RegisterName(StringDecoder2.GetString(1579635244), TokenKind3.Kind47, 0);
        RegisterName(StringDecoder2.GetString(1579595857), TokenKind3.Kind48, 0);
        RegisterName(StringDecoder2.GetString(1579595882), TokenKind3.Kind48, 1);
        RegisterName(StringDecoder2.GetString(1579595902), TokenKind3.Kind50, 16);
        RegisterName(StringDecoder2.GetString(1579595788), TokenKind3.Kind50, 17);
        RegisterName(StringDecoder2.GetString(1579595779), TokenKind3.Kind50, 18);
        RegisterName(StringDecoder2.GetString(1579595793), TokenKind3.Kind50, 19);
        RegisterName(StringDecoder2.GetString(1579595815), TokenKind3.Kind50, 20);
        RegisterName(StringDecoder2.GetString(1579595828), TokenKind3.Kind50, 21);
        RegisterName(StringDecoder2.GetString(1579595972), TokenKind3.Kind50, 22);
        RegisterName(StringDecoder2.GetString(1579595988), TokenKind3.Kind50, 23);
        RegisterName(StringDecoder2.GetString(1580697638), TokenKind3.Kind50, 26);
        RegisterName(StringDecoder2.GetString(1580691522), TokenKind3.Kind50, 27);
        RegisterName(StringDecoder2.GetString(1579596004), TokenKind3.Kind51, 0);
        RegisterName(StringDecoder2.GetString(1579595905), TokenKind3.Kind51, 1);
        RegisterName(StringDecoder2.GetString(1579596016), TokenKind3.Kind51, 2);
        RegisterName(StringDecoder2.GetString(1579582782), TokenKind3.Kind53, 0);
        RegisterName(StringDecoder2.GetString(1579582923), TokenKind3.Kind53, 2);
        RegisterName(StringDecoder2.GetString(1579582939), TokenKind3.Kind53, 4);
        RegisterName(StringDecoder2.GetString(1579582949), TokenKind3.Kind53, 6);
        RegisterName(StringDecoder2.GetString(1580457649), TokenKind3.Kind52, 0);
        RegisterName(StringDecoder2.GetString(1580408945), TokenKind3.Kind52, 1);
        RegisterName(StringDecoder2.GetString(1580336558), TokenKind3.Kind52, 2);
        RegisterName(StringDecoder2.GetString(1579595924), TokenKind3.Kind52, 3);
        RegisterName(StringDecoder2.GetString(1579595938), TokenKind3.Kind52, 4);
        RegisterName(StringDecoder2.GetString(1579596617), TokenKind3.Kind52, 5);
        RegisterName(StringDecoder2.GetString(1580725851), TokenKind3.Kind49, 30);
        index = RegisterName(StringDecoder2.GetString(1580719903), TokenKind3.Kind49, 31);
        stringNames[GetSlot9()] = StringDecoder2.GetString(1580719903);
        slots[GetSlot9()] = slots[index];
        RegisterName(StringDecoder2.GetString(1581229856), TokenKind3.Kind93, 1);
        RegisterName(StringDecoder2.GetString(1579590925), TokenKind3.Kind93, 2);
        RegisterName(StringDecoder2.GetString(1580225143), TokenKind3.Kind93, 4);
        RegisterName(StringDecoder2.GetString(1580471043), TokenKind3.Kind97, 0);
        RegisterName(StringDecoder2.GetString(1580469467), TokenKind3.Kind97, 1);
        RegisterName(StringDecoder2.GetString(1579596628), TokenKind3.Kind97, 2);
        RegisterName(StringDecoder2.GetString(1579596649), TokenKind3.Kind97, 3);
        RegisterName(StringDecoder2.GetString(1579596658), TokenKind3.Kind94, 0);
        RegisterName(StringDecoder2.GetString(1579596642), TokenKind3.Kind94, 1);
        RegisterName(StringDecoder2.GetString(1579596548), TokenKind3.Kind95, 0);
        RegisterName(StringDecoder2.GetString(1579596570), TokenKind3.Kind95, 1);
        RegisterName(StringDecoder2.GetString(1579596580), TokenKind3.Kind95, 2);
        RegisterName(StringDecoder2.GetString(1579596597), TokenKind3.Kind95, 3);
        RegisterName(StringDecoder2.GetString(1579596746), TokenKind3.Kind95, 4);
        RegisterName(StringDecoder2.GetString(1579596760), TokenKind3.Kind95, 5);
        RegisterName(StringDecoder2.GetString(1579596776), TokenKind3.Kind95, 6);
        // Table names take the base index of the table they name; the three StreamTable names
        // point at StreamBase, StreamBase + 16 and StreamBase + 32.
        RegisterName(StringDecoder2.GetString(1579595035), TokenKind3.CharTable, GetCharKindBase());
        RegisterName(StringDecoder2.GetString(1579595206), TokenKind3.CharTable, GetCharCodeBase());
        RegisterName(StringDecoder2.GetString(1579595049), TokenKind3.CharTable, GetLowerCaseBase());
        RegisterName(StringDecoder2.GetString(1579595068), TokenKind3.CharTable, GetUpperCaseBase());
        RegisterName(StringDecoder2.GetString(1579595059), TokenKind3.CharTable, GetCharMetricBase());
        RegisterName(StringDecoder2.GetString(1579595223), TokenKind3.CharTable, GetSlot56());
        RegisterName(StringDecoder2.GetString(1579595090), TokenKind3.StreamTable, GetStreamBase());
        RegisterName(StringDecoder2.GetString(1579595107), TokenKind3.StreamTable, GetStreamBase() + 16);
        RegisterName(StringDecoder2.GetString(1579595122), TokenKind3.StreamTable, GetStreamBase() + 32);
        RegisterName(StringDecoder2.GetString(1580919563), TokenKind3.Kind99, 0);
        RegisterName(StringDecoder2.GetString(1579638087), TokenKind3.Kind99, 1);
        RegisterName(StringDecoder2.GetString(1579596798), TokenKind3.Kind78, 0);
        RegisterName(StringDecoder2.GetString(1579596681), TokenKind3.Kind78, 1);
        RegisterName(StringDecoder2.GetString(1579596726), TokenKind3.Kind100, 0);
        RegisterName(StringDecoder2.GetString(1579596358), TokenKind3.Kind100, 1);
        RegisterName(StringDecoder2.GetString(1579596368), TokenKind3.Kind100, 2);
        RegisterName(StringDecoder2.GetString(1579596387), TokenKind3.Kind100, 3);
        RegisterName(StringDecoder2.GetString(1579596303), TokenKind3.Kind60, 1);
        RegisterName(StringDecoder2.GetString(1579596290), TokenKind3.Kind60, 0);
        RegisterName(StringDecoder2.GetString(1580488351), TokenKind3.Kind58, 0);
        RegisterName(StringDecoder2.GetString(1579596304), TokenKind3.Kind58, 1);
        RegisterName(StringDecoder2.GetString(1580694309), TokenKind3.CaseTable, GetLowerCaseBase());
        RegisterName(StringDecoder2.GetString(1580671876), TokenKind3.CaseTable, GetUpperCaseBase());
        RegisterName(StringDecoder2.GetString(1580633946), TokenKind3.Kind19, 0);
        RegisterName(StringDecoder2.GetString(1579596323), TokenKind3.Kind19, 1);
        RegisterName(StringDecoder2.GetString(1579596337), TokenKind3.Kind19, 2);
        RegisterName(StringDecoder2.GetString(1579596535), TokenKind3.Kind19, 3);
        RegisterName(StringDecoder2.GetString(1579596451), TokenKind3.Kind59, 0);
        // errorOffset keeps the index of this name for WriteHeader.
        errorOffset = RegisterName(StringDecoder2.GetString(1580434468), TokenKind3.Kind59, 1);
        RegisterName(StringDecoder2.GetString(1579596465), TokenKind3.Kind59, 2);
        RegisterName(StringDecoder2.GetString(1579582790), TokenKind3.Kind59, 3);
        RegisterName(StringDecoder2.GetString(1579582804), TokenKind3.Kind59, 4);
        RegisterName(StringDecoder2.GetString(1579582820), TokenKind3.Kind59, 5);
        // Extra names from the tables object are registered last, each with its own category and
        // code.
        foreach (ErrorInfo2 error in tables.GetExtras())
        {
            RegisterName(error.GetMessage(), error.GetCategory(), error.GetCode());
        }
        // From here on, lookups of unknown names no longer allocate ids.
        generating = true;
    }
    /// <summary>
    /// Forwards to the tables object.
    /// </summary>
    internal string GetRecordName(int index)
    {
        return tables.GetRecordName(index);
    }
    internal string GetTagName(int index)
    {
        return tables.GetTagName(index);
    }
    /// <summary>
    /// Forwards to the slot array.
    /// </summary>
    protected void PrintStatistics()
        {slots.PrintStatistics();}
    /// <summary>
    /// Writes markerId and then errorOffset; ReadHeader must read them in that order.
    /// </summary>
    protected void WriteHeader(BinaryRecordWriter writer)
    {
        writer.WriteInt32(markerId);
        writer.WriteInt32(errorOffset);
    }
    /// <summary>
    /// Both values are read back with ReadIntInRange bounded by CodeStart and CodeEnd, and
    /// markerLimit is recomputed rather than stored.
    /// </summary>
    protected void ReadHeader(ResourceReader2 reader)
    {
        markerId = reader.ReadIntInRange(GetCodeStart(), GetCodeEnd());
        markerLimit = 0xfff + GetMarkerId();
        errorOffset = reader.ReadIntInRange(GetCodeStart(), GetCodeEnd());
    }
    /// <summary>
    /// Writes nextStringId, the entry count, then for each entry its id, name and an ownership
    /// byte, and finally stringsAdded. stringsAdded is first recomputed as the number of ids handed
    /// out, CodeEnd - nextStringId, plus the names found at ids from CodeStart up to nextStringId.
    /// Example: CodeEnd 117 and nextStringId 110 give 7 plus any such names.
    /// </summary>
    protected void WriteStringTable(BinaryRecordWriter writer)
    {
        writer.WriteInt32(nextStringId);
        stringsAdded = GetCodeEnd() - nextStringId;
        for (int id = GetCodeStart(); id < nextStringId; id++)
        {
            if (stringNames.ContainsKey(id))
            {
                stringsAdded++;
            }
        }
        writer.WriteInt32(stringNames.Count);
        foreach (int key in stringNames.Keys)
        {
            string name = stringNames[key];
            writer.WriteInt32(key);
            writer.WriteString(name, true);
            int existing;
            // The byte is 1 only when stringIds maps this name back to this very id, so a name
            // shared by a fixed slot and its registered id is owned only once.
            writer.WriteByte((byte)(stringIds.TryGetValue(name, out existing) ? (existing == key ? 1 : 0) : 0));
        }
        writer.WriteInt32(stringsAdded);
    }
    /// <summary>
    /// Reverses WriteStringTable, reading in the same order. Entries are added with Add in their
    /// stored order, and a name enters stringIds only for the id flagged as its owner.
    /// </summary>
    internal void ReadStringTable(ResourceReader2 reader)
    {
        nextStringId = reader.ReadIntInRange(GetCodeStart(), GetCodeEnd());
        int count = reader.ReadInt32();
        for (int item = 0; item < count; item++)
        {
            int key = reader.ReadInt32();
            string name = reader.ReadUtf8String();
            stringNames.Add(key, name);
            byte owned = reader.ReadByte();
            if (owned == 1)
            {
                stringIds.Add(name, key);
            }
        }
        stringsAdded = reader.ReadInt32();
    }
    internal int GetErrorOffset()
    {
        return errorOffset;
    }
    internal int GetTopOffset()
    {
        return topOffset;
    }
    /// <summary>
    /// One save-stack entry. Kind tells EndScope how to treat it; Value holds a scope kind, flags
    /// or a statement level; Index holds a slot index or the previous frameStart; SavedValue holds
    /// an object to restore; Scope holds the number passed to OnScopeEnd; Nodes holds a statement
    /// batch.
    /// </summary>
    internal sealed class UndoRecord
    {
        internal UndoKind Kind;
        internal int Value;
        internal int Index;
        internal ComponentBase3 SavedValue;
        internal int Scope;
        internal List<StreamNode> Nodes;
        /// <summary>
        /// Templates for Clone; callers clone them before filling fields, so the shared instances
        /// stay unchanged.
        /// </summary>
        public static readonly UndoRecord SavedValueTemplate
            = new UndoRecord(UndoKind.SavedValue);
        public static readonly UndoRecord DefaultValueTemplate
            = new UndoRecord(UndoKind.DefaultValue);
        public static readonly UndoRecord StatementTemplate
            = new UndoRecord(UndoKind.StatementMarker);
        /// <summary>
        /// Sets only Index; Kind stays at the enum's default value.
        /// </summary>
        public UndoRecord(int index)
        {
            Index = index;
        }
        public UndoRecord(UndoKind kind, int value, int index)
        {
            Kind = kind;
            Value = value;
            Index = index;
        }
        /// <summary>
        /// Sets Kind, Value and Scope; Index stays 0.
        /// </summary>
        public UndoRecord(UndoKind kind, int value, int scope, bool marker)
        {
            Kind = kind;
            Value = value;
            Scope = scope;
        }
        private UndoRecord(UndoKind kind)
        {
            Kind = kind;
        }
        /// <summary>
        /// Holds only the object. RecordUndoSlot pushes it below the SavedValue record, which
        /// EndScope reads first.
        /// </summary>
        public UndoRecord(ComponentBase3 savedValue)
        {
            SavedValue = savedValue;
        }
        /// <summary>
        /// Copies every field except Nodes, which stays null in the copy; CommitStatement sets
        /// Nodes after cloning.
        /// </summary>
        public UndoRecord Clone()
        {
            UndoRecord copy = new UndoRecord(Kind, Value, Index);
            copy.SavedValue = SavedValue;
            copy.Scope = Scope;
            return copy;
        }
    }
}
