/*
 * Holds a state table of numbered cells, split into regions whose start indices are worked out
 * once from the counts a ConstantBase source reports, along with a two-way string map that hands
 * out ids counting down from Key5. The constructor lays out the region boundaries in keyOffsets.
 * When tracing is on, it also has InitializeCells fill each region with starting values, and
 * BuildDefaultCells binds named primitives to cells through RegisterPrimitive. Writes come in two
 * forms: plain setters change the stored object in place, while the *Changed setters go through
 * SetCellChanged, which records the old value on a journal stack so PopFrame can undo local
 * changes when the frame opened by PushFrame ends. RecordChange and FlushPendingChanges keep a
 * second undo list of value snapshots that PopFrame replays as it unwinds. Save and load helpers
 * write the string tables and two cell offsets to a binary stream and read them back in the same
 * order.
 */
using System;
using System.Collections.Generic;

internal partial class ExecutionState
{
	/// <summary>
	/// Set from the constructor's second argument; when false, the constructor leaves the cells as
	/// CellTable created them instead of running InitializeCells.
	/// </summary>
	private bool traceEnabled = true;

	/// <summary>
	/// Read-only and true, so AddString always increments stringCount.
	/// </summary>
	private readonly bool countsStrings = true;

	/// <summary>
	/// Supplies every count and parameter list used to size the regions in InitializeKeys and to
	/// register primitives in BuildDefaultCells.
	/// </summary>
	private readonly ConstantBase source;

	/// <summary>
	/// True when the source is a ContentFactory; only exposed through IsSourceRlc.
	/// </summary>
	private bool isSourceRlc;

	/// <summary>
	/// Maps each CellKey to the first cell index of a region or to a single cell; filled once by
	/// InitializeKeys and read through the ReadKey methods, whose indexer throws
	/// KeyNotFoundException for a key that was never set.
	/// </summary>
	private readonly Dictionary<CellKey, int> keyOffsets = new Dictionary<CellKey, int>();

	/// <summary>
	/// Undo stack keyed by position: PushFrame, SaveCellToJournal, RecordChange and MarkJournal
	/// write at journalTop and advance it, and PopFrame removes entries from the top down to the
	/// nearest FrameStart.
	/// </summary>
	private readonly Dictionary<int, JournalEntry> journal = new Dictionary<int, JournalEntry>();

	/// <summary>
	/// Second copy of every ControlReference that RegisterPrimitive stores, keyed by cell index;
	/// SetCellChanged and PopFrame do not update it, so it keeps the registered value after the
	/// cell itself is overwritten.
	/// </summary>
	private readonly Dictionary<int, ControlReference> cachedValues = new Dictionary<int, ControlReference>();

	/// <summary>
	/// While true, GetStringId answers an unknown name with ReadKey19() instead of interning it;
	/// BuildDefaultCells clears it only for the span of its registrations.
	/// </summary>
	private bool isBuilding = true;

	private readonly CellTable cells;

	/// <summary>
	/// Name-to-id half of the string map. A text may sit in stringsById under several ids but maps
	/// back to only one id here, for example a name BuildDefaultCells also copies under a fixed Key
	/// cell; SaveStringTable writes a flag byte recording which id that is.
	/// </summary>
	private readonly Dictionary<string, int> stringIds = new Dictionary<string, int>();

	/// <summary>
	/// Id-to-name half, iterated in OrderedKeys order by SaveStringTable.
	/// </summary>
	private readonly OrderedDictionary2<int, string> stringsById = new OrderedDictionary2<int, string>();

	/// <summary>
	/// Next id AddString will hand out, counting down: it starts at ReadKey5(), each new string
	/// takes the value after the decrement, and the pool is full once it equals ReadKey4().
	/// </summary>
	private int nextStringId;

	/// <summary>
	/// Strings added since construction; SaveStringTable recounts it from nextStringId and the ids
	/// present below it.
	/// </summary>
	private int stringCount;

	/// <summary>
	/// Highest journalTop seen by CheckJournalDepth, which compares it against the journal limit.
	/// </summary>
	private int peakJournalDepth;

	private int journalTop;

	/// <summary>
	/// Stored in journal entries as its int value so PushFrame can save it and PopFrame can restore
	/// it.
	/// </summary>
	private Frame currentFrame;

	/// <summary>
	/// Journal index of the FrameStart entry of the innermost open frame; PushFrame saves the
	/// previous mark in that entry and PopFrame restores it.
	/// </summary>
	private int frameMark;

	/// <summary>
	/// Depth at which the current pendingChanges list was started; RecordChange opens a new list
	/// whenever the depth differs.
	/// </summary>
	private int changesDepth;

	/// <summary>
	/// Nesting level, 1 at top level. It is a byte, so PushFrame refuses to go past 255 rather than
	/// let depth++ wrap to 0.
	/// </summary>
	private byte depth = 1;

	/// <summary>
	/// Cell index returned by one RegisterPrimitive call in BuildDefaultCells, or read back by
	/// ReadCellOffsets; unusedCellA is always set to 4095 past it.
	/// </summary>
	private int stringBaseCell;

	private int unusedCellA;

	/// <summary>
	/// Set once in the constructor to 4095 plus ReadKey11(); regionBaseB is computed by the same
	/// sum.
	/// </summary>
	private readonly int regionBaseA;

	private readonly int regionBaseB;

	/// <summary>
	/// Cell index of one Extension primitive, written and read next to stringBaseCell.
	/// </summary>
	private int cellG;

	private readonly int regionBaseC;

	/// <summary>
	/// Snapshots made by RecordChange for the current depth; FlushPendingChanges writes them back,
	/// and PopFrame swaps in the list saved by the matching Changes entry.
	/// </summary>
	private List<AssignmentSource> pendingChanges = new List<AssignmentSource>();

	/// <summary>
	/// FlushPendingChanges hands each target AssignmentSource to ReleaseEntry after applying or
	/// skipping it.
	/// </summary>
	internal readonly NibbleIndex pool = new NibbleIndex();

	/// <summary>
	/// The order is fixed: InitializeKeys must run before any ReadKey call, and cells must exist
	/// before InitializeCells writes into them.
	/// </summary>
	internal ExecutionState(ConstantBase a, bool b)
	{
		traceEnabled = b;
		source = a;
		isSourceRlc = source is ContentFactory;
		InitializeKeys();
		// String ids are handed out downward from this value; see AddString.
		nextStringId = ReadKey5();
		regionBaseA = 4095 + ReadKey11();
		regionBaseB = 4095 + ReadKey11();
		regionBaseC = 4095 + ReadKey14();
		// Sized by the source's cell count, so every region index derived in InitializeKeys has to
		// fall inside it.
		cells = new CellTable(source.GetCellCount(), false);
		if (traceEnabled)
		{
			InitializeCells();
		}
	}

	internal bool IsTraceEnabled()
	{
		return traceEnabled;
	}

	internal void SetTraceEnabled(bool a)
	{
		traceEnabled = a;
	}

	internal bool CountsStrings()
	{
		return countsStrings;
	}

	/// <summary>
	/// Virtual so a subclass can supply another clock to InitializeTimeValues.
	/// </summary>
	internal virtual DateTime GetNow()
	{
		return DateTime.Now;
	}

	internal bool IsSourceRlc()
	{
		return isSourceRlc;
	}

	/// <summary>
	/// Each ReadKey method returns the stored index for its key. Setters exist only for the keys
	/// InitializeKeys assigns by name; the keys in between are filled by its loops through enum
	/// arithmetic.
	/// </summary>
	internal int ReadKey1()
	{
		return keyOffsets[CellKey.Key1];
	}

	private void SetKey1(int a)
	{
		keyOffsets[CellKey.Key1] = a;
	}

	internal int ReadKey2()
	{
		return keyOffsets[CellKey.Key2];
	}

	private void SetKey2(int a)
	{
		keyOffsets[CellKey.Key2] = a;
	}

	internal int ReadKey3()
	{
		return keyOffsets[CellKey.Key3];
	}

	private void SetKey3(int a)
	{
		keyOffsets[CellKey.Key3] = a;
	}

	internal int ReadKey4()
	{
		return keyOffsets[CellKey.Key4];
	}

	private void SetKey4(int a)
	{
		keyOffsets[CellKey.Key4] = a;
	}

	internal int ReadKey5()
	{
		return keyOffsets[CellKey.Key5];
	}

	private void SetKey5(int a)
	{
		keyOffsets[CellKey.Key5] = a;
	}

	internal int ReadKey6()
	{
		return keyOffsets[CellKey.Key6];
	}

	internal int ReadKey7()
	{
		return keyOffsets[CellKey.Key7];
	}

	internal int ReadKey8()
	{
		return keyOffsets[CellKey.Key8];
	}

	internal int ReadKey9()
	{
		return keyOffsets[CellKey.Key9];
	}

	internal int ReadKey10()
	{
		return keyOffsets[CellKey.Key10];
	}

	internal int ReadKey11()
	{
		return keyOffsets[CellKey.Key11];
	}

	internal int ReadKey12()
	{
		return keyOffsets[CellKey.Key12];
	}

	internal int ReadKey13()
	{
		return keyOffsets[CellKey.Key13];
	}

	internal int ReadKey14()
	{
		return keyOffsets[CellKey.Key14];
	}

	internal int ReadKey15()
	{
		return keyOffsets[CellKey.Key15];
	}

	internal int ReadKey17()
	{
		return keyOffsets[CellKey.Key17];
	}

	internal int ReadKey16()
	{
		return keyOffsets[CellKey.Key16];
	}

	internal int ReadKey18()
	{
		return keyOffsets[CellKey.Key18];
	}

	private void SetKey18(int a)
	{
		keyOffsets[CellKey.Key18] = a;
	}

	internal int ReadKey19()
	{
		return keyOffsets[CellKey.Key19];
	}

	private void SetKey19(int a)
	{
		keyOffsets[CellKey.Key19] = a;
	}

	internal int ReadKey20()
	{
		return keyOffsets[CellKey.Key20];
	}

	private void SetKey20(int a)
	{
		keyOffsets[CellKey.Key20] = a;
	}

	internal int ReadKey21()
	{
		return keyOffsets[CellKey.Key21];
	}

	private void SetKey21(int a)
	{
		keyOffsets[CellKey.Key21] = a;
	}

	internal int ReadKey22()
	{
		return keyOffsets[CellKey.Key22];
	}

	private void SetKey22(int a)
	{
		keyOffsets[CellKey.Key22] = a;
	}

	internal int ReadKey23()
	{
		return keyOffsets[CellKey.Key23];
	}

	private void SetKey23(int a)
	{
		keyOffsets[CellKey.Key23] = a;
	}

	internal int ReadKey24()
	{
		return keyOffsets[CellKey.Key24];
	}

