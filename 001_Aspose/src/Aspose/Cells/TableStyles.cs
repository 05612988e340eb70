/*
 * Keeps metadata entries and two position tables, and maps one-based value indexes to rich cell
 * values resolved through an IBookSource that is created on demand. A ValueTable row points at an
 * entry (one-based Row) and at a block inside it (zero-based Column); LoadRichValue and
 * CopyRichValue follow that pointer to a resolver index. RichValues is loaded once on first
 * access. GetOrAddRichValueIndex then appends to ValueTable and RichValues together.
 * CountCellReferences caches its count in referenceCount, where -1 means not yet counted.
 */
using System.Collections.Generic;
using System;
namespace Aspose.Cells
{
	///<exclude/>
	internal sealed class TableStyles
	{
		internal List<SheetEntry> Entries;
		internal List<string> StringValues;
		internal RangeGroup KeyTable;
		internal RangeGroup ValueTable;
		internal string Label;
		internal IBookSource Resolver;
		private int referenceCount;
		private int[] flaggedIndexes;
		internal List<CellRichValue> RichValues;
		internal TableStyles()
		{
			Entries = new List<SheetEntry>();
			// -1 means not yet counted; after counting, 0 means no dynamic-array blocks were
			// found.
			referenceCount = -1;
		}
		internal IBookSource GetResolver()
		{
			// The resolver is created on first request, so callers can use GetResolver() without a
			// null check.
			if (Resolver == null)
				Resolver = new IBookSource();
			return Resolver;
		}
		internal bool ContainsInResolver(int localIdx, WorkbookContext3 context)
		{
			// localIdx is one-based and is converted before asking the resolver; with no resolver
			// the answer is false.
			if (Resolver != null && Resolver.bqhp(localIdx - 1, context))
				return true;
			return false;
		}
		internal void CopyFrom(TableStyles source, CopyOptions options)
		{
			// Entries are appended to the current list, not replacing it. RichValues,
			// referenceCount and flaggedIndexes are not copied.
			if (source.Resolver != null)
			{
				Resolver = new IBookSource();
				Resolver.bqhp(source.Resolver, options);
			}
			foreach (SheetEntry record2 in source.Entries)
				if ((record2.Category() == 0))
				{
					ValidationRecord2 metadataType = new ValidationRecord2();
					metadataType.awer((ValidationRecord2)record2, options);
					Entries.Add((SheetEntry)metadataType);
				}
				else
				{
					ObjectList metadataStrings2 = new ObjectList();
					metadataStrings2.CopyItemsFrom((ObjectList)record2, options);
					Entries.Add((SheetEntry)metadataStrings2);
				}
			if (source.StringValues != null)
			{
				StringValues = new List<string>();
				foreach (string extensionData2 in source.StringValues)
					StringValues.Add(extensionData2);
			}
			if (source.KeyTable != null)
			{
				KeyTable = new RangeGroup();
				KeyTable.awxx(source.KeyTable, options);
			}
			if (source.ValueTable != null)
			{
				ValueTable = new RangeGroup();
				ValueTable.awxx(source.ValueTable, options);
			}
			Label = source.Label;
		}
		internal bool HasEntries()
		{
			// True only if there is an entry and KeyTable and ValueTable hold at least one row
			// between them; for example, 3 entries with KeyTable null and 2 ValueTable rows give
			// true.
			if (Entries.Count <= 0)
				return false;
			int num = 0;
			if (KeyTable != null)
				num += KeyTable.awxw.Count;
			if (ValueTable != null)
				num += ValueTable.awxw.Count;
			return (num > 0);
		}
		internal SheetEntry FindEntryByName(string name)
		{
			foreach (SheetEntry record2 in Entries)
				if (record2.bvar.uag() == name)
					return record2;
			return null;
		}
		/// <summary>
		/// Returns the one-based position of the first name match, so a match at the second entry
		/// returns 2, and 0 means absent. Only the one name tested below is created when missing.
		/// </summary>
		internal int FindOrAddEntry(string name, bool create)
		{
				int num = 0;
				foreach (SheetEntry record2 in Entries)
				{
					num++;
					if (record2.bvar.uag() == name)
						return num;
				}
				if (create && name == StringTable.xjd(-301285222))
				{
					ValidationRecord2 metadataType2 = new ValidationRecord2();
					metadataType2.bvar.uaf();
					Entries.Add((SheetEntry)metadataType2);
					return Entries.Count;
				}
				return 0;
		}
		internal int CountCellReferences(bool create)
		{
			// A positive cached count is returned at once; counting runs only while the value is
			// -1, so a count of 0 is not redone.
			if (referenceCount > 0)
				return referenceCount;
			if (referenceCount == -1)
			{
				referenceCount = 0;
				IndexList ints = new IndexList();
				foreach (SheetEntry record2 in Entries)
				{
					if ((record2.bvat() == ProfileMode.DynamicArray))
					{
						ValidationRecord2 md = record2 as ValidationRecord2;
						foreach (ReaderBase mdb in (md.aweq))
							if ((mdb.CreateReader() == EntryKind.DynamicArray))
							{
								referenceCount++;
								// Every match after the first records its count minus one: three
								// matches give a count of 3, with 1 and 2 recorded as flagged
								// indexes.
								if ((referenceCount > 1))
									ints.lxu(referenceCount - 1);
							}
					}
				}
				if ((ints.lxt() > 0))
					flaggedIndexes = ints.lxu(false);
			}
			if (referenceCount > 0)
				return referenceCount;
			// With nothing found and create set, a default entry is added and the count becomes 1.
			if (create)
			{
				AddDefaultEntry();
				referenceCount = 1;
			}
			return referenceCount;
		}
		internal bool IsIndexFlagged(int idx)
		{
			// The index equal to the total count is always flagged, for example 3 in the case
			// above.
			if ((CountCellReferences(false) == idx))
				return true;
			if (((referenceCount < 1)
						|| (flaggedIndexes == null)))
				return false;
			if ((flaggedIndexes.Length == 1))
				return (flaggedIndexes[0] == idx);
			// The binary search needs ascending order, which holds because indexes were recorded
			// in increasing order.
			return (Array.BinarySearch(flaggedIndexes, idx) > -1);
		}
		internal void EnsureRichValues(WorksheetCollection wbs)
		{
				try
				{
					// Loads only when RichValues is still null and a ValueTable exists. The list
					// is assigned before the resolver check, so an early return or a swallowed
					// exception leaves a partial list that later calls do not rebuild.
					if (((RichValues == null) && (ValueTable != null)))
					{
						RichValues = new List<CellRichValue>();
						if (!this.GetResolver().bqhp(wbs))
							return;
						for (int valueIndex = 0; (valueIndex < ValueTable.awxw.Count); valueIndex++)
						{
							CellRichValue value2 = this.LoadRichValue(valueIndex, wbs);
							if ((value2 == null))
							{
								value2 = new EmptyRichValue();
								// A missing value becomes an EmptyRichValue that carries its
								// one-based index.
								value2.cblv = (valueIndex + 1);
							}
							RichValues.Add(value2);
						}
					}
				}
				catch
				{
				}
		}
		internal CellRichValue GetRichValue(int index, WorksheetCollection wbs, bool convertToFinal)
		{
			// Indexes are one-based; 0, negatives and indexes past the list return null.
			if ((index <= 0))
				return null;
			this.EnsureRichValues(wbs);
			if (((RichValues == null)
						|| (index > RichValues.Count)))
				return null;
			CellRichValue v = RichValues[(index - 1)];
			// A cell-kind value is copied into a new RichValueCell, so the caller can change it
			// without touching the cached one.
			if ((convertToFinal && (v.vmg() == RichValueKind.Cell)))
			{
				RichValueCell original = (RichValueCell)v;
				RichValueCell mdxb = new RichValueCell();
				mdxb.CopyFrom(original);
				v = mdxb;
			}
			return v;
		}
		private CellRichValue LoadRichValue(int idx, WorksheetCollection wbs)
		{
			if ((idx >= ValueTable.awxw.Count))
				return null;
			CellRichValue v;
			// Only the first position of the ValueTable row is used.
			CellPosition xlrichvalueIndex = ValueTable.awxw[idx][0];
			SheetEntry mdrequestedRecord = Entries[(xlrichvalueIndex.Row - 1)];
			if ((mdrequestedRecord.Category() == 0))
			{
				ValidationRecord2 mdSubBK = mdrequestedRecord as ValidationRecord2;
				ReaderBase mdBKRecord = mdSubBK.aweq[xlrichvalueIndex.Column];
				if ((mdBKRecord.CreateReader() == EntryKind.RichValue))
				{
					ValueKindProvider rc = mdBKRecord as ValueKindProvider;
					// A null from the resolver is returned as null here; EnsureRichValues then
					// replaces it with an EmptyRichValue.
					v = GetResolver().bqhr(rc.acze, wbs);
					if ((v != null))
						v.cblv = (idx + 1);
					return v;
				}
			}
			// Anything that is not a RichValue block in a Category 0 entry gives an empty value
			// with the one-based index.
			return new EmptyRichValue()
			{
				cblv = (idx + 1)
			};
		}
		private void AddDefaultEntry()
		{
			ValidationRecord2 md = new ValidationRecord2();
			md.bvar.uae();
			CopyState2 xlb = new CopyState2();
			xlb.anbg = true;
			xlb.anbh = false;
			md.awer(xlb);
			Entries.Add((SheetEntry)md);
			// The new KeyTable row points at the entry just added (Row = Entries.Count) and block
			// 0.
			CellPosition xlrichvalueIdx = new CellPosition(Entries.Count, 0);
			List<CellPosition> opakeAssociations = new List<CellPosition>();
			opakeAssociations.Add(xlrichvalueIdx);
			this.GetKeyTable().awxw.Add(opakeAssociations);
		}
		internal RangeGroup GetKeyTable()
		{
			if (KeyTable == null)
				KeyTable = new RangeGroup();
			return KeyTable;
		}
		internal RangeGroup GetValueTable()
		{
			if (ValueTable == null)
				ValueTable = new RangeGroup();
			return ValueTable;
		}
		internal CellRichValue CreateTextRichValue(int sourceIdx, string structureType, string entityType, WorksheetCollection wbs)
		{
			// Builds a PictureRichValue from sourceIdx and entityType, with structureType stored
			// as its link target.
			PictureRichValue rw = new PictureRichValue(wbs, sourceIdx, 5, entityType);
			rw.linkTarget = structureType;
			return this.RegisterRichValue(rw, wbs);
		}
		internal CellRichValue CreateBinaryRichValue(byte[] guid, string structureType, string entityType, WorksheetCollection wbs)
		{
				CellRichValue result = null;
				// The guid is turned into an index through the workbook; an empty structureType
				// gives a PictureRichValue, otherwise a SheetReference3.
				int idx = wbs.cjfz().aivl(guid, null);
				if (string.IsNullOrEmpty(structureType))
					result = new PictureRichValue(wbs, idx, 5, null);
				else
					result = new SheetReference3(wbs, idx, structureType, entityType, 5, null, false, false);
				return this.RegisterRichValue(result, wbs);
		}
		internal CellRichValue RegisterRichValue(CellRichValue richValue, WorksheetCollection wbs)
		{
			// Existing values are loaded first so that the new one is appended after them.
			if ((RichValues == null))
				this.EnsureRichValues(wbs);
			int indcidx = this.GetResolver().bqhp(richValue, wbs);
			int foundIdx = this.GetOrAddRichValueIndex(indcidx, wbs);
			// The cached instance is returned, which is a different object from richValue when an
			// equal entry was already present.
			return RichValues[(foundIdx - 1)];
		}
		internal CellRichValue CreateErrorRichValue(ErrorCellValueType t, int xrank, int xindent, int localIndex, WorksheetCollection wbs)
		{
			ErrorRichValue err = null;
			// Only Spill uses xrank and xindent; other error types ignore them.
			if ((t == ErrorCellValueType.Spill))
				err = new SpillErrorValue(xrank, xindent, localIndex);
			else
				err = new ErrorRichValue(t, localIndex);
			return this.RegisterRichValue(err, wbs);
		}
		private int FindBlockIndex(int valueIndex, ValidationRecord2 md)
		{
			// Returns the zero-based position of the first RichValue block with this resolver
			// index, or -1.
			int mdbki = -1;
			foreach (ReaderBase mdb in md.aweq)
			{
				mdbki++;
				if (((mdb.CreateReader() == EntryKind.RichValue)
							&& (((ValueKindProvider)mdb).acze == valueIndex)))
					return mdbki;
			}
			return -1;
		}
		internal int GetOrAddRichValueIndex(int valueIndex, WorksheetCollection wbs)
		{
				int mdbkIdx = this.FindOrAddEntry(StringTable.xjd(-301285222), true);
				ValidationRecord2 md = Entries[(mdbkIdx - 1)] as ValidationRecord2;
				int mdbki = this.FindBlockIndex(valueIndex, md);
				// An existing block that already has a ValueTable row returns that row as a
				// one-based index.
				if ((ValueTable != null && mdbki != -1))
				{
					int i = this.GetValueTable().awxx(mdbkIdx, mdbki);
					if ((i != -1))
						return (i + 1);
				}
				ReaderBase newRich = new ValueKindProvider(valueIndex);
				md.aweq.Add(newRich);
				mdbki = md.aweq.Count - 1;
				CellPosition xlrichvalueIdx = new CellPosition(mdbkIdx, mdbki);
				List<CellPosition> opakeAssociations = new List<CellPosition>();
				opakeAssociations.Add(xlrichvalueIdx);
				GetValueTable().awxw.Add(opakeAssociations);
				if ((RichValues == null))
					RichValues = new List<CellRichValue>();
				// The value comes from the resolver list at valueIndex, and its index is set to
				// the new ValueTable count; with 4 rows before, it becomes 5.
				CellRichValue v = this.GetResolver().bqhk[valueIndex];
				int index = GetValueTable().awxw.Count;
				v.cblv = index;
				RichValues.Add(v);
				return index;
		}
		internal CellRichValue CopyRichValue(CellRichValue val, CopyOptions options)
		{
			// With no options, or with either flag set, the value is shared unchanged rather than
			// remapped.
			if (((options == null)
						|| (options.cdaj()
						|| options.cdai())))
				return val;
			int localIdx = val.cblv;
			WorksheetCollection srcWbs = options.cczl.Worksheets;
			TableStyles rich = srcWbs.cjce;
			int idx = (localIdx - 1);
			// Null is returned when the source workbook has no tables or the index lies past its
			// ValueTable.
			if (((rich == null)
						|| (rich.ValueTable == null)
						|| (idx >= rich.ValueTable.awxw.Count)))
				return null;
			if (options.cdab == null)
				options.cdab = new LookupTables();
			// Results are cached per source index in options.cdab.appu, null results included, so
			// repeated copies map to one destination value.
			if (options.cdab.appu.ContainsKey(localIdx))
				return (CellRichValue)options.cdab.appu[localIdx];
			CellPosition xlrichvalueIdx = rich.ValueTable.awxw[idx][0];
			SheetEntry mdrequestedRecord = rich.Entries[(xlrichvalueIdx.Row - 1)];
			CellRichValue element = null;
			if ((mdrequestedRecord.Category() == 0))
			{
				ValidationRecord2 mdSubBK = mdrequestedRecord as ValidationRecord2;
				ReaderBase mdBKRecord = mdSubBK.aweq[xlrichvalueIdx.Column];
				if ((mdBKRecord.CreateReader() == EntryKind.RichValue))
				{
					ValueKindProvider rc = mdBKRecord as ValueKindProvider;
					// The resolver copies the value from the source resolver; -1 leaves the result
					// null.
					int richIdx = GetResolver().bqhp(rc.acze, rich.GetResolver(), srcWbs, options);
					if ((richIdx != -1))
					{
						// The new index is created and read in the destination workbook,
						// options.cczm, not the source options.cczl.
						int destLocalIdx = this.GetOrAddRichValueIndex(richIdx, options.cczm.Worksheets);
						element = this.GetRichValue(destLocalIdx, options.cczm.Worksheets, false);
					}
					else
						element = null;
				}
			}
			options.cdab.appu[localIdx] = element;
			return element;
		}
	}
}