	private void SetKey24(int a)
	{
		keyOffsets[CellKey.Key24] = a;
	}

	internal int ReadKey25()
	{
		return keyOffsets[CellKey.Key25];
	}

	internal int ReadKey26()
	{
		return keyOffsets[CellKey.Key26];
	}

	internal int ReadKey27()
	{
		return keyOffsets[CellKey.Key27];
	}

	internal int ReadKey28()
	{
		return keyOffsets[CellKey.Key28];
	}

	internal int ReadKey29()
	{
		return keyOffsets[CellKey.Key29];
	}

	internal int ReadKey30()
	{
		return keyOffsets[CellKey.Key30];
	}

	internal int ReadKey31()
	{
		return keyOffsets[CellKey.Key31];
	}

	internal int ReadKey32()
	{
		return keyOffsets[CellKey.Key32];
	}

	internal int ReadKey33()
	{
		return keyOffsets[CellKey.Key33];
	}

	internal int ReadKey34()
	{
		return keyOffsets[CellKey.Key34];
	}

	internal int ReadKey35()
	{
		return keyOffsets[CellKey.Key35];
	}

	internal int ReadKey36()
	{
		return keyOffsets[CellKey.Key36];
	}

	internal int ReadKey37()
	{
		return keyOffsets[CellKey.Key37];
	}

	internal int ReadKey38()
	{
		return keyOffsets[CellKey.Key38];
	}

	internal int ReadKey39()
	{
		return keyOffsets[CellKey.Key39];
	}

	private void SetKey39(int a)
	{
		keyOffsets[CellKey.Key39] = a;
	}

	internal int ReadKey40()
	{
		return keyOffsets[CellKey.Key40];
	}

	private void SetKey40(int a)
	{
		keyOffsets[CellKey.Key40] = a;
	}

	/// <summary>
	/// Key41 to Key44 are set only when the source has that many penalty shapes, so these four
	/// return -1 instead of throwing; the GetAbezFromKey methods test for that value.
	/// </summary>
	internal int ReadKey41OrMissing()
	{
		if (keyOffsets.ContainsKey(CellKey.Key41))
		{
			return keyOffsets[CellKey.Key41];
		}
		return -1;
	}

	internal int ReadKey42OrMissing()
	{
		if (keyOffsets.ContainsKey(CellKey.Key42))
		{
			return keyOffsets[CellKey.Key42];
		}
		return -1;
	}

	internal int ReadKey43OrMissing()
	{
		if (keyOffsets.ContainsKey(CellKey.Key43))
		{
			return keyOffsets[CellKey.Key43];
		}
		return -1;
	}

	internal int ReadKey44OrMissing()
	{
		if (keyOffsets.ContainsKey(CellKey.Key44))
		{
			return keyOffsets[CellKey.Key44];
		}
		return -1;
	}

	internal int ReadKey45()
	{
		return keyOffsets[CellKey.Key45];
	}

	private void SetKey45(int a)
	{
		keyOffsets[CellKey.Key45] = a;
	}

	internal int ReadKey46()
	{
		return keyOffsets[CellKey.Key46];
	}

	private void SetKey46(int a)
	{
		keyOffsets[CellKey.Key46] = a;
	}

	internal int ReadKey47()
	{
		return keyOffsets[CellKey.Key47];
	}

	private void SetKey47(int a)
	{
		keyOffsets[CellKey.Key47] = a;
	}

	internal int ReadKey48()
	{
		return keyOffsets[CellKey.Key48];
	}

	private void SetKey48(int a)
	{
		keyOffsets[CellKey.Key48] = a;
	}

	internal int ReadKey49()
	{
		return keyOffsets[CellKey.Key49];
	}

	private void SetKey49(int a)
	{
		keyOffsets[CellKey.Key49] = a;
	}

	internal int ReadKey50()
	{
		return keyOffsets[CellKey.Key50];
	}

	private void SetKey50(int a)
	{
		keyOffsets[CellKey.Key50] = a;
	}

	internal int ReadKey51()
	{
		return keyOffsets[CellKey.Key51];
	}

	private void SetKey51(int a)
	{
		keyOffsets[CellKey.Key51] = a;
	}

	internal int ReadKey52()
	{
		return keyOffsets[CellKey.Key52];
	}

	private void SetKey52(int a)
	{
		keyOffsets[CellKey.Key52] = a;
	}

	internal int ReadKey53()
	{
		return keyOffsets[CellKey.Key53];
	}

	private void SetKey53(int a)
	{
		keyOffsets[CellKey.Key53] = a;
	}

	internal int ReadKey54()
	{
		return keyOffsets[CellKey.Key54];
	}

	private void SetKey54(int a)
	{
		keyOffsets[CellKey.Key54] = a;
	}

	internal int ReadKey55()
	{
		return keyOffsets[CellKey.Key55];
	}

	private void SetKey55(int a)
	{
		keyOffsets[CellKey.Key55] = a;
	}

	internal int ReadKey56()
	{
		return keyOffsets[CellKey.Key56];
	}

	private void SetKey56(int a)
	{
		keyOffsets[CellKey.Key56] = a;
	}

	internal int ReadKey57()
	{
		return keyOffsets[CellKey.Key57];
	}

	private void SetKey57(int a)
	{
		keyOffsets[CellKey.Key57] = a;
	}

	internal int ReadKey58()
	{
		return keyOffsets[CellKey.Key58];
	}

	private void SetKey58(int a)
	{
		keyOffsets[CellKey.Key58] = a;
	}

	internal int ReadKey59()
	{
		return keyOffsets[CellKey.Key59];
	}

	private void SetKey59(int a)
	{
		keyOffsets[CellKey.Key59] = a;
	}

	/// <summary>
	/// Reads the integer in the single cell at Key47, which InitializeCells points at a shared zero
	/// marker.
	/// </summary>
	internal int ReadKeyOfHp()
	{
		return GetIntAt(ReadKey47());
	}

	/// <summary>
	/// True once every id from ReadKey5() - 1 down to ReadKey4() has been handed out; AddString
	/// checks it before decrementing.
	/// </summary>
	private bool IsStringPoolFull()
	{
		return nextStringId == ReadKey4();
	}

	internal int GetStringCount()
	{
		return stringCount;
	}

	internal bool GetIsBuilding()
	{
		return isBuilding;
	}

	internal void SetIsBuilding(bool a)
	{
		isBuilding = a;
	}

	internal int GetJournalTop()
	{
		return journalTop;
	}

	internal void SetJournalTop(int a)
	{
		journalTop = a;
	}

	internal int GetPeakJournalDepth()
	{
		return peakJournalDepth;
	}

	internal byte GetDepth()
	{
		return depth;
	}

	internal void SetDepth(byte a)
	{
		depth = a;
	}

	internal Frame GetCurrentFrame()
	{
		return currentFrame;
	}

	internal void SetCurrentFrame(Frame a)
	{
		currentFrame = a;
	}

	internal int GetFrameMark()
	{
		return frameMark;
	}

	internal int GetStringBaseCell()
	{
		return stringBaseCell;
	}

	internal int GetUnusedCellA()
	{
		return unusedCellA;
	}

	internal int GetRegionBaseA()
	{
		return regionBaseA;
	}

	internal int GetRegionBaseB()
	{
		return regionBaseB;
	}

	/// <summary>
	/// Every error path in this class goes through this method or ThrowStateError, so a subclass
	/// can change the exception that is raised.
	/// </summary>
	internal virtual void ThrowFormatError(string a, int b)
	{
		throw new ApplicationException(string.Format(StringTable5.Lookup(-843634842), a, b));
	}

	internal virtual void ThrowStateError(string a)
	{
		throw new ApplicationException(string.Format(StringTable5.Lookup(-843634934), a));
	}

	/// <summary>
	/// Returns string.Empty for an id with no entry.
	/// </summary>
	internal string TryGetStringById(int a)
	{
		if (stringsById.TryGetValue(a, out var value))
		{
			return value;
		}
		return string.Empty;
	}

	/// <summary>
	/// Lays the regions out end to end, with each key set to the previous key plus the size the
	/// source reports for that region. For example, with 256 active and 256 single entries, Key1 =
	/// 1, Key2 = 257, Key3 = 513 and Key4 = 514; Key5 then adds ComputeOffset(), which is also the
	/// number of ids AddString can hand out.
	/// </summary>
	private void InitializeKeys()
	{
		SetKey1(1);
		SetKey2(ReadKey1() + source.GetActiveCount());
		SetKey3(ReadKey2() + source.GetSingleCount());
		SetKey4(ReadKey3() + 1);
		SetKey5(ReadKey4() + source.ComputeOffset());
		// Entry i goes to Key5 + i + 1 by arithmetic on the CellKey enum, so the frozen list must
		// be long enough to reach Key17, which the next line reads.
		for (int i = 0; i < source.GetFrozenEntries().Count; i++)
		{
			keyOffsets[CellKey.Key5 + i + 1] = ReadKey5() + source.GetFrozenEntries()[i].GetOffset();
		}
		// Key18 shares Key17's index, so GetStringAt(0) looks up the same id that
		// BuildDefaultCells stores under ReadKey17().
		SetKey18(ReadKey17());
		// Key19 sits GetFontMax() cells after Key17 and is the Undefined cell that GetStringId and
		// PopFrame fall back to.
		SetKey19(ReadKey17() + source.GetFontMax());
		SetKey20(ReadKey19() + 1);
		// Key20 to Key23 bound three consecutive blocks sized by the glue parameter list, the skip
		// count and the mu skip count.
		SetKey21(ReadKey20() + source.GetGlueParameters().Count);
		SetKey22(ReadKey21() + source.GetSkipCount());
		SetKey23(ReadKey22() + source.GetMuSkipCount());
		// Key24 shares Key23's index, and token parameter j lands at Key24 + j with its own offset
		// counted from Key23.
		SetKey24(ReadKey23());
		for (int j = 1; j <= source.GetTokenParameters().Count; j++)
		{
			keyOffsets[CellKey.Key24 + j] = ReadKey23() + source.GetTokenParameters()[j - 1].GetOffset();
		}
		// Key39 starts count + 1 cells after Key23, and Key40 follows a block of
		// GetTokenRegisterCount() cells.
		SetKey39(ReadKey23() + source.GetTokenParameters().Count + 1);
		SetKey40(ReadKey39() + source.GetTokenRegisterCount());
		// Shape k is stored under Key40 + k, so with fewer than four shapes the later keys of
		// Key41..Key44 stay unset.
		for (int k = 1; k <= source.GetPenaltyShapes().Count; k++)
		{
			keyOffsets[CellKey.Key40 + k] = ReadKey40() + source.GetPenaltyShapes()[k - 1].GetId();
		}
		SetKey45(ReadKey40() + source.GetPenaltyShapes().Count);
		// Key46 shares Key45's index; box cells take GetBoxRegisterCount() cells from there, and
		// Key47 is the single cell after them.
		SetKey46(ReadKey45());
		SetKey47(ReadKey46() + source.GetBoxRegisterCount());
		SetKey48(ReadKey47() + 1);
		// Key49 through Key53 start the tables InitializeCharCodes fills: category, lower code,
		// upper code, space factor and math code, each sized by its own source count.
		SetKey49(ReadKey48() + source.GetMathFontCount());
		SetKey50(ReadKey49() + source.GetCatCodeCount());
		SetKey51(ReadKey50() + source.GetLcCodeCount());
		SetKey52(ReadKey51() + source.GetUcCodeCount());
		SetKey53(ReadKey52() + source.GetSfCodeCount());
		SetKey54(ReadKey53() + source.GetMathCodeCount());
		SetKey55(ReadKey54() + source.GetIntegerParameters().Count);
		SetKey56(ReadKey55() + source.GetCountRegisterCount());
		SetKey57(ReadKey56() + source.GetDelCodeCount());
		SetKey58(ReadKey57() + source.GetDimenParameters().Count);
		// The -1 makes Key59 the last cell of the scaled block rather than one past it, which is
		// why InitializeCells loops to <= ReadKey59().
		SetKey59(ReadKey58() + source.GetScaledCount() - 1);
	}

	/// <summary>
	/// Fills every region with its starting value. Some regions share a single object: the shape
	/// cells, and the cells from Key47 to Key50 - 1. The *Changed setters store a fresh object, so
	/// they replace one cell only. The glue and integer regions get a separate object per cell
	/// because they can be written in place through SetValueAtRef and SetIntFromEnum.
	/// </summary>
	private void InitializeCells()
	{
		// Key19 and every cell from Key1 up to it get the one shared Undefined reference.
		cells[ReadKey19()] = ControlReference.Undefined;
		for (int i = ReadKey1(); i <= ReadKey19() - 1; i++)
		{
			cells[i] = ControlReference.Undefined;
		}
		cells[ReadKey20()] = new EdgeRecord(TokenKind3.GlueRef, Spacing2.Zero, 1);
		for (int j = ReadKey20() + 1; j <= ReadKey23() - 1; j++)
		{
			cells[j] = new EdgeRecord(TokenKind3.GlueRef, Spacing2.Zero, 1);
		}
		StateHolder emptyShape = new StateHolder(TokenKind3.ShapeRef, 1, null);
		cells[ReadKey24()] = emptyShape;
		for (int k = ReadKey40(); k <= ReadKey45() - 1; k++)
		{
			cells[k] = emptyShape;
		}
		// Runs after the shape fill: Key25 up to Key40 - 1 covers the token parameter entries and
		// the Key39 token block, and all of them get Undefined.
		for (int l = ReadKey25(); l <= ReadKey40() - 1; l++)
		{
			cells[l] = ControlReference.Undefined;
		}
		// One BlockValue per box cell from Key46 to Key47 - 1, each with no element and at level
		// 1.
		cells[ReadKey46()] = new BlockValue(TokenKind3.BoxRef, null, 1);
		for (int m = ReadKey46() + 1; m <= ReadKey47() - 1; m++)
		{
			cells[m] = new BlockValue(TokenKind3.BoxRef, null, 1);
		}
		// Shared zero marker for Key47 and the Key48..Key50 - 1 cells, which include the whole
		// category table.
		IndexedMarker value = new IndexedMarker(TokenKind3.Data, 0, 1);
		cells[ReadKey47()] = value;
		for (int n = ReadKey48(); n <= ReadKey50() - 1; n++)
		{
			cells[n] = value;
		}
		// Must run after the shared fill above. It replaces the first 256 category cells with
		// their own markers, so only category cells past 255 keep the shared one.
		InitializeCharCodes();
		// Integer parameters and the count block, Key54 to Key56 - 1, each get a separate zero
		// marker. The SetIntFromEnum defaults below write into these markers in place, so the
		// markers have to exist first.
		cells[ReadKey54()] = new IndexedMarker(0);
		for (int num = ReadKey54() + 1; num <= ReadKey56() - 1; num++)
		{
			cells[num] = new IndexedMarker(0);
		}
		SetIntFromEnum(BoolDescriptorBase.Mag, 1000);
		SetIntFromEnum(BoolDescriptorBase.Tolerance, 10000);
		SetIntFromEnum(BoolDescriptorBase.HangAfter, 1);
		SetIntFromEnum(BoolDescriptorBase.MaxDeadCycles, 25);
		SetIntFromEnum(BoolDescriptorBase.EscapeChar, 92);
		SetIntFromEnum(BoolDescriptorBase.EndLineChar, 13);
		// Every cell of the Key56 block starts at -1, and the single cell at offset 46 is then set
		// back to 0, so that assignment has to follow the loop.
		for (int num2 = ReadKey56(); num2 <= ReadKey57() - 1; num2++)
		{
			cells[num2] = new IndexedMarker(-1);
		}
		cells[ReadKey56() + 46] = new IndexedMarker(0);
		// Dimension parameters and the scaled block, Key57 through Key59 inclusive, start at 0.
		cells[ReadKey57()] = new IndexedMarker(0);
		for (int num3 = ReadKey57() + 1; num3 <= ReadKey59(); num3++)
		{
			cells[num3] = new IndexedMarker(0);
		}
		// Key15 gets a DontExpand reference whose code is its own index, and its text is
		// registered in both string maps.
		cells[ReadKey15()] = new ControlReference(TokenKind3.DontExpand, ReadKey15());
		stringIds[StringTable5.Lookup(-843634900)] = ReadKey15();
		stringsById[ReadKey15()] = StringTable5.Lookup(-843634900);
		// Key16's text goes only into stringsById, so GetStringId cannot find it by name; Key6
		// gets both string entries but no cell is written here.
		cells[ReadKey16()] = new ControlReference(TokenKind3.IgnoreSpaces, 1, 1);
		stringsById[ReadKey16()] = StringTable5.Lookup(-843649636);
		stringIds[StringTable5.Lookup(-843634887)] = ReadKey6();
		stringsById[ReadKey6()] = StringTable5.Lookup(-843634887);
		stringIds[StringTable5.Lookup(-843634730)] = ReadKey14();
		stringsById[ReadKey14()] = StringTable5.Lookup(-843634730);
		// Key14 gets both string entries and an OuterCall reference with code -1.
		cells[ReadKey14()] = new ControlReference(TokenKind3.OuterCall, 1, -1);
	}

	/// <summary>
	/// Reads the entry at journalTop without removing it, takes the frame from its value and moves
	/// journalTop to its index; a true argument also lowers depth by one. Unlike PopFrame, it
	/// undoes no cell entries.
	/// </summary>
	internal void RestoreJournalEntry(bool a)
	{
		JournalEntry entry = journal[journalTop];
		currentFrame = (Frame)entry.value;
		journalTop = entry.index;
		if (a)
		{
			depth--;
		}
	}

	/// <summary>
	/// Raw access: GetCell and SetCell skip the level checks and the journal, so a value stored
	/// with SetCell is not undone by PopFrame.
	/// </summary>
	internal CellValue2 GetCell(int a)
	{
		return cells[a];
	}

	internal void SetCell(int a, CellValue2 b)
	{
		cells[a] = b;
	}

	/// <summary>
	/// Returns null when RegisterPrimitive or SetCachedValue never stored that index.
	/// </summary>
	internal ControlReference GetCachedValue(int a)
	{
		if (cachedValues.TryGetValue(a, out var value))
		{
			return value;
		}
		return null;
	}

	internal void SetCachedValue(int a, ControlReference b)
	{
		cachedValues[a] = b;
	}

	/// <summary>
	/// Hard cast: a cell holding another type throws InvalidCastException, while a null cell yields
	/// null.
	/// </summary>
	private EdgeRecord GetEdgeRecord(int a)
	{
		return (EdgeRecord)GetCell(a);
	}

	/// <summary>
	/// Mutates the stored EdgeRecord, so nothing is journaled and any cell sharing the object sees
	/// the change.
	/// </summary>
	private void SetSpacingAt(int a, Spacing2 b)
	{
		GetEdgeRecord(a).SetSpacing(b);
	}

	/// <summary>
	/// Replaces the cell with a new EdgeRecord through SetCellChanged, so the old object is
	/// journaled when needed; a true third argument makes the set global.
	/// </summary>
	internal void SetPointChanged(int a, Spacing2 b, bool c)
	{
		SetCellChanged(a, new EdgeRecord(TokenKind3.GlueRef, b), c);
	}

	/// <summary>
	/// A null cell reads as Spacing2.Zero.
	/// </summary>
	internal Spacing2 GetValueAt(int a)
	{
		EdgeRecord edgeRecord = GetEdgeRecord(a);
		if (edgeRecord != null)
		{
			return edgeRecord.GetSpacing();
		}
		return Spacing2.Zero;
	}

	/// <summary>
	/// Offset a is counted from Key21, the block sized by GetSkipCount().
	/// </summary>
	internal Spacing2 GetValueAtFrame(int a)
	{
		return GetValueAt(ReadKey21() + a);
	}

	/// <summary>
	/// Offset a is counted from Key22, the block sized by GetMuSkipCount().
	/// </summary>
	internal Spacing2 GetValueAtOffset(int a)
	{
		return GetValueAt(ReadKey22() + a);
	}

	/// <summary>
	/// A glue parameter lives at Key20 plus its offset, the same cell RegisterGlueParameters binds
	/// its name to.
	/// </summary>
	internal Spacing2 GetValueAtRef(Mode3 a)
	{
		return GetValueAt(ReadKey20() + a.GetOffset());
	}

	/// <summary>
	/// SetValueAtRef writes in place with no journal entry, while SetValueAtRefChanged stores a new
	/// object through SetCellChanged.
	/// </summary>
	internal void SetValueAtRef(Mode3 a, Spacing2 b)
	{
		SetSpacingAt(ReadKey20() + a.GetOffset(), b);
	}

	internal void SetValueAtRefChanged(Mode3 a, Spacing2 b, bool c)
	{
		SetPointChanged(ReadKey20() + a.GetOffset(), b, c);
	}

	/// <summary>
	/// Binds each glue parameter's name to a ControlReference of the parameter's kind whose code is
	/// the parameter's cell index.
	/// </summary>
	private void RegisterGlueParameters()
	{
		foreach (Mode3 parameter in source.GetGlueParameters())
		{
			RegisterPrimitive(parameter.GetName(), parameter.GetKind(), ReadKey20() + parameter.GetOffset());
		}
	}

	/// <summary>
	/// Reads the shape at Key24; throws InvalidCastException if that cell holds anything other than
	/// a StateHolder.
	/// </summary>
	internal CodeTable2 GetAbezAt()
	{
		return ((StateHolder)GetCell(ReadKey24())).GetState();
	}

	/// <summary>
	/// a is an absolute cell index, not an offset from Key24 or Key40.
	/// </summary>
	internal void SetAbezChanged(int a, CodeTable2 b, bool c)
	{
		SetCellChanged(a, new StateHolder(TokenKind3.ShapeRef, b), c);
	}

	/// <summary>
	/// Uses as, so a non-EbzCell value yields null rather than an exception, and GetEbzList then
	/// returns null.
	/// </summary>
	private EbzCell GetEbzCell(int a)
	{
		return GetCell(a) as EbzCell;
	}

	internal List<int> GetEbzList(int a)
	{
		EbzCell ebzCell = GetEbzCell(a);
		if (ebzCell != null)
		{
			return ebzCell.GetItems();
		}
		return null;
	}

	/// <summary>
	/// Returns null when the source had too few penalty shapes for Key41 to be set; the three
	/// methods after it follow the same rule for Key42 to Key44.
	/// </summary>
	internal CodeTable2 GetAbezFromKey41()
	{
		if (ReadKey41OrMissing() != -1)
		{
			return ((StateHolder)GetCell(ReadKey41OrMissing())).GetState();
		}
		return null;
	}

	internal CodeTable2 GetAbezFromKey42()
	{
		if (ReadKey42OrMissing() != -1)
		{
			return ((StateHolder)GetCell(ReadKey42OrMissing())).GetState();
		}
		return null;
	}

	internal CodeTable2 GetAbezFromKey43()
	{
		if (ReadKey43OrMissing() != -1)
		{
			return ((StateHolder)GetCell(ReadKey43OrMissing())).GetState();
		}
		return null;
	}

	internal CodeTable2 GetAbezFromKey44()
	{
		if (ReadKey44OrMissing() != -1)
		{
			return ((StateHolder)GetCell(ReadKey44OrMissing())).GetState();
		}
		return null;
	}

	private BlockValue GetBlockValue(int a)
	{
		return (BlockValue)GetCell(a);
	}

	private void SetBlockElement(int a, StyledElement b)
	{
		GetBlockValue(a).SetElement(b);
	}

	private void SetBlockElementChanged(int a, StyledElement b, bool c)
	{
		SetCellChanged(a, new BlockValue(TokenKind3.BoxRef, b), c);
	}

	/// <summary>
	/// a is a box number counted from Key46; a null cell gives null.
	/// </summary>
	internal StyledElement GetFbjAt(int a)
	{
		BlockValue blockValue = GetBlockValue(ReadKey46() + a);
		if (blockValue != null)
		{
			return blockValue.GetElement();
		}
		return null;
	}

	/// <summary>
	/// SetFbjAt changes the existing BlockValue in place with no journal entry; SetFbjChanged
	/// stores a new one through SetCellChanged.
	/// </summary>
	internal void SetFbjAt(int a, StyledElement b)
	{
		SetBlockElement(ReadKey46() + a, b);
	}

	internal void SetFbjChanged(int a, StyledElement b, bool c)
	{
		SetBlockElementChanged(ReadKey46() + a, b, c);
	}

	/// <summary>
	/// a is an absolute index; the cast throws for a cell that is not an IndexedMarker.
	/// </summary>
	internal IndexedMarker GetRzzAt(int a)
	{
		return (IndexedMarker)GetCell(a);
	}

	private void SetRzzAt(int a, int b)
	{
		GetRzzAt(a).SetValue(b);
	}

	internal void SetRzzChanged(int a, int b, bool c)
	{
		SetCellChanged(a, new IndexedMarker(b), c);
	}

	/// <summary>
	/// A null cell reads as 0.
	/// </summary>
	internal int GetIntAt(int a)
	{
		IndexedMarker indexedMarker = GetRzzAt(a);
		if (indexedMarker != null)
		{
			return indexedMarker.GetValue();
		}
		return 0;
	}

	/// <summary>
	/// Offsets from Key48, the block sized by GetMathFontCount().
	/// </summary>
	internal int GetIntFromKey(int a)
	{
		return GetIntAt(ReadKey48() + a);
	}

	/// <summary>
	/// Converts the stored int back to the category enum that InitializeCharCodes wrote as
	/// (int)catCode.
	/// </summary>
	internal TokenKind3 GetGgxFromKey(int a)
	{
		return (TokenKind3)GetIntAt(ReadKey49() + a);
	}

	/// <summary>
	/// Key50 holds lower codes; for 'A' (65), InitializeCharCodes stores 97.
	/// </summary>
	internal int GetIntFromKey8(int a)
	{
		return GetIntAt(ReadKey50() + a);
	}

	/// <summary>
	/// Key52 holds the space factor table, which starts at 999 for 'A'..'Z' and 1000 for every
	/// other code.
	/// </summary>
	internal int GetIntFromKey6(int a)
	{
		return GetIntAt(ReadKey52() + a);
	}

	/// <summary>
	/// Key53 holds math codes; 'A' starts at 28993.
	/// </summary>
	internal int GetIntFromKey53(int a)
	{
		return GetIntAt(ReadKey53() + a);
	}

	/// <summary>
	/// Each token parameter is bound as AssignToks to Key23 plus its offset, the same cell
	/// InitializeKeys gave Key24 + j.
	/// </summary>
	private void RegisterTokenParameters()
	{
		foreach (DescriptorBase parameter in source.GetTokenParameters())
		{
			RegisterPrimitive(parameter.GetName(), TokenKind3.AssignToks, ReadKey23() + parameter.GetOffset());
		}
	}

	/// <summary>
	/// Shapes are bound as SetShape to Key40 plus their id, matching the Key41..Key44 indices.
	/// </summary>
	private void RegisterPenaltyShapes()
	{
		foreach (LookupEntry shape in source.GetPenaltyShapes())
		{
			RegisterPrimitive(shape.GetName(), TokenKind3.SetShape, ReadKey40() + shape.GetId());
		}
	}

	/// <summary>
	/// Writes five new markers for each code 0..255, one in each table from Key49 to Key53. Letters
	/// get the Letter category and a math code of i + 28928. 'A'..'Z' map lower to i + 32 and upper
	/// to themselves with space factor 999, while 'a'..'z' map lower to themselves and upper to i -
	/// 32. For example, 'A' (65) gives 97, 65, 999 and 28993; 'a' (97) gives 97, 65, 1000 and
	/// 29025; '5' keeps OtherChar with 0, 0, 1000 and 53.
	/// </summary>
	private void InitializeCharCodes()
	{
		for (int i = 0; i <= 255; i++)
		{
			char c = (char)i;
			TokenKind3 catCode = TokenKind3.OtherChar;
			int lowerCode = 0;
			int upperCode = 0;
			int spaceFactor = 1000;
			int mathCode = i;
			// Six characters get fixed categories; they and every other non-letter keep zero case
			// codes, space factor 1000 and a math code equal to their code.
			switch (c)
			{
			case '\r':
				catCode = TokenKind3.CarRet;
				break;
			case ' ':
				catCode = TokenKind3.Spacer;
				break;
			case '\0':
				catCode = TokenKind3.Ignore;
				break;
			case '\u007f':
				catCode = TokenKind3.InvalidChar;
				break;
			case '%':
				catCode = TokenKind3.Comment;
				break;
			case '\\':
				catCode = TokenKind3.Escape;
				break;
			default:
				if ('A' <= c && c <= 'Z' || 'a' <= c && c <= 'z')
				{
					catCode = TokenKind3.Letter;
					mathCode = i + 28672 + 256;
				}
				if ('A' <= c && c <= 'Z')
				{
					lowerCode = i + 97 - 65;
					upperCode = i;
					spaceFactor = 999;
				}
				if ('a' <= c && c <= 'z')
				{
					lowerCode = i;
					upperCode = i - 97 + 65;
				}
				break;
			}
			// The index is the table start plus the character code, so table cells past 255 keep
			// what InitializeCells put there.
			cells[ReadKey49() + c] = new IndexedMarker((int)catCode);
			cells[ReadKey50() + c] = new IndexedMarker(lowerCode);
			cells[ReadKey51() + c] = new IndexedMarker(upperCode);
			cells[ReadKey52() + c] = new IndexedMarker(spaceFactor);
			cells[ReadKey53() + c] = new IndexedMarker(mathCode);
		}
	}

	/// <summary>
	/// Key56 block, sized by GetDelCodeCount(), where InitializeCells stored -1 everywhere except
	/// offset 46.
	/// </summary>
	internal int GetIntFromKey56(int a)
	{
		return GetIntAt(ReadKey56() + a);
	}

	/// <summary>
	/// Key55 block, sized by GetCountRegisterCount().
	/// </summary>
	internal int GetIntFromKey55(int a)
	{
		return GetIntAt(ReadKey55() + a);
	}

	/// <summary>
	/// Integer parameters live at Key54 plus the descriptor's offset; the plain setter writes in
	/// place, and the Changed one goes through SetCellChanged.
	/// </summary>
	internal int GetIntFromEnum(BoolDescriptorBase a)
	{
		return GetIntAt(ReadKey54() + a.GetOffset());
	}

	internal void SetIntFromEnum(BoolDescriptorBase a, int b)
	{
		SetRzzAt(ReadKey54() + a.GetOffset(), b);
	}

	internal void SetIntFromEnumChanged(BoolDescriptorBase a, int b, bool c)
	{
		SetRzzChanged(ReadKey54() + a.GetOffset(), b, c);
	}

	/// <summary>
	/// Reads offset a counted from the cell 64 past Key54.
	/// </summary>
	protected int GetIntFromTable(int a)
	{
		return GetIntAt(ReadKey54() + 64 + a);
	}

	/// <summary>
	/// Binds each integer parameter as AssignInt, with its cell index as the code.
	/// </summary>
	private void RegisterIntegerParameters()
	{
		foreach (BoolDescriptorBase parameter in source.GetIntegerParameters())
		{
			RegisterPrimitive(parameter.GetName(), TokenKind3.AssignInt, ReadKey54() + parameter.GetOffset());
		}
	}

	/// <summary>
	/// Writes the current clock into four integer parameters in place, without journaling. Time is
	/// seconds since midnight, so 01:02:03 gives 3600 + 120 + 3 = 3723. The cells must already hold
	/// IndexedMarker objects, because SetRzzAt calls SetValue on whatever it finds.
	/// </summary>
	internal void InitializeTimeValues()
	{
		DateTime dateTime = GetNow();
		SetIntFromEnum(BoolDescriptorBase.Time, dateTime.Hour * 60 * 60 + dateTime.Minute * 60 + dateTime.Second);
		SetIntFromEnum(BoolDescriptorBase.Day, dateTime.Day);
		SetIntFromEnum(BoolDescriptorBase.Month, dateTime.Month);
		SetIntFromEnum(BoolDescriptorBase.Year, dateTime.Year);
	}

	/// <summary>
	/// Key58 block, sized by GetScaledCount().
	/// </summary>
	internal int GetIntFromKey58(int a)
	{
		return GetIntAt(ReadKey58() + a);
	}

	/// <summary>
	/// Dimension parameters sit at Key57 plus the entry's id; the Set and SetChanged pair below
	/// follows the same in-place versus journaled split.
	/// </summary>
	internal int GetIntFromItk(RegistryEntry a)
	{
		return GetIntAt(ReadKey57() + a.GetId());
	}

	internal void SetIntFromItk(RegistryEntry a, int b)
	{
		SetRzzAt(ReadKey57() + a.GetId(), b);
	}

	internal void SetIntFromItkChanged(RegistryEntry a, int b, bool c)
	{
		SetRzzChanged(ReadKey57() + a.GetId(), b, c);
	}

	private void RegisterDimenParameters()
	{
		foreach (RegistryEntry parameter in source.GetDimenParameters())
		{
			RegisterPrimitive(parameter.GetName(), TokenKind3.AssignDimen, ReadKey57() + parameter.GetId());
		}
	}

	/// <summary>
	/// The cast throws for a cell that is not a ControlReference.
	/// </summary>
	internal ControlReference GetSgAt(int a)
	{
		return (ControlReference)GetCell(a);
	}

	/// <summary>
	/// Ids are counted from Key18. SetStringAt updates only stringsById, so GetStringId will not
	/// find the new text under that id.
	/// </summary>
	internal string GetStringAt(int a)
	{
		return stringsById[ReadKey18() + a];
	}

	internal void SetStringAt(int a, string b)
	{
		stringsById[ReadKey18() + a] = b;
	}

	/// <summary>
	/// Known names return their id. Otherwise, while isBuilding is true, the answer is the
	/// Undefined cell at Key19 and nothing is added; only after BuildDefaultCells has cleared the
	/// flag does an unknown name get a new id.
	/// </summary>
	internal int GetStringId(string a)
	{
		if (stringIds.TryGetValue(a, out var value))
		{
			return value;
		}
		if (isBuilding)
		{
			return ReadKey19();
		}
		return AddString(a);
	}

	/// <summary>
	/// Each call takes the next lower id. With Key4 = 514 and Key5 = 1014, the first string gets
	/// 1013 and the last 514, after which the pool reports full at its capacity of 500.
	/// stringIds.Add throws on a name already present, which GetStringId rules out by looking the
	/// name up first.
	/// </summary>
	private int AddString(string a)
	{
		if (IsStringPoolFull())
		{
			ThrowFormatError(StringTable5.Lookup(-843634713), source.ComputeOffset());
		}
		nextStringId--;
		stringIds.Add(a, nextStringId);
		if (countsStrings)
		{
			stringCount++;
		}
		stringsById.Add(nextStringId, a);
		return nextStringId;
	}

	/// <summary>
	/// One-character names below 256 skip the string map and use cell Key2 plus the character code:
	/// 'x' (120) with Key2 = 257 gives 377. Longer names go through GetStringId, which interns them
	/// while isBuilding is false. The same new ControlReference, at level 1, goes into both the
	/// cell and cachedValues, and the index is returned so callers can copy the cell elsewhere.
	/// </summary>
	private int RegisterPrimitive(string a, TokenKind3 b, int c)
	{
		int num = ((a.Length == 1 && a[0] < '\u0100') ? (a[0] + ReadKey2()) : GetStringId(a));
		cells[num] = (cachedValues[num] = new ControlReference(b, 1, c));
		return num;
	}

	/// <summary>
	/// Tracks the highest journalTop and calls ThrowFormatError, passing 6000, once that peak
	/// passes 5994. Callers run it before writing at journalTop, so it sees the slot about to be
	/// filled.
	/// </summary>
	private void CheckJournalDepth()
	{
		if (journalTop > peakJournalDepth)
		{
			peakJournalDepth = journalTop;
			if (peakJournalDepth > 5994)
			{
				ThrowFormatError(StringTable5.Lookup(-843634697), 6000);
			}
		}
	}

	/// <summary>
	/// Both read and write the slot a places above journalTop; SetJournalValue stores a new entry
	/// that carries only an index.
	/// </summary>
	internal int GetJournalValue(int a)
	{
		return journal[journalTop + a].index;
	}

	internal void SetJournalValue(int a, int b)
	{
		journal[journalTop + a] = new JournalEntry(b);
	}

	/// <summary>
	/// Saves the outgoing frame and frameMark in a FrameStart entry at journalTop, then makes that
	/// slot the new frameMark; OnFrameStart runs before currentFrame changes and OnFrameEnd after.
	/// The 255 check comes after the entry is written but before journalTop moves, so on overflow
	/// the entry sits in a slot that is not yet counted.
	/// </summary>
	internal void PushFrame(Frame a)
	{
		CheckJournalDepth();
		OnFrameStart();
		journal[journalTop] = new JournalEntry(JournalKind.FrameStart, (int)currentFrame, frameMark);
		if (depth == 255)
		{
			ThrowFormatError(StringTable5.Lookup(-843634809), 255);
		}
		frameMark = journalTop;
		currentFrame = a;
		OnFrameEnd();
		depth++;
		journalTop++;
	}

	internal void ReleaseCell(CellValue2 a)
	{
	}

	/// <summary>
	/// A cell with a non-zero level takes two slots: first an entry holding the old cell object,
	/// then a SavedValue entry with the level and cell index. A level-0 cell takes one DefaultValue
	/// entry, which PopFrame undoes by storing the Undefined cell from Key19. The template entries
	/// are cloned so their shared fields are never written.
	/// </summary>
	internal void SaveCellToJournal(int a)
	{
		CheckJournalDepth();
		CellValue2 cell = cells[a];
		if (cell.GetLevel() != 0)
		{
			journal[journalTop] = new JournalEntry(cell);
			journalTop++;
		}
		JournalEntry entry = ((cell.GetLevel() == 0) ? JournalEntry.ValueEntryKind.Clone() : JournalEntry.SavedEntryKind.Clone());
		journal[journalTop] = entry;
		entry.value = cell.GetLevel();
		entry.index = a;
		journalTop++;
	}

	/// <summary>
	/// Snapshots the current content of a into a new AssignmentSource, links it back to a through
	/// SetSource, adds it to pendingChanges and detaches a. When the depth has moved since the list
	/// was started, the old list and its depth are first pushed as a Changes entry, so PopFrame can
	/// reinstate it after flushing this depth's list.
	/// </summary>
	protected void RecordChange(AssignmentSource a)
	{
		if (GetDepth() != changesDepth)
		{
			CheckJournalDepth();
			JournalEntry entry = (journal[journalTop] = JournalEntry.ChangesEntryKind.Clone());
			entry.value = changesDepth;
			entry.changes = pendingChanges;
			journalTop++;
			pendingChanges = new List<AssignmentSource>();
			changesDepth = GetDepth();
		}
		ChangeKind changeKind = a.GetKind();
		AssignmentSource copy;
		// The copy is built from the value's current content, so later in-place writes to a's
		// value do not alter it; kinds outside the four named cases are treated as BlockValue, and
		// the cast throws for anything else.
		switch (changeKind)
		{
		case ChangeKind.IntValue:
		case ChangeKind.DimenValue:
			copy = new AssignmentSource(changeKind, new IndexedMarker(((IndexedMarker)a.GetValue()).GetValue()));
			break;
		case ChangeKind.GlueValue:
		case ChangeKind.MuGlueValue:
			copy = new AssignmentSource(changeKind, new EdgeRecord(TokenKind3.GlueRef, ((EdgeRecord)a.GetValue()).GetSpacing()));
			break;
		case ChangeKind.ListValue:
			copy = new AssignmentSource(changeKind, new EbzCell(TokenKind3.ToksRegister, ((EbzCell)a.GetValue()).GetItems()));
			break;
		default:
			copy = new AssignmentSource(changeKind, new BlockValue(TokenKind3.BoxRef, ((BlockValue)a.GetValue()).GetElement()));
			break;
		}
		copy.SetSource(a);
		copy.SetLevel(a.GetLevel());
		pendingChanges.Add(copy);
		a.Detach();
	}

	/// <summary>
	/// A true third argument makes the set global, and TryOverrideSet can take over the store
	/// entirely. The old value is journaled only for a local set at depth above 1 when the cell was
	/// last set at a different level. For example, at depth 3 a level-1 cell set locally is saved
	/// and stored at level 3, and a second local set at depth 3 is not saved, so PopFrame restores
	/// the value from before the first. A global set stores level 1, which PopFrame leaves in
	/// place.
	/// </summary>
	internal void SetCellChanged(int a, CellValue2 b, bool c)
	{
		if (TryOverrideSet(a, b, c))
		{
			return;
		}
		if (c || cells[a].GetLevel() == depth)
		{
			ReleaseCell(cells[a]);
		}
		else if (depth > 1)
		{
			SaveCellToJournal(a);
		}
		b.SetLevel(c ? ((byte)1) : depth);
		cells[a] = b;
		OnCellStored(a);
	}

	/// <summary>
	/// Pushes a Mark entry carrying a, but only inside a frame; PopFrame passes that value to
	/// OnJournalMark when it unwinds past it.
	/// </summary>
	internal void MarkJournal(int a)
	{
		if (depth > 1)
		{
			CheckJournalDepth();
			journal[journalTop] = new JournalEntry(JournalKind.Mark, 0, a, true);
			journalTop++;
		}
	}

	/// <summary>
	/// Unwinds the journal from the top down to the nearest FrameStart entry, removing each entry,
	/// then restores currentFrame and frameMark from it. Mark entries go to OnJournalMark. A
	/// Changes entry first flushes the current snapshot list, then makes its saved list and depth
	/// current again. Cell entries restore the saved object, or the Undefined cell for a
	/// DefaultValue entry, unless the cell now has level 1; in that case the global value stays and
	/// only OnCellChanged is called.
	/// </summary>
	internal void PopFrame()
	{
		bool a = false;
		if (depth <= 1)
		{
			ThrowStateError(StringTable5.Lookup(-843634799));
		}
		// depth drops before unwinding, so hooks called in the loop see the outer depth.
		depth--;
		JournalEntry entry;
		while (true)
		{
			journalTop--;
			entry = journal[journalTop];
			journal.Remove(journalTop);
			if (entry.kind == JournalKind.FrameStart)
			{
				break;
			}
			if (entry.kind == JournalKind.Mark)
			{
				OnJournalMark(entry.savedFlag, ref a);
				continue;
			}
			if (entry.kind == JournalKind.Changes)
			{
				FlushPendingChanges();
				pendingChanges = entry.changes;
				changesDepth = entry.value;
				continue;
			}
			// A SavedValue entry sits on top of the entry holding the old cell object, and this
			// extra step down reaches it.
			if (entry.kind == JournalKind.SavedValue)
			{
				journalTop--;
			}
			CellValue2 restored = ((entry.kind != JournalKind.SavedValue) ? cells[ReadKey19()] : journal[journalTop].savedCell);
			journal.Remove(journalTop);
			if (cells[entry.index].GetLevel() == 1)
			{
				OnCellChanged(entry.index, StringTable5.Lookup(-843634782));
				continue;
			}
			cells[entry.index] = restored;
			OnCellChanged(entry.index, StringTable5.Lookup(-843634766));
		}
		OnFrameRestored(entry);
		currentFrame = (Frame)entry.value;
		frameMark = entry.index;
	}

	protected virtual void OnJournalMark(int a, ref bool b)
	{
	}

	protected virtual void OnCellChanged(int a, string b)
	{
	}

	/// <summary>
	/// Walks pendingChanges from newest to oldest, writing each snapshot back into the value of the
	/// source it came from and restoring that source's level; when one source was recorded twice,
	/// the older snapshot is written last and wins. Sources now at level 1 keep their value, and
	/// only OnChangeSkipped is called for them. Every source is passed to pool.ReleaseEntry, and
	/// the list is cleared at the end.
	/// </summary>
	internal virtual void FlushPendingChanges()
	{
		for (int num = pendingChanges.Count - 1; num >= 0; num--)
		{
			AssignmentSource target = pendingChanges[num].GetSource();
			if (target.GetLevel() == 1)
			{
				OnChangeSkipped(target, StringTable5.Lookup(-843634782));
				pool.ReleaseEntry(target);
				continue;
			}
			switch (target.GetKind())
			{
			case ChangeKind.IntValue:
			case ChangeKind.DimenValue:
				((IndexedMarker)target.GetValue()).SetValue(((IndexedMarker)pendingChanges[num].GetValue()).GetValue());
				break;
			case ChangeKind.GlueValue:
			case ChangeKind.MuGlueValue:
				((EdgeRecord)target.GetValue()).SetSpacing(((EdgeRecord)pendingChanges[num].GetValue()).GetSpacing());
				break;
			case ChangeKind.ListValue:
				((EbzCell)target.GetValue()).SetItems(((EbzCell)pendingChanges[num].GetValue()).GetItems());
				break;
			default:
				((BlockValue)target.GetValue()).SetElement(((BlockValue)pendingChanges[num].GetValue()).GetElement());
				break;
			}
			target.SetLevel(pendingChanges[num].GetLevel());
			OnChangeApplied(target, StringTable5.Lookup(-843634766));
			pool.ReleaseEntry(target);
		}
		pendingChanges.Clear();
	}

	protected virtual void OnChangeApplied(AssignmentSource a, string b)
	{
	}

	protected virtual void OnChangeSkipped(AssignmentSource a, string b)
	{
	}

	protected virtual void OnFrameStart()
	{
	}

	protected virtual void OnFrameEnd()
	{
	}

	/// <summary>
	/// Returning true skips the journal and level logic in SetCellChanged and leaves the store to
	/// the override.
	/// </summary>
	protected virtual bool TryOverrideSet(int a, CellValue2 b, bool c)
	{
		return false;
	}

	protected virtual void OnCellStored(int a)
	{
	}

	protected virtual void OnFrameRestored(JournalEntry a)
	{
	}

	/// <summary>
	/// Clears isBuilding so GetStringId interns each name, then binds the source's parameter lists,
	/// a fixed list of named primitives with their kind and code, and the source's extra
	/// primitives, and finally sets isBuilding back to true. A name registered twice reuses its id,
	/// and the later registration replaces the cell.
	/// </summary>
	protected void BuildDefaultCells()
	{
		isBuilding = false;
		RegisterGlueParameters();
		RegisterTokenParameters();
		RegisterPenaltyShapes();
		RegisterIntegerParameters();
		RegisterDimenParameters();
		RegisterPrimitive(StringTable5.Lookup(-844756260), TokenKind3.ExSpace, 0);
		RegisterPrimitive(StringTable5.Lookup(-844751364), TokenKind3.ItalCorr, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649671), TokenKind3.Accent, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649780), TokenKind3.Advance, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649762), TokenKind3.AfterAssignment, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649752), TokenKind3.AfterGroup, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649577), TokenKind3.BeginGroup, 0);
		RegisterPrimitive(StringTable5.Lookup(-844718030), TokenKind3.CharNum, 0);
		RegisterPrimitive(StringTable5.Lookup(-843652286), TokenKind3.CsName, 0);
		RegisterPrimitive(StringTable5.Lookup(-844419504), TokenKind3.DelimNum, 0);
		RegisterPrimitive(StringTable5.Lookup(-844880676), TokenKind3.Divide, 0);
		RegisterPrimitive(StringTable5.Lookup(-843652267), TokenKind3.EndCsName, 0);
		// Here and wherever the returned index is kept, the same ControlReference object is also
		// placed in a fixed Key cell, and the name is recorded under that key in stringsById but
		// not in stringIds, so a lookup by name still gives the registered id.
		int num = RegisterPrimitive(StringTable5.Lookup(-843649562), TokenKind3.EndGroup, 0);
		stringsById[ReadKey8()] = StringTable5.Lookup(-843649562);
		cells[ReadKey8()] = cells[num];
		RegisterPrimitive(StringTable5.Lookup(-843649545), TokenKind3.ExpandAfter, 0);
		RegisterPrimitive(StringTable5.Lookup(-844748956), TokenKind3.DefFont, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649593), TokenKind3.AssignFontDimen, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649659), TokenKind3.HAlign, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649656), TokenKind3.HRule, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649623), TokenKind3.IgnoreSpaces, 0);
		RegisterPrimitive(StringTable5.Lookup(-843661073), TokenKind3.Insert, 0);
		RegisterPrimitive(StringTable5.Lookup(-844942933), TokenKind3.Mark, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649466), TokenKind3.MathAccent, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649451), TokenKind3.MathCharNum, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649434), TokenKind3.MathChoice, 0);
		RegisterPrimitive(StringTable5.Lookup(-844880551), TokenKind3.Multiply, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649419), TokenKind3.NoAlign, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649529), TokenKind3.NoBoundary, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649514), TokenKind3.NoExpand, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649497), TokenKind3.NonScript, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649481), TokenKind3.Omit, 0);
		// The code is the Key24 cell index, the cell InitializeCells gives the shared shape
		// object.
		RegisterPrimitive(StringTable5.Lookup(-843652524), TokenKind3.SetShape, ReadKey24());
		RegisterPrimitive(StringTable5.Lookup(-843658952), TokenKind3.BreakPenalty, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649325), TokenKind3.SetPrevGraf, 0);
		RegisterPrimitive(StringTable5.Lookup(-844868772), TokenKind3.Radical, 0);
		RegisterPrimitive(StringTable5.Lookup(-845022312), TokenKind3.ReadToCs, 0);
		num = RegisterPrimitive(StringTable5.Lookup(-843649476), TokenKind3.Relax, 256);
		stringsById[ReadKey13()] = StringTable5.Lookup(-843649476);
		cells[ReadKey13()] = cells[num];
		RegisterPrimitive(StringTable5.Lookup(-843649344), TokenKind3.SetBox, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649180), TokenKind3.The, 0);
		RegisterPrimitive(StringTable5.Lookup(-843652502), TokenKind3.ToksRegister, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649174), TokenKind3.VAdjust, 0);
		RegisterPrimitive(StringTable5.Lookup(-844947490), TokenKind3.VAlign, 0);
		RegisterPrimitive(StringTable5.Lookup(-843661200), TokenKind3.VCenter, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649236), TokenKind3.VRule, 0);
		// stringBaseCell is whatever index this registration gets, and unusedCellA is set 4095
		// cells past it.
		stringBaseCell = RegisterPrimitive(StringTable5.Lookup(-844445493), TokenKind3.ParEnd, 256);
		unusedCellA = 4095 + stringBaseCell;
		RegisterPrimitive(StringTable5.Lookup(-844873387), TokenKind3.Input, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649232), TokenKind3.Input, 1);
		RegisterPrimitive(StringTable5.Lookup(-843649126), TokenKind3.TopBotMark, 0);
		RegisterPrimitive(StringTable5.Lookup(-843649072), TokenKind3.TopBotMark, 1);
		RegisterPrimitive(StringTable5.Lookup(-843649056), TokenKind3.TopBotMark, 2);
		RegisterPrimitive(StringTable5.Lookup(-843649038), TokenKind3.TopBotMark, 3);
		RegisterPrimitive(StringTable5.Lookup(-843649139), TokenKind3.TopBotMark, 4);
		RegisterPrimitive(StringTable5.Lookup(-844727890), TokenKind3.Register, 0);
		RegisterPrimitive(StringTable5.Lookup(-843652461), TokenKind3.Register, 1);
		RegisterPrimitive(StringTable5.Lookup(-843660505), TokenKind3.Register, 2);
		RegisterPrimitive(StringTable5.Lookup(-843652543), TokenKind3.Register, 3);
		RegisterPrimitive(StringTable5.Lookup(-843649108), TokenKind3.SetAux, 102);
		RegisterPrimitive(StringTable5.Lookup(-843649094), TokenKind3.SetAux, 1);
		RegisterPrimitive(StringTable5.Lookup(-843650998), TokenKind3.SetPageInt, 0);
		RegisterPrimitive(StringTable5.Lookup(-843650983), TokenKind3.SetPageInt, 1);
		RegisterPrimitive(StringTable5.Lookup(-843651059), TokenKind3.SetBoxDimen, 1);
		RegisterPrimitive(StringTable5.Lookup(-844659555), TokenKind3.SetBoxDimen, 2);
		RegisterPrimitive(StringTable5.Lookup(-843651052), TokenKind3.SetBoxDimen, 3);
		RegisterPrimitive(StringTable5.Lookup(-843651045), TokenKind3.LastItem, 0);
		RegisterPrimitive(StringTable5.Lookup(-843651031), TokenKind3.LastItem, 1);
		RegisterPrimitive(StringTable5.Lookup(-843651014), TokenKind3.LastItem, 2);
		RegisterPrimitive(StringTable5.Lookup(-843650869), TokenKind3.LastItem, 4);
		RegisterPrimitive(StringTable5.Lookup(-843650323), TokenKind3.LastItem, 5);
		RegisterPrimitive(StringTable5.Lookup(-844951495), TokenKind3.Convert, 0);
		RegisterPrimitive(StringTable5.Lookup(-843650305), TokenKind3.Convert, 1);
		RegisterPrimitive(StringTable5.Lookup(-845022683), TokenKind3.Convert, 2);
		RegisterPrimitive(StringTable5.Lookup(-843650420), TokenKind3.Convert, 3);
		RegisterPrimitive(StringTable5.Lookup(-843650402), TokenKind3.Convert, 4);
		RegisterPrimitive(StringTable5.Lookup(-843650385), TokenKind3.Convert, 33);
		RegisterPrimitive(StringTable5.Lookup(-845026294), TokenKind3.IfTest, 0);
		RegisterPrimitive(StringTable5.Lookup(-843650157), TokenKind3.IfTest, 1);
		RegisterPrimitive(StringTable5.Lookup(-843650137), TokenKind3.IfTest, 2);
		RegisterPrimitive(StringTable5.Lookup(-843650133), TokenKind3.IfTest, 3);
		RegisterPrimitive(StringTable5.Lookup(-843650113), TokenKind3.IfTest, 4);
		RegisterPrimitive(StringTable5.Lookup(-843647933), TokenKind3.IfTest, 5);
		RegisterPrimitive(StringTable5.Lookup(-843647915), TokenKind3.IfTest, 6);
		RegisterPrimitive(StringTable5.Lookup(-843647897), TokenKind3.IfTest, 7);
		RegisterPrimitive(StringTable5.Lookup(-843647895), TokenKind3.IfTest, 8);
		RegisterPrimitive(StringTable5.Lookup(-843647877), TokenKind3.IfTest, 9);
		RegisterPrimitive(StringTable5.Lookup(-843647986), TokenKind3.IfTest, 10);
		RegisterPrimitive(StringTable5.Lookup(-843647983), TokenKind3.IfTest, 11);
		RegisterPrimitive(StringTable5.Lookup(-843647964), TokenKind3.IfTest, 12);
		RegisterPrimitive(StringTable5.Lookup(-843647958), TokenKind3.IfTest, 13);
		RegisterPrimitive(StringTable5.Lookup(-843647938), TokenKind3.IfTest, 14);
		RegisterPrimitive(StringTable5.Lookup(-843647807), TokenKind3.IfTest, 15);
		RegisterPrimitive(StringTable5.Lookup(-843647789), TokenKind3.IfTest, 16);
		num = RegisterPrimitive(StringTable5.Lookup(-844751087), TokenKind3.FiOrElse, 2);
		stringsById[ReadKey10()] = StringTable5.Lookup(-844751087);
		cells[ReadKey10()] = cells[num];
		RegisterPrimitive(StringTable5.Lookup(-844686635), TokenKind3.FiOrElse, 4);
		RegisterPrimitive(StringTable5.Lookup(-844379727), TokenKind3.FiOrElse, 3);
		num = RegisterPrimitive(StringTable5.Lookup(-843651955), TokenKind3.SetFont, 0);
		stringsById[ReadKey17()] = StringTable5.Lookup(-843651955);
		cells[ReadKey17()] = cells[num];
		RegisterPrimitive(StringTable5.Lookup(-844701826), TokenKind3.TabMark, 256);
		num = RegisterPrimitive(StringTable5.Lookup(-844725653), TokenKind3.CarRet, 257);
		stringsById[ReadKey7()] = StringTable5.Lookup(-844725653);
		cells[ReadKey7()] = cells[num];
		RegisterPrimitive(StringTable5.Lookup(-843647663), TokenKind3.CarRet, 258);
		// Key11 and Key12 receive the same text and references of their own rather than a
		// registered one.
		stringsById[ReadKey12()] = StringTable5.Lookup(-843636670);
		stringsById[ReadKey11()] = StringTable5.Lookup(-843636670);
		cells[ReadKey12()] = new ControlReference(TokenKind3.EndV, 1, 0);
		cells[ReadKey11()] = new ControlReference(TokenKind3.EndTemplate, 1, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647642), TokenKind3.SetPageDimen, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647625), TokenKind3.SetPageDimen, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647737), TokenKind3.SetPageDimen, 2);
		RegisterPrimitive(StringTable5.Lookup(-843647723), TokenKind3.SetPageDimen, 3);
		RegisterPrimitive(StringTable5.Lookup(-843647712), TokenKind3.SetPageDimen, 4);
		RegisterPrimitive(StringTable5.Lookup(-843647686), TokenKind3.SetPageDimen, 5);
		RegisterPrimitive(StringTable5.Lookup(-843647533), TokenKind3.SetPageDimen, 6);
		RegisterPrimitive(StringTable5.Lookup(-843647518), TokenKind3.SetPageDimen, 7);
		RegisterPrimitive(StringTable5.Lookup(-844711993), TokenKind3.Stop, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647502), TokenKind3.Stop, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647609), TokenKind3.HSkip, 4);
		RegisterPrimitive(StringTable5.Lookup(-843647605), TokenKind3.HSkip, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647600), TokenKind3.HSkip, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647580), TokenKind3.HSkip, 2);
		RegisterPrimitive(StringTable5.Lookup(-843647574), TokenKind3.HSkip, 3);
		RegisterPrimitive(StringTable5.Lookup(-843647556), TokenKind3.VSkip, 4);
		RegisterPrimitive(StringTable5.Lookup(-843647424), TokenKind3.VSkip, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647403), TokenKind3.VSkip, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647399), TokenKind3.VSkip, 2);
		RegisterPrimitive(StringTable5.Lookup(-843647377), TokenKind3.VSkip, 3);
		RegisterPrimitive(StringTable5.Lookup(-843647375), TokenKind3.MSkip, 5);
		RegisterPrimitive(StringTable5.Lookup(-844723065), TokenKind3.Kern, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647483), TokenKind3.MKern, 3);
		RegisterPrimitive(StringTable5.Lookup(-843647463), TokenKind3.HMove, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647479), TokenKind3.HMove, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647446), TokenKind3.VMove, 1);
		RegisterPrimitive(StringTable5.Lookup(-844991847), TokenKind3.VMove, 0);
		RegisterPrimitive(StringTable5.Lookup(-844985012), TokenKind3.MakeBox, 0);
		RegisterPrimitive(StringTable5.Lookup(-844991044), TokenKind3.MakeBox, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647426), TokenKind3.MakeBox, 2);
		RegisterPrimitive(StringTable5.Lookup(-843660777), TokenKind3.MakeBox, 3);
		RegisterPrimitive(StringTable5.Lookup(-843652306), TokenKind3.MakeBox, 4);
		RegisterPrimitive(StringTable5.Lookup(-843660758), TokenKind3.MakeBox, 5);
		RegisterPrimitive(StringTable5.Lookup(-843652327), TokenKind3.MakeBox, 106);
		RegisterPrimitive(StringTable5.Lookup(-843647244), TokenKind3.LeaderShip, 99);
		RegisterPrimitive(StringTable5.Lookup(-843647296), TokenKind3.LeaderShip, 100);
		RegisterPrimitive(StringTable5.Lookup(-843647278), TokenKind3.LeaderShip, 101);
		RegisterPrimitive(StringTable5.Lookup(-843647261), TokenKind3.LeaderShip, 102);
		RegisterPrimitive(StringTable5.Lookup(-844704824), TokenKind3.StartPar, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647354), TokenKind3.StartPar, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647315), TokenKind3.RemoveItem, 12);
		RegisterPrimitive(StringTable5.Lookup(-843647334), TokenKind3.RemoveItem, 11);
		RegisterPrimitive(StringTable5.Lookup(-843647337), TokenKind3.RemoveItem, 10);
		RegisterPrimitive(StringTable5.Lookup(-843647299), TokenKind3.UnHBox, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647168), TokenKind3.UnHBox, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647219), TokenKind3.UnVBox, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647150), TokenKind3.UnVBox, 1);
		RegisterPrimitive(StringTable5.Lookup(-844748075), TokenKind3.Discretionary, 1);
		RegisterPrimitive(StringTable5.Lookup(-843658806), TokenKind3.Discretionary, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647216), TokenKind3.EqNo, 0);
		RegisterPrimitive(StringTable5.Lookup(-843647195), TokenKind3.EqNo, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647191), TokenKind3.MathComp, 16);
		RegisterPrimitive(StringTable5.Lookup(-843647173), TokenKind3.MathComp, 17);
		RegisterPrimitive(StringTable5.Lookup(-843647026), TokenKind3.MathComp, 18);
		RegisterPrimitive(StringTable5.Lookup(-843647024), TokenKind3.MathComp, 19);
		RegisterPrimitive(StringTable5.Lookup(-843647006), TokenKind3.MathComp, 20);
		RegisterPrimitive(StringTable5.Lookup(-843646989), TokenKind3.MathComp, 21);
		RegisterPrimitive(StringTable5.Lookup(-843647101), TokenKind3.MathComp, 22);
		RegisterPrimitive(StringTable5.Lookup(-843647085), TokenKind3.MathComp, 23);
		RegisterPrimitive(StringTable5.Lookup(-844748523), TokenKind3.MathComp, 26);
		RegisterPrimitive(StringTable5.Lookup(-844704723), TokenKind3.MathComp, 27);
		RegisterPrimitive(StringTable5.Lookup(-843647069), TokenKind3.LimitSwitch, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648960), TokenKind3.LimitSwitch, 1);
		RegisterPrimitive(StringTable5.Lookup(-843647041), TokenKind3.LimitSwitch, 2);
		RegisterPrimitive(StringTable5.Lookup(-843648279), TokenKind3.MathStyle, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648378), TokenKind3.MathStyle, 2);
		RegisterPrimitive(StringTable5.Lookup(-843648362), TokenKind3.MathStyle, 4);
		RegisterPrimitive(StringTable5.Lookup(-843648348), TokenKind3.MathStyle, 6);
		RegisterPrimitive(StringTable5.Lookup(-844991870), TokenKind3.Above, 0);
		RegisterPrimitive(StringTable5.Lookup(-844987326), TokenKind3.Above, 1);
		RegisterPrimitive(StringTable5.Lookup(-844914709), TokenKind3.Above, 2);
		RegisterPrimitive(StringTable5.Lookup(-843648941), TokenKind3.Above, 3);
		RegisterPrimitive(StringTable5.Lookup(-843648915), TokenKind3.Above, 4);
		RegisterPrimitive(StringTable5.Lookup(-843648904), TokenKind3.Above, 5);
		RegisterPrimitive(StringTable5.Lookup(-844736838), TokenKind3.LeftRight, 30);
		num = RegisterPrimitive(StringTable5.Lookup(-844726658), TokenKind3.LeftRight, 31);
		stringsById[ReadKey9()] = StringTable5.Lookup(-844726658);
		cells[ReadKey9()] = cells[num];
		RegisterPrimitive(StringTable5.Lookup(-845023063), TokenKind3.Prefix, 1);
		RegisterPrimitive(StringTable5.Lookup(-843656661), TokenKind3.Prefix, 2);
		RegisterPrimitive(StringTable5.Lookup(-845023748), TokenKind3.Prefix, 4);
		RegisterPrimitive(StringTable5.Lookup(-844777986), TokenKind3.Def, 0);
		RegisterPrimitive(StringTable5.Lookup(-844783290), TokenKind3.Def, 1);
		RegisterPrimitive(StringTable5.Lookup(-843649005), TokenKind3.Def, 2);
		RegisterPrimitive(StringTable5.Lookup(-843649000), TokenKind3.Def, 3);
		RegisterPrimitive(StringTable5.Lookup(-843648963), TokenKind3.Let, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648979), TokenKind3.Let, 1);
		RegisterPrimitive(StringTable5.Lookup(-843648829), TokenKind3.ShorthandDef, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648811), TokenKind3.ShorthandDef, 1);
		RegisterPrimitive(StringTable5.Lookup(-843648797), TokenKind3.ShorthandDef, 2);
		RegisterPrimitive(StringTable5.Lookup(-843648780), TokenKind3.ShorthandDef, 3);
		RegisterPrimitive(StringTable5.Lookup(-843648891), TokenKind3.ShorthandDef, 4);
		RegisterPrimitive(StringTable5.Lookup(-843648873), TokenKind3.ShorthandDef, 5);
		RegisterPrimitive(StringTable5.Lookup(-843648857), TokenKind3.ShorthandDef, 6);
		// DefCode and DefFamily codes are table start cells from InitializeKeys rather than small
		// numbers; the three DefFamily entries are 0, 16 and 32 cells past Key48.
		RegisterPrimitive(StringTable5.Lookup(-843652411), TokenKind3.DefCode, ReadKey49());
		RegisterPrimitive(StringTable5.Lookup(-843652368), TokenKind3.DefCode, ReadKey53());
		RegisterPrimitive(StringTable5.Lookup(-843652393), TokenKind3.DefCode, ReadKey50());
		RegisterPrimitive(StringTable5.Lookup(-843652390), TokenKind3.DefCode, ReadKey51());
		RegisterPrimitive(StringTable5.Lookup(-843652371), TokenKind3.DefCode, ReadKey52());
		RegisterPrimitive(StringTable5.Lookup(-843652479), TokenKind3.DefCode, ReadKey56());
		RegisterPrimitive(StringTable5.Lookup(-843652596), TokenKind3.DefFamily, ReadKey48());
		RegisterPrimitive(StringTable5.Lookup(-843652579), TokenKind3.DefFamily, ReadKey48() + 16);
		RegisterPrimitive(StringTable5.Lookup(-843652564), TokenKind3.DefFamily, ReadKey48() + 32);
		RegisterPrimitive(StringTable5.Lookup(-844422568), TokenKind3.HyphData, 0);
		RegisterPrimitive(StringTable5.Lookup(-843658639), TokenKind3.HyphData, 1);
		RegisterPrimitive(StringTable5.Lookup(-843648855), TokenKind3.AssignFontInt, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648840), TokenKind3.AssignFontInt, 1);
		RegisterPrimitive(StringTable5.Lookup(-843648655), TokenKind3.SetInteraction, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648767), TokenKind3.SetInteraction, 1);
		RegisterPrimitive(StringTable5.Lookup(-843648737), TokenKind3.SetInteraction, 2);
		RegisterPrimitive(StringTable5.Lookup(-843648722), TokenKind3.SetInteraction, 3);
		RegisterPrimitive(StringTable5.Lookup(-843648710), TokenKind3.InStream, 1);
		RegisterPrimitive(StringTable5.Lookup(-843648563), TokenKind3.InStream, 0);
		RegisterPrimitive(StringTable5.Lookup(-844764738), TokenKind3.Message, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648545), TokenKind3.Message, 1);
		// CaseShift codes are the Key50 and Key51 table starts.
		RegisterPrimitive(StringTable5.Lookup(-844702332), TokenKind3.CaseShift, ReadKey50());
		RegisterPrimitive(StringTable5.Lookup(-844725513), TokenKind3.CaseShift, ReadKey51());
		RegisterPrimitive(StringTable5.Lookup(-844685003), TokenKind3.XRay, 0);
		RegisterPrimitive(StringTable5.Lookup(-843648530), TokenKind3.XRay, 1);
		RegisterPrimitive(StringTable5.Lookup(-843648528), TokenKind3.XRay, 2);
		RegisterPrimitive(StringTable5.Lookup(-843648590), TokenKind3.XRay, 3);
		RegisterPrimitive(StringTable5.Lookup(-843648402), TokenKind3.Extension, 0);
		num = RegisterPrimitive(StringTable5.Lookup(-845013079), TokenKind3.Extension, 1);
		// cellG keeps this index for WriteCellOffsets.
		cellG = num;
		RegisterPrimitive(StringTable5.Lookup(-843648400), TokenKind3.Extension, 2);
		RegisterPrimitive(StringTable5.Lookup(-843648511), TokenKind3.Extension, 3);
		RegisterPrimitive(StringTable5.Lookup(-843648493), TokenKind3.Extension, 4);
		RegisterPrimitive(StringTable5.Lookup(-843648477), TokenKind3.Extension, 5);
		// Extra primitives come last, so one reusing a name already registered replaces that cell.
		foreach (ErrorDescriptor descriptor in source.GetExtraPrimitives())
		{
			RegisterPrimitive(descriptor.GetMessage(), descriptor.GetCategory(), descriptor.GetCode());
		}
		isBuilding = true;
	}

	internal string GetSourceString(int a)
	{
		return source.GetString(a);
	}

	internal string GetSourceName(int a)
	{
		return source.GetName(a);
	}

	protected void ClearCells()
	{
		cells.Clear();
	}

	/// <summary>
	/// Writes stringBaseCell and then cellG; ReadCellOffsets reads them in that order.
	/// </summary>
	protected void WriteCellOffsets(RecordWriter3 a)
	{
		a.WriteInt32(stringBaseCell);
		a.WriteInt32(cellG);
	}

	/// <summary>
	/// Each value is read through ReadIntInRange with Key4 and Key5, the string id range, as
	/// bounds; unusedCellA is derived again exactly as BuildDefaultCells does it.
	/// </summary>
	protected void ReadCellOffsets(BinaryDataReader a)
	{
		stringBaseCell = a.ReadIntInRange(ReadKey4(), ReadKey5());
		unusedCellA = 4095 + GetStringBaseCell();
		cellG = a.ReadIntInRange(ReadKey4(), ReadKey5());
	}

	/// <summary>
	/// Layout: nextStringId, the entry count, then for each entry its id, text and flag byte, then
	/// stringCount; LoadStringTable reads the same order.
	/// </summary>
	protected void SaveStringTable(RecordWriter3 a)
	{
		a.WriteInt32(nextStringId);
		// Recounts strings: ids from nextStringId up to Key5 - 1 were handed out by AddString, and
		// ids present below nextStringId are added to them. With Key4 = 514, Key5 = 1014,
		// nextStringId = 1000 and two stored ids in 514..999, the count is 14 + 2 = 16.
		stringCount = ReadKey5() - nextStringId;
		for (int i = ReadKey4(); i < nextStringId; i++)
		{
			if (stringsById.ContainsKey(i))
			{
				stringCount++;
			}
		}
		a.WriteInt32(stringsById.Count);
		foreach (int num in stringsById.OrderedKeys())
		{
			string text = stringsById[num];
			a.WriteInt32(num);
			a.WriteString(text, true);
			// The flag is 1 only when stringIds maps the text back to this id. For a name also
			// copied under a fixed Key cell, the registered id gets 1 and the Key entry gets 0, so
			// loading rebuilds one reverse mapping per text.
			a.WriteByte((!stringIds.TryGetValue(text, out var value)) ? ((byte)0) : ((value != num) ? ((byte)0) : ((byte)1)));
		}
		a.WriteInt32(stringCount);
	}

	/// <summary>
	/// Reverses SaveStringTable. stringIds.Add throws ArgumentException for text already in the
	/// map, so the maps must not already hold the saved names; stringCount is taken from the stream
	/// rather than recounted.
	/// </summary>
	internal void LoadStringTable(BinaryDataReader a)
	{
		nextStringId = a.ReadIntInRange(ReadKey4(), ReadKey5());
		int count = a.ReadInt32();
		for (int i = 0; i < count; i++)
		{
			int id = a.ReadInt32();
			string text = a.ReadUtf8String();
			stringsById.Add(id, text);
			if (a.ReadByte() == 1)
			{
				stringIds.Add(text, id);
			}
		}
		stringCount = a.ReadInt32();
	}

	internal int GetCellG()
	{
		return cellG;
	}

	internal int GetRegionBaseC()
	{
		return regionBaseC;
	}

	/// <summary>
	/// One slot of the undo stack, whose meaningful fields depend on kind. FrameStart keeps the old
	/// frame in value and the old frameMark in index; cell entries keep the level in value and the
	/// cell index in index; Mark keeps savedFlag; Changes keeps the saved list with its depth in
	/// value; and a bare entry holds savedCell.
	/// </summary>
	internal sealed class JournalEntry
	{
		internal JournalKind kind;

		internal int value;

		internal int index;

		internal CellValue2 savedCell;

		internal int savedFlag;

		internal List<AssignmentSource> changes;

		/// <summary>
		/// Templates that SaveCellToJournal and RecordChange clone; the templates themselves are
		/// never pushed.
		/// </summary>
		public static readonly JournalEntry SavedEntryKind = new JournalEntry(JournalKind.SavedValue);

		public static readonly JournalEntry ValueEntryKind = new JournalEntry(JournalKind.DefaultValue);

		public static readonly JournalEntry ChangesEntryKind = new JournalEntry(JournalKind.Changes);

		public JournalEntry(int a)
		{
			index = a;
		}

		public JournalEntry(JournalKind a, int b, int c)
		{
			kind = a;
			value = b;
			index = c;
		}

		/// <summary>
		/// Used for Mark entries: c goes to savedFlag and index stays 0.
		/// </summary>
		public JournalEntry(JournalKind a, int b, int c, bool d)
		{
			kind = a;
			value = b;
			savedFlag = c;
		}

		private JournalEntry(JournalKind a)
		{
			kind = a;
		}

		public JournalEntry(CellValue2 a)
		{
			savedCell = a;
		}

		/// <summary>
		/// Copies every field except changes, which RecordChange sets on the clone afterward.
		/// </summary>
		public JournalEntry Clone()
		{
			JournalEntry copy = new JournalEntry(kind, value, index);
			copy.savedCell = savedCell;
			copy.savedFlag = savedFlag;
			return copy;
		}
	}
}
